/*
 * Activates the assigned Window object when WindowTrueFunc is called.
 */
using UnityEngine;

public class WindowTrue : MonoBehaviour { 
    public GameObject Window;

	public void WindowTrueFunc () {
        Window.SetActive(true);
    }
}

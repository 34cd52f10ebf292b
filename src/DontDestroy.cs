/*
 * Keeps the first instance across scene loads and destroys any later object that carries this
 * component.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
    public static DontDestroy Instance { get; private set; }

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
    }
}

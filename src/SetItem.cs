/*
 * Uses PlayerPrefs to disable, hide or leave enabled an item button, and on click saves this item
 * as its category's current pick.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetItem : MonoBehaviour
{

	public GameObject Category;
	public GameObject Set;
	public string CategoryName;
	public string ItemName;

	void Start()
	{
		// A missing key reads as Default, so the Default item starts disabled until another item
		// is saved.
		if (PlayerPrefs.GetString(CategoryName, "Default") == ItemName)
		{
			GetComponent<Button>().interactable = false;
		}
		else if (ItemName=="Default")
		{
		}
		//*** if have item -> active
		else if (PlayerPrefs.GetInt(ItemName) != 1)
		{
			gameObject.SetActive(false);
		}
	}

	public void Onclick()
	{
		PlayerPrefs.SetString(CategoryName,ItemName);
		PlayerPrefs.Save();
		Set.SetActive(true);
		Destroy(Category);
	}
}

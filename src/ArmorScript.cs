/*
 * Enables this button and its Animator once the stored Armor value reaches armorNo, leaving the
 * animation off if the key in Name already holds true.
 */
using UnityEngine;

public class ArmorScript : MonoBehaviour
{
	public int armorNo;
	public string Name;

	void OnEnable()
    {
        print(PlayerPrefs.GetInt("Armor"));
        if (PlayerPrefs.GetInt("Armor") >= armorNo)
        {
            GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
            if (PlayerPrefs.GetString (Name) == "true")
            {
                GetComponent<Animator>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Records the flag under Name so later OnEnable calls keep the animation off.
    /// </summary>
    public void DisableAnimation (string s)
    {
        PlayerPrefs.SetString(Name, "true");
        GetComponent<Animator>().enabled = false;
    }
}

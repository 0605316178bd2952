/*
 * Hides every child, then shows the child at index Armor−1 and, when Armor is above 1, the one
 * before it as well; for example, Armor 3 shows children 1 and 2.
 */
using UnityEngine;

public class EnableChild : MonoBehaviour
{
    void OnEnable()
    {
        for(int i =0; i < transform.GetChildCount();i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        if(PlayerPrefs.GetInt("Armor")==1)
        {
            transform.GetChild(PlayerPrefs.GetInt("Armor")-1).gameObject.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("Armor")>1)
        {
            transform.GetChild(PlayerPrefs.GetInt("Armor")-2).gameObject.SetActive(true);
            transform.GetChild(PlayerPrefs.GetInt("Armor")-1).gameObject.SetActive(true);

        }
    }
}

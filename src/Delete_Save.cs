using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Outfits live in PlayerPrefs. Each name sits in slot "SavedCharacter"+k, and the item, colour and
/// suit keys are built from that name.
/// </summary>
public class Delete_Save : MonoBehaviour
{
    public GameObject WearedStuff;
    public GameObject Choices;
    public GameObject right;
    public GameObject left;
    public GameObject MainBody;
    public GameObject Delete;
    public GameObject DefaultSuit;
    public GameObject CustomizeLeft;
    public GameObject SaveCenter;
    public GameObject CharacterNameExists;
    public GameObject SelectedItems;
    public InputField SaveCharacterName;
    public Text CharacterDisplayName;
    public Image JustResetColor;
    bool check;
    int k;
    void Start()
    {
    }
    public void ShowSavedCharacterNext()
    {
        ResetAll(true);
        k++;
        StartCoroutine(wait());
    }

    /// <summary>
    /// Steps k back over slots marked Deleted, then one more. For example, k=5 with slots 4 and 3
    /// deleted ends at k=2.
    /// </summary>
    public void ShowSavedCharacterPrevious()
    {
        while (true)
        {
            if (PlayerPrefs.GetString("Deleted" + (k - 1)) == "true")
            {
                left.SetActive(true);
                k--;
            }
            else
            {
                k--;
                break;
            }
        }
        ResetAll(true);
        StartCoroutine(wait());
    }
    public void backtocustomize ()
    {
        // Acts only after wait() has moved the body to SaveCenter.
        if(check)
        {
            MainBody.GetComponent<RectTransform>().position = CustomizeLeft.GetComponent<RectTransform>().position;
            k = 0;
            bool check2 = false;
            for (int i = 0; i < WearedStuff.transform.GetChild(7).GetChildCount(); i++)
            {
                if(WearedStuff.transform.GetChild(7).GetChild(i).gameObject.activeInHierarchy)
                {
                    check2 = true;
                }
            }
            // If no item under child 7 of WearedStuff is active, eyes and mouth are shown again.
            if(!check2)
            {
                GetComponent<GameManager>().Eyes.SetActive(true);
                GetComponent<GameManager>().Mouth.SetActive(true);
            }
            check = false;
        }
    }
    /// <summary>
    /// StartCoroutine runs this body up to its only yield at once, so all of it completes inside
    /// the calling frame.
    /// </summary>
    IEnumerator wait()
    {

        if(!check)
        {
            MainBody.GetComponent<RectTransform>().position = SaveCenter.GetComponent<RectTransform>().position;
            check = true;
        }
        Choices.SetActive(false);
        if (PlayerPrefs.GetString("Deleted" + (k + 1)) == "true")
        {
            right.SetActive(true);
        }
        string T;
        // Skips empty slots upward from k. It stops at 500, which leaves T empty.
        while (true)
        {
            T = PlayerPrefs.GetString("SavedCharacter" + k);
            if (T == string.Empty)
            {
                k++;
                if(k>=500)
                {
                    break;
                }
            }
            else
            {
                break;
            }            
        }
        CharacterDisplayName.text = T;
        print (T);
        if (PlayerPrefs.GetString("SavedCharacter" + (k + 1)) != string.Empty)
        {
            right.SetActive(true);
        }
        else
        {
            right.SetActive(false);
        }

        if (PlayerPrefs.GetString("SavedCharacter" + (k - 1)) != string.Empty)
        {
            left.SetActive(true);
        }
        else
        {
            left.SetActive(false);
        }
        // Looks past runs of deleted slots, with at most 100 checks. For example, k=2 with slots 3
        // and 4 deleted and slot 5 saved still shows the right arrow.
        int m = 1;
        for (int i = 0; i < 100; i++)
        {
            if (PlayerPrefs.GetString("Deleted" + (k + m)) == "true")
            {
                m++;
                if(PlayerPrefs.GetString("SavedCharacter" + (k +m)) != string.Empty)
                {
                    right.SetActive(true);
                }
            }
        }
        int n = 1;
        for (int i = 0; i < 100; i++)
        {
            if (PlayerPrefs.GetString("Deleted" + (k - n)) == "true")
            {
                n++;
                if (PlayerPrefs.GetString("SavedCharacter" + (k - n)) != string.Empty)
                {
                    left.SetActive(true);
                }
            }
        }

        if (T.Length > 0)
        {
            MainBody.SetActive(true);

        }
        else if(right.activeInHierarchy)
        {

            ShowSavedCharacterNext();
        }
        else
        {
            MainBody.SetActive(false);
        }
        for (int i = 0; i < WearedStuff.transform.GetChildCount(); i++)
        {
            for (int j = 0; j < WearedStuff.transform.GetChild(i).GetChildCount(); j++)
            {
                // An item is restored only when both its group flag and its own flag are set for
                // this name.
                if (PlayerPrefs.GetString("Parent " + T + i) == "true" && PlayerPrefs.GetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + "Child " + T) == "true")
                {
                    WearedStuff.transform.GetChild(i).GetChild(j).gameObject.SetActive(true);
                    WearedStuff.transform.GetChild(i).GetChild(j).GetComponent<Image>().color = HexToColor(PlayerPrefs.GetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + T));
                    MainBody.GetComponent<Image>().color = HexToColor(PlayerPrefs.GetString(T + "BodyColor"));
                    // bool.ToString() wrote "True" with a capital T.
                    if (PlayerPrefs.GetString(T + "DefaultSuit") == "True")
                    {
                       DefaultSuit.SetActive(true);
                    }
                    else
                    {
                        DefaultSuit.SetActive(false);
                    }
                }
            }
        }
        yield return new WaitForSeconds(0.00f);
    }
    /// <summary>
    /// Removes the keys of the worn items and marks slot k as Deleted so that navigation skips it.
    /// The view then moves to a neighbouring outfit if an arrow is showing.
    /// </summary>
    public void DeleteCurrent()
    {
        string s = PlayerPrefs.GetString("SavedCharacter" + k);
        for (int i = 0; i < WearedStuff.transform.GetChildCount(); i++)
        {
            for (int j = 0; j < WearedStuff.transform.GetChild(i).GetChildCount(); j++)
            {
                if (PlayerPrefs.GetString("Parent " + s + i) == "true" && PlayerPrefs.GetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + "Child " + s) == "true")
                {
                    PlayerPrefs.DeleteKey(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + "Child " + s) ;
                    PlayerPrefs.DeleteKey(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + s) ;
                    PlayerPrefs.DeleteKey(s + "BodyColor");
                }
            }
            PlayerPrefs.DeleteKey("Parent " + s + i);
        }
        PlayerPrefs.DeleteKey("SavedCharacter" + k);
        PlayerPrefs.SetString("Deleted"+k, "true");
        if (left.activeInHierarchy)
        {
            ShowSavedCharacterPrevious();
        }
        else if (right.activeInHierarchy)
        {
            ShowSavedCharacterNext();
        }
        else
        {
            ResetAll(false);
            MainBody.SetActive(false);
            CharacterDisplayName.text = string.Empty;
        }
    }
    /// <summary>
    /// A true argument leaves eyes and mouth as they are. False shows them again.
    /// </summary>
    public void ResetAll(bool check)
    {
        for (int i = 0; i < WearedStuff.transform.GetChildCount(); i++)
        {
            for (int j = 0; j < WearedStuff.transform.GetChild(i).GetChildCount(); j++)
            {
                WearedStuff.transform.GetChild(i).GetChild(j).gameObject.SetActive(false);
                WearedStuff.transform.GetChild(i).GetChild(j).GetComponent<Image>().color = Color.white;
            }
        }
        for (int i = 0; i < SelectedItems.transform.GetChildCount(); i++)
        {
            for (int j = 0; j < SelectedItems.transform.GetChild(i).GetChild(0).GetChild(0).GetChildCount();j++)
            {
                print(SelectedItems.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).name);
                if(SelectedItems.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<UnityEngine.UI.Button>())
                {
                    SelectedItems.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<UnityEngine.UI.Button>().interactable = true;
                    Color temp = SelectedItems.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<Image>().color;
                    temp.a = 1;
                    SelectedItems.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<Image>().color = temp;
                }
                else
                {                
                    Color temp = SelectedItems.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<Image>().color;
                    temp.a = 1;
                    SelectedItems.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<Image>().color = temp;
                    SelectedItems.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetChild(0).GetComponent<UnityEngine.UI.Button>().interactable = true;
                }
            }
        }
        if (check)
        {

        }
        else
        {
          FindObjectOfType<GameManager>().Eyes.SetActive(true);
            FindObjectOfType<GameManager>().Mouth.SetActive(true);
        }
        FindObjectOfType<GameManager>().CharacterBodyColor.GetComponent<Image>().color = JustResetColor.color;
        DefaultSuit.SetActive(true);
    }
    public void SaveStuff()
    {
        // Rejects a name that is already saved in slots 0 to CurrentSavedCharacter. An empty name
        // also shows CharacterNameExists.
        bool check = false;
        print(PlayerPrefs.GetInt("CurrentSavedCharacter"));
        for(int i =0; i <= PlayerPrefs.GetInt("CurrentSavedCharacter");i++)
        {
            print(PlayerPrefs.GetString("SavedCharacter" + i));
            if (PlayerPrefs.GetString("SavedCharacter" + i) == SaveCharacterName.text)
            {
                check = true;
            }
        }
        if (SaveCharacterName.text.Length > 0 && !check)
        {
            // The counter is raised before writing, so the first save lands in slot 1, and slot
            // numbers are never reused.
            PlayerPrefs.SetInt("CurrentSavedCharacter", PlayerPrefs.GetInt("CurrentSavedCharacter") + 1);
            PlayerPrefs.SetString("SavedCharacter" + PlayerPrefs.GetInt("CurrentSavedCharacter"), SaveCharacterName.text);

            for (int i = 0; i < WearedStuff.transform.GetChildCount(); i++)
            {
                for (int j = 0; j < WearedStuff.transform.GetChild(i).GetChildCount(); j++)
                {
                    if (WearedStuff.transform.GetChild(i).GetChild(j).gameObject.activeInHierarchy)
                    {
                        PlayerPrefs.SetString("Parent " + SaveCharacterName.text + i, "true");
                        PlayerPrefs.SetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + "Child " + SaveCharacterName.text, "true");
                        PlayerPrefs.SetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + SaveCharacterName.text, ColorToHex(WearedStuff.transform.GetChild(i).GetChild(j).GetComponent<Image>().color));
                        // Body colour and suit are written only inside the item loop, so an outfit
                        // with no active item stores neither.
                        PlayerPrefs.SetString(SaveCharacterName.text + "BodyColor", ColorToHex(MainBody.GetComponent<Image>().color));
                        PlayerPrefs.SetString(SaveCharacterName.text + "DefaultSuit", DefaultSuit.activeInHierarchy.ToString());
                    }
                }
            }
        }
        else
        {
            CharacterNameExists.SetActive(true);
        }
    }
    /// <summary>
    /// Alpha is dropped. For example, (255,128,0) gives "FF8000".
    /// </summary>
    string ColorToHex(Color32 color)
    {
        string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        return hex;
    }


    /// <summary>
    /// Needs at least six hex digits, and shorter input throws. Alpha is always 255. For example,
    /// "FF8000" gives (255,128,0,255).
    /// </summary>
    Color HexToColor(string hex)
    {

        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }

}

/*
 * Saves the worn outfit to a new slot, browses saved outfits slot by slot with left and right
 * arrows, and deletes them. SaveStuff raises CurrentSavedCharacter and writes the name and item
 * keys, while ShowSavedCharacter reads them back onto the WearedStuff children after ResetAll has
 * cleared them. The navigation methods change the shared slot index and restart that coroutine,
 * and deletion leaves a Deleted marker that the arrow checks step over. showingSaved tracks
 * whether the body sits at SaveCenter, and backtocustomize returns it to CustomizeLeft.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Outfits live in PlayerPrefs. Each name sits in "SavedCharacter"+slot, and the item, colour and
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
    /// <summary>
    /// True while the body sits at SaveCenter. ShowSavedCharacter sets it and backtocustomize
    /// clears it, so the body is moved only once per browsing session.
    /// </summary>
    bool showingSaved;
    /// <summary>
    /// Index of the slot being shown, read as the suffix of the SavedCharacter and Deleted keys.
    /// backtocustomize puts it back to 0.
    /// </summary>
    int slot;
    void Start()
    {
    }
    /// <summary>
    /// Clears the worn items but keeps the face, then moves forward one slot. ShowSavedCharacter
    /// then skips any further empty slots.
    /// </summary>
    public void ShowSavedCharacterNext()
    {
        ResetAll(true);
        slot++;
        StartCoroutine(ShowSavedCharacter());
    }

    /// <summary>
    /// Steps slot back over slots marked Deleted, then one more. For example, slot 5 with slots 4
    /// and 3 deleted ends at slot 2.
    /// </summary>
    public void ShowSavedCharacterPrevious()
    {
        while (true)
        {
            if (PlayerPrefs.GetString("Deleted" + (slot - 1)) == "true")
            {
                left.SetActive(true);
                slot--;
            }
            else
            {
                slot--;
                break;
            }
        }
        // ResetAll runs after slot has moved. Passing true leaves the eyes and mouth as they were.
        ResetAll(true);
        StartCoroutine(ShowSavedCharacter());
    }
    public void backtocustomize ()
    {
        // Acts only after ShowSavedCharacter() has moved the body to SaveCenter.
        if(showingSaved)
        {
            MainBody.GetComponent<RectTransform>().position = CustomizeLeft.GetComponent<RectTransform>().position;
            slot = 0;
            bool itemActive = false;
            // Looks only at child 7 of WearedStuff. If none of its items is active, the eyes and
            // mouth are shown again.
            for (int i = 0; i < WearedStuff.transform.GetChild(7).GetChildCount(); i++)
            {
                if(WearedStuff.transform.GetChild(7).GetChild(i).gameObject.activeInHierarchy)
                {
                    itemActive = true;
                }
            }
            if(!itemActive)
            {
                GetComponent<GameManager>().Eyes.SetActive(true);
                GetComponent<GameManager>().Mouth.SetActive(true);
            }
            showingSaved = false;
        }
    }
    IEnumerator ShowSavedCharacter()
    {

        // Moves the body only on the first call of a browsing session.
        if(!showingSaved)
        {
            MainBody.GetComponent<RectTransform>().position = SaveCenter.GetComponent<RectTransform>().position;
            showingSaved = true;
        }
        // Hides the item choices while a saved outfit is displayed.
        Choices.SetActive(false);
        if (PlayerPrefs.GetString("Deleted" + (slot + 1)) == "true")
        {
            right.SetActive(true);
        }
        string characterName;
        // Skips empty slots upward from the current one. It stops at 500, which leaves
        // characterName empty.
        while (true)
        {
            characterName = PlayerPrefs.GetString("SavedCharacter" + slot);
            if (characterName == string.Empty)
            {
                slot++;
                if(slot>=500)
                {
                    break;
                }
            }
            else
            {
                break;
            }            
        }
        CharacterDisplayName.text = characterName;
        print (characterName);
        // The arrows first reflect only the direct neighbours. The loops below can turn them back
        // on past runs of deleted slots.
        if (PlayerPrefs.GetString("SavedCharacter" + (slot + 1)) != string.Empty)
        {
            right.SetActive(true);
        }
        else
        {
            right.SetActive(false);
        }

        if (PlayerPrefs.GetString("SavedCharacter" + (slot - 1)) != string.Empty)
        {
            left.SetActive(true);
        }
        else
        {
            left.SetActive(false);
        }
        // Looks past runs of deleted slots, with at most 100 checks. For example, slot 2 with slots
        // 3 and 4 deleted and slot 5 saved still shows the right arrow.
        int m = 1;
        for (int i = 0; i < 100; i++)
        {
            if (PlayerPrefs.GetString("Deleted" + (slot + m)) == "true")
            {
                m++;
                if(PlayerPrefs.GetString("SavedCharacter" + (slot +m)) != string.Empty)
                {
                    right.SetActive(true);
                }
            }
        }
        // Mirrors the right-hand scan. For example, slot 5 with slot 4 deleted and slot 3 saved
        // shows the left arrow: n becomes 2 and SavedCharacter3 is not empty.
        int n = 1;
        for (int i = 0; i < 100; i++)
        {
            if (PlayerPrefs.GetString("Deleted" + (slot - n)) == "true")
            {
                n++;
                if (PlayerPrefs.GetString("SavedCharacter" + (slot - n)) != string.Empty)
                {
                    left.SetActive(true);
                }
            }
        }

        // If no name was found, it moves on to the next slot when the right arrow is showing, and
        // otherwise hides the body.
        if (characterName.Length > 0)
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
        // Restores each item whose category flag (Parent, name, category index) and item flag are
        // both true, and applies its saved hex colour. The body colour and the suit state are
        // applied only inside this check, so they are restored only when at least one item was
        // saved.
        for (int i = 0; i < WearedStuff.transform.GetChildCount(); i++)
        {
            for (int j = 0; j < WearedStuff.transform.GetChild(i).GetChildCount(); j++)
            {
                if (PlayerPrefs.GetString("Parent " + characterName + i) == "true" && PlayerPrefs.GetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + "Child " + characterName) == "true")
                {
                    WearedStuff.transform.GetChild(i).GetChild(j).gameObject.SetActive(true);
                    WearedStuff.transform.GetChild(i).GetChild(j).GetComponent<Image>().color = HexToColor(PlayerPrefs.GetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + characterName));
                    MainBody.GetComponent<Image>().color = HexToColor(PlayerPrefs.GetString(characterName + "BodyColor"));
                    // SaveStuff stores bool.ToString(), which gives "True" or "False", hence the
                    // capitalised comparison.
                    if (PlayerPrefs.GetString(characterName + "DefaultSuit") == "True")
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
        // StartCoroutine runs everything above synchronously, up to this first yield.
        yield return new WaitForSeconds(0.00f);
    }
    /// <summary>
    /// Removes the keys of the worn items and marks the current slot as Deleted so that navigation
    /// skips it. The view then moves to a neighbouring outfit if an arrow is showing.
    /// </summary>
    public void DeleteCurrent()
    {
        // Builds the same key patterns as SaveStuff, so only items that were saved as worn have
        // their item and colour keys removed.
        string characterName = PlayerPrefs.GetString("SavedCharacter" + slot);
        for (int i = 0; i < WearedStuff.transform.GetChildCount(); i++)
        {
            for (int j = 0; j < WearedStuff.transform.GetChild(i).GetChildCount(); j++)
            {
                if (PlayerPrefs.GetString("Parent " + characterName + i) == "true" && PlayerPrefs.GetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + "Child " + characterName) == "true")
                {
                    PlayerPrefs.DeleteKey(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + "Child " + characterName) ;
                    PlayerPrefs.DeleteKey(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + characterName) ;
                    PlayerPrefs.DeleteKey(characterName + "BodyColor");
                }
            }
            // Removed for every category index, whether or not it held a worn item.
            PlayerPrefs.DeleteKey("Parent " + characterName + i);
        }
        PlayerPrefs.DeleteKey("SavedCharacter" + slot);
        // The name key is gone, so ShowSavedCharacter sees this slot as empty, and the marker lets
        // the arrow checks step over it.
        PlayerPrefs.SetString("Deleted"+slot, "true");
        // The arrows still show the state from the last display, so the view moves left first,
        // then right, and otherwise clears to an empty view.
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
    /// Hides every worn item and sets its colour to white. It also makes every item in the
    /// selection panels interactable and fully opaque, takes the body colour from JustResetColor
    /// and shows the default suit. When keepFace is false, it also shows the eyes and mouth.
    /// </summary>
    public void ResetAll(bool keepFace)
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
            // Each SelectedItems child holds its items under GetChild(0).GetChild(0). An item
            // without its own Button has one on its first child, and that button is enabled
            // instead.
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
        if (keepFace)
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
    /// <summary>
    /// Compares the name with slots 0 through CurrentSavedCharacter. Slots whose name key was
    /// deleted read as empty, so those names can be used again. An empty or taken name shows
    /// CharacterNameExists instead.
    /// </summary>
    public void SaveStuff()
    {
        bool nameTaken = false;
        print(PlayerPrefs.GetInt("CurrentSavedCharacter"));
        for(int i =0; i <= PlayerPrefs.GetInt("CurrentSavedCharacter");i++)
        {
            print(PlayerPrefs.GetString("SavedCharacter" + i));
            if (PlayerPrefs.GetString("SavedCharacter" + i) == SaveCharacterName.text)
            {
                nameTaken = true;
            }
        }
        if (SaveCharacterName.text.Length > 0 && !nameTaken)
        {
            // The counter is raised before the name is written, so with no stored counter (read as
            // 0) the first outfit goes to slot 1.
            PlayerPrefs.SetInt("CurrentSavedCharacter", PlayerPrefs.GetInt("CurrentSavedCharacter") + 1);
            PlayerPrefs.SetString("SavedCharacter" + PlayerPrefs.GetInt("CurrentSavedCharacter"), SaveCharacterName.text);

            for (int i = 0; i < WearedStuff.transform.GetChildCount(); i++)
            {
                for (int j = 0; j < WearedStuff.transform.GetChild(i).GetChildCount(); j++)
                {
                    if (WearedStuff.transform.GetChild(i).GetChild(j).gameObject.activeInHierarchy)
                    {
                        // For each active item, writes the category flag, the item flag and the
                        // item colour, keyed by category name, item name and outfit name. The body
                        // colour and suit state are written again on every match, with the same
                        // values.
                        PlayerPrefs.SetString("Parent " + SaveCharacterName.text + i, "true");
                        PlayerPrefs.SetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + "Child " + SaveCharacterName.text, "true");
                        PlayerPrefs.SetString(WearedStuff.transform.GetChild(i).name + WearedStuff.transform.GetChild(i).GetChild(j).name + SaveCharacterName.text, ColorToHex(WearedStuff.transform.GetChild(i).GetChild(j).GetComponent<Image>().color));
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
    /// Writes the red, green and blue bytes as six upper-case hex digits and drops alpha. For
    /// example, pure red becomes FF0000 after Color is converted to Color32, which maps 0–1 to
    /// 0–255.
    /// </summary>
    string ColorToHex(Color32 color)
    {
        return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
    }


    /// <summary>
    /// Reads the six digits written by ColorToHex and returns an opaque colour. A string shorter
    /// than six characters, such as an empty one from a missing key, makes Substring throw.
    /// </summary>
    Color HexToColor(string hex)
    {

        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }

}

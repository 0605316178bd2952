/*
 * Drives the mission screens in three languages (English, Simple Chinese and Traditional Chinese),
 * chosen by the "Language" string in PlayerPrefs. Start first fills the Chinese gem texts and the
 * gem sprites by cycling through five-entry arrays. TextLabour and ChangeMissionText relabel the
 * menus, and OpenMissionDetails fills the detail panel for one mission index. MissionComplete
 * reads the same PlayerPrefs keys ("SelectedMission", "MissionNo", "Armor" and "25Check") to grant
 * rewards and unlock the next mission, so OpenMissionDetails must store the selected mission
 * first. MakeTinyCharacter mirrors the clothes worn by a large character onto a small copy shown
 * with the details.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.UI;

public class LevelScript : MonoBehaviour
{
    //English Mission Text
    [Header("English Text")]

    public string[] missionText;

    //Simple Chinese
    [Header("Simple Chinese")]
    public string[] missionTextChineseSimple;
    //Traditional Chinese

    [Header("Traditional Chinese")]
    public string[] missionTextChineseTraditional;


    /// <summary>
    /// The three mission-complete arrays are indexed by mission from 0, like missionText.
    /// OpenMissionDetails reads the English array for English, the next one for Traditional Chinese
    /// and the last one for Simple Chinese.
    /// </summary>
    [Header("English Mission Complete")]
    public string[] MissionCompleteTextEnglish;
    [Header("Traditional Chinese Mission Complete")]
    public string[] MissionCompleteTextChineseTraditional;
    [Header("Simple Chinese Mission Complete")]
    public string[] MissionCompleteChineseTraditional;

    //ENGLISH
    [Header("Gem Details")]
    public string[] GemDetails;
    //Simple CHINESE
    [Header("Simple Chinese Gem Details")]
    public string[] GemDetailsSimpleChinese;
    //Traditional Chinese
    [Header("Traditional Chinese Gem Details")]
    public string[] GemDetailsTraditionalChinese;

    //Simple CHINESE
    [Header("Simple Chinese 5 Gem Details")]
    public string[] FiveGemDetailsSimpleChinese;
    //Traditional Chinese
    [Header("Traditional Chinese 5 Gem Details")]
    public string[] FiveGemDetailsTraditionalChinese;



    /// <summary>
    /// Picked by language, not by mission: index 0 for English, 1 for Traditional Chinese and 2 for
    /// Simple Chinese.
    /// </summary>
    public string[] SignatureTexts;
    /// <summary>
    /// Overwritten in Start from GemImages5 for every index below the length of
    /// GemDetailsSimpleChinese, so sprites assigned here for those indexes are replaced.
    /// </summary>
    public Sprite[] GemImages;
    /// <summary>
    /// Read by Start in a cycle of five, so indexes 0 to 4 must exist; the two FiveGemDetails
    /// arrays need the same five entries.
    /// </summary>
    public Sprite[] GemImages5;
    /// <summary>
    /// Index 0 is used for English, 1 for Simple Chinese and 2 for Traditional Chinese throughout
    /// the class.
    /// </summary>
    public Font[] languagefonts;


    public Image GemIMAGE;

    /// <summary>
    /// Its Button is made non-interactable when a mission is completed; nothing in this class turns
    /// it back on.
    /// </summary>
    public GameObject BACKBACK;
    public GameObject MissionDetails;
    /// <summary>
    /// BigWeardClothes and SmallWearedClothes are matched by position: item j of category i in one
    /// corresponds to the same indexes in the other, so the small hierarchy needs at least as many
    /// children at each level.
    /// </summary>
    public GameObject BigWeardClothes;
    public GameObject SmallWearedClothes;
    /// <summary>
    /// Each child is a mission button whose child 0 holds a label made of a word, a space and a
    /// number; children 1 and 2 are hidden and shown when the mission unlocks.
    /// </summary>
    public GameObject MissionContent;
    /// <summary>
    /// Child 1 is shown only when a completion earns armor, and hidden otherwise.
    /// </summary>
    public GameObject MissionCompleteDialogue;
    /// <summary>
    /// Shown at most once, guarded by the 25Check key.
    /// </summary>
    public GameObject Mission25GameObject;

    public Text missionTextField, GemDetailText, SignatureText, LevelCompleteText;
    public Text MissionNo;

    //Text for Languages
    public Text EnterYourName;
    public Text PleaseSign, CharacterName, Submit, SavedCharacter, Missions, Ebook, MusicVideo, Save, Mission25Text;
    public Text EnterCharacterName, Save2, PreMissionText;
    public Text CharacterNameExistsText;

    public Text RestorePurchases;
    public InputField SignatureField, MissionCompleteField;

    void Start()
    {
        // Walks fiveGem through 0 to 4 and back to 0, so the five entries repeat across all
        // missions. For example, index 7 and index 12 both get entry 2.
        int fiveGem = 0;
        // The loop bound is the Simple Chinese gem array, so GemDetailsTraditionalChinese and
        // GemImages must be at least that long. The English GemDetails are left as assigned.
        for (int i = 0; i < GemDetailsSimpleChinese.Length; i++)
        {
            if (fiveGem == 5)
            {
                fiveGem = 0;
            }
            GemDetailsSimpleChinese[i] = FiveGemDetailsSimpleChinese[fiveGem];
            GemDetailsTraditionalChinese[i] = FiveGemDetailsTraditionalChinese[fiveGem];
            GemImages[i] = GemImages5[fiveGem];
            fiveGem++;

        }
    }

    /// <summary>
    /// Sets the fixed interface labels and their fonts for the stored language. An unset or unknown
    /// value matches no branch and leaves every label as it was.
    /// </summary>
    public void TextLabour()
    {
        if (PlayerPrefs.GetString("Language") == "English")
        {
            EnterYourName.text = "Enter your name";
            EnterYourName.font = languagefonts[0];

            PleaseSign.text = "Please Sign";
            PleaseSign.font = languagefonts[0];

            CharacterName.text = "Enter name here...";
            CharacterName.font = languagefonts[0];

            Submit.text = "Submit";
            Submit.font = languagefonts[0];

            SavedCharacter.text = "Saved Characters";
            SavedCharacter.font = languagefonts[0];

            Missions.text = "Missions";
            Missions.font = languagefonts[0];

            Ebook.text = "Book for $4.99 only";
            Ebook.font = languagefonts[0];

            MusicVideo.text = "Music Video";
            MusicVideo.font = languagefonts[0];

            Save.text = "Save";
            Save.font = languagefonts[0];

            Save2.text = "Save";
            Save2.font = languagefonts[0];

            EnterCharacterName.text = "Enter character name";
            EnterCharacterName.font = languagefonts[0];
            Mission25Text.text = "You DID it! You have completed all 25 missions! The key is YOU! Keep up the good work, and check for new missions next time!";
            Mission25Text.font = languagefonts[0];

            PreMissionText.text = "Hello! We will be sending you off to do some cool and challenging missions! Find an adult as your missions coach who will guide and help you. Once you have completed your mission, ask them to sign, and you can access to the next mission! Good luck, and we're cheering you on!";
            PreMissionText.font = languagefonts[0];

            CharacterNameExistsText.text = "Name already exists or inputfield is empty";
            CharacterNameExistsText.font = languagefonts[0];

            RestorePurchases.text = "Restore purchases ";
            RestorePurchases.font = languagefonts[0];

        }

        else if (PlayerPrefs.GetString("Language") == "SimpleChinese")
        {
            EnterYourName.text = "请在此输入名称";
            EnterYourName.font = languagefonts[1];

            PleaseSign.text = "请签名";
            PleaseSign.font = languagefonts[1];

            CharacterName.text = "请在此输入名称";
            CharacterName.font = languagefonts[1];

            Submit.text = "提交";
            Submit.font = languagefonts[1];

            SavedCharacter.text = "角色储存";
            SavedCharacter.font = languagefonts[1];

            Missions.text = "任务";
            Missions.font = languagefonts[1];

            Ebook.text = "电子绘本 $4.99USD";
            Ebook.font = languagefonts[1];

            MusicVideo.text = "主题曲MV";
            MusicVideo.font = languagefonts[1];

            Save.text = "储存";
            Save.font = languagefonts[1];

            Save2.text = "储存";
            Save2.font = languagefonts[1];

            EnterCharacterName.text = "请输入角色名字";
            EnterCharacterName.font = languagefonts[1];

            Mission25Text.text = "恭喜你来完成了25个特别的任务, 你知道吗! 其实你就是锁匙! 加油啊!";
            Mission25Text.font = languagefonts[1];

            PreMissionText.text = "你好！每一天你将会收到一个 艰辛的任务! 请找一位大人做你的任务教练, 教练将会帮助你。当你完成任务, 请找教练签名, 就可以过关！任务即将开始！";
            PreMissionText.font = languagefonts[1];

            CharacterNameExistsText.text = "名字不能重复或留空";
            CharacterNameExistsText.font = languagefonts[1];

            RestorePurchases.text = "恢复购买";
            RestorePurchases.font = languagefonts[1];

        }

        else if (PlayerPrefs.GetString("Language") == "TraditionalChinese")
        {
            EnterYourName.text = "請在輸入名稱";
            EnterYourName.font = languagefonts[2];

            PleaseSign.text = "請簽名";
            PleaseSign.font = languagefonts[2];


            CharacterName.text = "請在輸入名稱";
            CharacterName.font = languagefonts[2];

            Submit.text = "提交";
            Submit.font = languagefonts[2];

            SavedCharacter.text = "角色儲存";
            SavedCharacter.font = languagefonts[2];

            Missions.text = "任務";
            Missions.font = languagefonts[2];

            Ebook.text = "電子繪本 $4.99USD";
            Ebook.font = languagefonts[2];

            MusicVideo.text = "主題曲MV";
            MusicVideo.font = languagefonts[2];

            Save.text = "儲存";
            Save.font = languagefonts[2];

            Save2.text = "儲存";
            Save2.font = languagefonts[2];

            EnterCharacterName.text = "請輸入角色名字";
            EnterCharacterName.font = languagefonts[2];

            Mission25Text.text = "恭喜你來完成了25個特別的任務, 你知道嗎! 其實你就是鎖匙! 加油啊!";
            Mission25Text.font = languagefonts[2];

            PreMissionText.text = "你好！每一天你將會收到一個 艱辛的任務! 請找一位大人做你的任務教練, 教練將會幫助你。當你完成任務, 請找教練簽名, 就可以過關！ 任務即將開始！";
            PreMissionText.font = languagefonts[2];

            CharacterNameExistsText.text = "名字不能重複或留空";
            CharacterNameExistsText.font = languagefonts[2];

            RestorePurchases.text = "恢復購買";
            RestorePurchases.font = languagefonts[2];

        }

    }

    /// <summary>
    /// Relabels each mission button in the current language and unlocks every mission up to the
    /// saved one. Any other language gives 0, so the buttons are labelled in English.
    /// </summary>
    public void ChangeMissionText()
    {
        int language = 0;
        if (PlayerPrefs.GetString("Language") == "English")
        {
            language = 0;
        }
        else if (PlayerPrefs.GetString("Language") == "SimpleChinese")
        {
            language = 1;
        }

        else if (PlayerPrefs.GetString("Language") == "TraditionalChinese")
        {
            language = 2;
        }

        for (int i = 0; i < MissionContent.transform.GetChildCount(); i++)
        {
            // Keeps only the second space-separated word of the current label, so the number
            // survives relabelling into any language: "Mission 3" yields "3". Every label must
            // contain a space, or words has a single entry and indexing words[1] throws.
            string[] words = MissionContent.transform.GetChild(i).GetChild(0).GetComponent<Text>().text.Split(' ');
            string number = words[1];
            if (language == 0)
            {
                MissionContent.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = "Mission" + " " + number;
                MissionContent.transform.GetChild(i).GetChild(0).GetComponent<Text>().font = languagefonts[0];
            }

            else if (language == 1)
            {
                MissionContent.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = "任务" + " " + number;
                MissionContent.transform.GetChild(i).GetChild(0).GetComponent<Text>().font = languagefonts[1];
            }

            else if (language == 2)
            {
                MissionContent.transform.GetChild(i).GetChild(0).GetComponent<Text>() .text = "任務" + " " + number;
                MissionContent.transform.GetChild(i).GetChild(0).GetComponent<Text>().font = languagefonts[2];
            }

        }

        // The bound is inclusive: with MissionNo at 4, buttons 0 to 4 are unlocked. MissionContent
        // therefore needs more children than the stored value.
        for (int i = 0; i <= PlayerPrefs.GetInt("MissionNo"); i++)
        {
            MissionContent.transform.GetChild(i).GetComponent<Button>().interactable = true;
            MissionContent.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
            MissionContent.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Stores the chosen index in SelectedMission before anything else, because MissionComplete
    /// later reads it from there.
    /// </summary>
    public void OpenMissionDetails(int i)
    {
        // 100 is a special argument meaning the mission after the stored one. With SelectedMission
        // at 3, i becomes 4 and 4 is saved.
        if (i == 100)
        {
            i = PlayerPrefs.GetInt("SelectedMission") + 1;
            PlayerPrefs.SetInt("SelectedMission", i);
        }
        else
        {
            PlayerPrefs.SetInt("SelectedMission", i);
        }
        print(i);
        // Refreshes the small character before the panel is shown.
        MakeTinyCharacter();
        MissionDetails.SetActive(true);


        //Main Script

        if (i < 25)
        {

            // Only indexes below 25 fill the panel; 25 or more still opens it with whatever
            // content it held before. The English branch leaves the name and signature prompts
            // untouched, while both Chinese branches empty them.
            if (PlayerPrefs.GetString("Language") == "English")
            {
                missionTextField.font = languagefonts[0];
                missionTextField.text = missionText[i];


                GemDetailText.text = GemDetails[i];
                GemDetailText.font = languagefonts[0];
                SignatureText.text = SignatureTexts[0];
                SignatureText.font = languagefonts[0];
                LevelCompleteText.text = MissionCompleteTextEnglish[i];
                LevelCompleteText.font = languagefonts[0];
                // Shows the number from 1, so index 0 displays as Mission 1. Unlike the Chinese
                // branches, this branch keeps the current MissionNo font.
                MissionNo.text = "Mission " + (i + 1);

            }

            else if (PlayerPrefs.GetString("Language") == "SimpleChinese")
            {
                missionTextField.font = languagefonts[1];
                missionTextField.text = missionTextChineseSimple[i];

                GemDetailText.font = languagefonts[1];
                GemDetailText.text = GemDetailsSimpleChinese[i];
                SignatureText.text = SignatureTexts[2];
                SignatureText.font = languagefonts[1];
                LevelCompleteText.text = MissionCompleteChineseTraditional[i];
                LevelCompleteText.font = languagefonts[1];
                MissionNo.text = "任务 " + (i + 1);
                MissionNo.font = languagefonts[1];
                EnterYourName.text = string.Empty;
                EnterYourName.font = languagefonts[1];
                PleaseSign.text = string.Empty;
                PleaseSign.font = languagefonts[1];
                CharacterName.text = string.Empty;
                CharacterName.font = languagefonts[1];
            }

            else if (PlayerPrefs.GetString("Language") == "TraditionalChinese")
            {
                missionTextField.font = languagefonts[2];
                missionTextField.text = missionTextChineseTraditional[i];

                GemDetailText.text = GemDetailsTraditionalChinese[i];
                GemDetailText.font = languagefonts[2];
                SignatureText.text = SignatureTexts[1];
                SignatureText.font = languagefonts[2];
                LevelCompleteText.text = MissionCompleteTextChineseTraditional[i];
                LevelCompleteText.font = languagefonts[2];
                MissionNo.text = "任務 " + (i + 1);
                MissionNo.font = languagefonts[2];
                EnterYourName.text = string.Empty;
                EnterYourName.font = languagefonts[2];
                PleaseSign.text = string.Empty;
                PleaseSign.font = languagefonts[2];
                CharacterName.text = string.Empty;
                CharacterName.font = languagefonts[2];
            }


            // Assigned for any stored language once i is below 25, including a language that
            // matched no branch above.
            GemIMAGE.sprite = GemImages[i];
        }
    }
    public void MissionComplete()
    {
        // Proceeds only when the field holds at least two characters; an empty or one-character
        // entry does nothing.
        if (MissionCompleteField.text.Length > 1)
        {
            BACKBACK.GetComponent<Button>().interactable = false;
            MissionCompleteDialogue.SetActive(true);
            print((PlayerPrefs.GetInt("SelectedMission") + 1) % 5);
            // Rewards only the furthest unlocked mission, and only when its 1-based number is a
            // multiple of 5, that is, indexes 4, 9, 14, 19 and 24. MissionNo is read here before
            // it is raised below, so replaying an earlier fifth mission gives no armor.
            if (PlayerPrefs.GetInt("SelectedMission") == PlayerPrefs.GetInt("MissionNo") && (PlayerPrefs.GetInt("SelectedMission") + 1) % 5 == 0)
            {
                // Armor steps from 0 to 1, then by 2 to 3, 5, 7 and 9. At 8 or more nothing is
                // added, so the five rewards end at 9.
                if (PlayerPrefs.GetInt("Armor") < 8)
                {
                    if (PlayerPrefs.GetInt("Armor") == 0)
                    {
                        print(PlayerPrefs.GetInt("Armor"));
                        PlayerPrefs.SetInt("Armor", PlayerPrefs.GetInt("Armor") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Armor", PlayerPrefs.GetInt("Armor") + 2);
                    }
                }
                MissionCompleteDialogue.transform.GetChild(1).gameObject.SetActive(true);

            }
            else
            {
                MissionCompleteDialogue.transform.GetChild(1).gameObject.SetActive(false);
            }
            // While below 24, the mission after the selected one is unlocked; replaying an older
            // mission keeps the saved progress.
            if (PlayerPrefs.GetInt("MissionNo") < 24)
            {
                PlayerPrefs.SetInt("MissionNo", Math.Max(PlayerPrefs.GetInt("MissionNo"), PlayerPrefs.GetInt("SelectedMission") + 1));
            }

            else
            {
                // A MissionNo of 24 is the last index. The final message is shown on the first
                // completion at that point, and 25Check keeps later completions from showing it
                // again.
                if (PlayerPrefs.GetInt("25Check") == 0)
                {
                    Mission25GameObject.SetActive(true);
                    PlayerPrefs.SetInt("25Check", 1);
                }
            }
            print(PlayerPrefs.GetInt("MissionNo"));
        }

    }
    public void MakeTinyCharacter()
    {
        print("jere");
        // The first pass hides every small item, so an item taken off the big character does not
        // stay visible on the small one.
        for (int i = 0; i < BigWeardClothes.transform.GetChildCount(); i++)
        {
            for (int j = 0; j < BigWeardClothes.transform.GetChild(i).GetChildCount(); j++)
            {
                SmallWearedClothes.transform.GetChild(i).GetChild(j).gameObject.SetActive(false);
            }

        }
        for (int i = 0; i < BigWeardClothes.transform.GetChildCount(); i++)
        {
            for (int j = 0; j < BigWeardClothes.transform.GetChild(i).GetChildCount(); j++)
            {
                // activeInHierarchy is false if any parent is inactive, so items under a hidden
                // category are not copied.
                if (BigWeardClothes.transform.GetChild(i).GetChild(j).gameObject.activeInHierarchy)
                {
                    print("asdasdasd");
                    // Only the tint is copied; each small item keeps whatever sprite it already
                    // has.
                    SmallWearedClothes.transform.GetChild(i).GetChild(j).GetComponent<Image>().color = BigWeardClothes.transform.GetChild(i).GetChild(j).GetComponent<Image>().color;
                    SmallWearedClothes.transform.GetChild(i).GetChild(j).gameObject.SetActive(true);
                }
            }
        }
        // The small character's own base Image is shown only while the DefaultSuit of the first
        // Delete_Save found in the scene is active.
        if (FindObjectOfType<Delete_Save>().DefaultSuit.activeInHierarchy)
        {
            SmallWearedClothes.GetComponent<Image>().enabled = true;
        }
        else
        {
            SmallWearedClothes.GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Opens a fixed book store page through Application.OpenURL, whatever the language.
    /// </summary>
    public void EbookURL()
    {
        Application.OpenURL("https://book-store.example/book/");
    }
    public void VideoUrl()
    {
        // Each language opens its own video page; an unknown or unset language opens nothing.
        if (PlayerPrefs.GetString("Language") == "English")
        {
            Application.OpenURL("https://www.youtube.com/watch?v=8rwSf103upo");

        }

        else if (PlayerPrefs.GetString("Language") == "TraditionalChinese")
        {
            Application.OpenURL("https://www.youtube.com/watch?v=oe5BEdki6sY");
        }

        else if (PlayerPrefs.GetString("Language") == "SimpleChinese")
        {
            Application.OpenURL("https://www.weibo.com/tv/v/HusIem7mf?fid=1034:4372601837952907");
        }
    }
}

// The host's part: builds the scene that the scripts expect, joined as the game joins it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Every object goes through Make, which registers it by name. Wire can only match objects that
/// already exist, so each script is wired after the objects its fields name have been made.
/// </summary>
public static class Scene
{
    /// <summary>The length of one frame, in seconds.</summary>
    public const float Frame = 0.1f;
    /// <summary>
    /// The map is filled by Make and read by Wire; Build replaces it on each call.
    /// </summary>
    static Dictionary<string, GameObject> objects;

    /// <summary>Clears the world and builds the scene; returns every object by its unique name.</summary>
    public static Dictionary<string, GameObject> Build()
    {
        // The world is cleared first, so a second Build keeps no old objects, preferences,
        // coroutines or clock time.
        Engine.Clear();
        objects = new Dictionary<string, GameObject>();

        // Dress-up: the character, the saved outfits and the item buttons.
        var customize = Make("Customize");
        var mainBody = Make<Image>("MainBody", customize).gameObject;
        Make("DefaultSuit", mainBody);
        Make("Eyes", mainBody);
        Make("Mouth", mainBody);
        var wearedStuff = Make("WearedStuff", mainBody);
        // WearedStuff gets Group0 to Group7, each with two hidden items, for example Group3
        // holding Item30 and Item31.
        Wardrobe(wearedStuff, "");
        var selectedItems = Make("SelectedItems", customize);
        for (int i = 0; i < 8; i++)
        {
            // Each choice nests ItemChoice, ItemScroll and ItemButtons. For i = 3 this makes
            // ItemButton30, with its Button and Image on one object, and ItemButton31, an Image
            // whose child ItemButton31Press holds the Button.
            var buttons = Make("ItemButtons" + i, Make("ItemScroll" + i, Make("ItemChoice" + i, selectedItems)));
            Make<Button>("ItemButton" + i + "0", buttons).gameObject.AddComponent<Image>();
            Make<Button>("ItemButton" + i + "1Press", Make<Image>("ItemButton" + i + "1", buttons).gameObject);
        }
        Make("SaveCenter", customize).transform.position = new Vector3(0, 0, 0);
        // The chained assignment puts both MainBody and CustomizeLeft at (-300, 0, 0), while
        // SaveCenter stays at the origin; the tests compare MainBody against these two positions.
        mainBody.transform.position = Make("CustomizeLeft", customize).transform.position = new Vector3(-300, 0, 0);
        Make("Choices", customize);
        Make("SavedRight", customize, false);
        Make("SavedLeft", customize, false);
        Make("Delete", customize);
        Make<Text>("CharacterNameExistsText", Make("CharacterNameExists", customize, false));
        Make<InputField>("SaveCharacterName", customize);
        Make<Text>("CharacterDisplayName", customize);
        Make<Image>("JustResetColor", customize).color = new Color(1, 0.8f, 0.6f);
        Make<Image>("CharacterBodyColor", customize).color = new Color(0.6f, 0.4f, 0.2f);
        // Customize is active, so adding the script runs any OnEnable it has at once, before Wire
        // fills its fields; its Start waits for the next Engine.Step.
        var deleteSave = customize.AddComponent<Delete_Save>();
        Wire(deleteSave);
        // These fields are set by hand because their names, right and left, name no object in the
        // scene.
        deleteSave.right = objects["SavedRight"];
        deleteSave.left = objects["SavedLeft"];
        Wire(customize.AddComponent<GameManager>());

        // Missions: labels, details, the completion dialogue and the mission list.
        var levels = Make("Levels");
        // Each label is a Text under Levels, named so that Wire can match a LevelScript field of
        // the same name.
        foreach (var label in new[] { "EnterYourName", "PleaseSign", "CharacterName", "Submit", "SavedCharacter", "Missions", "Ebook", "MusicVideo", "Save", "EnterCharacterName", "Save2", "PreMissionText", "RestorePurchases" })
        {
            Make<Text>(label, levels);
        }
        Make<Button>("BACKBACK", levels);
        var missionDetails = Make("MissionDetails", levels, false);
        foreach (var text in new[] { "missionTextField", "GemDetailText", "SignatureText", "LevelCompleteText", "MissionNo" })
        {
            Make<Text>(text, missionDetails);
        }
        Make<Image>("GemIMAGE", missionDetails);
        Make<InputField>("MissionCompleteField", missionDetails);
        Make<InputField>("SignatureField", missionDetails);
        Wardrobe(Make<Image>("SmallWearedClothes", missionDetails).gameObject, "Small");
        var dialogue = Make("MissionCompleteDialogue", levels, false);
        Make("DialoguePanel", dialogue);
        var armorEarned = Make("ArmorEarned", dialogue, false);
        // ArmorEarned is hidden, so EnableChild gets no OnEnable until both it and
        // MissionCompleteDialogue are active.
        for (int n = 1; n <= 9; n++)
        {
            Make("ArmorPiece" + n, armorEarned);
        }
        armorEarned.AddComponent<EnableChild>();
        Make<Text>("Mission25Text", Make("Mission25GameObject", levels, false));
        var missionList = Make("MissionList", levels, false);
        var missionContent = Make("MissionContent", missionList);
        // Each of the 25 missions starts locked: it is not interactable, its Animator is off, its
        // label reads "Mission n", Lock is shown and Open is hidden.
        for (int n = 1; n <= 25; n++)
        {
            var mission = Make<Button>("Mission" + n, missionContent);
            mission.interactable = false;
            mission.gameObject.AddComponent<Animator>().enabled = false;
            Make<Text>("Mission" + n + "Label", mission.gameObject).text = "Mission " + n;
            Make("Mission" + n + "Lock", mission.gameObject);
            Make("Mission" + n + "Open", mission.gameObject, false);
        }
        missionList.AddComponent<playanimations>().Content = missionContent;
        // Levels is active, so any OnEnable runs before Wire and before the arrays below are set;
        // Start sees them all on the next step.
        var level = levels.AddComponent<LevelScript>();
        Wire(level);
        level.BigWeardClothes = wearedStuff;
        // Texts gives placeholder strings, here "English mission 1" through "English mission 25".
        level.missionText = Texts("English mission");
        level.missionTextChineseSimple = Texts("SimpleChinese mission");
        level.missionTextChineseTraditional = Texts("TraditionalChinese mission");
        level.MissionCompleteTextEnglish = Texts("English complete");
        level.MissionCompleteTextChineseTraditional = Texts("TraditionalChinese complete");
        level.MissionCompleteChineseTraditional = Texts("SimpleChinese complete");
        level.GemDetails = Texts("English gem");
        // These two arrays start as 25 nulls; the tests expect them to read from the five-entry
        // texts set below.
        level.GemDetailsSimpleChinese = new string[25];
        level.GemDetailsTraditionalChinese = new string[25];
        level.FiveGemDetailsSimpleChinese = Texts("SimpleChinese gem", 5);
        level.FiveGemDetailsTraditionalChinese = Texts("TraditionalChinese gem", 5);
        level.SignatureTexts = new[] { "English signature", "TraditionalChinese signature", "SimpleChinese signature" };
        level.GemImages = Texts("Gem").Select(name => new Sprite { name = name }).ToArray();
        level.GemImages5 = Texts("FiveGem", 5).Select(name => new Sprite { name = name }).ToArray();
        level.languagefonts = new[] { "English", "SimpleChinese", "TraditionalChinese" }.Select(name => new Font { name = name }).ToArray();

        // Armour choices.
        var armors = Make("Armors", null, false);
        for (int n = 1; n <= 9; n++)
        {
            var armor = Make<Animator>("Armor" + n, armors);
            armor.enabled = false;
            armor.gameObject.AddComponent<Button>().interactable = false;
            var script = armor.gameObject.AddComponent<ArmorScript>();
            script.armorNo = n;
            script.Name = "Armor" + n;
        }

        // The e-book: its pages are the only children of Book.
        var book = Make("Book");
        for (int n = 1; n <= 5; n++)
        {
            Make("Page" + n, book, n == 1);
        }
        var pages = book.AddComponent<ebookPages>();
        // The arrows are root objects rather than children of Book, so Book's children stay only
        // the pages.
        pages.right = Make("BookRight");
        pages.left = Make("BookLeft", null, false);

        // The music video.
        var video = Make<VideoPlayer>("Video", null);
        var prepare = video.gameObject.AddComponent<PreprareVideo>();
        prepare.videoPlayer = video;
        prepare.audiosource = Make<AudioSource>("Soundtrack", null);
        // VideoImage and its parent VideoPanel both start hidden.
        prepare.rawimage = Make<RawImage>("VideoImage", Make("VideoPanel", null, false), false);
        return objects;
    }

    /// <summary>That much game time passes, frame by frame.</summary>
    public static void Wait(float seconds)
    {
        // The time is rounded to whole frames: 1 second gives 10 frames and 1.5 seconds gives 15,
        // while zero or a negative time gives none.
        for (int frames = (int)System.Math.Round(seconds / Frame); frames > 0; frames--)
        {
            Engine.Step(Frame);
        }
    }

    /// <summary>A colour as RRGGBB, as the host shows it.</summary>
    public static string Hex(Color color)
    {
        // The conversion clamps each channel and rounds it to 0–255, and alpha is dropped: (1,
        // 0.5, 0) gives 255, 128 and 0, which is "FF8000".
        Color32 c = color;
        return $"{c.r:X2}{c.g:X2}{c.b:X2}";
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        // A null parent leaves the object at the root.
        o.transform.SetParent(parent?.transform);
        // Activity is set after parenting and before Make<T> adds a component, so a script only
        // gets OnEnable if its object is active in the hierarchy.
        o.SetActive(active);
        // Add throws on a duplicate, so every name in the scene must be unique.
        objects.Add(name, o);
        return o;
    }

    static T Make<T>(string name, GameObject parent, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>Eight groups of two hidden items; group 7 is what covers the face.</summary>
    static void Wardrobe(GameObject clothes, string prefix)
    {
        // With the prefix "Small" this makes SmallGroup0 to SmallGroup7, each with two hidden
        // items such as SmallItem30 and SmallItem31.
        for (int i = 0; i < 8; i++)
        {
            var group = Make(prefix + "Group" + i, clothes);
            for (int j = 0; j < 2; j++)
            {
                Make<Image>(prefix + "Item" + i + j, group, false);
            }
        }
    }

    /// <summary>
    /// Texts("Gem") gives "Gem 1" through "Gem 25"; a count of 5 stops at "Gem 5".
    /// </summary>
    static string[] Texts(string what, int count = 25) => Enumerable.Range(1, count).Select(n => what + " " + n).ToArray();

    /// <summary>Points each field of a script at the object named after it, as the Inspector does.</summary>
    static void Wire(Component script)
    {
        // GetFields returns public fields only, and a field is matched only when its name equals
        // an object's name exactly.
        foreach (var field in script.GetType().GetFields())
        {
            if (typeof(Object).IsAssignableFrom(field.FieldType) && objects.TryGetValue(field.Name, out var o))
            {
                // A GameObject field gets the object itself; any other field gets the first
                // component of a fitting type, and First throws when the object has none.
                field.SetValue(script, field.FieldType == typeof(GameObject) ? o : o.GetComponents<Component>().First(field.FieldType.IsInstanceOfType));
            }
        }
    }
}

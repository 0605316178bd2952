/*
 * Each test drives one game behaviour through the built scene. It sets preferences or object
 * state, then calls a script method or toggles an object's activity the way a button or the engine
 * would. Where a coroutine is involved it lets frames pass with Scene.Wait, and then it checks
 * components, activity and saved preferences. Scripts get OnEnable only when their object enters
 * the active hierarchy, so several tests set preferences first and only then activate the object
 * whose scripts read them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>One short test a job of shared/JOBS.md, started as the engine or a button starts it.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void Job01_ArmourOptionsUnlock()
    {
        // With Armor at 3 and Armor2 marked "true", armours 1 to 3 are expected to be interactable
        // and only the unmarked ones to animate, while Armor4 stays locked and still.
        PlayerPrefs.SetInt("Armor", 3);
        PlayerPrefs.SetString("Armor2", "true");
        scene["Armors"].SetActive(true);
        Assert.True(Get<Button>("Armor1").interactable && Get<Animator>("Armor1").enabled);
        Assert.True(Get<Button>("Armor2").interactable && !Get<Animator>("Armor2").enabled);
        Assert.True(Get<Button>("Armor3").interactable && Get<Animator>("Armor3").enabled);
        Assert.False(Get<Button>("Armor4").interactable || Get<Animator>("Armor4").enabled);
    }

    [Fact]
    public void Job02_ArmourViewed()
    {
        PlayerPrefs.SetInt("Armor", 1);
        scene["Armors"].SetActive(true);
        // After viewing, Armor1 is expected to be marked "true" and stopped, and to stay stopped
        // when Armors is hidden and shown again, which makes the scripts read the mark anew.
        Get<ArmorScript>("Armor1").DisableAnimation("");
        Assert.Equal("true", PlayerPrefs.GetString("Armor1"));
        Assert.False(Get<Animator>("Armor1").enabled);
        scene["Armors"].SetActive(false);
        scene["Armors"].SetActive(true);
        Assert.False(Get<Animator>("Armor1").enabled);
    }

    [Fact]
    public void Job03_NewlyEarnedArmourShown()
    {
        PlayerPrefs.SetInt("Armor", 3);
        // The dialogue is activated first so that ArmorEarned enters the active hierarchy on the
        // next line; with Armor at 3, only pieces 2 and 3 are expected to show.
        scene["MissionCompleteDialogue"].SetActive(true);
        scene["ArmorEarned"].SetActive(true);
        var shown = Enumerable.Range(1, 9).Where(n => Shown("ArmorPiece" + n));
        Assert.Equal(new[] { 2, 3 }, shown);
    }

    [Fact]
    public void Job04_MissionButtonsAnimateIn()
    {
        scene["MissionList"].SetActive(true);
        // Each one-second wait is 10 frames, and one more mission button is expected to start
        // animating per second.
        Scene.Wait(1);
        Assert.True(Get<Animator>("Mission1").enabled);
        Assert.False(Get<Animator>("Mission2").enabled);
        Scene.Wait(1);
        Assert.True(Get<Animator>("Mission2").enabled);
        Assert.False(Get<Animator>("Mission3").enabled);
    }

    [Fact]
    public void Job05_MusicVideo()
    {
        var video = Get<PreprareVideo>("Video");
        var player = Get<VideoPlayer>("Video");
        var audio = Get<AudioSource>("Soundtrack");
        // The soundtrack's old time of 3 is expected to reset to 0. The panel stays hidden until
        // frames pass, and then the image shows the player's own texture.
        audio.time = 3;
        video.PlayVideo();
        Assert.False(Shown("VideoPanel"));
        Scene.Wait(1);
        Assert.True(Shown("VideoImage"));
        Assert.Same(player.texture, Get<RawImage>("VideoImage").texture);
        Assert.True(player.isPlaying && audio.isPlaying);
        Assert.Equal(0, audio.time);
        Scene.Wait(2);
        // The two-second wait ticks 20 frames of 0.1 s on both the playing player and the source,
        // so both read 2; skipping forward gives 7 and skipping back gives 2 again.
        video.Forward5sec();
        Assert.Equal(7, player.time, 3);
        Assert.Equal(7, audio.time, 3);
        video.Reverse5sec();
        Assert.Equal(2, player.time, 3);
        Assert.Equal(2, audio.time, 3);
        video.stopvideo();
        Assert.False(player.isPlaying);
    }

    [Fact]
    public void Job06_EbookPages()
    {
        var book = Get<ebookPages>("Book");
        // The book starts on Page1. Three Next calls reach Page4 and two Previous calls return to
        // Page2, with both arrows expected to show at every step.
        foreach (var (flip, page, left, right) in new (Action, int, bool, bool)[]
        {
            (book.Next, 2, true, true), (book.Next, 3, true, true), (book.Next, 4, true, true),
            (book.Previous, 3, true, true), (book.Previous, 2, true, true),
        })
        {
            flip();
            Assert.True(Shown("Page" + page));
            Assert.Equal((left, right), (Shown("BookLeft"), Shown("BookRight")));
        }
    }

    [Fact]
    public void Job07_SaveAnOutfit()
    {
        scene["Item30"].SetActive(true);
        // The worn item is in group 3. Saving as "Ann" is expected to store the name, a "Parent
        // Ann3" mark for the group, a child mark for the item, and its colour (1, 0.5, 0) as
        // "FF8000".
        Get<Image>("Item30").color = new Color(1, 0.5f, 0);
        Get<InputField>("SaveCharacterName").text = "Ann";
        Customize.SaveStuff();
        Assert.Equal("Ann", PlayerPrefs.GetString("SavedCharacter1"));
        Assert.Equal("true", PlayerPrefs.GetString("Parent Ann3"));
        Assert.Equal("true", PlayerPrefs.GetString("Group3Item30Child Ann"));
        Assert.Equal("FF8000", PlayerPrefs.GetString("Group3Item30Ann"));
        Assert.False(scene["CharacterNameExists"].activeSelf);

        // Saving the same name again is expected to show the name-exists notice and to leave the
        // count at 1 with no second entry.
        Customize.SaveStuff();
        Assert.True(scene["CharacterNameExists"].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentSavedCharacter"));
        Assert.Equal("", PlayerPrefs.GetString("SavedCharacter2"));
    }

    [Fact]
    public void Job08_BrowseSavedOutfits()
    {
        Get<Image>("Item00").color = new Color(0, 0.5f, 1);
        scene["Item00"].SetActive(true);
        scene["DefaultSuit"].SetActive(false);
        Get<InputField>("SaveCharacterName").text = "Ann";
        Customize.SaveStuff();
        SaveOutfit("Bob", "Item10");

        // Showing the first saved outfit is expected to move MainBody to SaveCenter, hide Choices,
        // and restore Ann's items and the colour (0, 0.5, 1), which is "0080FF". On the first of
        // two outfits only the right arrow shows, and on the last only the left.
        Customize.ShowSavedCharacterNext();
        Assert.Equal(scene["SaveCenter"].transform.position, scene["MainBody"].transform.position);
        Assert.False(Shown("Choices"));
        Assert.Equal("Ann", Get<Text>("CharacterDisplayName").text);
        Assert.True(Shown("Item00") && !Shown("Item10") && !Shown("DefaultSuit"));
        Assert.Equal("0080FF", Scene.Hex(Get<Image>("Item00").color));
        Assert.True(Shown("SavedRight") && !Shown("SavedLeft"));

        Customize.ShowSavedCharacterNext();
        Assert.Equal("Bob", Get<Text>("CharacterDisplayName").text);
        Assert.True(Shown("Item10") && !Shown("Item00") && Shown("DefaultSuit"));
        Assert.True(Shown("SavedLeft") && !Shown("SavedRight"));

        Customize.ShowSavedCharacterPrevious();
        Assert.Equal("Ann", Get<Text>("CharacterDisplayName").text);
    }

    [Fact]
    public void Job09_DeleteASavedOutfit()
    {
        SaveOutfit("Ann", "Item00");
        SaveOutfit("Bob", "Item10", "Item11");
        // Two Next calls show the second outfit, Bob's, which is the one deleted first.
        Customize.ShowSavedCharacterNext();
        Customize.ShowSavedCharacterNext();

        // Deleting is expected to clear Bob's name and both item keys, mark "Deleted2" and show
        // Ann. Deleting Ann as well leaves no name and hides MainBody.
        Customize.DeleteCurrent();
        Assert.Equal("", PlayerPrefs.GetString("SavedCharacter2"));
        Assert.Equal("true", PlayerPrefs.GetString("Deleted2"));
        Assert.Equal("", PlayerPrefs.GetString("Group1Item10Child Bob"));
        Assert.Equal("", PlayerPrefs.GetString("Group1Item11Child Bob"));
        Assert.Equal("Ann", Get<Text>("CharacterDisplayName").text);

        Customize.DeleteCurrent();
        Assert.Equal("", Get<Text>("CharacterDisplayName").text);
        Assert.False(Shown("MainBody"));
    }

    [Fact]
    public void Job10_BackToCustomizing()
    {
        SaveOutfit("Ann", "Item00");
        Customize.ShowSavedCharacterNext();
        scene["Eyes"].SetActive(false);
        scene["Mouth"].SetActive(false);
        // Going back is expected to return MainBody to CustomizeLeft and show Eyes and Mouth
        // again.
        Customize.backtocustomize();
        Assert.Equal(scene["CustomizeLeft"].transform.position, scene["MainBody"].transform.position);
        Assert.True(Shown("Eyes") && Shown("Mouth"));

        Get<Button>("ItemButton00").interactable = false;
        Get<Button>("ItemButton01Press").interactable = false;
        Get<Image>("ItemButton10").color = new Color(1, 1, 1, 0.5f);
        Get<Image>("CharacterBodyColor").color = new Color(0, 0, 0);
        scene["Eyes"].SetActive(false);
        // Each change before the reset is expected to be undone: items hidden, both kinds of item
        // button interactable again, alpha back to 1, body colour equal to JustResetColor, and
        // Eyes shown.
        Customize.ResetAll(false);
        Assert.False(Shown("Item00"));
        Assert.True(Get<Button>("ItemButton00").interactable && Get<Button>("ItemButton01Press").interactable);
        Assert.Equal(1, Get<Image>("ItemButton10").color.a);
        Assert.Equal(Get<Image>("JustResetColor").color, Get<Image>("CharacterBodyColor").color);
        Assert.True(Shown("Eyes"));
    }

    [Fact]
    public void Job11_GemTextsAndImagesPerMission()
    {
        // Index 7 is expected to hold the third of the five SimpleChinese texts, index 24 the
        // fifth TraditionalChinese text, and GemImages index 5 the first of the five sprites
        // instead of "Gem 6".
        Assert.Equal("SimpleChinese gem 3", Levels.GemDetailsSimpleChinese[7]);
        Assert.Equal("TraditionalChinese gem 5", Levels.GemDetailsTraditionalChinese[24]);
        Assert.Equal("FiveGem 1", Levels.GemImages[5].name);
    }

    [Theory]
    [InlineData("English", "Restore purchases ")]
    [InlineData("SimpleChinese", "恢复购买")]
    [InlineData("TraditionalChinese", "恢復購買")]
    public void Job12_InterfaceLanguage(string language, string restorePurchases)
    {
        PlayerPrefs.SetString("Language", language);
        // The expected English text ends with a space. The label list includes
        // CharacterNameExistsText and Mission25Text, which are not under Levels.
        Levels.TextLabour();
        Assert.Equal(restorePurchases, Get<Text>("RestorePurchases").text);
        var labels = new[] { "EnterYourName", "PleaseSign", "CharacterName", "Submit", "SavedCharacter", "Missions", "Ebook", "MusicVideo", "Save", "Save2", "EnterCharacterName", "Mission25Text", "PreMissionText", "CharacterNameExistsText", "RestorePurchases" };
        Assert.All(labels, label => Assert.Equal(language, Get<Text>(label).font.name));
    }

    [Fact]
    public void Job13_MissionList()
    {
        PlayerPrefs.SetString("Language", "SimpleChinese");
        PlayerPrefs.SetInt("MissionNo", 2);
        // With MissionNo at 2, Mission3 is expected to open with the language's label and font,
        // while Mission4 stays locked.
        Levels.ChangeMissionText();
        Assert.Equal("任务 3", Get<Text>("Mission3Label").text);
        Assert.Equal("SimpleChinese", Get<Text>("Mission3Label").font.name);
        Assert.True(Get<Button>("Mission3").interactable && !scene["Mission3Lock"].activeSelf && scene["Mission3Open"].activeSelf);
        Assert.False(Get<Button>("Mission4").interactable || !scene["Mission4Lock"].activeSelf);
    }

    [Theory]
    [InlineData("English", "Mission 7")]
    [InlineData("SimpleChinese", "任务 7")]
    [InlineData("TraditionalChinese", "任務 7")]
    public void Job14_MissionDetails(string language, string number)
    {
        PlayerPrefs.SetString("Language", language);
        scene["Item20"].SetActive(true);
        Get<Image>("Item20").color = new Color(1, 0, 0);
        // Index 6 is mission 7, so every text is expected to end in 7. The worn Item20 and its red
        // colour are expected to be copied to SmallItem20.
        Levels.OpenMissionDetails(6);
        Assert.Equal(6, PlayerPrefs.GetInt("SelectedMission"));
        Assert.True(Shown("SmallItem20"));
        Assert.Equal("FF0000", Scene.Hex(Get<Image>("SmallItem20").color));
        Assert.True(Shown("MissionDetails"));
        Assert.Equal(language + " mission 7", Get<Text>("missionTextField").text);
        Assert.Equal(language + " signature", Get<Text>("SignatureText").text);
        Assert.Equal(language + " complete 7", Get<Text>("LevelCompleteText").text);
        Assert.StartsWith(language + " gem ", Get<Text>("GemDetailText").text);
        Assert.Equal(number, Get<Text>("MissionNo").text);
        Assert.Equal(language, Get<Text>("missionTextField").font.name);
        Assert.Same(Levels.GemImages[6], Get<Image>("GemIMAGE").sprite);
    }

    [Fact]
    public void Job15_MissionSignedOff()
    {
        PlayerPrefs.SetInt("MissionNo", 4);
        // Completing mission index 4 is expected to disable the back button, show the dialogue
        // with the first armour piece, set Armor to 1 and raise MissionNo from 4 to 5.
        Levels.OpenMissionDetails(4);
        Get<InputField>("MissionCompleteField").text = "Coach";
        Levels.MissionComplete();
        Assert.False(Get<Button>("BACKBACK").interactable);
        Assert.True(Shown("MissionCompleteDialogue") && Shown("ArmorEarned") && Shown("ArmorPiece1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Armor"));
        Assert.Equal(5, PlayerPrefs.GetInt("MissionNo"));
    }

    [Theory]
    [InlineData("English", "https://www.youtube.com/watch?v=8rwSf103upo")]
    [InlineData("SimpleChinese", "https://www.weibo.com/tv/v/HusIem7mf?fid=1034:4372601837952907")]
    [InlineData("TraditionalChinese", "https://www.youtube.com/watch?v=oe5BEdki6sY")]
    public void Job16_BookAndMusicVideoOnline(string language, string video)
    {
        var output = new StringWriter();
        var console = Console.Out;
        // The console is redirected because the stub's OpenURL prints each address as a line. The
        // book address is expected to be the same in every language, followed by that language's
        // video address.
        Console.SetOut(output);
        PlayerPrefs.SetString("Language", language);
        Levels.EbookURL();
        Levels.VideoUrl();
        Console.SetOut(console);
        Assert.Equal("https://book-store.example/book/\n" + video + "\n", output.ToString());
    }
}

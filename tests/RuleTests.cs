/*
 * xUnit tests that group the rules of the game's scripts by script. Each test gets its scene and
 * first frame from SceneTest, drives a script through its public methods, and then checks the
 * result through Shown, Text labels, components and PlayerPrefs. The first class covers browsing
 * and deleting saved outfits. The second covers signing off missions and the armour earned. The
 * third covers armour pieces, mission-button animators, video rewind and book paging.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>The rules and branches that the jobs rest on, grouped by script.</summary>
public class DeleteSaveRules : SceneTest
{
    [Fact]
    public void BrowsingSkipsARunOfDeletedSlotsBothWays()
    {
        // Saves four outfits in the order Ann, Bob, Cal, Dee, each wearing Item00.
        foreach (var name in new[] { "Ann", "Bob", "Cal", "Dee" })
        {
            SaveOutfit(name, "Item00");
        }
        // Two Next steps and a delete remove Bob, so the following Next must land on Cal.
        Customize.ShowSavedCharacterNext();
        Customize.ShowSavedCharacterNext();
        Customize.DeleteCurrent();
        Customize.ShowSavedCharacterNext();
        Assert.Equal("Cal", Get<Text>("CharacterDisplayName").text);
        Customize.DeleteCurrent();
        // Once Cal is also deleted, the display falls back to Ann and the right arrow stays
        // available.
        Assert.Equal("Ann", Get<Text>("CharacterDisplayName").text);
        Assert.True(Shown("SavedRight"));

        Customize.ShowSavedCharacterNext();
        // Next from Ann skips both deleted slots to reach Dee, and Previous skips them again on
        // the way back.
        Assert.Equal("Dee", Get<Text>("CharacterDisplayName").text);
        Assert.True(Shown("SavedLeft"));
        Customize.ShowSavedCharacterPrevious();
        Assert.Equal("Ann", Get<Text>("CharacterDisplayName").text);
    }

    [Fact]
    public void BrowsingWithNothingSavedHidesTheBody()
    {
        // With no saved outfits, browsing hides the body and both browse arrows instead of showing
        // an empty slot.
        Customize.ShowSavedCharacterNext();
        Assert.False(Shown("MainBody"));
        Assert.False(Shown("SavedRight") || Shown("SavedLeft"));
    }

    [Fact]
    public void AFaceCoveringOutfitKeepsEyesAndMouthHidden()
    {
        SaveOutfit("Mask", "Item71");
        // Eyes and mouth start hidden, so the check at the end shows that returning to customize
        // does not turn them back on.
        scene["Eyes"].SetActive(false);
        scene["Mouth"].SetActive(false);
        Customize.ShowSavedCharacterNext();
        Customize.backtocustomize();
        // Going back to customize moves the body to the CustomizeLeft anchor.
        Assert.Equal(scene["CustomizeLeft"].transform.position, scene["MainBody"].transform.position);
        Assert.False(Shown("Eyes") || Shown("Mouth"));
    }
}

public class LevelScriptRules : SceneTest
{
    /// <summary>
    /// Opens the mission, types the signature into the field and presses complete, the same path a
    /// player takes.
    /// </summary>
    void SignOff(int mission, string signature = "Coach")
    {
        Levels.OpenMissionDetails(mission);
        Get<InputField>("MissionCompleteField").text = signature;
        Levels.MissionComplete();
    }

    [Fact]
    public void AOneCharacterSignatureIsIgnored()
    {
        SignOff(0, "C");
        Assert.False(Shown("MissionCompleteDialogue"));
        // The signature is too short, so no dialogue opens and MissionNo stays at its starting
        // value of 0.
        Assert.Equal(0, PlayerPrefs.GetInt("MissionNo"));
    }

    [Fact]
    public void ReplayingAnOlderFifthMissionGivesNoArmour()
    {
        // Progress already sits past mission index 4, so signing that mission off again counts as
        // a replay.
        PlayerPrefs.SetInt("MissionNo", 9);
        scene["ArmorEarned"].SetActive(true); // left on by an earlier award
        SignOff(4);
        Assert.Equal(0, PlayerPrefs.GetInt("Armor"));
        Assert.Equal(9, PlayerPrefs.GetInt("MissionNo"));
        Assert.False(Shown("ArmorEarned"));
    }

    [Fact]
    public void ArmourStopsAtNineAndTheLastScreenShowsOnce()
    {
        // Signs off missions 0 to 24 in order and records Armor after each one.
        var armour = Enumerable.Range(0, 25).Select(mission =>
        {
            SignOff(mission);
            return PlayerPrefs.GetInt("Armor");
        }).ToArray();
        // Every fifth mission adds two armour, starting from one: 1, 3, 5, 7, 9.
        Assert.Equal(new[] { 1, 3, 5, 7, 9 }, new[] { armour[4], armour[9], armour[14], armour[19], armour[24] });
        Assert.Equal(0, armour[3]);
        Assert.True(Shown("Mission25GameObject"));

        scene["Mission25GameObject"].SetActive(false);
        // Repeating the last mission keeps armour at nine and does not show the final screen
        // again.
        SignOff(24);
        Assert.Equal(9, PlayerPrefs.GetInt("Armor"));
        Assert.False(Shown("Mission25GameObject"));
    }

    [Fact]
    public void OpeningTheNextMissionAdvancesTheSelection()
    {
        PlayerPrefs.SetString("Language", "English");
        Levels.OpenMissionDetails(3);
        // A second open call moves the selection one step on from 3, whatever number it is given;
        // the label shows the index plus one.
        Levels.OpenMissionDetails(100);
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedMission"));
        Assert.Equal("Mission 5", Get<Text>("MissionNo").text);
    }

    [Fact]
    public void AnUnknownLanguageLabelsTheMissionListInEnglish()
    {
        PlayerPrefs.SetString("Language", "SimpleChinese");
        Levels.ChangeMissionText();
        // A language that is not recognised falls back to English for both the text and the font.
        PlayerPrefs.SetString("Language", "French");
        Levels.ChangeMissionText();
        Assert.Equal("Mission 12", Get<Text>("Mission12Label").text);
        Assert.Equal("English", Get<Text>("Mission12Label").font.name);
    }
}

public class SmallScriptRules : SceneTest
{
    [Theory]
    [InlineData(0, new int[0])]
    [InlineData(1, new[] { 1 })]
    public void EarlyArmourShowsOnlyWhatWasEarned(int armor, int[] pieces)
    {
        // Armor 0 shows no pieces and Armor 1 shows only ArmorPiece1.
        PlayerPrefs.SetInt("Armor", armor);
        scene["MissionCompleteDialogue"].SetActive(true);
        scene["ArmorEarned"].SetActive(true);
        Assert.Equal(pieces, Enumerable.Range(1, 9).Where(n => Shown("ArmorPiece" + n)));
    }

    [Fact]
    public void MissionButtonsCarryOnWhereTheyStopped()
    {
        scene["MissionList"].SetActive(true);
        Scene.Wait(2);
        scene["MissionList"].SetActive(false);
        Scene.Wait(3);
        // While the list is hidden, later buttons do not start animating.
        Assert.False(Get<Animator>("Mission3").enabled);
        scene["MissionList"].SetActive(true);
        Scene.Wait(1);
        // On reopening, the animation carries on at Mission3 rather than jumping ahead to
        // Mission4.
        Assert.True(Get<Animator>("Mission3").enabled);
        Assert.False(Get<Animator>("Mission4").enabled);
    }

    [Fact]
    public void RewindingAtThreeSecondsDoesNothing()
    {
        Get<VideoPlayer>("Video").time = 3;
        // Rewinding from 3 seconds would go below zero, so the time is left unchanged.
        Get<PreprareVideo>("Video").Reverse5sec();
        Assert.Equal(3, Get<VideoPlayer>("Video").time);
    }

    [Fact]
    public void TheBookStopsAtEitherEnd()
    {
        var book = Get<ebookPages>("Book");
        // Previous on the first page and Next on the last page both leave the page as it is and
        // hide the arrow at that end.
        book.Previous();
        Assert.True(Shown("Page1"));
        for (int flip = 0; flip < 4; flip++)
        {
            book.Next();
        }
        Assert.True(Shown("Page5") && !Shown("BookRight"));
        book.Next();
        Assert.True(Shown("Page5"));
        for (int flip = 0; flip < 4; flip++)
        {
            book.Previous();
        }
        Assert.True(Shown("Page1") && !Shown("BookLeft"));
    }
}

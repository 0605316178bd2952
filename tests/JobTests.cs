using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's world is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One short test a job of shared/JOBS.md, on the example's scene.</summary>
public class JobTests
{
    readonly Dictionary<string, GameObject> scene = Scene.Build();

    public JobTests() => Engine.Step(Scene.Frame);

    T Get<T>(string name) => scene[name].GetComponent<T>();

    [Fact]
    public void Job07_SaveAnOutfit()
    {
        scene["Item30"].SetActive(true);
        Get<Image>("Item30").color = new Color(1, 0.5f, 0);
        Get<InputField>("SaveCharacterName").text = "Ann";
        Get<Delete_Save>("Customize").SaveStuff();
        Assert.Equal("Ann", PlayerPrefs.GetString("SavedCharacter1"));
        Assert.Equal("true", PlayerPrefs.GetString("Parent Ann3"));
        Assert.Equal("true", PlayerPrefs.GetString("Group3Item30Child Ann"));
        Assert.Equal("FF8000", PlayerPrefs.GetString("Group3Item30Ann"));
        Assert.False(scene["CharacterNameExists"].activeSelf);

        Get<Delete_Save>("Customize").SaveStuff();
        Assert.True(scene["CharacterNameExists"].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentSavedCharacter"));
        Assert.Equal("", PlayerPrefs.GetString("SavedCharacter2"));
    }
}

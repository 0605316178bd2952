using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's world is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the example's scene and runs its first frame, as the host does.</summary>
public abstract class SceneTest
{
    protected readonly Dictionary<string, GameObject> scene = Scene.Build();

    protected SceneTest() => Engine.Step(Scene.Frame);

    protected T Get<T>(string name) => scene[name].GetComponent<T>();
    protected Delete_Save Customize => Get<Delete_Save>("Customize");
    protected LevelScript Levels => Get<LevelScript>("Levels");
    protected bool Shown(string name) => scene[name].activeInHierarchy;

    /// <summary>Takes everything off, puts the items on and saves the outfit under the name.</summary>
    protected void SaveOutfit(string name, params string[] items)
    {
        Customize.ResetAll(false);
        foreach (var item in items)
        {
            scene[item].SetActive(true);
        }
        Get<InputField>("SaveCharacterName").text = name;
        Customize.SaveStuff();
    }
}

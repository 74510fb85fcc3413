using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, on a new engine with nothing saved and no ad loaded.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        AdManager.rewardBasedVideo = null;
        AdManager.interstitial = null;
        AdManager.checkShowAds = false;
        Scenes.Start();
    }

    protected static void Do(params string[] actions)
    {
        foreach (string action in actions)
            Program.Do(action);
    }

    protected static Control_Script Menu { get { return Control_Script.Instance; } }
    protected static Play_Song Song { get { return Play_Song.Instance; } }

    protected static Key_node Key(string name)
    {
        return Scenes.Keys.Find(k => k.name == name);
    }
}

using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example afresh and plays it through the engine stand-in.</summary>
static class Play
{
    /// <summary>With build, the scene is built by it in place of the example's builder.</summary>
    public static void Scene(int buildIndex, Action prefs = null, Action build = null)
    {
        PlayerPrefs.DeleteAll();
        prefs?.Invoke();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.quitting = false;
        Application.openedURL = null;
        Program.RegisterScenes();
        if (build != null)
        {
            EngineHost.RegisterScene(buildIndex, build);
        }
        EngineHost.LoadScene(buildIndex);
        EngineHost.Run(0.1f);
    }

    public static void Click(string path) => Assert.True(EngineHost.Click(GameObject.Find(path)), "no button at " + path);

    public static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    public static bool Shown(string path) => GameObject.Find(path);

    /// <summary>Partway through a load, the loading panel's percentage text agrees with its bar.</summary>
    public static void TextFollowsBar(string panel)
    {
        float fill = GameObject.Find(panel + "/Bar").GetComponent<Image>().fillAmount;
        Assert.InRange(fill, 0.1f, 0.9f);
        Assert.Equal((int)(fill * 100) + "%", Text(panel + "/Percent"));
    }
}

using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, time running and no input, and may build "Main" as the
/// example does.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        SceneManager.LoadScene("Test");
        Time.timeScale = 1f;
        Input.ResetInputAxes();
    }

    protected static MainScene StartMain()
    {
        MainScene main = Scenes.BuildMain();
        Engine.Frame(0f);
        return main;
    }

    protected static void Run(float seconds, float step = 0.02f)
    {
        for (int i = 0; i < Math.Round(seconds / step); i++)
        {
            Engine.Frame(step);
        }
    }
}

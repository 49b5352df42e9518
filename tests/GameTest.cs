using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, time running and no input.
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

    protected static void Run(float seconds, float step = 0.02f) => Scenes.Run(seconds, step);
}

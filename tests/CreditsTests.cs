/*
 * Builds the credits scene and steps its timeline in quarter-second frames. It checks which
 * developer picture is enabled and which voice clip plays at 1, 2, 5 and 16.75 seconds, then
 * expects the Main scene at 17.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CreditsTests : GameTest
{
    [Fact]
    public void Credits_ShowEachDeveloperThenPlayTheirClip_ThenLoadMain()
    {
        AudioSource voice = Scenes.BuildCredits(out Image[] pictures).GetComponent<AudioSource>();
        // A zero-length frame lets the built scene initialise before any time passes, as StartMain
        // does.
        Engine.Frame(0f);
        Run(1f, 0.25f);
        Assert.True(pictures[0].enabled);
        Assert.False(voice.isPlaying);
        Run(1f, 0.25f);
        Assert.Equal("Developer1", voice.clip.name);
        Assert.True(voice.isPlaying);
        Run(3f, 0.25f);
        Assert.Equal(new[] { false, true, false, false }, pictures.Select(picture => picture.enabled));
        Run(11.75f, 0.25f);
        Assert.Equal("Developer4", voice.clip.name);
        Run(0.25f, 0.25f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }
}

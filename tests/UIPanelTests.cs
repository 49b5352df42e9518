/*
 * Exercises the panel UI of a freshly built main scene by raising open and close events, calling
 * the UI's button methods and advancing time in fixed steps. The checks cover the scale animation,
 * time scale, the input blocker, sibling order, stacking rules, button punches, the loading screen
 * and the Santino selector.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UIPanelTests : GameTest
{
    readonly MainScene main;

    public UIPanelTests() => main = StartMain();

    /// <summary>
    /// Panel IDs whose panels are currently shown, in the order the dictionary enumerates its keys.
    /// </summary>
    PanelID[] Shown => main.panels.Keys.Where(main.Shown).ToArray();

    [Fact]
    public void DoScalePanel_ClosesAtStart_OverItsScaleDuration()
    {
        Run(0.125f, 0.0625f);
        // Settings closes over 0.25 s, so halfway, after two 0.0625 s steps, its content scale is
        // 0.5.
        Assert.Equal(0.5f, main.contents[PanelID.Settings].localScale.x, 3);
        Run(0.125f, 0.0625f);
        Assert.Equal(Vector3.zero, main.contents[PanelID.Settings].localScale);
    }

    [Fact]
    public void Open_SetsTimeScaleBlockerAndLastSibling_OnlyOnce_AndItsCloseButtonUndoesIt()
    {
        main.openPanel.Raise(PanelID.Pause);
        // A second raise must not stack another pause, so a single close brings time scale back to
        // 1.
        main.openPanel.Raise(PanelID.Pause);
        Assert.True(main.Shown(PanelID.Pause));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(main.blocker.activeSelf);
        Assert.Equal(main.ui.transform.childCount - 1, main.panels[PanelID.Pause].transform.GetSiblingIndex());
        main.closeButtons[PanelID.Pause].onClick.Invoke();
        Assert.False(main.Shown(PanelID.Pause));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(main.blocker.activeSelf);
    }

    [Fact]
    public void StackRules_CloseOnNewPanel_OnlyTopCloses_CloseAllPanels_ThroughTheEditorButtons()
    {
        main.openPanel.Raise(PanelID.Settings);
        main.ui.OpenUIPanelButton(PanelID.Pause);
        // 0.26 s is just over the 0.25 s scale animation, so closing panels are hidden before
        // Shown is read.
        Run(0.26f);
        Assert.Equal(new[] { PanelID.Pause }, Shown);
        main.openPanel.Raise(PanelID.Settings);
        main.ui.CloseUIPanelButton(PanelID.Pause);
        main.ui.CloseLastPanelButton();
        Run(0.26f);
        Assert.Equal(new[] { PanelID.Pause }, Shown);
        main.openPanel.Raise(PanelID.Settings);
        main.openPanel.Raise(PanelID.Victory);
        Run(0.26f);
        Assert.Equal(new[] { PanelID.Victory }, Shown);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ButtonClick_PunchesAndClicksOnce_ThenPressesAfterThePunch_OrAtOnce_EvenWhilePaused()
    {
        // With time scale 0 the punch still progresses, so the button animation does not depend on
        // scaled time.
        Time.timeScale = 0f;
        main.button.GetComponent<Button>().onClick.Invoke();
        Run(0.0625f, 0.0625f);
        Assert.True(main.button.transform.localScale.x > 1.1f);
        Assert.False(main.blocker.activeSelf);
        Run(0.1875f, 0.0625f);
        Assert.Equal(Vector3.one, main.button.transform.localScale);
        Assert.Equal(1, main.sounds[AudioID.Honk].oneShotsPlayed);
        // By the end of the 0.25 s punch the click has played one honk one-shot and its event has
        // turned the blocker on.
        Assert.True(main.blocker.activeSelf);
        main.closePanel.Raise(PanelID.Settings);
        // With _callEventAfterAnimation off, the event fires at once, so the blocker is on after
        // the first step.
        Scenes.Set(main.button, "_callEventAfterAnimation", false);
        main.button.GetComponent<Button>().onClick.Invoke();
        Run(0.0625f, 0.0625f);
        Assert.True(main.blocker.activeSelf);
    }

    [Fact]
    public void Loading_FadesInClosingAllPanels_BarEasesToProgress_HidesOnSceneChange_OrSlidesWithIcon()
    {
        main.openPanel.Raise(PanelID.Pause);
        main.loadSceneCalled.Raise();
        Assert.False(main.Shown(PanelID.Pause));
        Assert.Equal(1f, Time.timeScale);
        main.progress.Value = 0.6f;
        Run(0.5f);
        // The fade reaches alpha 0.5 after 0.5 s and 1 after 2 s, and the bar stays hidden early
        // on.
        Assert.Equal(0.5f, main.loadingImage.color.a, 2);
        Assert.False(main.loadingBar.gameObject.activeSelf);
        Run(1.5f);
        Assert.Equal(1f, main.loadingImage.color.a);
        Assert.Equal(0.6f, main.loadingBar.fillAmount, 3);
        main.sceneChanged.Raise("Main");
        Run(0.5f);
        Assert.Equal(0f, main.loadingImage.color.a);
        Assert.False(main.loadingBar.gameObject.activeSelf);
        Scenes.Set(main.loading, "_loadingAnimationType", LoadingAnimationType.slideToLeft, "_loadingImageType", LoadingImageType.icon);
        main.sceneChanged.Raise("Main");
        Run(0.5f);
        // Sliding out moves the panel a full screen width to the left, and a new load slides it
        // back to x 0 within 1.1 s.
        Assert.Equal(-Screen.width, main.loading.transform.localPosition.x);
        main.loadSceneCalled.Raise();
        Run(1.1f);
        Assert.Equal(0f, main.loading.transform.localPosition.x);
        Assert.True(main.loadingIcon.activeSelf);
    }

    [Fact]
    public void SetSantino_ShowsOnlyThatSantino()
    {
        main.santino.SetSantino(SantinoID.Santino2);
        Assert.Equal(new[] { false, true }, main.santini.Select(santino => santino.activeSelf));
    }
}

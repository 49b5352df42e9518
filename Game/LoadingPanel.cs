/*
 * Shows a full-screen loading overlay when a scene load is requested and hides it once the current
 * scene changes, driven by two Unity Atoms events registered in Start and removed in OnDestroy.
 * Showing animates the panel in over _loadSceneWaitTime, either by fading the panel image's alpha
 * up or by sliding it to local x 0. After that same delay it reveals either a fill bar that eases
 * toward _loadingProgress or an icon object. Hiding removes that indicator first and then reverses
 * the animation over _fadeOutDuration, fading out or sliding one screen width to the left or
 * right.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityAtoms.BaseAtoms;
using DG.Tweening;
using UnityAtoms;

public class LoadingPanel : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] LoadingAnimationType _loadingAnimationType;
    [SerializeField] LoadingImageType _loadingImageType;

    [Header("UI")]
    [SerializeField] Image _panelImage;
    [SerializeField] Image _loadingBarImage;
    [SerializeField] GameObject _loadingIcon;

    [Header("Variables")]
    [SerializeField] FloatReference _loadSceneWaitTime;
    [SerializeField] FloatReference _fadeOutDuration;
    [SerializeField] FloatVariable _loadingProgress;

    [Header("Events")]
    [SerializeField] VoidEvent _onLoadSceneCalled;
    [SerializeField] OnChangeCurrentSceneEvent _onCurrentSceneChanged;

    /// <summary>
    /// Handlers are registered before the first hide, and the HidePanel call here plays the exit
    /// animation from wherever the panel starts, so a slide type ends one screen width off to its
    /// side.
    /// </summary>
    void Start()
    {
        _onLoadSceneCalled.Register(OnLoadSceneCalled);
        _onCurrentSceneChanged.Register(OnCurrentSceneChanged);
        InitLoadingImageType();
        HidePanel();
    }

    private void OnDestroy()
    {
        _onLoadSceneCalled.Unregister(OnLoadSceneCalled);
        _onCurrentSceneChanged.Unregister(OnCurrentSceneChanged);
    }

    void OnLoadSceneCalled()
    {
        ShowPanel();
    }

    void OnCurrentSceneChanged()
    {
        HidePanel();
    }

    #region Show & Hide
    /// <summary>
    /// Both indicators are turned off and then only the chosen one is turned on, so an unmatched
    /// type leaves both off. Start calls HidePanel right after this, which switches the chosen one
    /// off again until ShowLoadingImage runs.
    /// </summary>
    void InitLoadingImageType()
    {
        _loadingBarImage.gameObject.SetActive(false);
        _loadingIcon.SetActive(false);

        switch (_loadingImageType)
        {
            case LoadingImageType.bar:
                {
                    _loadingBarImage.gameObject.SetActive(true);
                    break;
                }
            case LoadingImageType.icon:
                {
                    _loadingIcon.SetActive(true);
                    break;
                }
        }
    }
    /// <summary>
    /// Both slide types enter the same way, moving to local x 0; they differ only in which side
    /// HidePanel sends them to.
    /// </summary>
    void ShowPanel()//anim
    {
        switch (_loadingAnimationType)
        {
            case LoadingAnimationType.fade:
                {
                    LerpAction.Lerp(this, (lerpTime) => HandleFade(0, 1, lerpTime), _loadSceneWaitTime.Value);
                    break;
                }
            case LoadingAnimationType.slideToLeft:
                {
                    transform.DOLocalMoveX(0f, _loadSceneWaitTime.Value);
                    break;
                }
            case LoadingAnimationType.slideToRight:
                {
                    transform.DOLocalMoveX(0f, _loadSceneWaitTime.Value);
                    break;
                }
        }

        // Invoke looks the method up by its string name, so renaming ShowLoadingImage without
        // updating this string means the indicator never appears. The delay matches the entry
        // animation time, so the indicator shows once the panel is in place.
        Invoke("ShowLoadingImage", _loadSceneWaitTime.Value);
    }

    void HidePanel()//anim
    {
        // The indicator is switched off before the exit animation starts, so it is not visible
        // while the panel leaves.
        HideLoadingImage();

        switch (_loadingAnimationType)
        {
            case LoadingAnimationType.fade:
                {
                    LerpAction.Lerp(this, (lerpTime) => HandleFade(1, 0, lerpTime), _fadeOutDuration.Value);
                    break;
                }
            case LoadingAnimationType.slideToLeft:
                {
                    transform.DOLocalMoveX(-Screen.width, _fadeOutDuration.Value);
                    break;
                }
            case LoadingAnimationType.slideToRight:
                {
                    transform.DOLocalMoveX(Screen.width, _fadeOutDuration.Value);
                    break;
                }
        }
    }

    /// <summary>
    /// Only alpha changes and RGB is kept. Mathf.Lerp clamps lerpTime to 0..1, so going from 1 to 0
    /// at lerpTime 0.25 gives alpha 0.75.
    /// </summary>
    void HandleFade(float from, float to, float lerpTime)
    {
        _panelImage.color = new Color(_panelImage.color.r, _panelImage.color.g, _panelImage.color.b, Mathf.Lerp(from, to, lerpTime));
    }

    void ShowLoadingImage()//anim
    {
        switch (_loadingImageType)
        {
            case LoadingImageType.bar:
                {
                    _loadingBarImage.gameObject.SetActive(true);
                    // The fill is reset to empty on each show, so the bar starts at 0 instead of
                    // at the previous load's value.
                    _loadingBarImage.fillAmount = 0;

                    // Each step lerps from the bar's current fill toward the current progress, so
                    // the bar eases and also follows progress that changes during the lerp; for
                    // example, fill 0.2, progress 0.6 and lerpTime 0.5 give 0.4.
                    LerpAction.Lerp(this, (lerpTime) => _loadingBarImage.fillAmount = Mathf.Lerp(_loadingBarImage.fillAmount, _loadingProgress.Value, lerpTime), _loadSceneWaitTime.Value);
                    break;
                }
            case LoadingImageType.icon:
                {
                    _loadingIcon.SetActive(true);
                    break;
                }
        }
    }

    void HideLoadingImage()
    {
        switch (_loadingImageType)
        {
            case LoadingImageType.bar:
                {
                    _loadingBarImage.gameObject.SetActive(false);
                    break;
                }
            case LoadingImageType.icon:
                {
                    _loadingIcon.SetActive(false);
                    break;
                }
        }
    }

    #endregion
}

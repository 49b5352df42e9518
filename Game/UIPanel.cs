/*
 * Shows and hides _mainPanel either by toggling its active state or by scaling it between zero and
 * one on unscaled time. It can optionally set Time.timeScale on open and restore it to 1 on close.
 * UIManager calls Open and Close and reads the close flags, while OnCloseButton goes through the
 * close event so the manager's stack stays in step.
 */
using UnityEngine;
using UnityAtoms.BaseAtoms;
using DG.Tweening;
/// <summary>
/// Base class of psnel in the game (EX: PausePanel, SettingsPanel, VictoryPanel, DefeatPanel)
/// Use the panel open/close animation(EX: setActive, DoAnimation)
/// </summary>
public class UIPanel : MonoBehaviour
{
    [Header("Base settings")]
    [SerializeField] PanelID _panelID;
    [SerializeField] PanelAnimation _panelAnimation;
    [SerializeField] bool _closeOnNewPanelOpen;
    [SerializeField] bool _closeAllPanels;
    [SerializeField] bool _setTimeScaleOnOpen;
    [SerializeField] bool _resetTimeScaleOnClose;
    [SerializeField] float _newTimeScale;

    [Header("Base UI")]
    [SerializeField] Transform _mainPanel;

    [Header("Base Variables")]
    [SerializeField] FloatReference _scaleDuration;

    [Header("Base Events")]
    [SerializeField] OnToggleUIPanel _onCloseUIPanel;
    public PanelID PanelID => _panelID;

    public bool CloseOnNewPanelOpen => _closeOnNewPanelOpen;

    public bool CloseAllPanels => _closeAllPanels;

    public virtual void Start()
    {
        // Because an override of 0 selects _scaleDuration, this start-up close animates doScale
        // panels over the configured duration rather than instantly.
        Close(0f);
    }

    public virtual void Open(float overrideScaleDuration = 0f)
    {
        switch (_panelAnimation)
        {
            case PanelAnimation.setActive:
                {
                    _mainPanel.gameObject.SetActive(true);
                    break;
                }
            case PanelAnimation.doScale:
                {
                    // An override of 0, the default, means _scaleDuration is used. SetUpdate(true)
                    // lets the scale run while the time scale is 0, and doScale never changes the
                    // active state.
                    _mainPanel.transform.DOScale(Vector3.one, overrideScaleDuration == 0 ? _scaleDuration.Value : overrideScaleDuration).SetUpdate(true);
                    break;
                }
        }

        if (_setTimeScaleOnOpen)
        {
            // A panel with _newTimeScale 0 freezes scaled time until a close resets it.
            Time.timeScale = _newTimeScale;
            CustomDebug.Log(this, $"Open Panel {_panelID}", $"Set TimeScale to {Time.timeScale}");
        }
    }

    public virtual void Close(float overrideScaleDuration = 0f)
    {
        switch (_panelAnimation)
        {
            case PanelAnimation.setActive:
                {
                    _mainPanel.gameObject.SetActive(false);
                    break;
                }
            case PanelAnimation.doScale:
                {
                    _mainPanel.transform.DOScale(Vector3.zero, overrideScaleDuration == 0 ? _scaleDuration.Value : overrideScaleDuration).SetUpdate(true);
                    break;
                }
        }

        if (_resetTimeScaleOnClose)
        {
            Time.timeScale = 1f;
            CustomDebug.Log(this, $"Open Panel {_panelID}", $"Set TimeScale to {Time.timeScale}", "cyan");
        }
    }

    public virtual void OnCloseButton()
    {
        // Raising the event instead of calling Close lets UIManager enforce top-only closing and
        // update its stack.
        _onCloseUIPanel.Raise(_panelID);
    }
}

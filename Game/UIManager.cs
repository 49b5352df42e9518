/*
 * Keeps a stack of the UIPanels found under this object and opens or closes them in response to
 * Unity Atoms panel events. Opening may first close the top panel or all panels, then pushes the
 * new panel, puts it last among its siblings and turns on a raycast blocker. A close request is
 * accepted only for the top panel, and the blocker is hidden once the stack is empty. A scene load
 * request closes every panel and resets the time scale.
 */
using System;
using System.Collections.Generic;
using UnityAtoms.BaseAtoms;
using UnityEngine;

/// <summary>
/// Manage the UI in a scene
/// </summary>
public class UIManager : Singleton<UIManager>
{
    [Header("UI")]
    [SerializeField] GameObject _raycastBlockPanel;

    [Header("Events")]
    [SerializeField] OnToggleUIPanel _onOpenUIPanel;
    [SerializeField] OnToggleUIPanel _onCloseUIPanel;
    [SerializeField] VoidEvent _onLoadSceneCalled;

    UIPanel[] _UIPanelsInScene;

    /// <summary>
    /// Used as a stack: the last element is the topmost open panel.
    /// </summary>
    List<UIPanel> _panelsQueue = new List<UIPanel>();

    [SerializeField]
    [Sirenix.OdinInspector.BoxGroup("Editor Buttons")]
    [Sirenix.OdinInspector.Button("Open UI Panel")]
    public void OpenUIPanelButton(PanelID panelID)
    {
        _onOpenUIPanel.Raise(panelID);
    }
    [SerializeField]
    [Sirenix.OdinInspector.BoxGroup("Editor Buttons")]
    [Sirenix.OdinInspector.Button("Close UI Panel")]
    public void CloseUIPanelButton(PanelID panelID)
    {
        _onCloseUIPanel.Raise(panelID);
    }

    [SerializeField]
    [Sirenix.OdinInspector.BoxGroup("Editor Buttons")]
    [Sirenix.OdinInspector.Button("Close Last Panel")]
    public void CloseLastPanelButton()
    {
        _onCloseUIPanel.Raise(_panelsQueue[_panelsQueue.Count - 1].PanelID);
    }

    void Start()
    {
        _onOpenUIPanel.Register(OnOpenUIPanel);
        _onCloseUIPanel.Register(OnCloseUIPanel);
        _onLoadSceneCalled.Register(OnLoadSceneCalled);
        PopulatePanels();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _onOpenUIPanel.Unregister(OnOpenUIPanel);
        _onCloseUIPanel.Unregister(OnCloseUIPanel);
        _onLoadSceneCalled.Unregister(OnLoadSceneCalled);
    }

    void OnOpenUIPanel(PanelID panelID)
    {
        UIPanel panelToOpen = GetUIPanel(panelID);

        // Duplicates are rejected, so a panel never appears twice in the stack.
        if (_panelsQueue.Contains(panelToOpen))
        {
            CustomDebug.Log(this, "OnOpenUIPanel", $"Panel {panelID.ToString()} is already open", CustomLogType.failure);
            return;
        }

        // This runs before the null check, so even an unknown ID can close the current top panel.
        CloseLastPanel();

        if (panelToOpen != null)
        {
            panelToOpen.Open();

            if (panelToOpen.CloseAllPanels)
            {
                // This happens before the new panel is added, so the new panel survives while the
                // others are closed through the close event.
                CloseAllPanels();
            }

            _panelsQueue.Add(panelToOpen);
            // An index at the end places the panel last among its siblings, so it draws above
            // them.
            panelToOpen.transform.SetSiblingIndex(transform.childCount);
            _raycastBlockPanel.SetActive(true);
        }
        else
        {
            CustomDebug.Log(this, "OnOpenUIPanel", $"Panel {panelID.ToString()} not found", CustomLogType.failure);
        }
    }

    void OnCloseUIPanel(PanelID panelID)
    {
        UIPanel panelToClose = GetUIPanel(panelID);

        // Only the top panel may close. A panel that is not in the stack still has Close called on
        // it.
        if (_panelsQueue.Count > 0 && _panelsQueue.Contains(panelToClose) && _panelsQueue[_panelsQueue.Count - 1] != panelToClose)
        {
            CustomDebug.Log(this, "OnCloseUIPanel", $"Panel {panelID} is not the last open panel", CustomLogType.failure);
            return;
        }

        if (panelToClose != null)
        {
            panelToClose.Close();

            _panelsQueue.Remove(panelToClose);

            if (_panelsQueue.Count <= 0)
            {
                _raycastBlockPanel.SetActive(false);
            }
        }
    }

    void OnLoadSceneCalled()
    {
        CloseAllPanels();
    }
    void PopulatePanels()
    {
        // The list is cached once in Start. GetComponentsInChildren without includeInactive skips
        // panels on inactive objects, and panels added later are never found.
        _UIPanelsInScene = transform.GetComponentsInChildren<UIPanel>();
        _raycastBlockPanel.SetActive(false);
    }

    void CloseLastPanel()
    {
        if (_panelsQueue.Count > 0)
        {
            UIPanel lastOpenPanel = _panelsQueue[_panelsQueue.Count - 1];

            if (lastOpenPanel.CloseOnNewPanelOpen)
            {
                _onCloseUIPanel.Raise(lastOpenPanel.PanelID);
            }
        }
    }

    void CloseAllPanels()
    {
        // Walking from the end makes each close request target the current top, which
        // OnCloseUIPanel accepts. The bounds check skips indices left behind if one close removed
        // more than one entry.
        for (int i = _panelsQueue.Count - 1; i >= 0; i--)
        {
            if (i >= _panelsQueue.Count)
            {
                continue;
            }

            UIPanel currentPanel = _panelsQueue[i];

            _onCloseUIPanel.Raise(currentPanel.PanelID);
        }

        // Time scale goes back to 1 even for panels that do not reset it when they close.
        Time.timeScale = 1f;
    }

    UIPanel GetUIPanel(PanelID panelID)
    {
        foreach (UIPanel panel in _UIPanelsInScene)
        {
            if (panel.PanelID == panelID)
            {
                return panel;
            }
        }
        // The first panel with a matching ID wins; the result is null when none matches.
        return null;
    }
}

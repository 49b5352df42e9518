/*
 * Holds what Program needs to drive and inspect the Main scene: the objects Scenes.BuildMain
 * creates, keyed lookups for sounds and panels, and the events and progress variable created here,
 * which BuildMain hands to the components.
 */
using System.Collections.Generic;
using UnityAtoms.BaseAtoms;
using UnityEngine;
using UnityEngine.UI;

// What the host holds of the scene "Main" once it has built it.
public class MainScene
{
    public PlayerInputHandler car;
    public Rigidbody body;
    public Transform needle;
    public Transform steeringWheel;
    public Transform spawnPoint;
    /// <summary>
    /// One AudioSource per AudioID, the same ones that AudioManager's sounds array holds.
    /// </summary>
    public Dictionary<AudioID, AudioSource> sounds = new Dictionary<AudioID, AudioSource>();

    public UIManager ui;
    public GameObject blocker;
    public OnToggleUIPanel openPanel = new OnToggleUIPanel();
    public OnToggleUIPanel closePanel = new OnToggleUIPanel();
    public Dictionary<PanelID, UIPanel> panels = new Dictionary<PanelID, UIPanel>();
    public Dictionary<PanelID, Transform> contents = new Dictionary<PanelID, Transform>();
    public Dictionary<PanelID, Button> closeButtons = new Dictionary<PanelID, Button>();
    public UIButton button;

    public LoadingPanel loading;
    public Image loadingImage;
    public Image loadingBar;
    public GameObject loadingIcon;
    public VoidEvent loadSceneCalled = new VoidEvent();
    public OnChangeCurrentSceneEvent sceneChanged = new OnChangeCurrentSceneEvent();
    public FloatVariable progress = new FloatVariable();

    public SantinoHandler santino;
    public GameObject[] santini;

    /// <summary>
    /// A panel counts as shown only when its content is active and at full scale, so a doScale
    /// panel that is shrunk or mid-tween counts as hidden.
    /// </summary>
    public bool Shown(PanelID panelID) => contents[panelID].gameObject.activeSelf && contents[panelID].localScale.x == 1f;
}

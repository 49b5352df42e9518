/*
 * Builds the Credits and Main scenes in code. It creates GameObjects, adds components and then
 * writes their serialized fields by reflection through Set, so each component's Awake runs before
 * its fields are filled, while Start waits for the next Engine.Frame. BuildMain returns a
 * MainScene with the objects and events that Program drives and reads, and Run advances time in
 * fixed frames.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityAtoms.BaseAtoms;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Builds the game's scenes as Unity loads them: objects, components and serialized fields.
public static class Scenes
{
    /// <summary>
    /// Makes four developers, each a disabled child Image with a clip named Developer1 to
    /// Developer4. Credits is added after the children exist and gets its developers only after its
    /// own Awake.
    /// </summary>
    public static Credits BuildCredits(out Image[] pictures)
    {
        GameObject creditsObject = new GameObject("Credits");
        pictures = new Image[4];
        Credits.Developer[] developers = new Credits.Developer[4];
        for (int i = 0; i < developers.Length; i++)
        {
            pictures[i] = Child("Developer" + (i + 1), creditsObject.transform).AddComponent<Image>();
            pictures[i].enabled = false;
            developers[i] = new Credits.Developer { picture = pictures[i], clip = new AudioClip("Developer" + (i + 1)) };
        }

        Credits credits = creditsObject.AddComponent<Credits>();
        Set(credits, "developers", developers);
        return credits;
    }

    public static MainScene BuildMain()
    {
        MainScene scene = new MainScene();
        // Registers layer 8 for Radice before any lookup, so NameToLayer gives 8 for the Radice
        // box instead of -1.
        LayerMask.layers["Radice"] = 8;
        // This component is added first, so Singleton's Awake sets
        // GameManager_GameSettings.Instance before any later component is added.
        Set(new GameObject("GameSettings").AddComponent<GameManager_GameSettings>(), "baseSpeedMax", 90f, "steeringSpeed", 2f, "accelerationForce", 10f, "decelerationForce", 5f, "hitDecelerationForce", 72f, "breakForce", 20f, "reverseMaxKmH", 18f, "steeringWheelSpeed", 180f, "maxSteeringWheelRotation", 90f);

        GameObject audio = new GameObject("Audio");
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        // One AudioSource per AudioID on the Audio object, each with a clip named after its ID,
        // also kept in scene.sounds.
        foreach (AudioID audioID in Enum.GetValues<AudioID>())
        {
            scene.sounds[audioID] = audio.AddComponent<AudioSource>();
            scene.sounds[audioID].clip = new AudioClip(audioID.ToString());
        }
        Set(audioManager, "sounds", scene.sounds.Select(sound => new AudioManager.Sound { audioID = sound.Key, source = sound.Value }).ToArray());

        // A collider spans its position plus or minus half its scale, so Ground's top is at y = 0
        // and it runs from z -2000 to 2000.
        Box("Ground", new Vector3(0f, -0.5f, 0f), new Vector3(400f, 1f, 4000f));
        // Radice spans y -0.95 to 0.05 and z 100 to 200, so over that stretch the wheel rays hit
        // it, 0.05 higher, before they reach Ground.
        Box("Radice", new Vector3(0f, -0.45f, 150f), new Vector3(400f, 1f, 100f)).layer = LayerMask.NameToLayer("Radice");

        GameObject car = new GameObject("Car");
        // The wheels sit at the car's height, so a ray of length 1 from y 0.5 reaches the ground
        // at distance 0.5.
        car.transform.position = new Vector3(0f, 0.5f, 0f);
        scene.body = car.AddComponent<Rigidbody>();
        // Each physics step divides velocity by 1 + deltaTime * drag: at 0.02 s a drag of 50
        // halves it, and an angular drag of 5 divides spin by 1.1.
        scene.body.drag = 50f;
        scene.body.angularDrag = 5f;
        CarController carController = car.AddComponent<CarController>();
        // Wheels sit at x ±1 and z ±1.5 about the car origin, with the z = 1.5 pair first.
        carController.wheels = new[] { Wheel(car, -1f, 1.5f), Wheel(car, 1f, 1.5f), Wheel(car, -1f, -1.5f), Wheel(car, 1f, -1.5f) };
        Set(carController, "rayLength", 1f);
        scene.steeringWheel = Child("SteeringWheel", car.transform).transform;
        Speedometer speedometer = Child("Speedometer", car.transform).AddComponent<Speedometer>();
        scene.needle = Child("Needle", speedometer.transform).transform;
        Set(speedometer, "maxAngle", 240f, "needlePivot", scene.needle);
        // accelerationSound is its own AudioSource on the car, apart from AudioManager's sources.
        scene.car = car.AddComponent<PlayerInputHandler>();
        scene.car.accelerationSound = car.AddComponent<AudioSource>();
        Set(scene.car, "playerID", PlayerID.P1, "rb", scene.body, "carController", carController, "speedometer", speedometer, "steeringWheel", scene.steeringWheel);

        GameObject respawn = new GameObject("Respawn");
        scene.spawnPoint = Child("SpawnPointP1", respawn.transform).transform;
        // The spawn point copies the start position, so a respawn returns the car to (0, 0.5, 0).
        scene.spawnPoint.position = car.transform.position;
        Set(respawn.AddComponent<RespawnManager>(), "spawnPoints", new[] { new RespawnManager.SpawnPoint { playerID = PlayerID.P1, point = scene.spawnPoint } });

        GameObject ui = new GameObject("UI");
        scene.blocker = Child("RaycastBlocker", ui.transform);
        scene.ui = ui.AddComponent<UIManager>();
        // UIManager and LoadingPanel share one loadSceneCalled instance, and UIManager's close
        // event is the same one every panel gets.
        Set(scene.ui, "_raycastBlockPanel", scene.blocker, "_onOpenUIPanel", scene.openPanel, "_onCloseUIPanel", scene.closePanel, "_onLoadSceneCalled", scene.loadSceneCalled);
        Panel(scene, PanelID.Pause, PanelAnimation.setActive, "_setTimeScaleOnOpen", true, "_newTimeScale", 0f, "_resetTimeScaleOnClose", true);
        Panel(scene, PanelID.Settings, PanelAnimation.doScale, "_closeOnNewPanelOpen", true);
        Panel(scene, PanelID.Victory, PanelAnimation.setActive, "_closeAllPanels", true);
        scene.button = Child("SettingsButton", ui.transform).AddComponent<UIButton>();
        UnityEvent pressEvent = new UnityEvent();
        // The listener raises the openPanel instance that UIManager holds as _onOpenUIPanel.
        pressEvent.AddListener(() => scene.openPanel.Raise(PanelID.Settings));
        Set(scene.button, "_pressEvent", pressEvent, "_callEventAfterAnimation", true, "_punchScale", 0.2f, "_punchDuration", 0.25f, "_audioToPlay", AudioID.Honk);

        GameObject loading = new GameObject("LoadingPanel");
        scene.loadingImage = loading.AddComponent<Image>();
        scene.loadingBar = Child("LoadingBar", loading.transform).AddComponent<Image>();
        scene.loadingIcon = Child("LoadingIcon", loading.transform);
        scene.loading = loading.AddComponent<LoadingPanel>();
        Set(scene.loading, "_loadingAnimationType", LoadingAnimationType.fade, "_loadingImageType", LoadingImageType.bar, "_panelImage", scene.loadingImage, "_loadingBarImage", scene.loadingBar, "_loadingIcon", scene.loadingIcon,
            "_loadSceneWaitTime", new FloatReference { Value = 1f }, "_fadeOutDuration", new FloatReference { Value = 0.5f }, "_loadingProgress", scene.progress, "_onLoadSceneCalled", scene.loadSceneCalled, "_onCurrentSceneChanged", scene.sceneChanged);

        SantinoData[] santini = Enum.GetValues<SantinoID>().Select(santinoID => new SantinoData { santinoID = santinoID, santinoObj = new GameObject(santinoID.ToString()) }).ToArray();
        scene.santini = santini.Select(santino => santino.santinoObj).ToArray();
        scene.santino = new GameObject("Santini").AddComponent<SantinoHandler>();
        Set(scene.santino, "santinoDataList", santini);
        return scene;
    }

    // Sets serialized fields, private or public, as Unity fills them when it loads a scene.
    public static void Set(object target, params object[] namesAndValues)
    {
        // Arguments alternate name and value; an odd count leaves the last name without a value,
        // and i + 1 then runs off the array.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            // The field is looked up on the runtime type, so a misspelt name or a base class's
            // private field gives null and SetValue throws. A value of another type, such as 90
            // for a float, also makes SetValue throw.
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, namesAndValues[i + 1]);
        }
    }

    // Runs the frames of the given seconds, as the player loop does.
    public static void Run(float seconds, float step = 0.02f)
    {
        // The frame count is seconds / step rounded: 0.1 s gives 5 frames, 0.26 s gives 13 and 0 s
        // gives none.
        for (int i = 0; i < Math.Round(seconds / step); i++)
        {
            Engine.Frame(step);
        }
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        box.transform.localScale = size;
        box.AddComponent<BoxCollider>();
        return box;
    }

    static CarController.Wheel Wheel(GameObject car, float x, float z)
    {
        Transform wheel = Child("Wheel", car.transform).transform;
        wheel.localPosition = new Vector3(x, 0f, z);
        return new CarController.Wheel { wheel = wheel };
    }

    // A panel under the UI, its content a child with a close button, as the UIManager finds them.
    static void Panel(MainScene scene, PanelID panelID, PanelAnimation panelAnimation, params object[] settings)
    {
        // The panel object is named like PausePanel. Its Content child becomes _mainPanel and
        // holds the CloseButton wired to the panel's OnCloseButton.
        GameObject panelObject = Child(panelID + "Panel", scene.ui.transform);
        scene.contents[panelID] = Child("Content", panelObject.transform).transform;
        scene.panels[panelID] = panelObject.AddComponent<UIPanel>();
        // Every panel gets a 0.25 s _scaleDuration and the shared closePanel event; the settings
        // Set that follows can override them.
        Set(scene.panels[panelID], "_panelID", panelID, "_panelAnimation", panelAnimation, "_mainPanel", scene.contents[panelID], "_scaleDuration", new FloatReference { Value = 0.25f }, "_onCloseUIPanel", scene.closePanel);
        Set(scene.panels[panelID], settings);
        scene.closeButtons[panelID] = Child("CloseButton", scene.contents[panelID]).AddComponent<Button>();
        scene.closeButtons[panelID].onClick.AddListener(scene.panels[panelID].OnCloseButton);
    }
}

// The host's part: builds "Credits" and runs its frames until it loads "Main", builds "Main",
// feeds input, clicks and events, draws a SceneField, and prints what a player would see.
using System;
using System.Linq;
using UnityAtoms.SceneMgmt;
using UnityAtoms.SceneMgmt.Editor;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

AudioSource voice = Scenes.BuildCredits(out Image[] pictures).GetComponent<AudioSource>();
string seen = "";
// A zero-length first frame runs Start without advancing time; half-second frames then run until
// the active scene is Main.
for (Engine.Frame(0f); SceneManager.GetActiveScene().name != "Main"; Engine.Frame(0.5f))
{
    string now = $"pictures [{string.Join(", ", pictures.Where(picture => picture.enabled).Select(picture => picture.name))}], playing {(voice.isPlaying ? voice.clip.name : "nothing")}";
    if (now != seen)
    {
        // Prints only when the view changes, and the assignment records it as the last printed
        // state.
        Console.WriteLine($"{Time.time,4} s credits: {seen = now}");
    }
}
Console.WriteLine($"{Time.time,4} s scene {SceneManager.GetActiveScene().name} loaded");

MainScene main = Scenes.BuildMain();
// A zero-length frame runs Start on the new objects but skips FixedUpdate and the Rigidbody step,
// which need a positive deltaTime.
Engine.Frame(0f);
Transform car = main.car.transform;
// Speed is the velocity along the car's forward axis in m/s times 3.6, so 10 m/s forward prints 36
// km/h.
string Driving() => $"{Vector3.Dot(main.body.velocity, car.forward) * 3.6f,3:0} km/h at {car.position} heading {car.localEulerAngles.y:0}, needle {main.needle.localEulerAngles.z:0}, steering wheel {main.steeringWheel.localEulerAngles.z:0}, engine pitch {main.sounds[AudioID.Acceleration].pitch:0.00}, playing [{string.Join(", ", main.sounds.Keys.Where(audioID => main.sounds[audioID].isPlaying))}]";
string Screen() => $"panels [{string.Join(", ", main.panels.Keys.Where(main.Shown))}], blocker {main.blocker.activeSelf}, time scale {Time.timeScale}, button scale {main.button.transform.localScale.x:0.00}, clicks {main.sounds[AudioID.Honk].oneShotsPlayed}, loading alpha {main.loadingImage.color.a:0.00}, bar {(main.loadingBar.gameObject.activeSelf ? main.loadingBar.fillAmount : "hidden")}";
void Step(string action, float seconds, Func<string> view)
{
    // Runs frames of 0.02 s, so 3 s is 150 frames and 0.02 s is one.
    Scenes.Run(seconds);
    Console.WriteLine($"{action,-26} {view()}");
}

Input.SetAxis("AccelerationP1", 1f);
Step("throttle 3 s", 3f, Driving);
Input.SetAxis("HorizontalP1", 1f);
Step("steer right 1 s", 1f, Driving);
Input.SetAxis("HorizontalP1", 0f);
Step("straight on, onto Radice", 2.5f, Driving);
Input.SetAxis("AccelerationP1", 0f);
// A button press or release lasts one frame, because each frame's Input.EndFrame clears it; hence
// the single 0.02 s steps.
Input.PressButton("HonkP1");
Step("honk pressed", 0.02f, Driving);
Input.ReleaseButton("HonkP1");
Step("honk released", 0.02f, Driving);
Input.SetAxis("BreakP1", 1f);
Step("brake 0.1 s", 0.1f, Driving);
Step("brake 2 s more", 2f, Driving);
Input.SetAxis("BreakP1", 0f);
Input.PressButton("RespawnButtonP1");
Step("respawn pressed", 0.02f, Driving);

main.button.GetComponent<Button>().onClick.Invoke();
Step("click Settings button", 0.06f, Screen);
Step("0.5 s later", 0.44f, Screen);
main.closeButtons[PanelID.Settings].onClick.Invoke();
// 0.26 s is 13 frames, which is past the 0.25 s _scaleDuration that every panel gets.
Step("Settings' close button", 0.26f, Screen);
// A zero-second Step runs no frame, because Math.Round(0 / 0.02) is 0, so only the call's
// immediate effect prints.
main.ui.OpenUIPanelButton(PanelID.Pause);
Step("editor: Open Pause", 0f, Screen);
main.ui.OpenUIPanelButton(PanelID.Victory);
Step("editor: Open Victory", 0f, Screen);
main.ui.CloseLastPanelButton();
Step("editor: Close Last", 0f, Screen);
// One Raise reaches both UIManager and LoadingPanel, which share this VoidEvent.
main.loadSceneCalled.Raise();
Step("load scene called, 0.5 s", 0.5f, Screen);
main.progress.Value = 0.6f;
// The label counts from the load call: the 0.5 s before plus these 2 s.
Step("progress 0.6, 2.5 s", 2f, Screen);
main.sceneChanged.Raise("Main");
Step("current scene changed", 0.5f, Screen);

main.santino.SetSantino(SantinoID.Santino2);
Console.WriteLine($"{"SetSantino(Santino2)",-26} shown [{string.Join(", ", main.santini.Where(santino => santino.activeSelf).Select(santino => santino.name))}]");

// _sceneAsset is private, so it is written through Set; the drawer then runs once on this
// SceneField and once on a plain string.
SceneField sceneField = new SceneField();
Scenes.Set(sceneField, "_sceneAsset", new UnityEngine.Object { name = "Main" });
foreach (object value in new object[] { sceneField, "no SceneField" })
{
    Console.Write($"{"SceneField drawer, height " + new SceneFieldDrawer().GetPropertyHeight(new SerializedProperty(value), null),-26} ");
    new SceneFieldDrawer().OnGUI(new Rect(0f, 0f, 300f, 18f), new SerializedProperty(value), new GUIContent("Scene"));
}

/*
 * Checks the scene field property drawer. It writes the label with the assigned scene asset's
 * name, writes a note when the property does not wrap a SceneField, and reports the default
 * single-line property height.
 */
using System;
using System.IO;
using UnityAtoms.SceneMgmt;
using UnityAtoms.SceneMgmt.Editor;
using UnityEditor;
using UnityEngine;
using Xunit;

public class SceneFieldDrawerTests
{
    [Fact]
    public void Draws_TheSceneAssetWithTheLabel_OrTheNote_AtItsHeight()
    {
        SceneField sceneField = new SceneField();
        Scenes.Set(sceneField, "_sceneAsset", new UnityEngine.Object { name = "Main" });
        StringWriter drawn = new StringWriter();
        // The drawn lines are read back from console output, so output is redirected before either
        // draw.
        Console.SetOut(drawn);
        new SceneFieldDrawer().OnGUI(new Rect(), new SerializedProperty(sceneField), new GUIContent("Scene"));
        new SceneFieldDrawer().OnGUI(new Rect(), new SerializedProperty("Main"), new GUIContent("Scene"));
        Assert.Equal(EditorGUI.GetPropertyHeight(null, false), new SceneFieldDrawer().GetPropertyHeight(new SerializedProperty(sceneField), null));
        Assert.Equal("Scene: Main\nScene: Unable to show SceneField, use an `AtomScene` instead.\n", drawn.ToString());
    }
}

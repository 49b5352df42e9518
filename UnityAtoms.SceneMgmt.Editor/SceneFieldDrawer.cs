using UnityEngine;
using UnityEditor;

namespace UnityAtoms.SceneMgmt.Editor
{
    /// <summary>
    /// Custom drawer for the `SceneField`.
    /// </summary>
    [CustomPropertyDrawer(typeof(SceneField))]
    public class SceneFieldDrawer: PropertyDrawer
    {
        /// <summary>
        /// Draws the nested `_sceneAsset` property in place of the whole `SceneField`, under the
        /// field's own label.
        /// </summary>
        public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
            // Begin/EndProperty bracket both branches so prefab-override marking and the context
            // menu cover the whole field.
            EditorGUI.BeginProperty(position, label, property);
            var sceneAssetProperty = property.FindPropertyRelative("_sceneAsset");
            if(sceneAssetProperty != null)
            {
                // Passing false draws only the asset slot, not any children.
                EditorGUI.PropertyField(position, sceneAssetProperty, label, false);
            }
            else
            {
                // Fallback for a property with no `_sceneAsset` child.
                EditorGUI.LabelField(position, label.text, "Unable to show SceneField, use an `AtomScene` instead.");
            }
            EditorGUI.EndProperty();
        }

        /// <inheritdoc />
        public override float GetPropertyHeight(SerializedProperty property, GUIContent label)
        {
            var sceneAssetProperty = property.FindPropertyRelative("_sceneAsset");
            // Must match what `OnGUI` draws: the asset slot's height, or the default single-line
            // height for the fallback label.
            return sceneAssetProperty != null ? EditorGUI.GetPropertyHeight(sceneAssetProperty, false) : base.GetPropertyHeight(property, label);
        }
    }
}

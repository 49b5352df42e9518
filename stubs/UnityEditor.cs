// Stand-in for the Unity editor (UnityEditor): a SerializedProperty wraps a value the host hands
// in; EditorGUI writes what it draws to the console as "label: value".
using System;
using System.Reflection;
using UnityEngine;

namespace UnityEditor
{
    public class CustomPropertyDrawer : Attribute
    {
        public CustomPropertyDrawer(Type type)
        {
        }
    }

    public class PropertyDrawer
    {
        public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
        }

        public virtual float GetPropertyHeight(SerializedProperty property, GUIContent label) => EditorGUI.GetPropertyHeight(property, true);
    }

    public class SerializedProperty
    {
        internal readonly object value;

        public SerializedProperty(object value)
        {
            this.value = value;
        }

        // Finds a field of the value that Unity serializes: public, or marked [SerializeField].
        public SerializedProperty FindPropertyRelative(string relativePropertyPath)
        {
            FieldInfo field = value?.GetType().GetField(relativePropertyPath, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField))) ? new SerializedProperty(field.GetValue(value)) : null;
        }
    }

    public static class EditorGUI
    {
        public static GUIContent BeginProperty(Rect totalPosition, GUIContent label, SerializedProperty property) => label;

        public static void EndProperty()
        {
        }

        public static float GetPropertyHeight(SerializedProperty property, bool includeChildren) => 18f;
        public static void LabelField(Rect position, string label, string label2) => Console.WriteLine($"{label}: {label2}");

        public static bool PropertyField(Rect position, SerializedProperty property, GUIContent label, bool includeChildren)
        {
            Console.WriteLine($"{label.text}: {(property.value as UnityEngine.Object)?.name ?? property.value ?? "None"}");
            return false;
        }
    }
}

// Stand-in for Unity Atoms (UnityAtoms, UnityAtoms.BaseAtoms, UnityAtoms.SceneMgmt): the events,
// variables and SceneField that this project uses.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityAtoms
{
    public struct Void
    {
    }

    public class AtomEvent<T> : ScriptableObject
    {
        readonly List<Delegate> listeners = new List<Delegate>();

        public void Register(Action<T> del) => listeners.Add(del);
        public void Register(Action del) => listeners.Add(del);
        public void Unregister(Action<T> del) => listeners.Remove(del);
        public void Unregister(Action del) => listeners.Remove(del);

        public void Raise(T item)
        {
            foreach (Delegate listener in listeners.ToArray())
            {
                if (listener is Action<T> action)
                {
                    action(item);
                }
                else
                {
                    ((Action)listener)();
                }
            }
        }
    }
}

namespace UnityAtoms.BaseAtoms
{
    public class VoidEvent : AtomEvent<Void>
    {
        public void Raise() => Raise(new Void());
    }

    public class FloatVariable : ScriptableObject
    {
        /// <summary>
        /// Setting Value raises no Changed event here, unlike a Unity Atoms FloatVariable.
        /// </summary>
        public float Value { get; set; }
    }

    public class FloatReference
    {
        public float Value { get; set; }
    }
}

namespace UnityAtoms.SceneMgmt
{
    [Serializable]
    public class SceneField
    {
        [SerializeField] UnityEngine.Object _sceneAsset;
    }
}

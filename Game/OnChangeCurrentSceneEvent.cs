using UnityAtoms;

/// <summary>
/// Raised with the name of the new current scene.
/// </summary>
public class OnChangeCurrentSceneEvent : AtomEvent<string>
{
}

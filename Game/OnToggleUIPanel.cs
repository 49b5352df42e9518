using UnityAtoms;

/// <summary>
/// Raised with the PanelID of a panel to open or to close.
/// </summary>
public class OnToggleUIPanel : AtomEvent<PanelID>
{
}

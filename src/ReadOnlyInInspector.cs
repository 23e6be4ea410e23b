using UnityEngine;

/// <summary>
/// Marks a field that the inspector shows but does not let be edited.
/// </summary>
public class ReadOnlyInInspector : PropertyAttribute {
}

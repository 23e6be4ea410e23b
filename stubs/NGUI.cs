// Stand-in for the NGUI widgets (not NGUI): only the members that src/ calls; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIPanel : MonoBehaviour {}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIToggle : MonoBehaviour
{
	bool current;
	/// <summary>Called on each change of value, as NGUI's onChange list is.</summary>
	public System.Action onChange;
	public bool value {
		get { return current; }
		set {
			if (current == value) return;
			current = value;
			if (onChange != null) onChange();
		}
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

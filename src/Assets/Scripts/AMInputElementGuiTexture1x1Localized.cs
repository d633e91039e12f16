/*
 * Initializes a multi-texture GUI element, then selects the texture index from
 * Localization.GetValue.
 */
using UnityEngine;

[System.Serializable]
public class AMInputElementGuiTexture1x1Localized : AMInputElementGuiMultiTexture1x1 {
	public override void Init(Vector2 position, Vector2 size, int depth) {
		base.Init(position, size, depth);
		SetIndex(Localization.GetValue());
	}
}

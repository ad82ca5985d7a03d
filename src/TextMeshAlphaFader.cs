/*
 * Fades the alpha of this object's text mesh colour to a target over a number of seconds of game
 * time, as SpriteAlphaFader does for a sprite.
 */
using UnityEngine;

public class TextMeshAlphaFader : SpriteAlphaFader {

	private tk2dTextMesh _textMesh;

	protected override float alpha {
		get {
			return textMesh().color.a;
		}
		set {
			Color color = textMesh().color;
			color.a = value;
			textMesh().color = color;
			textMesh().Commit();
		}
	}

	private tk2dTextMesh textMesh() {
		if (_textMesh == null) {
			_textMesh = GetComponent<tk2dTextMesh>();
		}
		return _textMesh;
	}

}

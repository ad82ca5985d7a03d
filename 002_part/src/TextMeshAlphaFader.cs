/*
 * Fades the alpha of this object's text mesh colour to a target over a number of seconds of game
 * time.
 */
using UnityEngine;

public class TextMeshAlphaFader : MonoBehaviour {

	private tk2dTextMesh _textMesh;

	private bool _fading;
	private float _fromAlpha;
	private float _toAlpha;
	private float _fadeTime;
	private float _fadeTimer;

	void Update() {
		if (!_fading) {
			return;
		}
		_fadeTimer += Time.deltaTime;
		float t = _fadeTime > 0f ? Mathf.Clamp01(_fadeTimer / _fadeTime) : 1f;
		setAlpha(Mathf.Lerp(_fromAlpha, _toAlpha, t));
		_fading = t < 1f;
	}

	public void fadeAlpha(float alpha, float time) {
		_fromAlpha = textMesh().color.a;
		_toAlpha = alpha;
		_fadeTime = time;
		_fadeTimer = 0f;
		_fading = true;
	}

	private void setAlpha(float alpha) {
		Color color = textMesh().color;
		color.a = alpha;
		textMesh().color = color;
		textMesh().Commit();
	}

	// Callers may fade before this object's Start, so the text mesh is found when first needed.
	private tk2dTextMesh textMesh() {
		if (_textMesh == null) {
			_textMesh = GetComponent<tk2dTextMesh>();
		}
		return _textMesh;
	}

}

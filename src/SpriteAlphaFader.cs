/*
 * Fades the alpha of this object's sprite colour to a target over a number of seconds of game
 * time.
 */
using UnityEngine;

public class SpriteAlphaFader : MonoBehaviour {

	private tk2dBaseSprite _sprite;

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
		alpha = Mathf.Lerp(_fromAlpha, _toAlpha, t);
		_fading = t < 1f;
	}

	public void fadeAlpha(float alpha, float time) {
		_fromAlpha = this.alpha;
		_toAlpha = alpha;
		_fadeTime = time;
		_fadeTimer = 0f;
		_fading = true;
	}

	// Callers may fade before this object's Start, so the sprite is found when first needed.
	protected virtual float alpha {
		get {
			return sprite().color.a;
		}
		set {
			Color color = sprite().color;
			color.a = value;
			sprite().color = color;
		}
	}

	private tk2dBaseSprite sprite() {
		if (_sprite == null) {
			_sprite = GetComponent<tk2dBaseSprite>();
		}
		return _sprite;
	}

}

/*
 * Base for tk2d sprite buttons. Start caches the sprite and an optional child label. Visibility
 * and hit-testing are toggled together, and a press swaps the sprite between its "up" and "down"
 * names while nudging the label. Subclasses override pushedButton.
 */
using UnityEngine;

public class BaseButton : MonoBehaviour
{
	/// <summary>
	/// Label offset while pressed; onUp undoes it, so onDown and onUp must be paired or the label
	/// drifts by 6,6 per unmatched press.
	/// </summary>
	protected const float DOWN_X = 6;
	protected const float DOWN_Y = 6;
	
	protected tk2dSprite _sprite;
	
	protected tk2dTextMesh _textMesh;
	
	protected virtual void Start()
	{
		_textMesh = GetComponentInChildren<tk2dTextMesh>();
		_sprite = GetComponent<tk2dSprite>();
	}
	
	public virtual void hideButton()
	{
		renderer.enabled = false;
		collider.enabled = false;
		
		if (_textMesh)
		{
			_textMesh.renderer.enabled = false;
		}
	}
	
	public virtual void showButton()
	{
		renderer.enabled = true;
		collider.enabled = true;
	
		if (_textMesh)
		{
			_textMesh.renderer.enabled = true;
		}
	}
	
	public virtual void onDown()
	{
		string name = _sprite.CurrentSprite.name;
		// Depends on sprite names containing "up"; Replace changes every occurrence, e.g.
		// "button_up" becomes "button_down".
		name = name.Replace("up", "down");
		_sprite.SetSprite(name);
		
		if (_textMesh)
		{
			Vector3 pos = _textMesh.transform.position;
			pos.x += DOWN_X;
			pos.y -= DOWN_Y;
			_textMesh.transform.position = pos;
		}
	}
	
	public virtual void onUp()
	{
		string name = _sprite.CurrentSprite.name;
		name = name.Replace("down", "up");
		_sprite.SetSprite(name);
		
		if (_textMesh)
		{
			Vector3 pos = _textMesh.transform.position;
			pos.x -= DOWN_X;
			pos.y += DOWN_Y;
			_textMesh.transform.position = pos;
		}
	}
	
	public virtual void pushedButton()
	{
		Debug.Log("NEED TO CHANGE DEFAULT BUTTON SCRIPT");
	}
}

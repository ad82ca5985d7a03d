/*
 * Fires performMarkerAction once, on the first frame the player is lower than the marker, until
 * resetMarker re-arms it.
 */
using UnityEngine;

public class BaseMarker : MonoBehaviour {

	private Player _player;
	private bool _performedAction;

	/// <summary>
	/// Subclasses that override Start must call base.Start, or _player stays unset.
	/// </summary>
	protected virtual void Start() {
		_player = GameObject.Find("Player").GetComponent<Player>();
	}

	void Update() {
		var playerPassed = _player.transform.position.y < transform.position.y;
		if (!_performedAction && playerPassed) {
			_performedAction = true;
			performMarkerAction();
		}
	}

	protected virtual void performMarkerAction() {
		Debug.Log("Base classes should override performMarkerAction");
	}

	public void resetMarker() {
		_performedAction = false;
	}

}

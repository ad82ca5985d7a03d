/*
 * Once the player passes below it, calls the public static QuestManager method named in
 * _questMethodName. The method is found by name through reflection and invoked with no arguments.
 */
using UnityEngine;
using System.Reflection;
using System;

public class QuestMarker : MonoBehaviour {

	public string _questMethodName;

	private Player _player;
	private bool _completedQuest;

	void Start() {
		_player = GameObject.Find("Player").GetComponent<Player>();
	}

	void Update() {
		var playerPassed = _player.transform.position.y < transform.position.y;
		if (!_completedQuest && playerPassed) {
			_completedQuest = true;
			Type t = typeof(QuestManager);
			MethodInfo method = t.GetMethod(_questMethodName);
			method.Invoke(null, null);
		}
	}

}

/*
 * One quest of QuestManager: its id, which is also its PlayerPrefs key (1 once complete), and the
 * text shown for it.
 */
using UnityEngine;

public class Quest {

	public string _id;
	public string _text;

	public bool isComplete() {
		return PlayerPrefs.GetInt(_id) == 1;
	}

	public void complete() {
		PlayerPrefs.SetInt(_id, 1);
	}

}

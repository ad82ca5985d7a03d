/*
 * Level section selector. It maps sectionNumber 1 to 5 onto a ScenePreferences section key and
 * reads that key from PlayerPrefs to set the lock state. Locked labels are greyed and ignore
 * presses. An unlocked press loads WelcomeScene for the welcome section; otherwise it sets
 * currentSection and loads EndlessScene.
 */
using UnityEngine;

public class SectionButton : MonoBehaviour
{
	/// <summary>
	/// Must be 1 to 5; any other value leaves _section null, and updateState then fails on it.
	/// </summary>
	public int sectionNumber;
	
	private string _section;
	
	private tk2dTextMesh _sectionNameMesh;
	
	private bool _unlocked;
	
	private void Start()
	{
		updateState();
	}
	
	public void pushedButton()
	{
		if (!_unlocked)
		{
			return;
		}
		
		if (_section.Equals(ScenePreferences.WELCOME))
		{
			Application.LoadLevel("WelcomeScene");
			return;
		}
		
		ScenePreferences.currentSection = _section;
		Application.LoadLevel("EndlessScene");
	}
	
	public void updateState()
	{
		_sectionNameMesh = GetComponentInChildren<tk2dTextMesh>();
		
		if (sectionNumber == 1)
		{
			_section = ScenePreferences.WELCOME;
		}
		if (sectionNumber == 2)
		{
			_section = ScenePreferences.BEGINNING;	
		}
		if (sectionNumber == 3)
		{
			_section = ScenePreferences.FOREST;	
		}
		if (sectionNumber == 4)
		{
			_section = ScenePreferences.YETI_VALLEY;	
		}
		if (sectionNumber == 5)
		{
			_section = ScenePreferences.TOTEM_TRIALS;	
		}
		
		// The section key holds a nonzero value once unlocked; a missing key reads as 0, meaning
		// locked.
		int locked = PlayerPrefs.GetInt(_section);
		if (locked == 0)
		{
			setLocked();
		}
		else
		{
			setUnlocked();
		}
		
		// The welcome and beginning sections are always open, whatever is stored.
		if (_section.Equals(ScenePreferences.WELCOME) || _section.Equals(ScenePreferences.BEGINNING))
		{
			setUnlocked();
		}
	}
	
	private void setLocked()
	{
		_sectionNameMesh.color = Color.gray;
		// Commit applies the colour change to the tk2d text mesh.
		_sectionNameMesh.Commit();
		
		_unlocked = false;
	}

	private void setUnlocked()
	{
		_sectionNameMesh.color = Color.white;
		_sectionNameMesh.Commit();
		
		_unlocked = true;
	}
}

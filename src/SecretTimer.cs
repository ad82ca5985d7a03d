/*
 * Shows and runs a timer in the Top of the Mountain secret. While active, Update adds each frame's
 * time and prints it with up to two decimals. beatSuccessfulTime compares the elapsed seconds with
 * _successfulTime.
 */
using UnityEngine;

public class SecretTimer : MonoBehaviour {

	public int _successfulTime;
	private bool _active;
	private float _time;
	private tk2dTextMesh _textMesh;
	
	void Start () {	
		if(SecretManager.inTopOfTheMountainSecret())
		{
			renderer.enabled = true;	
		}
		else
		{
			renderer.enabled = false;
		}
		
		_textMesh = GetComponent<tk2dTextMesh>();
	}
	
	void Update () {
		if(_active)
		{
			_time += Time.deltaTime;
			_textMesh.text = _time.ToString("0.##");
		}
	}
	
	public void startTimer()
	{
		_active = true;
	}
	
	public void stopTimer()
	{
		_active = false;
	}
	
	public void resetTimer()
	{
		_active = false;
		_time = 0;
		_textMesh.text = "0:00";
	}
	
	public bool beatSuccessfulTime()
	{
		return _time <= _successfulTime;
	}
}

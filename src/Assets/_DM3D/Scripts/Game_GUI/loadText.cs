/*
 * Shows "Loading " with one more dot each second, from none to four, restarting every five
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class loadText : MonoBehaviour
{
	private float _startTime;

	public virtual void OnEnable()
	{
		_startTime = Time.fixedTime;
	}
	
	public virtual void Update()
	{
		string text = "Loading ";
		for(int i = 0; i < (Time.fixedTime - _startTime) % 5 - 1; i++)
			text += ".";
		
		guiText.text = text;
	}
}

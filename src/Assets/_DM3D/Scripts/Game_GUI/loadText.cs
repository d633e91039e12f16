using UnityEngine;

[System.Serializable]
public class loadText : MonoBehaviour
{
	private float _t;

	public virtual void OnEnable()
	{
		_t = Time.fixedTime;
	}
	
	public virtual void Update()
	{
		string text = "Loading ";
		for(int i = 0; i < (Time.fixedTime - _t) % 5 - 1; i++)
			text += ".";
		
		guiText.text = text;
	}
}

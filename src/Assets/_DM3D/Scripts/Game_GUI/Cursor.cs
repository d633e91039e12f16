/*
 * Moves a cursor texture with the mouse and switches to the second texture while the left button
 * is held. The system cursor is hidden after each level load. Awake destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class Cursor : MonoBehaviour
{
	public Texture[] textures;

	private GUITexture _gui;
	private bool _pressed = false;
	
	public virtual void Awake()
	{
		Destroy(gameObject);
	}
	
	public virtual void Update()
	{
		bool pressed = Input.GetMouseButton(0);
		if(pressed != _pressed)
		{
			_pressed = pressed;
			_gui.texture = textures[_pressed ? 1 : 0];
		}
		
		Rect inset = _gui.pixelInset;
		inset.x = Input.mousePosition.x - 7;
		_gui.pixelInset = inset;
		inset = _gui.pixelInset;
		inset.y = Input.mousePosition.y - 60;
		_gui.pixelInset = inset;
		
	}
	
	public virtual void OnLevelWasLoaded(int level) {
		Screen.showCursor = false;
	}
}

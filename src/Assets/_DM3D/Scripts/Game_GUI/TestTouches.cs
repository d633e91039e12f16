/*
 * Draws a 16-pixel marker at each active touch, flipping y because touches count from the bottom
 * and GUI rectangles from the top.
 */
using UnityEngine;

[System.Serializable]
public class TestTouches : MonoBehaviour
{
	public Texture touchTexture;
	
	public virtual void OnGUI()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Vector2 pos = touch.position;
			GUI.DrawTexture(new Rect(pos.x - 7, Screen.height - (pos.y + 8), 16, 16), touchTexture);
		}
	}
}

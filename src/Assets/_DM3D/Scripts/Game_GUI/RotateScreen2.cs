/*
 * Keeps the screen in landscape across scenes. It follows the device when the device is held in
 * either landscape orientation, and otherwise starts in LandscapeLeft.
 */
using UnityEngine;

[System.Serializable]
public class RotateScreen2 : MonoBehaviour
{
	public virtual void Awake() {
		iPhoneKeyboard.hideInput = true;
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		DontDestroyOnLoad(gameObject);
		// The int comparison and cast rely on the landscape members of both enums sharing numeric
		// values.
		if((int)Screen.orientation != (int)Input.deviceOrientation)
		{
			if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft
				|| Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			{				
				Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
			}
			else
				Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
	}
	
	public virtual void Update() {
		// Portrait, face-up and face-down readings leave the current orientation unchanged.
		if((int)Screen.orientation != (int)Input.deviceOrientation)
		{
			if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft
				|| Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			{				
				Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// Button layer numbers; CUPS, LAPTOP and ABOUT reuse 9, 10 and 11 from BOMB, PAUSE and END.
/// </summary>
[System.Serializable]
public enum BUTTON_LAYER
{
	DEFAULT = 0,
	VIEW 	= 8,
	BOMB	= 9,
	PAUSE 	= 10,
	END		= 11,
	CUPS 	= 9,
	LAPTOP	= 10,
	ABOUT	= 11
}

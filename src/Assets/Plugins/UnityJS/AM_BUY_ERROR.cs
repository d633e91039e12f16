/*
 * Result codes of AM_Purchase.Request: started, no callback, or previous request still pending.
 */
using UnityEngine;

[System.Serializable]
public enum AM_BUY_ERROR
{
	NO_ERROR = 0,
	NO_CALLBACK,
	NOT_PREVIOUS_COMPLETE
}

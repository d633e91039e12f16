/*
 * Base for super bombs; LaserBomb invokes _Clear after clearing the beams.
 */
using System;

[System.Serializable]
public class SuperBomb : UnityEngine.MonoBehaviour
{
	public System.Action _Clear;

	public SuperBomb()
	{
	}
}

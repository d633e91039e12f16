/*
 * One timeline entry: action type, delay after the previous entry, animation speed, clip name and
 * targets.
 */
using System;

[System.Serializable]
public class EventItem
{
	public MyEventType type;

	public float time;

	public float param;

	public string name;

	public UnityEngine.GameObject[] objects;

	public EventItem()
	{
		this.type = MyEventType.NO;
		this.name = string.Empty;
	}
}

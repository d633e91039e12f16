/*
 * Event kinds: NO at zero, then destroy, hide, unhide, animation and particle actions.
 */
using UnityEngine;

[System.Serializable]
public enum MyEventType
{
	NO = 0,
	OBJS_DESTROY,
	OBJS_HIDE,
	OBJS_UNHIDE,
	ANIM_PLAY,
	ANIM_STOP,
	PARTICLE_EMIT
}

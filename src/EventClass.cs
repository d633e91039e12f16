/*
 * Plays a timed list of EventItem actions after Activate is called. The actions destroy, hide or
 * show objects, play or stop animations, and enable particle emitters. Each item's time is a delay
 * after the previous item, so Update adds up elapsed time and fires every item whose cumulative
 * time has been reached, possibly several in one frame. When loop is set, the list restarts from
 * the first item after the last one fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EventClass : UnityEngine.MonoBehaviour
{
	public bool loop;

	public EventItem[] list;

	private float _time;

	private float _eventTime;

	/// <summary>
	/// -1 means not started; Update does nothing until Activate sets this to 0.
	/// </summary>
	private int _current;

	public EventClass()
	{
		this._current = -1;
	}

	public virtual void Activate()
	{
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.list, null) && UnityScript.Lang.Extensions.get_length(this.list) > 0)
		{
			this._current = 0;
			// _eventTime holds the cumulative time at which the current item fires.
			this._eventTime = this.list[this._current].time;
		}
	}
	public virtual void Update()
	{
		if (_current >= 0 && _current < UnityScript.Lang.Extensions.get_length(list))
		{
			_time += UnityEngine.Time.deltaTime;

			// This is a while loop rather than an if, so items with zero or short delays fire in
			// the same frame. With delays 1 and 2, the items fire at 1 s and 3 s.
			while (_time >= _eventTime)
			{
				var type = list[_current].type;

				if (type == MyEventType.OBJS_DESTROY)
				{
					foreach (var item in list[_current].objects)
					{
						if (item != null)
						{
							UnityEngine.Object.Destroy(item);
						}
					}
				}
				else if (type == MyEventType.OBJS_HIDE)
				{
					foreach (var item in list[_current].objects)
					{
						if (item != null)
						{
							item.SetActiveRecursively(false);
						}
					}
				}
				else if (type == MyEventType.OBJS_UNHIDE)
				{
					foreach (var item in list[_current].objects)
					{
						if (item != null)
						{
							item.SetActiveRecursively(true);
						}
					}
				}
				else if (type == MyEventType.ANIM_PLAY)
				{
					foreach (var item in list[_current].objects)
					{
						if (item != null && item.animation != null)
						{
							IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(item.animation);

							while (enumerator.MoveNext())
							{
								object obj = enumerator.Current;

								if (!(obj is UnityEngine.AnimationState))
								{
									obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.AnimationState));
								}

								UnityEngine.AnimationState animationState = (UnityEngine.AnimationState)obj;

								// Every clip state on the object gets the item's param as its
								// speed before playback starts.
								animationState.speed = list[_current].param;
								
								UnityScript.Lang.UnityRuntimeServices.Update(enumerator, animationState);
							}

							// An empty name plays the object's default clip.
							if (list[_current].name != string.Empty)
							{
								item.animation.Play(list[_current].name);
							}
							else
							{
								item.animation.Play();
							}
						}
					}
				}
				else if (type == MyEventType.ANIM_STOP)
				{
					foreach (var item in list[_current].objects)
					{
						if (item != null && item.animation != null)
						{
							item.animation.Stop();
						}
					}
				}
				else if (type == MyEventType.PARTICLE_EMIT)
				{
					foreach (var item in list[_current].objects)
					{
						if (item != null && item.particleEmitter != null)
						{
							item.particleEmitter.enabled = true;
						}
					}
				}
				
				// The index advances first; past the end it either wraps or stops. Stopping leaves
				// _current equal to the list length, so the guard at the top of Update skips all
				// later frames.
				if ((_current += 1) >= UnityScript.Lang.Extensions.get_length(list))
				{
					if (this.loop)
					{
						_current = 0;
					
						// Both clocks restart at zero, so the first item's delay is measured again
						// from the wrap.
						_time = 0;
						
						_eventTime = 0;
					}
					else
					{
						break;
					}
				}
				
				_eventTime += list[_current].time;
			}
		}
	}
}

// Stand-in for UnityEngine animation, audio and particles (Unity engine, not rebuilt): clip times advance with the frames, nothing is sampled, heard or drawn.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>
		/// Settable in this stub; in Unity a clip's length is read-only and comes from the clip's
		/// data.
		/// </summary>
		public float length { get; set; }
	}

	// Its time runs on from Time.time whenever it is read, so no frame tick is needed.
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		float _time, _speed = 1f, _stamp;
		bool _enabled;

		void Sync()
		{
			float now = Time.time;
			if (now <= _stamp)
				return;
			if (_enabled)
			{
				_time += _speed * (now - _stamp);
				if (_time > length || _time < 0f)
				{
					_enabled = false;
					_time = 0f;
				}
			}
			_stamp = now;
		}

		public float time
		{
			get { Sync(); return _time; }
			set { Sync(); _time = value; }
		}

		public float speed
		{
			get { return _speed; }
			set { Sync(); _speed = value; }
		}

		public bool enabled
		{
			get { Sync(); return _enabled; }
			set { Sync(); _enabled = value; }
		}

		public float length
		{
			get { return clip == null ? 0f : clip.length; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
		}

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		List<AnimationState> _states = new List<AnimationState>();
		StrongBox<Animation> _owner;

		// Instantiate copies fields shallowly: a copy makes its own states on first use.
		List<AnimationState> States
		{
			get
			{
				if (_owner == null || _owner.Value != this)
				{
					_owner = new StrongBox<Animation>(this);
					_states = _states.ConvertAll(s => s.Copy());
				}
				return _states;
			}
		}

		public AnimationState this[string name]
		{
			get { return States.Find(s => s.name == name); }
		}

		public bool isPlaying
		{
			get { return States.Exists(s => s.enabled); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			States.RemoveAll(s => s.name == newName);
			States.Add(new AnimationState { name = newName, clip = clip });
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			foreach (AnimationState s in States)
				s.enabled = s == state;
			return true;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			// The fade length is ignored and the switch is immediate, unlike Unity, which blends
			// the animations over fadeLength seconds.
			Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState s in States)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return States.GetEnumerator();
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float panLevel = 1f;
		bool _playing;
		float _start;

		public bool isPlaying
		{
			get { return _playing && clip != null && (loop || Time.time - _start < clip.length); }
		}

		public float time
		{
			get
			{
				if (!isPlaying)
					return 0f;
				float t = Time.time - _start;
				return loop && clip.length > 0f ? t % clip.length : t;
			}
			set { _start = Time.time - value; }
		}

		public void Play()
		{
			_playing = true;
			_start = Time.time;
		}

		public void Stop()
		{
			_playing = false;
		}
	}

	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;

		/// <summary>
		/// Empty in this stub, unlike Unity, where Emit spawns particles; the emit field is not
		/// read either.
		/// </summary>
		public void Emit()
		{
		}
	}
}

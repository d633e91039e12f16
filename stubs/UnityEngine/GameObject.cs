// Stand-in for UnityEngine.GameObject (Unity engine, not rebuilt): components, Unity 3 per-object `active`, find by path and tag, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isActive = true, running, keep, asset;
		readonly Transform _transform = new Transform();

		public string tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Attach(_transform);
			running = StandIn.building == 0;
			StandIn.objects.Add(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive != value)
				{
					isActive = value;
					StandIn.Refresh(this);
				}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in _transform.Subtree())
			{
				t.go.isActive = state;
			}
			StandIn.Refresh(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
			{
				return _transform;
			}
			Component c = (Component)Activator.CreateInstance(componentType);
			Attach(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && running)
			{
				b.awoken = true;
				StandIn.Send(b, "Awake");
				if (b.enabled_ && running && !b.destroyed)
				{
					StandIn.Send(b, "OnEnable");
				}
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed)
				{
					received |= StandIn.Send(b, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in StandIn.objects)
			{
				// Only the running flag is checked here, so an object whose active flag is false
				// can still be found, whereas Unity's GameObject.Find returns active objects only.
				if (go.running && Match(go.transform, parts, parts.Length - 1, name.StartsWith("/")))
				{
					return go;
				}
			}
			return null;
		}

		static bool Match(Transform t, string[] parts, int i, bool rooted)
		{
			if ((object)t == null || t.go.name != parts[i])
			{
				return false;
			}
			return i == 0 ? !rooted || t.parent_ == null : Match(t.parent_, parts, i - 1, rooted);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag string gives a result here, an empty array when nothing matches, and
			// inactive objects are included; Unity throws for a tag that is not defined and
			// returns active objects only.
			return StandIn.objects.FindAll(go => go.running && go.tag == tag).ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}
}

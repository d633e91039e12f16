// Stand-in for UnityEngine physics (Unity engine, not rebuilt): box colliders as oriented boxes, ray and sphere queries, falling bodies that rest asleep on static colliders, trigger entry; joints are bookkeeping.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration = 5 }

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class PhysicMaterial : Object
	{
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	internal struct Box
	{
		public Vector3 c, h;
		public Quaternion q;

		public Vector3 Axis(int i)
		{
			return q * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward);
		}

		public float Radius(Vector3 l)
		{
			return Math.Abs(Vector3.Dot(l, Axis(0))) * h.x + Math.Abs(Vector3.Dot(l, Axis(1))) * h.y + Math.Abs(Vector3.Dot(l, Axis(2))) * h.z;
		}

		public Bounds Bounds
		{
			get { return new Bounds(c, 2f * new Vector3(Radius(Vector3.right), Radius(Vector3.up), Radius(Vector3.forward))); }
		}

		public Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - c, r = c;
			for (int i = 0; i < 3; i++)
			{
				float half = Physics.C(h, i);
				r += Axis(i) * Math.Clamp(Vector3.Dot(d, Axis(i)), -half, half);
			}
			return r;
		}

		// Smallest overlap over the separating axes: above zero the boxes intersect.
		public static float Depth(Box a, Box b)
		{
			float best = float.PositiveInfinity;
			Vector3 d = b.c - a.c;
			for (int k = 0; k < 15; k++)
			{
				Vector3 l = k < 3 ? a.Axis(k) : k < 6 ? b.Axis(k - 3) : Vector3.Cross(a.Axis((k - 6) / 3), b.Axis((k - 6) % 3));
				float m = l.magnitude;
				if (m < 1e-4f)
					continue;
				l = l / m;
				best = Math.Min(best, a.Radius(l) + b.Radius(l) - Math.Abs(Vector3.Dot(l, d)));
			}
			return best;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// The material is never read, so friction and bounciness have no effect here, unlike in
		/// Unity.
		/// </summary>
		public PhysicMaterial material;

		public Collider()
		{
			Physics.colliders.Add(this);
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get
			{
				Box b;
				return GetBox(out b) ? b.Bounds : new Bounds(transform.position, Vector3.zero);
			}
		}

		internal virtual bool GetBox(out Box box)
		{
			box = default(Box);
			return false;
		}

		internal bool Live
		{
			get { return this != null && gameObject != null && gameObject.running && gameObject.active && enabled; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool GetBox(out Box box)
		{
			Transform t = transform;
			Vector3 s = Vector3.Scale(size, t.lossyScale);
			box = new Box { c = t.TransformPoint(center), q = t.rotation, h = 0.5f * new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) };
			return true;
		}
	}

	public class Rigidbody : Component
	{
		const float SleepSpeed = 0.14f, SleepDelay = 0.5f;

		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public Vector3 angularVelocity;
		/// <summary>
		/// Interpolation and collisionDetectionMode are only stored; the simulation here never
		/// reads them, while Unity applies them.
		/// </summary>
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		Vector3 _velocity, _force;
		bool _kinematic, _sleeping;
		float _slowTime;

		public Rigidbody()
		{
			Physics.bodies.Add(this);
		}

		public Vector3 velocity
		{
			get { return _velocity; }
			set
			{
				_velocity = value;
				if (value != Vector3.zero)
					WakeUp();
			}
		}

		public bool isKinematic
		{
			get { return _kinematic; }
			set
			{
				if (_kinematic && !value)
					WakeUp();
				_kinematic = value;
			}
		}

		public bool IsSleeping()
		{
			return _sleeping;
		}

		public void Sleep()
		{
			_sleeping = true;
			_velocity = angularVelocity = _force = Vector3.zero;
		}

		public void WakeUp()
		{
			_sleeping = false;
			_slowTime = 0f;
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (_kinematic)
				return;
			WakeUp();
			if (mode == ForceMode.Force)
				_force += force;
			else if (mode == ForceMode.Acceleration)
				_force += force * mass;
			else
				_velocity += mode == ForceMode.Impulse ? force / mass : force;
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			// The position is ignored, so no torque results, unlike Unity, where a force applied
			// away from the centre of mass also turns the body.
			AddForce(force, mode);
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			List<Box> boxes = Physics.BoxesOf(this);
			if (boxes.Count == 0)
				return transform.position;
			Vector3 min = boxes[0].Bounds.min, max = boxes[0].Bounds.max;
			foreach (Box b in boxes)
			{
				min = Vector3.Min(min, b.Bounds.min);
				max = Vector3.Max(max, b.Bounds.max);
			}
			return Vector3.Max(min, Vector3.Min(max, position));
		}

		internal bool Moving
		{
			get { return this != null && gameObject != null && gameObject.running && gameObject.active && !_kinematic && !_sleeping; }
		}

		internal void Step(float dt, List<Box> boxes, List<Box> statics)
		{
			_velocity += (_force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			_force = Vector3.zero;
			_velocity *= Math.Max(0f, 1f - drag * dt);
			// Angular velocity is damped but never turns the transform in this stub, unlike Unity,
			// where it rotates the body each step.
			angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
			Vector3 d = _velocity * dt;
			// Only colliders without a rigidbody block movement here. Bodies pass through one
			// another, stop dead on contact with no bounce or friction, and get no collision
			// messages, whereas Unity resolves contacts between bodies and sends OnCollision
			// messages.
			if (Blocked(boxes, statics, d))
			{
				float lo = 0f, hi = 1f;
				for (int i = 0; i < 12; i++)
				{
					float mid = 0.5f * (lo + hi);
					if (Blocked(boxes, statics, d * mid))
						hi = mid;
					else
						lo = mid;
				}
				d *= lo;
				_velocity = angularVelocity = Vector3.zero;
			}
			transform.position += d;
			_slowTime = _velocity.magnitude < SleepSpeed ? _slowTime + dt : 0f;
			if (_slowTime >= SleepDelay)
				Sleep();
		}

		static bool Blocked(List<Box> boxes, List<Box> statics, Vector3 offset)
		{
			foreach (Box b in boxes)
			{
				Box moved = b;
				moved.c += offset;
				foreach (Box s in statics)
				{
					float now = Box.Depth(moved, s);
					if (now > 1e-5f && now > Math.Max(Box.Depth(b, s), 0f))
						return true;
				}
			}
			return false;
		}
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 axis = Vector3.right;
	}

	public struct JointSpring
	{
		public float spring;
		public float targetPosition;
	}

	public class HingeJoint : Joint
	{
		public bool useSpring;
		public JointSpring spring;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static float C(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}

		static List<Collider> Live()
		{
			colliders.RemoveAll(c => c == null);
			bodies.RemoveAll(b => b == null);
			return colliders.FindAll(c => c.Live);
		}

		internal static List<Box> BoxesOf(Rigidbody rb)
		{
			List<Box> r = new List<Box>();
			Box b;
			foreach (Collider c in Live())
				if (c.attachedRigidbody == rb && c.GetBox(out b))
					r.Add(b);
			return r;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(ray.origin, ray.direction, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			Box b;
			foreach (Collider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.GetBox(out b))
					continue;
				Quaternion inv = Quaternion.Inverse(b.q);
				Vector3 o = inv * (origin - b.c), d = inv * dir;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int face = -1;
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					float oi = C(o, i), di = C(d, i), half = C(b.h, i);
					if (Math.Abs(di) < 1e-8f)
					{
						if (Math.Abs(oi) > half)
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (-half - oi) / di, t2 = (half - oi) / di;
					if (Math.Min(t1, t2) > enter)
					{
						enter = Math.Min(t1, t2);
						face = i;
					}
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (face < 0 || enter > exit || enter < 0f || enter > distance)
					continue;
				Vector3 n = b.Axis(face) * (C(d, face) > 0f ? -1f : 1f);
				hits.Add(new RaycastHit { point = origin + dir * enter, normal = n, distance = enter, collider = c });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			Box b;
			foreach (Collider c in Live())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.GetBox(out b) && (b.Closest(position) - position).magnitude < radius)
					return true;
			return false;
		}

		internal static void Simulate(float dt)
		{
			List<Box> statics = new List<Box>();
			Dictionary<Rigidbody, List<Box>> solids = new Dictionary<Rigidbody, List<Box>>();
			Box b;
			foreach (Collider c in Live())
			{
				Rigidbody rb = c.attachedRigidbody;
				if (c.isTrigger || !c.GetBox(out b))
					continue;
				if (rb == null)
					statics.Add(b);
				else if (solids.ContainsKey(rb))
					solids[rb].Add(b);
				else
					solids[rb] = new List<Box> { b };
			}
			foreach (KeyValuePair<Rigidbody, List<Box>> body in solids)
				if (body.Key.Moving)
					body.Key.Step(dt, body.Value, statics);
			foreach (Rigidbody rb in bodies.ToArray())
				if (rb.Moving && !solids.ContainsKey(rb))
					rb.Step(dt, new List<Box>(), statics);

			List<(Collider, Box)> movers = new List<(Collider, Box)>(), triggers = new List<(Collider, Box)>();
			foreach (Collider c in Live())
			{
				Rigidbody rb = c.attachedRigidbody;
				// A body must be Moving, so a kinematic body never enters a trigger here; in Unity
				// a kinematic rigidbody's collider does fire trigger events.
				if (c.GetBox(out b) && (c.isTrigger || (rb != null && rb.Moving)))
					(c.isTrigger ? triggers : movers).Add((c, b));
			}
			touching.RemoveWhere(p => !p.Item1.Live || !p.Item2.Live);
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			foreach ((Collider c, Box cb) in movers)
				foreach ((Collider t, Box tb) in triggers)
				{
					if (t.attachedRigidbody == c.attachedRigidbody)
						continue;
					if (Box.Depth(cb, tb) <= 0f)
						touching.Remove((c, t));
					else if (touching.Add((c, t)))
						entered.Add((c, t));
				}
			// Only OnTriggerEnter is sent, and leaving a trigger just drops the pair from the
			// touching set, while Unity also sends OnTriggerStay and OnTriggerExit.
			foreach ((Collider c, Collider t) in entered)
			{
				if (t != null)
					t.gameObject.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
				if (c != null && t != null)
					c.gameObject.SendMessage("OnTriggerEnter", t, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

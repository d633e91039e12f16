// Stand-in for UnityEngine.Object (Unity engine, not rebuilt): names, destroyed objects equal to null, Instantiate by copy, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed, dying;

		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && c.go != null ? c.go.name : _name;
			}
			set
			{
				Component c = this as Component;
				if (c != null && c.go != null)
				{
					c.go.name = value;
				}
				else
				{
					_name = value;
				}
			}
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			if ((object)original == null)
			{
				throw new ArgumentException("The thing you want to instantiate is null.");
			}
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy._name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyComponent((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			StandIn.Refresh(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.running = false;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.isActive = src.isActive;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.lp = src.transform.lp;
			dst.transform.lr = src.transform.lr;
			dst.transform.ls = src.transform.ls;
			dst.transform.Link(parent);
			foreach (Component c in src.components)
			{
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType());
					dst.Attach(n);
					map[c] = n;
				}
			}
			foreach (Transform child in src.transform.children)
			{
				CopyTree(child.go, dst.transform, map);
			}
			return dst;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Behaviour b = src as Behaviour;
			if (b != null)
			{
				((Behaviour)dst).enabled_ = b.enabled_;
			}
			bool stub = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (stub)
					{
						object v = f.GetValue(src);
						f.SetValue(dst, v is Object o && map.TryGetValue(o, out Object r) ? r : v);
					}
					else if (Serialized(f) && Serializable(f.FieldType))
					{
						f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 0));
					}
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral;
		}

		static bool GameClass(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(Object).Assembly && t.Assembly != typeof(object).Assembly
				&& !t.Assembly.GetName().Name.StartsWith("System");
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && Element(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Element(t.GetGenericArguments()[0]);
			}
			return Element(t);
		}

		static bool Element(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || GameClass(t)
				|| t.IsValueType && (t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false)) && !t.IsGenericType;
		}

		static object CopyValue(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (v == null)
			{
				return null;
			}
			if (v is Object o)
			{
				return map.TryGetValue(o, out Object r) ? r : o;
			}
			if (t.IsArray)
			{
				System.Array a = (System.Array)v, n = System.Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					n.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth), i);
				}
				return n;
			}
			if (v is IList list)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in list)
				{
					n.Add(CopyValue(e, t.GetGenericArguments()[0], map, depth));
				}
				return n;
			}
			if (!GameClass(t))
			{
				return v;
			}
			if (depth >= 7)
			{
				return null;
			}
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			for (Type c = t; c != typeof(object); c = c.BaseType)
			{
				foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (Serialized(f) && Serializable(f.FieldType))
					{
						f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
					}
				}
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			if (obj)
			{
				StandIn.doomed.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			StandIn.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.go;
			if (go != null)
			{
				go.transform.root.go.keep = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in StandIn.objects)
			{
				// Only the running flag filters here, so inactive game objects and their
				// components are returned too, whereas Unity's FindObjectsOfType leaves out
				// objects that are not active.
				if (go.running)
				{
					if (type.IsInstanceOfType(go))
					{
						found.Add(go);
					}
					foreach (Component c in go.components)
					{
						if (type.IsInstanceOfType(c))
						{
							found.Add(c);
						}
					}
				}
			}
			System.Array result = System.Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}
	}
}

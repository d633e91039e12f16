// Small builders shared by the example's scenes: objects, GUI elements and blank placeholder art.
using System;
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
	// A new object under parent (world space when parent is null) at local position (x, y, z).
	public static GameObject Go(string name, UnityEngine.Object parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent is GameObject g ? g.transform : ((Component)parent).transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, UnityEngine.Object parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return On<T>(Go(name, parent, x, y, z));
	}

	// AddComponent with the game's serialized arrays empty, as a saved scene has them.
	public static T On<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		if (typeof(T).Assembly != typeof(Component).Assembly)
		{
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.FieldType.IsArray && f.GetValue(c) == null)
				{
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
			}
		}
		return c;
	}

	// The manager of a GUI screen: an orthographic camera, an audio source with a click, the manager itself.
	public static T Manager<T>(string name) where T : AMInputManager
	{
		GameObject go = Go(name);
		go.AddComponent<Camera>().orthographic = true;
		go.AddComponent<AudioSource>().clip = Clip("click", 0.2f);
		return On<T>(go);
	}

	public static AMMenu Menu(string name, UnityEngine.Object parent)
	{
		return Add<AMMenu>(name, parent);
	}

	// A GUI element of size w x h whose centre is (x, y) GUI pixels from its parent's centre (y down); blank art.
	public static T Gui<T>(string name, UnityEngine.Object parent, float x, float y, float w, float h) where T : AMInputElementGuiBase
	{
		T e = Add<T>(name, parent);
		e.position = new Vector2(x, y);
		e.size = new Vector2(w, h);
		e.anchor = ANCHOR.MiddleCenter;
		e.material = Mat(name);
		FieldInfo rects = typeof(T).GetField("textureRect");
		if (rects != null)
		{
			object value = new Rect(0, 0, 8, 8);
			if (rects.FieldType.IsArray)
			{
				value = Array.ConvertAll(new int[9], i => new Rect(0, 0, 8, 8));
			}
			rects.SetValue(e, value);
		}
		return e;
	}

	// A button with a centred label (the label is the child "text").
	public static T Button<T>(string name, UnityEngine.Object parent, float x, float y, float w = 120, float h = 80, AMMenu activeMenu = null) where T : AMInputElementGuiBase
	{
		T b = Gui<T>(name, parent, x, y, w, h);
		typeof(T).GetField("activeMenu")?.SetValue(b, activeMenu);
		Font("text", b, 0, 0, "");
		return b;
	}

	public static AMFont Font(string name, UnityEngine.Object parent, float x, float y, string text)
	{
		AMFont f = Gui<AMFont>(name, parent, x, y, 0, 0);
		f.text = text;
		return f;
	}

	public static AMFont Label(Component button)
	{
		foreach (Transform t in button.transform)
		{
			if (t.name == "text")
			{
				return t.GetComponent<AMFont>();
			}
		}
		return null;
	}

	public static Material Mat(string name)
	{
		return new Material { name = name };
	}

	public static Texture2D Tex(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	public static AudioClip Clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	public static AudioClip[] Clips(string name, int count, float length)
	{
		return Array.ConvertAll(new int[count], i => Clip(name + "_" + i, length));
	}

	public static Animation Anim(GameObject go, float length, params string[] names)
	{
		Animation a = go.AddComponent<Animation>();
		foreach (string n in names)
		{
			a.AddClip(new AnimationClip { name = n, length = length }, n);
		}
		a.clip = a[names[0]].clip;
		return a;
	}

	public static T[] Of<T>(params T[] items)
	{
		return items;
	}
}

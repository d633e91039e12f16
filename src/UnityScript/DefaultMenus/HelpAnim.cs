/*
 * Runs a timed help overlay. The children stay hidden for CONST.helpHideTime seconds, then show
 * while the listed materials fade over CONST.helpShowTime, then hide again. A static reference to
 * the live instance lets SetCanShow and Reset drive it. _active caches the children's last applied
 * state.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HelpAnim : MonoBehaviour
{
	public Material[] materialsToAnim;

	public TextMesh[] textMeshes;

	private float _time;

	private bool _active;

	[NonSerialized]
	private static HelpAnim _this;

	[NonSerialized]
	private static string[] russianText=new string[]{"ЗВУК","МУЗЫКА","КУБКИ","ИМЯ","ОЧКИ","НАЧАТЬ","ПРОДОЛЖИТЬ","ВЫХОД"};

	public HelpAnim()
	{
		this._active = true;
	}

	/// <summary>
	/// Skips the walk when the cached flag already matches, so calling it every frame is cheap. The
	/// constructor sets the flag true so that the first false in Awake really hides the children.
	/// </summary>
	private void SetChildrenActivity(bool value)
	{
		if (this._active == value)
		{
			return;
		}
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = (Transform)current;
			child.gameObject.active = value;
			UnityRuntimeServices.Update(enumerator, child);
		}
		this._active = value;
	}

	public virtual void Awake()
	{
		HelpAnim._this = this;
		this.SetChildrenActivity(false);
		foreach (Material material in this.materialsToAnim)
		{
			Color color = material.color;
			color.a = 0f;
			material.color = color;
		}
	}

	public virtual void Start()
	{
		for (int i = 0; i < HelpAnim.russianText.Length; i++)
		{
			if (i >= this.textMeshes.Length)
			{
				return;
			}
			if (this.textMeshes[i])
			{
			}
		}
	}

	public virtual void OnActive()
	{
		this._time = 0f;
		this.SetChildrenActivity(false);
	}

	public virtual void Update()
	{
		this._time += Time.deltaTime;
		if (this._time > CONST.helpHideTime + CONST.helpShowTime)
		{
			this.SetChildrenActivity(false);
			// Starting below zero makes the next hidden phase last helpAfterShowTime plus
			// helpHideTime. helpHideTime is then set to 3 for every later cycle.
			this._time = 0f - CONST.helpAfterShowTime;
			CONST.helpHideTime = 3f;
		}
		else if (this._time > CONST.helpHideTime)
		{
			this.SetChildrenActivity(true);
			foreach (Material material in this.materialsToAnim)
			{
				// The phase runs from 0 to π over the show time. Multiplying by 1.3 and clamping
				// at 1 holds full strength through the middle. Halfway through, sin is 1, 1.3
				// clamps to 1, and alpha is 0.7.
				float alpha = 0.7f * Mathf.Min(Mathf.Sin((this._time - CONST.helpHideTime) / CONST.helpShowTime * (float)Math.PI) * 1.3f, 1f);
				Color color = material.color;
				color.a = alpha;
				material.color = color;
			}
		}
	}

	public static void SetCanShow(bool value)
	{
		if (value)
		{
			// Forcing _active to true makes the following SetChildrenActivity(false) actually walk
			// and hide the children.
			HelpAnim._this.gameObject.active = true;
			HelpAnim._this._active = true;
			HelpAnim._this.SetChildrenActivity(false);
			HelpAnim._this._time = 0f;
		}
		else
		{
			HelpAnim._this.gameObject.SetActiveRecursively(false);
		}
	}

	public static void Reset()
	{
		HelpAnim._this._time = 0f;
		HelpAnim._this.SetChildrenActivity(false);
	}
}

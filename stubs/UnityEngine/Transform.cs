// Stand-in for UnityEngine.Transform (Unity engine, not rebuilt): the hierarchy and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal Vector3 lp = Vector3.zero, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return lp; }
			set { lp = value; }
		}

		public Quaternion localRotation
		{
			get { return lr; }
			set { lr = value; }
		}

		public Vector3 localScale
		{
			get { return ls; }
			set { ls = value; }
		}

		public Vector3 position
		{
			get { return parent_ == null ? lp : parent_.localToWorldMatrix.MultiplyPoint3x4(lp); }
			set { lp = parent_ == null ? value : parent_.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? lr : parent_.rotation * lr; }
			set { lr = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parent_ == null ? ls : Vector3.Scale(parent_.lossyScale, ls); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls);
				return parent_ == null ? m : parent_.localToWorldMatrix * m;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get { return localToWorldMatrix.inverse; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		/// <summary>
		/// Internal here; Unity's Transform.root is public.
		/// </summary>
		internal Transform root
		{
			get { return parent_ == null ? this : parent_.root; }
		}

		public Transform parent
		{
			get { return parent_; }
			set
			{
				if (ReferenceEquals(value, parent_))
				{
					return;
				}
				for (Transform p = value; p != null; p = p.parent_)
				{
					if (ReferenceEquals(p, this))
					{
						Debug.LogError("Can't make " + name + " a child of itself or of its own child");
						return;
					}
				}
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				Link(value);
				position = wp;
				rotation = wr;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				ls = new Vector3(Div(ws.x, ps.x, ls.x), Div(ws.y, ps.y, ls.y), Div(ws.z, ps.z, ls.z));
				StandIn.Refresh(go);
			}
		}

		static float Div(float a, float b, float fallback)
		{
			return b == 0f ? fallback : a / b;
		}

		internal void Link(Transform p)
		{
			if (parent_ != null)
			{
				parent_.children.Remove(this);
			}
			parent_ = p;
			if (p != null)
			{
				p.children.Add(this);
			}
		}

		internal List<Transform> Subtree()
		{
			var all = new List<Transform> { this };
			for (int i = 0; i < all.Count; i++)
			{
				all.AddRange(all[i].children);
			}
			return all;
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			return localToWorldMatrix.MultiplyPoint3x4(position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f)
			{
				rotation = Quaternion.LookRotation(d, Vector3.up);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}

// Stand-in for UnityScript.Lang (UnityScript's runtime, not rebuilt): the dynamic Array, parseInt/parseFloat and the for-in enumeration helpers.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public object this[int index]
		{
			get { return InnerList[index]; }
			set { InnerList[index] = value; }
		}

		public int length
		{
			get { return Count; }
		}

		public void Add(object value)
		{
			InnerList.Add(value);
		}

		public int Push(object value)
		{
			InnerList.Add(value);
			return Count;
		}

		public System.Array ToBuiltin(Type type)
		{
			return InnerList.ToArray(type);
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public static float parseFloat(string value)
		{
			return float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}

	public static class Extensions
	{
		public static int get_length(System.Array a)
		{
			return a.Length;
		}
	}

	public static class UnityRuntimeServices
	{
		public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();

		public static IEnumerator GetEnumerator(object obj)
		{
			IList list = obj as IList;
			return list != null ? new ListUpdater(list) : ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
			ListUpdater updater = e as ListUpdater;
			if (updater != null)
			{
				updater.Update(newValue);
			}
		}

		sealed class ListUpdater : IEnumerator
		{
			readonly IList list;
			int index = -1;
			object current;

			public ListUpdater(IList list)
			{
				this.list = list;
			}

			public object Current
			{
				get { return current; }
			}

			public bool MoveNext()
			{
				if (++index >= list.Count)
				{
					return false;
				}
				current = list[index];
				return true;
			}

			public void Reset()
			{
				index = -1;
			}

			public void Update(object value)
			{
				if (!ReferenceEquals(current, value) && index < list.Count && !list.IsReadOnly)
				{
					list[index] = value;
					current = value;
				}
			}
		}
	}
}

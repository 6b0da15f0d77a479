// Plain stand-in for the UnityScript runtime (UnityScript.Lang) that the converted scripts call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	// A list of objects, as UnityScript's Array.
	public class Array
	{
		public delegate int Comparison(object a, object b);

		List<object> items;

		public Array(System.Array source)
		{
			items = new List<object>();
			foreach (object item in source)
				items.Add(item);
		}

		public static implicit operator Array(System.Array source)
		{
			return new Array(source);
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public int length { get { return items.Count; } }

		// An insertion sort: it keeps to whatever the comparison says, even a random one, and never throws.
		public void sort(Comparison comparison)
		{
			for (int i = 1; i < items.Count; i++)
				for (int j = i; j > 0 && comparison(items[j - 1], items[j]) > 0; j--)
					(items[j - 1], items[j]) = (items[j], items[j - 1]);
		}
	}
}

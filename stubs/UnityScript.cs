// Stand-in for UnityScript's Array (UnityScript's runtime is served by no registry): only what the scripts call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> items = new List<object>();

		public int length => items.Count;

		// a set past the end grows the array, as a JavaScript array does
		public object this[int index]
		{
			get => items[index];
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public void push(object value) => items.Add(value);

		public System.Array ToBuiltin(System.Type type)
		{
			System.Array builtin = System.Array.CreateInstance(type, items.Count);
			System.Array.Copy(items.ToArray(), builtin, items.Count);
			return builtin;
		}

		public static implicit operator Array(System.Array values)
		{
			Array array = new Array();
			foreach (object value in values) array.push(value);
			return array;
		}
	}
}

using System.Collections.Generic;

namespace Zp.Util
{
	/// <summary>
	/// A dictionary that holds a list of values under each key.
	/// </summary>
	public class Multimap<TKey, TValue> : Dictionary<TKey, List<TValue>>
	{
		public void Add(TKey key, TValue value)
		{
			List<TValue> list;
			if (!TryGetValue(key, out list))
			{
				list = new List<TValue>();
				Add(key, list);
			}
			list.Add(value);
		}

		public bool ContainsValue(TKey key, TValue value)
		{
			List<TValue> list;
			return TryGetValue(key, out list) && list.Contains(value);
		}
	}
}

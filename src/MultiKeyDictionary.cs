/*
 * Two-level dictionary keyed by T1, then T2. Reading the T1 indexer creates and stores an empty
 * inner dictionary if none exists. ContainsKey(key1, key2) checks without creating one.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiKeyDictionary<T1,T2,T3> : Dictionary<T1,Dictionary<T2,T3>>
{
	public Dictionary<T2,T3> this[T1 key]
	{
		get
		{
			if(!this.ContainsKey(key))
				this.Add(key, new Dictionary<T2,T3>());

			Dictionary<T2,T3> temp;
			this.TryGetValue(key,out temp);
			return temp;
		}
	}

	public bool ContainsKey(T1 key1 , T2 key2)
	{
		Dictionary<T2,T3> temp;
		this.TryGetValue(key1,out temp);
		if(temp == null)
			return false;
		return temp.ContainsKey(key2);
	}
}

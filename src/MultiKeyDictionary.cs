/*
 * Two-level dictionary keyed by T1 then T2. Reading the indexer adds an empty inner dictionary on
 * first access, so nested assignment needs no prior check.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiKeyDictionary<T1,T2,T3> : Dictionary<T1,Dictionary<T2, T3>>{

    public MultiKeyDictionary () {}


    /// <summary>
    /// indexer
    /// </summary>
    public Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if ( base.ContainsKey(key) == false )
                base.Add(key, new Dictionary<T2, T3>());

            Dictionary<T2,T3> ret;
            base.TryGetValue(key, out ret);
            return ret;
        }
    }

    public bool ContainsKey (T1 key1, T2 key2) {

        Dictionary<T2,T3> dict;
        base.TryGetValue(key1, out dict);
        // Unlike the indexer, this adds nothing when the outer key is missing.
        if (dict == null) return false;
        return dict.ContainsKey(key2);

    }

}

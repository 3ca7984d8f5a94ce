/*
 * Generic keyed store of groups backed by a Dictionary. addGroup keeps the first value stored
 * under a key and returns false for a duplicate. getGroup returns null for an unknown key, since T
 * is a reference type. getGroupNames copies the keys into an object array in the dictionary's
 * enumeration order.
 */
using System;
using System.Collections.Generic;

namespace BMDS20
{
    public class CGroups<K, T> where T : class
    {
        private Dictionary<K, T> aGroups = new Dictionary<K, T>();

        public bool addGroup(K sKey, T group)
        {
            bool bSuccess = false;

            if (!aGroups.ContainsKey(sKey))
            {
                aGroups.Add(sKey, group);
                bSuccess = true;
            }
            return bSuccess;
        }

        public T getGroup(K sKey)
        {
            return aGroups.ContainsKey(sKey) ? aGroups[sKey] : default(T);
        }

        public Int32 getLength()
        {
            return aGroups.Count;
        }

        public object[] getGroupNames()
        {
            object[] objValues = new object[aGroups.Count];
            Int32 ndx = 0;
            Dictionary<K, T>.KeyCollection keyColl = aGroups.Keys;
            foreach (K s in keyColl)
            {
                objValues[ndx++] = s;
            }
            return objValues;
        }//getGroupNames
    }
}

/*
 * Generic keyed collection of models backed by a Dictionary. addModel silently ignores a key that
 * is already present, and getModel returns null for an unknown key. deleteModels empties the
 * collection. getNames copies the keys into an object array sized by getLength, in the
 * dictionary's enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMDS20
{
    public class CModels<K, T> where T : class 
    {
        private Dictionary<K, T> adModels = new Dictionary<K, T>();

        public void addModel(K sKey, T modelAttr)
        {
            if (!adModels.ContainsKey(sKey))
            {
                adModels.Add(sKey, modelAttr); //Insert each model into the dictionary
            }
        }

        public void deleteModels()
        {
            adModels.Clear();
        }

        public T getModel(K sKey)
        {
            return (adModels.ContainsKey(sKey)) ? adModels[sKey] : default(T);
        }

        public int getLength()
        {
            return adModels.Count;
        }

        public object[] getNames()
        {
            Object[] objValues = new object[this.getLength()];
            Dictionary<K, T>.KeyCollection keyColl = adModels.Keys;
            int ndx = 0;
            foreach (K srKey in keyColl)
            {
                objValues[ndx++] = srKey;
            }
            return objValues;
        }//getNames
    }
}

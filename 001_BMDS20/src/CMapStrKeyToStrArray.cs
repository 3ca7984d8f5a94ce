/*
 * Pairs a trimmed string key with a growable array of ArrayList entries; callers append lists with
 * addArrayList, read the count with getArrayLen, and match keys with isKeyEqualTo.
 */
using System.Collections;
using System;

namespace BMDS20
{
	public class CMapStrKeyToStrArray
	{
        public ArrayList[] msArrayList;
		private string msKey;
		public				CMapStrKeyToStrArray()
		{
		}
        public CMapStrKeyToStrArray(string sKey)
        {
            // A null sKey throws here, and the key is trimmed once at construction.
            msKey = new string(sKey.ToCharArray());
            msKey = msKey.Trim();
        }
        public int addArrayList(ArrayList arrList)
        {
            int llen = msArrayList == null ? 0 : msArrayList.Length;
            if (llen == 0)
            {
                msArrayList = new ArrayList[1];
                msArrayList[0] = arrList;
            }
            else
            {
                // Grows by exactly one slot per call, so with 2 entries the new list lands at
                // index 2 and 3 is returned.
                Array.Resize<ArrayList>(ref msArrayList, llen + 1);
                msArrayList[msArrayList.Length - 1] = arrList;
            }
            return msArrayList.Length;
        }
        public int getArrayLen()
        {
            return msArrayList == null ? 0 : msArrayList.Length;
        }
        public bool isKeyEqualTo(string skey)
        {
            // Only the argument is trimmed, so a key with spaces assigned through keyString never
            // matches.
            skey = skey.Trim();
            return keyString == skey;
        }
        public string keyString
        {
            get { return msKey; }
            set { msKey = value; }
        }
    };
}

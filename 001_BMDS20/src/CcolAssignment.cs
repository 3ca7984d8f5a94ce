using System;
using System.Collections.Generic;

namespace BMDS20
{
    /// <summary>
    /// The assignments an options screen painted when it opened, to tell later what changed.
    /// </summary>
    public class CcolAssignment
    {
        public Dictionary<string, string> dAssigned = new Dictionary<string, string>();

        public CcolAssignment()
        {
        }

        public void addColAss(string sKey, string sValue)
        {
            dAssigned[sKey] = sValue;
        }
    }
}

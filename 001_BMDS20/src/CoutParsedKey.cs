/*
 * Pairs a key string with a growing array of CoutParser objects. The key is trimmed when stored,
 * and matching against it ignores case and surrounding spaces.
 */
using System;
using BMDS20;

namespace BMDS20
{
    public class CoutParsedKey
    {
        private CoutParser[] maOutParser;
        private string msKey;
        public CoutParsedKey()
        {
        }
        public CoutParsedKey(string sKey)
        {
            // Trimming here and again in isKeyEqualTo lets "  abc " and "ABC" compare equal.
            string sKeyLocal = sKey.Trim(); //make a local copy
            this.msKey = new string(sKeyLocal.ToCharArray());

        }
        /// <summary>
        /// Requires an object built with the string constructor: with the parameterless one, msKey
        /// stays null and this call throws NullReferenceException.
        /// </summary>
        public bool isKeyEqualTo(string sKeyWhat)
        {
            // The argument is trimmed and upper-cased; the stored key, trimmed when stored, is
            // upper-cased.
            string sLocal = sKeyWhat.Trim(); 
            sLocal = sLocal.ToUpper();
            return (this.msKey.ToUpper() == sLocal);
        }


        /// <summary>
        /// Grows the array by exactly one slot on each call and returns the new count. For example,
        /// the third call returns 3. Duplicates and null are appended as given.
        /// </summary>
        public int addOutParser(CoutParser outParser)
        {
            int nLen = this.maOutParser == null ? 0 : this.maOutParser.Length;
            if (nLen == 0)
            {
                this.maOutParser = new CoutParser[1];
                maOutParser[0] = outParser;
            }
            else
            {
                // Array.Resize copies the existing references into a new array one element longer,
                // and the new parser goes into the last slot.
                Array.Resize(ref maOutParser, nLen + 1);
                this.maOutParser[this.maOutParser.Length - 1] = outParser;
            }
            return this.maOutParser.Length;
        }

      
    }

}

/*
 * Keeps one string per column code for a data file and moves these values between memory and a
 * registry key under the current user, with the key named from the file path. The constructor
 * seeds every code from the screen's controls with an empty value. A caller then runs
 * doRemember(read) to load any saved values, reads or sets them one code at a time, and runs
 * doRemember(save) to write them back. Codes added later through setColumnValue are saved too.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BMDS20
{
    /// <summary>
    /// Remembers the column assignments chosen for a data file, in the user's registry under
    /// Software\BMDS20\Columns, one key per data file.
    /// </summary>
    public class CRemember
    {
        public enum remind { read, save };

        private string msKey;
        private Dictionary<string, string> mdColumns = new Dictionary<string, string>();

        public CRemember(string sDataFile, Dictionary<string, Control> colCtrls)
        {
            // Backslashes, slashes and colons become underscores, so the whole path names one key
            // rather than nested subkeys; for example, C:\data\a.dax gives C__data_a.dax.
            msKey = "Software\\BMDS20\\Columns\\" + sDataFile.Replace('\\', '_').Replace('/', '_').Replace(':', '_');
            foreach (string sCode in colCtrls.Keys)
                mdColumns[sCode] = "";
        }

        /// <summary>
        /// Reads or saves the remembered columns; returns how many entries were found or saved.
        /// </summary>
        public int doRemember(remind eWhat)
        {
            int nCount = 0;
            if (eWhat == remind.read)
            {
                using (RegistryKey rKey = Registry.CurrentUser.OpenSubKey(msKey))
                {
                    if (rKey == null)
                        return 0;
                    // The loop runs over a copy of the keys because it assigns into mdColumns, and
                    // that can invalidate an enumerator over the dictionary itself.
                    foreach (string sCode in new List<string>(mdColumns.Keys))
                    {
                        object oValue = rKey.GetValue(sCode);
                        // A code missing from the key keeps its current value, so the count covers
                        // only the codes that were found.
                        if (oValue != null)
                        {
                            mdColumns[sCode] = oValue.ToString();
                            nCount++;
                        }
                    }
                }
            }
            else
            {
                // CreateSubKey opens the key or creates it, and every entry is written, empty ones
                // included, so the count equals the number of codes.
                using (RegistryKey rKey = Registry.CurrentUser.CreateSubKey(msKey))
                {
                    foreach (string sCode in mdColumns.Keys)
                    {
                        rKey.SetValue(sCode, mdColumns[sCode]);
                        nCount++;
                    }
                }
            }
            return nCount;
        }

        public string getColumnValue(string sCode)
        {
            // An unknown code gives an empty string instead of throwing.
            return mdColumns.ContainsKey(sCode) ? mdColumns[sCode] : "";
        }

        public void setColumnValue(string sCode, string sValue)
        {
            mdColumns[sCode] = sValue;
        }
    }
}

/*
 * Reads the output variable definitions from SysData\outVars.xml under the BMDS home into a
 * caller-supplied dictionary keyed by CodeName. It also fills a process-wide table from normalized
 * description to code. The table is static and is filled only by a call that finds it empty;
 * getLookUpCode later turns a description back into its code.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Xml.XPath;

namespace BMDS20
{
    public static class ClookOut
    {
        /// <summary>
        /// Shared by all callers. For a repeated description the first code added is kept.
        /// </summary>
        public static IDictionary<string, string> adLookUp = new Dictionary<string, string>();

        public static bool initVars(ref IDictionary<string,COutVars<string>> adOutVar)
        {
            try
            {
                // Captured before the loop, so a call that starts with an empty table adds every
                // Var element, even though the table grows during the loop.
                bool bLookUpFilled = adLookUp.Count > 0;
                Int32 nVars = 0;
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(CMiscellaneous.getBMDS_HOME() + "SysData\\outVars.xml");

                XmlNodeList xNodeList;
                XmlNode xNode;
                XmlElement root = xDoc.DocumentElement;
                xNodeList = root.GetElementsByTagName("Var");
                // With no Var elements the method fails without touching either dictionary.
                if (xNodeList == null || xNodeList.Count == 0)
                    return false;
                nVars = xNodeList.Count;

                string sAttr;
                COutVars<string> aVar;
                for (int ndx = 0; ndx < nVars; ndx++)
                {
                    xNode = xNodeList.Item(ndx);
                    if (xNode != null)
                    {
                        XmlElement elem = (XmlElement)xNode;
                        if (elem != null)
                        {
                            sAttr = elem.GetAttribute("Description");
                            aVar = new COutVars<string>();
                            // After massageLine, a tilde next to a space or standing alone becomes
                            // a single space; a massaged 'A~ B' becomes 'A B'.
                            sAttr = CMiscellaneous.massageLine(sAttr);
                            sAttr = sAttr.Replace("~ ", " ");
                            sAttr = sAttr.Replace(" ~", " ");
                            sAttr = sAttr.Replace("~", " ");
                            aVar.Desc = sAttr;
                            aVar.Value = "";
                            aVar.CodeName = elem.GetAttribute("CodeName");
                            aVar.DataType = elem.GetAttribute("DataType");
                            aVar.Marks = elem.GetAttribute("SMark");
                            // A CodeName already in adOutVar keeps its first entry, so repeated
                            // calls or duplicate definitions do not throw.
                            if (!adOutVar.ContainsKey(aVar.CodeName))
                                adOutVar.Add(aVar.CodeName, aVar);
                            if (!bLookUpFilled)
                                addLookUpVar(sAttr, aVar.CodeName);
                        }
                    }
                }//for
            }
            catch (XmlException ex)
            {
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // True only when both the caller's dictionary and the shared table hold entries.
            return adOutVar.Count > 0 && adLookUp.Count > 0 ;
        }

        public static void addLookUpVar(string sDesc, string sCode)
        {
            if (!(adLookUp.ContainsKey(sDesc)))
                adLookUp.Add(sDesc, sCode);
        }

        /// <summary>
        /// Returns an empty string for an unknown description.
        /// </summary>
        public static string getLookUpCode(string sDesc)
        {
            if (adLookUp.ContainsKey(sDesc))
                return adLookUp[sDesc];
            else
                return "";
        }
    }
}

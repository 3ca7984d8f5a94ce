/*
 * Loads and saves the summary export selections for one group, and maps array captions to sheet
 * names. initVars reads every child of each Exports element in SysData\<group>.xml under the BMDS
 * home into a selection flag. It then reads each Array's Description in ArrayNames.xml as a key
 * for that element's text. saveSelections writes the flags back into the same group file. Since
 * only XmlException is caught, a second initVars call on the same instance throws from
 * Dictionary.Add on the repeated keys.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.XPath;

namespace BMDS20
{
    public class CSumryLookUp
    {
        /// <summary>
        /// Maps a caption, after massageLine and tilde-to-space, to the array text read from
        /// ArrayNames.xml.
        /// </summary>
        private  Dictionary<string, string> arrNameLookUp = new Dictionary<string, string>();
        /// <summary>
        /// Maps an export element name to its selection row.
        /// </summary>
        private  Dictionary<string, locateRow> sumLkUpSelections = new Dictionary<string, locateRow>();

        public bool initVars(string sGroup)
        {
            try
            {
                string selExportFile = CMiscellaneous.getBMDS_HOME() + "SysData\\" + sGroup + ".xml";
                if (!File.Exists(selExportFile))
                {
                    MessageBox.Show("Missing " + selExportFile + ", aborting...", "Error Reading File", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                XmlDocument xDoc = new XmlDocument();
                // A null resolver stops the loader from fetching external resources such as a DTD.
                xDoc.XmlResolver = null;
                xDoc.Load(selExportFile);
                foreach (XmlNode xNode in xDoc.DocumentElement.SelectNodes("//Exports"))
                {
                    if (xNode.HasChildNodes)
                    {
                        XmlNode xNodeChild;
                        for (int ndx = 0; ndx < xNode.ChildNodes.Count; ndx++)
                        {
                            xNodeChild = xNode.ChildNodes.Item(ndx);
                            locateRow locRow = new locateRow();
                            locRow.Description = "";
                            // Selected is true when the inner XML contains the character 1
                            // anywhere, so both '1' and '10' select.
                            locRow.Selected = xNodeChild.InnerXml.Contains("1");
                            // A repeated element name makes Add throw an ArgumentException, which
                            // the XmlException handler does not catch.
                            sumLkUpSelections.Add(xNodeChild.Name, locRow);
                        }
                    }
                } //foreach

                selExportFile = CMiscellaneous.getBMDS_HOME() + "SysData\\ArrayNames.xml";
                if (!File.Exists(selExportFile))
                {
                    MessageBox.Show("Missing " + selExportFile + ", aborting...", "Error Reading File", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                StringBuilder strBld = new StringBuilder();
                StringBuilder strBld1 = new StringBuilder();
                xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(selExportFile);
                XPathNavigator nav = xDoc.CreateNavigator();
                XPathNodeIterator iterator = nav.Select("/Arrays/Array");
                // MoveNext must come before Current because the iterator starts positioned before
                // the first node.
                for (int ndxx = 0; ndxx < iterator.Count; ndxx++)
                {
                    iterator.MoveNext();
                    XPathNavigator child = iterator.Current;
                    strBld.Remove(0, strBld.Length);
                    strBld.Append(child.GetAttribute("Description", ""));
                    // Arrays without a Description are skipped. The key is normalized the same way
                    // SheetName normalizes its argument, so lookups match.
                    if (!string.IsNullOrEmpty(strBld.ToString()))
                    {
                        strBld1.Remove(0, strBld1.Length);
                        strBld1.Append(CMiscellaneous.massageLine(strBld.ToString()));
                        arrNameLookUp.Add(strBld1.ToString().Replace("~", " "), child.Value);
                    }
                }//for ndxx
            }
            catch (XmlException ex)
            {
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // Success means at least one selection was read; an empty ArrayNames list does not
            // fail it.
            return (sumLkUpSelections.Count > 0);
        }

        /// <summary>
        /// Returns the stored locateRow itself, so changing its Selected changes what
        /// saveSelections writes.
        /// </summary>
        public locateRow getLocRow(string sCodeName)
        {
            if (sumLkUpSelections.ContainsKey(sCodeName))
                return sumLkUpSelections[sCodeName];
            else
                return null;
        }

        public bool saveSelections(string sGroup)
        {
            try
            {
                string selExportFile = CMiscellaneous.getBMDS_HOME() + "SysData\\" + sGroup + ".xml";
                if (!File.Exists(selExportFile))
                {
                    MessageBox.Show("Missing " + selExportFile + ", aborting...", "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(selExportFile);
                XPathNavigator xpathChild;
                XPathNavigator xpathNav = xDoc.CreateNavigator();
                foreach (string sKey in sumLkUpSelections.Keys)
                {
                    // Each key is matched by element name anywhere in the document; keys with no
                    // matching element are left out.
                    xpathChild = xpathNav.SelectSingleNode("//" + sKey);
                    if (xpathChild != null)
                        xpathChild.SetValue(sumLkUpSelections[sKey].Selected ? "1" : "0");
                }

                xDoc.PreserveWhitespace = true;
                // Overwrites the group file in place, using one tab per indentation level; a null
                // encoding makes the writer use UTF-8.
                XmlTextWriter wr = new XmlTextWriter(selExportFile, null);
                //for formatting output
                wr.Formatting = Formatting.Indented;
                wr.Indentation = 1;
                wr.IndentChar = '\t';

                xDoc.Save(wr);
                wr.Close();
            }
            catch (XmlException ex)
            {
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        public int NArrayLookUpCount()
        {
            return arrNameLookUp.Count;
        }

        /// <summary>
        /// Returns the sheet name for the normalized caption, or an empty string when there is no
        /// match.
        /// </summary>
        public string SheetName(string sCaption)
        {
            if (arrNameLookUp.ContainsKey(CMiscellaneous.massageLine(sCaption).Replace("~"," ")))
                return arrNameLookUp[CMiscellaneous.massageLine(sCaption).Replace("~", " ")];
            else
                return "";
        }
    }
}

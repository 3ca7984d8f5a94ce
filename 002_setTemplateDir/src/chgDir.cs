/*
 * Rewrites the folder paths stored in the session files under a home folder's Data\SessionFiles so
 * they point into that home folder. The constructor stores the home path; doIt walks the folder
 * and hands each .ssn or .tum file to searchReplace. searchReplace loads the file as XML, repoints
 * the path elements (and, for .tum files, the root OutFile attribute), then writes the file back
 * if anything changed. A shared flag set by searchReplace stops doIt's scan once a file already
 * points at the home folder.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace setTemplateDir
{
    public class chgDir
    {
        /// <summary>
        /// Home folder that paths are joined to by plain concatenation, so it must end in a
        /// backslash: "C:\BMDS\" gives "C:\BMDS\Data\SessionFiles".
        /// </summary>
        String sBMDSHome = null;
        /// <summary>
        /// Set by searchReplace when a path element already contains the home folder, and read by
        /// doIt to stop scanning.
        /// </summary>
        Boolean bSame = false;

        public chgDir(String sBMDS) {
            sBMDSHome = sBMDS;
        }

        /// <summary>
        /// Returns one message per file whose load or save threw an exception; an empty list means
        /// no errors were caught.
        /// </summary>
        public List<String> doIt() {
            List<String> lstRtn = new List<String>();
            StringBuilder sbLog = new StringBuilder("");

            if (!String.IsNullOrEmpty(sBMDSHome) && Directory.Exists(sBMDSHome + "Data\\SessionFiles")) {
                String[] arrFiles = Directory.GetFiles(sBMDSHome + "Data\\SessionFiles");
                foreach (String sFile in arrFiles) {
                    // Both tests ignore case, so "X.SSN" is updated too.
                    if (sFile.ToLower().EndsWith(".ssn") || sFile.ToLower().EndsWith(".tum")) {
                        // Once the flag is set, the next matching file ends the scan. Files
                        // handled earlier keep their changes.
                        if (!bSame) {
                            sbLog.Remove(0, sbLog.Length);
                            sbLog.Append(searchReplace(sFile));
                            if (sbLog.Length > 0)
                                lstRtn.Add(sbLog.ToString());
                        } else
                            return lstRtn;
                    }
                }
            }
            return lstRtn;
        }

        /// <summary>
        /// Returns "" when the file was updated, needed no change or already points at home, and
        /// otherwise the caught exception's message.
        /// </summary>
        private String searchReplace(String sFile) {
            String rtn = "";
            if (File.Exists(sFile)) {
                StringBuilder sbPath = new StringBuilder("");
                StringBuilder sbValue = new StringBuilder("");
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings xSettings = new XmlReaderSettings();
                xSettings.Reset();
                xSettings.DtdProcessing = DtdProcessing.Parse;
                xSettings.IgnoreComments = true;
                xSettings.IgnoreProcessingInstructions = true;
                xSettings.IgnoreWhitespace = true;
                // The DTD is parsed, but with no resolver no external resource is fetched.
                xSettings.XmlResolver = null;
                XmlReader xReader = XmlReader.Create(sFile, xSettings);
                int iNumChanged = 0;
                try
                {
                    doc.Load(xReader);
                    System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();
                    System.Xml.XPath.XPathNodeIterator nodeIterator = null;
                    XmlElement cNode = null;
                    if (sFile.ToLower().EndsWith(".tum")) {
                            cNode = doc.DocumentElement;
                            // Only the root element is checked for OutFile; if it lacks home, it
                            // is replaced by a fixed output name under Data.
                            if (cNode.HasAttributes && cNode.GetAttribute("OutFile") != null) {
                                sbValue.Clear();
                                sbValue.Append(cNode.GetAttribute("OutFile").ToLower());
                                if (!sbValue.ToString().Contains(sBMDSHome.ToLower()))
                                {
                                    cNode.SetAttribute("OutFile", sBMDSHome + "Data\\multi_test.out");
                                    iNumChanged++;
                                }
                            }
                        nodeIterator = nav.Select("/BMDSTumorSession/BMDSTumorModel");
                    }
                    else
                        nodeIterator = nav.Select("/BMDSDataSession/BMDSDataModel");
                    System.Xml.XPath.XPathNavigator nodeModel, nodeAttributes;
                    System.Xml.XPath.XPathNodeIterator nodeModelAttribIterator;
                    for (int i = 0; i < nodeIterator.Count; i++)
                    {
                        nodeIterator.MoveNext();
                        nodeModel = nodeIterator.Current;
                        nodeModelAttribIterator = nodeModel.SelectDescendants(System.Xml.XPath.XPathNodeType.Element, false);
                        while (nodeModelAttribIterator.MoveNext())
                        {
                            nodeAttributes = nodeModelAttribIterator.Current;
                            if (nodeAttributes.Name == "DataPath" ||
                                nodeAttributes.Name == "Setting" ||
                                nodeAttributes.Name == "datFullCol" ||
                                nodeAttributes.Name == "optFullCol")
                            {
                                sbValue.Clear();
                                sbValue.Append(nodeAttributes.Value.ToLower());
                                // Matching ignores case. Returning here skips the save, so an
                                // OutFile change already made in memory is dropped too.
                                if (sbValue.ToString().Contains(sBMDSHome.ToLower()))
                                {
                                    bSame = true;
                                    return rtn;
                                }

                                // Only the file name is kept. Example with home "C:\BMDS\":
                                // DataPath "D:\old\dose.dax" becomes "C:\BMDS\Data\dose.dax", and
                                // Setting "D:\old\m.opt" becomes "C:\BMDS\Data\OptionFiles\m.opt".
                                sbPath.Clear();
                                sbPath.Append(sBMDSHome + "Data\\");
                                sbValue.Clear();
                                sbValue.Append(Path.GetFileName(nodeAttributes.Value));
                                if (nodeAttributes.Name == "DataPath" || nodeAttributes.Name == "datFullCol")
                                {
                                    sbPath.Append(sbValue);
                                    nodeAttributes.SetValue(sbPath.ToString());
                                }
                                else
                                {
                                    sbPath.Append("OptionFiles\\" + sbValue.ToString());
                                    nodeAttributes.SetValue(sbPath.ToString());
                                }
                                iNumChanged++;
                            }
                        }
                    }
                }
                catch (Exception err) {
                    return err.Message;
                }
                finally
                {
                    // The reader holds the file open. Closing it here, which also runs on the
                    // early returns, lets the save below reopen the same path for writing.
                    xReader.Close();
                }
                // Unchanged files are not rewritten, so their timestamps and formatting stay as
                // they were.
                if (iNumChanged > 0)
                {
                    try
                    {
                        doc.PreserveWhitespace = true;
                        // A null encoding makes XmlTextWriter write UTF-8. The output is indented
                        // with one tab per level.
                        XmlTextWriter wr = new XmlTextWriter(sFile, null);
                        wr.Formatting = System.Xml.Formatting.Indented;
                        wr.Indentation = 1;
                        wr.IndentChar = '\t';
                        doc.Save(wr);
                        wr.Close();
                    }
                    catch (Exception eSave) { rtn = eSave.Message; }
                }
            }

            return rtn;
        }
    }
}

/*
 * Continuous-response model group that turns option values and the validated dataset into a
 * plain-text input file at DFilePath, and reads numeric data rows back out of the XML data file.
 * DoDFile writes that file in a fixed order: model name, user notes, data and output file names,
 * an optional degree line, a header line, an options line, a BMR line, parameter lines, column
 * names and one line per observation taken from validDMap. Whether RESP is empty decides between
 * two and four data columns (DOSE, RESP or DOSE, NSUB, MEAN, SDEV), and the same test drives
 * getColumnAssignments, validateDMap, popArrayFromData and the observation lines. Numeric text is
 * rewritten with a dot as decimal mark so the file does not depend on the current culture.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Collections.Generic;

namespace BMDS20
{
    public class CContinuous : CBMDSModel
    {
        /// <summary>
        /// The current culture's decimal separator, e.g. ',' under a German culture; numeric option
        /// text has it replaced by a dot before being written. Convert.ToChar requires the
        /// separator string to be exactly one character.
        /// </summary>
        char sep = (Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
        private enum defaultVarNdx { codename, value, datatype, state};

        public CContinuous():base()
        {
            GroupName = "Continuous";
		}

		private CContinuous(String sSetFile):base()
		{
            SettingFile = sSetFile;
            GroupName = "Continuous";
		}

        public CContinuous(DataGridView dataGridView1): base(dataGridView1)
        {
            GroupName = "Continuous";
        }

        public CContinuous(Dictionary<string, List<string>> dMap) : base(dMap)
        {
            GroupName = "Continuous";
        }

        ~CContinuous()
		{
		}

        /// <summary>
        /// Returns true once every line is written. It returns false, after a message box, when
        /// dataset validation reports issues or when any exception is thrown inside the try block.
        /// The output file is created or truncated before any check runs.
        /// </summary>
        public override bool DoDFile()
        {
            bool bRet = true;

            int nNcoeff = 0;
            int nParms = 0;

            // The XML data file is loaded once and cached in xDocDataFile. This load sits outside
            // the try block, so a missing or malformed DataFile throws to the caller instead of
            // reaching the message box below.
            if (xDocDataFile == null)
            {
                xDocDataFile = new XmlDocument();
                xDocDataFile.Load(DataFile);
            }
            XmlDocument xDoc = loadXmlOptionDoc();
            StringBuilder strData = new StringBuilder("");
            StringBuilder sb = new StringBuilder("");
            string[] values;
            char[] delimiterChars = { ' ', '~' };

            // Also created outside the try block; every exit path below closes the stream
            // explicitly.
            StreamWriter streamD = File.CreateText(DFilePath);
            try
            {
                string sValue=null, sSubValue=null, sState=null;
                #region Main Body
                //The first line is the NAME of the model 
                strData.Append(ModelName);
                streamD.WriteLine(strData.ToString());
                // The second line holds the free-text user notes.
                streamD.WriteLine(getVarValue("USERNOTES"));
                strData.Remove(0, strData.Length);// Clear the string
                // The third line names the dataset: the placeholder UnsavedData when there is no
                // DataFile, otherwise the path split on spaces and tildes and rejoined without
                // them, e.g. 'my data~1.dax' becomes 'mydata1.dax', then passed through
                // replSpaceWithUnderscore.
                if (string.IsNullOrEmpty(DataFile))
                    strData.Append("UnsavedData");
                else
                {
                    values = DataFile.Split(delimiterChars);
                    for (int ndx = 0; ndx < values.Length; ndx++)
                        strData.Append(values[ndx]);
                }
                streamD.WriteLine(CMiscellaneous.replSpaceWithUnderscore(strData.ToString()));
                // The fourth line holds the output file name.
                streamD.WriteLine(CMiscellaneous.replSpaceWithUnderscore(OutFile));

                // Only Linear and Polynomial models get a line with the degree DEGP.
                if (ModelName == "Linear" || ModelName == "Polynomial")
                    streamD.WriteLine("{0}",getVarValue("DEGP"));

                strData.Remove(0, strData.Length);// Clear the string
                sValue = getVarValue("ADVD");
                // ADVD is coded as 0 for Automatic, 1 for Up and -1 for anything else. strData
                // keeps the code so it can become the third field of the header line.
                strData.Append((sValue.CompareTo("Automatic") == 0) ? "0" : ((sValue.CompareTo("Up") == 0) ? "1" : "-1"));
                // Validation runs only while validDMap is still empty. On any issue the text is
                // shown with the dataset name, the stream is closed and nothing more is written.
                if (validDMap == null || validDMap.Count == 0)
                {
                    StringBuilder sbIssues = validateDMap();
                    if (sbIssues != null && sbIssues.Length > 0)
                    {
                        strData.Clear(); //To reuse the StringBuilder, with the following display dialog
                        if (!string.IsNullOrEmpty(DataFile))
                            strData.Append(string.Format("For dataset {0}\n\n", DataFile));
                        strData.Append(sbIssues.ToString());
                        MessageBox.Show(strData.ToString(), "Issue(s) Encountered", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        streamD.Close();
                        return false;
                    }
                }

                // The four flags MOD2 to MOD5 become four adjacent digits. A model code is formed
                // from the 1-based index of the first selected flag followed by nNcoeff, the
                // 1-based index of the last one. Example: MOD3 and MOD5 set give Mod = 0,1,0,1,
                // nNcoeff = 4 and code '24'. With none set, the code is just '0'.
                if (ModelName.Contains("Exponential"))
                {
                    nNcoeff = 0;
                    string[] Mod = new string[] { "0", "0", "0", "0" };
                    for (int ndx = 0; ndx < Mod.Length; ndx++)
                    {
                        sb.Remove(0, sb.Length);
                        sb.Append("MOD" + (ndx + 2));
                        if (getVarValue(sb.ToString()) == "1")
                        {
                            Mod[ndx] = "1";
                            nNcoeff = ndx + 1;
                        }
                    }
                    sb.Remove(0, sb.Length);
                    for (int ndx = 0; ndx < Mod.Length; ndx++)
                    {
                        if (Mod[ndx] == "1")
                        {
                            sb.Append(ndx + 1);
                            break;
                        }
                    }
                    sb.Append(nNcoeff);
                    // A 'g' is appended to the model code when GRPD is 1.
                    if (getVarValue("GRPD") == "1") sb.Append("g");
                    // Exponential header fields: 1 when RESP is empty (summarized data) else 0,
                    // the observation count and the ADVD code, then the four flags, the model
                    // code, 1 if LOGNORM contains Log and 1 if SOLUTION contains Exact. Other
                    // models write only the first three fields.
                    streamD.WriteLine("{0} {1} {2} {3}{4}{5}{6} {7} {8} {9}", 
                        string.IsNullOrEmpty(getVarValue("RESP")) ? "1" : "0", 
                        mnObservations, 
                        strData.ToString(), 
                        Mod[0], Mod[1], Mod[2], Mod[3], 
                        sb.ToString(), getVarValue("LOGNORM").Contains("Log") ? "1" : "0",
                        getVarValue("SOLUTION").Contains("Exact") ? "1" : "0");
                }
                else
                    streamD.WriteLine("{0} {1} {2}", 
                        string.IsNullOrEmpty(getVarValue("RESP")) ? "1" : "0", 
                        mnObservations, 
                        strData.ToString());

                strData.Remove(0, strData.Length);
                // The restriction code is 1 for Exponential. For Linear and Polynomial it is REST
                // coded as 0 for None, -1 for Non-positive and 1 otherwise; it is PWREST for Power
                // and NREST for any other model.
                if (ModelName == "Linear" || ModelName == "Polynomial" || ModelName.Contains("Exponential"))
                {
                    if (ModelName.Contains("Exponential"))
                        strData.Append("1");
                    else
                    {
                        sValue = getVarValue("REST");
                        strData.Append(sValue.CompareTo("None") == 0 ? "0" : sValue.CompareTo("Non-positive") == 0 ? "-1" : "1");
                    }
                }
                else
                {
                    if (ModelName == "Power")
                        strData.Append(getVarValue("PWREST"));
                    else
                        strData.Append(getVarValue("NREST"));
                }
                
                // The options line carries ITER, RELF and PARM (with dot decimals), then BMDLC,
                // the restriction code and BMDC. It ends with one 0 for Exponential and two zeros
                // for other models.
                if (ModelName.Contains("Exponential"))
                    streamD.WriteLine("{0} {1} {2} {3} {4} {5} 0",
                        getVarValue("ITER"), 
                        getVarValue("RELF").Replace(sep.ToString(), "."), 
                        getVarValue("PARM").Replace(sep.ToString(), "."), 
                        getVarValue("BMDLC"), strData.ToString(), 
                        getVarValue("BMDC"));
                else
                    streamD.WriteLine("{0} {1} {2} {3} {4} {5} 0 0",
                        getVarValue("ITER"), 
                        getVarValue("RELF").Replace(sep.ToString(), "."), 
                        getVarValue("PARM").Replace(sep.ToString(), "."), 
                        getVarValue("BMDLC"), strData.ToString(), getVarValue("BMDC"));

                strData.Remove(0, strData.Length);
                // BMRT maps Std. Dev. to 1, Abs. Dev. to 0, Rel. Dev. to 2, Point to 3 and Extra
                // to 4; any other text leaves the first field of the BMR line empty.
                sValue = getVarValue("BMRT");
                if (sValue == "Std. Dev.")
                    strData.Append("1");
                else if (sValue == "Abs. Dev.")
                    strData.Append("0");
                else if (sValue == "Rel. Dev.")
                    strData.Append("2");
                else if (sValue == "Point")
                    strData.Append("3");
                else if (sValue == "Extra")
                    strData.Append("4");

                if (ModelName.Contains("Exponential"))
                    streamD.WriteLine("{0} {1} {2} {3}", 
                        strData.ToString(), 
                        getVarValue("BMR").Replace(sep.ToString(), "."), 
                        getVarValue("CVAR"), 
                        getVarValue("COLEV").Replace(sep.ToString(), "."));
                else
                    streamD.WriteLine("{0} {1} {2} {3}", 
                        strData.ToString(), 
                        getVarValue("BMR").Replace(sep.ToString(), "."), 
                        getVarValue("CVAR"),
                        getVarValue("COLEV").Replace(sep.ToString(), "."));
                // Each advanced variable holds 'state:value', split at the last colon. The first
                // pass writes the value when the state is Specified and -9999 otherwise, followed
                // by a line with 1 if any entry is Initialized. The second pass repeats the values
                // with Initialized as the condition. ITER, RELF and PARM are skipped by a
                // substring test against sIgnore.
                string sIgnore = "ITER:RELF:PARM";
                string sCond = "Specified";
                string[,] arrDvars = CMiscellaneous.popStrArrayFromDefaults(ModelName, "Advanced");
                nParms = 0;
                if (!ModelName.Contains("Exponential"))
                {
                    sValue = getVarValue("DEGP");
                    // ndeg is DEGP plus 2 for Power and plus 3 for the others, and only Polynomial
                    // uses it to stop early. DEGP 2 gives ndeg 5, so a Polynomial writes 5
                    // non-skipped entries per pass. int.Parse throws on a non-integer DEGP, which
                    // ends in the catch block.
                    int ndeg = int.Parse(sValue);
                    ndeg += ModelName == "Power" ? 2 : 3;
                    for (int nTimes = 0; nTimes < 2; nTimes++)
                    {
                        nNcoeff = 0;
                        strData.Remove(0, strData.Length);// Clear the string
                        for (int ndx = 0; ndx < arrDvars.GetLength(0); ndx++)
                        {
                            if (!sIgnore.Contains(arrDvars[ndx, 0])) //Exclude ITER, RELF & PARM
                            {
                                sValue = getVarValue(arrDvars[ndx, 0]);
                                // A value without a colon makes LastIndexOf return -1 and
                                // Substring throw, which ends in the catch block.
                                sState = sValue.Substring(0, sValue.LastIndexOf(":"));
                                sSubValue = sValue.Substring(sValue.LastIndexOf(":") + 1).Replace(sep.ToString(), ".");
                                // On the first pass RHO is written as 0 whatever its state when
                                // CVAR is 1.
                                if (nTimes == 0 && arrDvars[ndx, 0].CompareTo("RHO") == 0 && getVarValue("CVAR").CompareTo("1") == 0)
                                    strData.Append("0 ");
                                else
                                    strData.Append((sState == sCond ? sSubValue : "-9999") + " ");
                                if (sState.CompareTo("Initialized") == 0) //Compute the number of parameters initialized for the first time
                                    nParms++;
                                nNcoeff++;
                            }
                            if (ModelName == "Polynomial" && nNcoeff > ndeg - 1)
                            {
                                break;
                            }
                        }
                        streamD.WriteLine(strData.ToString().Trim());
                        if (nTimes == 0)
                        {
                            streamD.WriteLine(nParms > 0 ? "1" : "0");
                            sCond = "Initialized";
                        }
                    }//for
                }
                else
                {
                    // For Exponential, the names LALP, RHO, APAR, BPAR, CPAR and DPAR get suffixes
                    // 2 to 5, giving four blocks, e.g. LALP2 to DPAR2 first. Each block writes a
                    // Specified line, a flag line and an Initialized line, and nParms restarts for
                    // each block.
                    StringBuilder sbConstructName = new StringBuilder();
                    StringBuilder sbState = new StringBuilder();
                    StringBuilder sbSubValue = new StringBuilder();
                    string[] arrayNames = new string[] { "LALP", "RHO", "APAR", "BPAR", "CPAR", "DPAR" };
                    nNcoeff = 1;
                    for (; nNcoeff < 5; nNcoeff++)
                    {
                        sCond = "Specified";
                        nParms = 0;
                        strData.Remove(0, strData.Length);
                        for (int ndx = 0; ndx < 2; ndx++)
                        {
                            for (int ndx1 = 0; ndx1 < arrayNames.Length; ndx1++)
                            {
                                sbConstructName.Remove(0, sbConstructName.Length);
                                sbConstructName.Append(arrayNames[ndx1] + (nNcoeff + 1));
                                sb.Remove(0, sb.Length);
                                sb.Append(getVarValue(sbConstructName.ToString()));
                                sbState.Remove(0, sbState.Length);
                                sbState.Append(sb.ToString().Substring(0, sb.ToString().LastIndexOf(":")));
                                sbSubValue.Remove(0, sbSubValue.Length);
                                // StringBuilder.Replace edits sbSubValue in place, so the dot
                                // conversion applies to the value appended next.
                                sbSubValue.Append(sb.ToString().Substring(sb.ToString().LastIndexOf(":") + 1)).Replace(sep.ToString(), ".");
                                strData.Append((sbState.ToString() == sCond ? sbSubValue.ToString() : "-9999") + " ");
                                // Here any state that contains Initialized is counted, while the
                                // value test above needs an exact match with sCond.
                                if (sbState.ToString().Contains("Initialized"))
                                    nParms++;
                            }
                            streamD.WriteLine(strData.ToString().Trim());
                            if (ndx == 0)
                            {
                                sCond = "Initialized"; //Time to specify/initialize          
                                streamD.WriteLine(nParms > 0 ? "1" : "0");
                            }
                            strData.Remove(0, strData.Length);
                        }
                    }//for
                }

                // The next line names the data columns: two for individual responses, four for
                // summarized data.
                bool bResp;
                bResp = !string.IsNullOrEmpty(getVarValue("RESP")); 
                if (bResp)
                    streamD.WriteLine("{0} {1}", 
                        getVarValue("DOSE").Replace(sep.ToString(), "."), 
                        getVarValue("RESP").Replace(sep.ToString(), "."));
                else
                    streamD.WriteLine("{0} {1} {2} {3}",
                        getVarValue("DOSE").Replace(sep.ToString(), "."), 
                        getVarValue("NSUB").Replace(sep.ToString(),"."), 
                        getVarValue("MEAN").Replace(sep.ToString(), "."), 
                        getVarValue("SDEV").Replace(sep.ToString(), "."));

                string[] columnAssgn = null;
                if (bResp)
                {
                      columnAssgn = new string[2];
                      columnAssgn[0] = getVarValue("DOSE");
                      columnAssgn[1] = getVarValue("RESP");
                }
                else
                {
                    columnAssgn = new String[4];
                    columnAssgn[0] = getVarValue("DOSE");
                    columnAssgn[1] = getVarValue("NSUB");
                    columnAssgn[2] = getVarValue("MEAN");
                    columnAssgn[3] = getVarValue("SDEV");
                }
                // Writes one line per observation, holding the mn-th string of each column from
                // validDMap with dot decimals. The F format has no effect on string arguments, so
                // values are written as stored. A missing column key or a column shorter than
                // mnObservations throws into the catch block.
                for (int mn = 0; mn < mnObservations; mn++)
                {
                    if (bResp)
                            streamD.WriteLine("{0:F} {1:F}",
                            validDMap[columnAssgn[0]][mn].Replace(sep.ToString(),"."),
                            validDMap[columnAssgn[1]][mn].Replace(sep.ToString(),"."));
                    else
                        streamD.WriteLine(("{0:F} {1:F} {2:F} {3:F}"), 
                            validDMap[columnAssgn[0]][mn].Replace(sep.ToString(), "."),
                            validDMap[columnAssgn[1]][mn].Replace(sep.ToString(), "."),
                            validDMap[columnAssgn[2]][mn].Replace(sep.ToString(), "."),
                            validDMap[columnAssgn[3]][mn].Replace(sep.ToString(), "."));
                }
                if (streamD != null) streamD.Close();
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception in the body, including a failed parse or a failed lookup, is
                // reported with this same file error message.
                bRet = false;
                if (streamD != null) streamD.Close();
                MessageBox.Show("File could not be opened or read.\r\n" +
                    "Please verify that the filename is correct, and that you have read permissions for the desired directory.\r\n\r\n" +
                    "Exception: " + ex.Message,
                     "File Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return bRet;
        }//DoDFile

        /// <summary>
        /// Returns the dataset column names the options point to: DOSE and RESP when RESP is set,
        /// otherwise DOSE, NSUB, MEAN and SDEV. An unset option leaves an empty string in its slot.
        /// </summary>
        public override string[] getColumnAssignments()
        {
            bool bResp = !string.IsNullOrEmpty(getVarValue("RESP"));
            int cnt = bResp ? 2 : 4;
            string[] columnAssgn = new string[cnt] ;
            columnAssgn[0] = getVarValue("DOSE");
            if (bResp)
                columnAssgn[1] = getVarValue("RESP");
            else
            {
                columnAssgn[1] = getVarValue("NSUB");
                columnAssgn[2] = getVarValue("MEAN");
                columnAssgn[3] = getVarValue("SDEV");
            }
            return columnAssgn;
        }
        
        /// <summary>
        /// Returns null when there is no data map, a fixed message when the column assignment is
        /// incomplete, and otherwise whatever validateData reports for the assigned columns.
        /// </summary>
        public override StringBuilder validateDMap()
        {
            StringBuilder sb = null;
            int cnt=0;
            if (dataMap == null || dataMap.Count == 0)
                return sb;
            string[] aCols = getColumnAssignments();
            for (int mn = 0; mn < aCols.Length; mn++)
            {
                if (aCols[mn] == null && string.IsNullOrEmpty(aCols[mn]))
                    return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
                if (!string.IsNullOrEmpty(aCols[mn])) cnt++;
            }
            // Only 2 or 4 non-empty names pass. For example, in the four-column case an empty NSUB
            // gives a count of 3 and returns the message.
            if (cnt != 2 && cnt != 4)
                return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");

            sb = this.validateData(aCols);
            return sb;
        }

        public void popArrayFromData()
        {
            StringBuilder sbIssues = this.validateDMap();
            if (sbIssues != null && sbIssues.Length > 0)
                return;
            string[] aCols = this.getColumnAssignments();      
        }

        /// <summary>
        /// Fills aDouble from the XML data file. The row index is the position of the Datarows
        /// element, and the column index is the position of the child's name in the column
        /// assignment; with DOSE, NSUB, MEAN, SDEV a child named MEAN goes to column 2. The caller
        /// must size aDouble to at least the Datarows count by 2 or 4 columns.
        /// </summary>
        public override void popArrayFromData(double[,] aDouble)
        {
            bool bResp = !string.IsNullOrEmpty(getVarValue("RESP"));
            int cnt = bResp ? 2 : 4;

            string[] columnAssgn = new string[cnt];
            columnAssgn[0] = getVarValue("DOSE");
            if (bResp)
                columnAssgn[1] = getVarValue("RESP");
            else
            {
                columnAssgn[1] = getVarValue("NSUB");
                columnAssgn[2] = getVarValue("MEAN");
                columnAssgn[3] = getVarValue("SDEV");
            }

            if (xDocDataFile == null)
            {
                xDocDataFile = new XmlDocument();
                xDocDataFile.Load(DataFile);
            }
            XmlNodeList xNodeList;
            XmlNode xNode;
            XmlElement root = xDocDataFile.DocumentElement;

            // GetElementsByTagName finds Datarows elements at any depth, in document order.
            xNodeList = root.GetElementsByTagName("Datarows");

            int nNdxX, nNdxY, nPos;
            for (nNdxX = 0; nNdxX < xNodeList.Count; nNdxX++)
            {
                xNode = xNodeList.Item(nNdxX);
                for (nNdxY = 0; nNdxY < xNode.ChildNodes.Count; nNdxY++)
                {
                    XmlNode xChildNode = xNode.ChildNodes.Item(nNdxY);
                    // Children whose names match no assigned column are skipped.
                    nPos = Array.IndexOf<string>(columnAssgn, xChildNode.Name);
                    if (nPos > -1)
                    {
                        // Empty text becomes -9999. double.Parse uses the current culture, so
                        // stored numbers must use its decimal separator or the call throws.
                        aDouble[nNdxX, nPos] = double.Parse(string.IsNullOrEmpty(xChildNode.InnerText) ? "-9999" : xChildNode.InnerText) ;
                    }
                }//for nNdxY
            }//for nNdxX
            
        }
    }//class
}//namespace

/*
 * Reads analysis settings from an XML file into a dictionary of option records, checks them, and
 * writes them back to the file. It also turns the settings and tabular data into a plain-text
 * ".(d)" file and fills an Excel plot template from the file that OutFile names. Both constructors
 * run InitVariables, and every other member depends on it, because option values are read from
 * optionVars through getVarValue. Row data come in through the public dataMap: its "Header" entry
 * lists column names, and its other entries hold rows keyed "0", "1", and so on. isRunnable
 * reports the first failed check through SbNotice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Xml.XPath;

namespace BMDS20
{
    /// <summary>
    /// Holds the option records, the loaded XML document and cached file paths for one
    /// configuration; the settings path must be fixed before InitVariables runs, because that
    /// method reads it.
    /// </summary>
    public class CTenBerge   
    {
        /// <summary>
        /// Created by saveTenBerge over TBXmlDoc and used by setXmlValue, so setXmlValue only works
        /// after saveTenBerge has set it.
        /// </summary>
        private XPathNavigator navigator;
        /// <summary>
        /// Loaded by InitVariables and kept so saveTenBerge can write changed values back into the
        /// same tree.
        /// </summary>
        private XmlDocument TBXmlDoc = null;
        private string tenBergeFile = "";

        /// <summary>
        /// Option records keyed by XML element name, such as "VAR1" or "MODEL"; names must be
        /// unique across all sections, since Add throws on a repeated key.
        /// </summary>
        public Dictionary<String, varInfo> optionVars = new Dictionary<String, varInfo>();
        /// <summary>
        /// Filled by callers: "Header" lists column names and each data row sits under its
        /// zero-based row number as a string, so Count is one more than the number of rows.
        /// </summary>
        public Dictionary<String, List<String>> dataMap = new Dictionary<string, List<string>>();

        private string dataFile = "";
        /// <summary>
        /// Cached result of OutFile; empty until its getter first runs or a value is assigned.
        /// </summary>
        private string outFile = "";
        private int nObservations = 0;
        /// <summary>
        /// Fixed at 2 and written into the ratio section of the generated file; nothing in this
        /// class changes it.
        /// </summary>
        private int nVarsSelected = 2;

        /// <summary>
        /// Cached result of DFile; empty until one of its fallback branches computes a path.
        /// </summary>
        private string dFile = "";
        /// <summary>
        /// Holds the message of the last failed isRunnable check, exposed through SbNotice.
        /// </summary>
        StringBuilder  sbNotice = new StringBuilder();

        #region Constructors
        public CTenBerge()
        {
            // Loads the default settings file, since tenBergeFile is still empty at this point.
            InitVariables();
        }

        public CTenBerge(string TBFile)
        {
            // Stored before InitVariables runs so that this file is loaded instead of the default
            // one.
            tenBergeFile = TBFile;
            InitVariables();
        }
        #endregion

        /// <summary>
        /// Reading returns the current text; assigning replaces it entirely rather than appending.
        /// </summary>
        public String SbNotice
        {
            get { return sbNotice.ToString(); }
            set
            {
                sbNotice.Remove(0, sbNotice.Length);
                sbNotice.Append(value);
            }
        }

        /*
         * initializes variables used within the CTenBerge class
        */
        public bool InitVariables()
        {
            // Loads the XML, turns every child of each of the seven section elements into a
            // varInfo keyed by its element name, and records the section name as its Location. It
            // returns true whenever it completes; a missing file, a repeated element name or a
            // missing DATASET entry throws instead. Calling it twice on the same instance throws
            // on the duplicate keys.
            bool rValue = true;
            int i, y;
            StringBuilder sbFragment = new StringBuilder();

            // Tags available
            if (String.IsNullOrEmpty(TenBergeFile))
                sbFragment.Append(CMiscellaneous.getBMDS_HOME() + "SysData\\tenBerge.xml");
            else
                sbFragment.Append(TenBergeFile);

            TBXmlDoc = new XmlDocument();
            TBXmlDoc.Load(sbFragment.ToString());

            // Sections are read in this order; getVarValue later treats records from "Columns"
            // differently, using the stored Location.
            String[] arrTag ={ "Misc", "Columns", "Transformations", "Products", "CalcDoses", "CalcResponses", "PRatios" };
            // One slot per VarNdx member, reset to empty strings for each record so no field
            // carries over from the previous one.
            string[] arrFragment = new string[Enum.GetValues(typeof(VarNdx)).Length];

            for (var n = 0; n < arrTag.Length; n++)
            {
                sbFragment.Remove(0, sbFragment.Length);
                sbFragment.Append(arrTag[n]);

                // One row per record and one column per VarNdx field, taken from the first element
                // carrying this tag name.
                string[,] arrValues = popStrArray(sbFragment.ToString());

                for (i = 0; i < arrValues.GetLength(0); i++)
                {
                    for (y = 0; y < arrFragment.Length; y++)
                    {
                        arrFragment[y] = "";
                    }
                    arrFragment[(int)VarNdx.Code] = arrValues[i, (int)VarNdx.Code].ToString();
                    arrFragment[(int)VarNdx.Value] = arrValues[i, (int)VarNdx.Value].ToString();
                    arrFragment[(int)VarNdx.State] = arrValues[i, (int)VarNdx.State].ToString();
                    arrFragment[(int)VarNdx.DataType] = arrValues[i, (int)VarNdx.DataType].ToString();
                    arrFragment[(int)VarNdx.Caption] = arrValues[i, (int)VarNdx.Caption].ToString();
                    arrFragment[(int)VarNdx.SelectOpt] = arrValues[i, (int)VarNdx.SelectOpt].ToString();
                    arrFragment[(int)VarNdx.Selected] = arrValues[i, (int)VarNdx.Selected].ToString();
                    arrFragment[(int)VarNdx.ToolTip] = arrValues[i, (int)VarNdx.ToolTip].ToString();
                    // Location holds the section tag name rather than a value read from the XML.
                    arrFragment[(int)VarNdx.Location] = sbFragment.ToString();

                    varInfo varInfo = new varInfo(arrFragment);
                    optionVars.Add(arrValues[i, (int)VarNdx.Code].ToString(), varInfo);
                }
            }

            // DATASET must exist in one of the sections; it seeds DataFile, which saveTenBerge
            // writes back.
            DataFile = optionVars["DATASET"].Value;

            return rValue;
        }

        public bool saveTenBerge()
        {
            // Copies every option record's current value into its element in TBXmlDoc and saves to
            // TenBergeFile; it either returns true or lets the rethrown exception reach the
            // caller.
            bool bValue = true;

            try
            {
                // setXmlValue reads this navigator, so it has to be created before the loop.
                navigator = TBXmlDoc.CreateNavigator();
                foreach (string vCode in optionVars.Keys)
                {
                    setXmlValue(vCode);
                }

                if (TBXmlDoc != null) TBXmlDoc.Save(TenBergeFile);
            }
            catch (Exception)
            {
                throw;
            }

            return bValue;
        }

        private void setXmlValue(String sName)
        {
            // Writes one option into the first element named sName anywhere in the document,
            // skipping names with no element. DATASET takes DataFile when that is set, so a data
            // file chosen at run time replaces the stored one.
            XPathNavigator nav = null;

            // The "//" XPath searches the whole document, so the section the element sits in does
            // not matter.
            nav = navigator.SelectSingleNode("//" + sName);
            if (nav != null)
            {
                if (sName.Equals("DATASET") && !String.IsNullOrEmpty(DataFile))
                    nav.SetValue(DataFile);
                else
                    nav.SetValue(optionVars[sName].Value);
            }
        }

        /********************************* Properties **************************************/
        public string OutFile
        {
            get
            {
                // On first use the path is DFile with ".(d)" swapped for ".out", so
                // "C:\work\tbgrun.(d)" gives "C:\work\tbgrun.out". Once a value is held, a
                // non-empty OUTFILE option that differs from it replaces it.
                if (String.IsNullOrEmpty(outFile))
                    outFile = DFile.Replace(".(d)", ".out");
                else if (!String.IsNullOrEmpty(getVarValue("OUTFILE").Trim()) && outFile != getVarValue("OUTFILE").Trim())
                    outFile = getVarValue("OUTFILE").Trim();

                return outFile;
            }
            set { outFile = value; }
        }

        /// <summary>
        /// Checks if a data file exists, and returns true if it does, and false if it doesn't
        /// </summary>
        /// <returns>True if a file exists, false if it doesn't</returns>
        public bool isDataFile()
        {
            return (!String.IsNullOrEmpty(DataFile) && File.Exists(DataFile)) ? true : false;
        }

        /// <summary>
        /// Get the Header element of the dataMap
        /// </summary>
        /// <returns>A list of strings with column headers in the tenBerge data file</returns>
        public List<String> getHeaderList()
        {
            // Throws KeyNotFoundException when dataMap has no "Header" entry yet.
            return dataMap["Header"];
        }

        /// <summary>
        /// Name of the XML file that will store the settings used in this running this 
        /// menu item
        /// </summary>
        public string TenBergeFile
        {
            get { return tenBergeFile; }
            set { tenBergeFile = value; }
        }


        /// <summary>
        /// Name and path of the data file used for this analysis
        /// </summary>
        public string DataFile
        {
            get
            {
                return dataFile;
            }
            set
            {
                dataFile = value;
            }
        }

        public int NObservations
        {
            get
            {
                // Recomputed from dataMap on every read, leaving out the "Header" entry: a header
                // plus 40 rows gives 40. A value assigned through the setter is overwritten on the
                // next read.
                nObservations = dataMap.Count - 1;
                return nObservations;
            }
            set { nObservations = value; }
        }

        public int NVarsSelected
        {
            get { return nVarsSelected; }
        }

        public string DFile
        {
            get
            {
                // Chooses the path in priority order: a set OUTFILE option, then the cached dFile,
                // then a name built from TenBergeFile, then a fresh temporary name when no
                // DataFile is set, and finally DataFile with ".dax" swapped for ".(d)".
                StringBuilder sbTmp = new StringBuilder();

                sbTmp.Remove(0, sbTmp.Length);
                sbTmp.Append(getVarValue("OUTFILE").Trim());
                if (!String.IsNullOrEmpty(sbTmp.ToString()))
                {
                    // OUTFILE wins over every other source and refreshes the cache on each read;
                    // "C:\res\run.out" gives "C:\res\run.(d)".
                    dFile = Path.GetDirectoryName(sbTmp.ToString()) + "\\" + Path.GetFileNameWithoutExtension(sbTmp.ToString()) + ".(d)";
                    return dFile;
                }
                else if (!String.IsNullOrEmpty(dFile))
                    return dFile;
                else if (!String.IsNullOrEmpty(TenBergeFile))
                {
                    // Example: TenBergeFile "C:\w\set.xml" gives "C:\w\tbgset.(d)".
                    dFile = Path.GetDirectoryName(TenBergeFile) + "\\" + "tbg" + Path.GetFileNameWithoutExtension(TenBergeFile) + ".(d)";
                    return dFile;
                }
                else if (String.IsNullOrEmpty(DataFile))
                {
                    if (String.IsNullOrEmpty(dFile))
                    {
                        // sbTmp still holds the empty OUTFILE value here, so the name is the
                        // temporary name plus ".(d)", prefixed as a whole with "tbg"; any existing
                        // file of that name is deleted.
                        sbTmp.Append(CMiscellaneous.getTempFile());
                        sbTmp.Append(".(d)");
                        dFile = "tbg" + sbTmp.ToString();
                        if (File.Exists(dFile))
                            File.Delete(dFile);
                    }
                    return dFile;
                }
                else
                {
                    sbTmp.Remove(0, sbTmp.Length);
                    sbTmp.Append("ten");
                    if (String.IsNullOrEmpty(dFile))
                    {
                        // Computed only once and then returned from the cache; if DataFile
                        // contains no ".dax", the path equals DataFile unchanged.
                        dFile = DataFile.Replace(".dax", ".(d)");
                    }

                    return dFile;
                }
            }
            set { dFile = value; }
        }
        /**************************** Properties End*************************/

        public string getVarValue(string sVarCode)
        {
            // Records from the "Columns" section return their raw Value, which is a column name.
            // Other records return "Selected:Value" when Selected is set, so Selected "2" with
            // Value "none" gives "2:none". An unknown code is caught, shown in a message box and
            // turned into an empty string, so callers that compare or trim the result keep
            // working.
            try
            {
                if (optionVars[sVarCode].Location.Contains("Columns"))
                    return optionVars[sVarCode].Value;

                return (String.IsNullOrEmpty(optionVars[sVarCode].Selected)) ? optionVars[sVarCode].Value : optionVars[sVarCode].Selected + ":" + optionVars[sVarCode].Value;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(sVarCode + " " +  ex.Message, "Error Reading Value");
                return "";
            }
        }

        public string[,] popStrArray(string strTag)
        {
            // Returns the fields of the children of the first element named strTag, one row per
            // child and one column per VarNdx member. Each child is cast to XmlElement, so a
            // section must hold only element children. When no element matches, the result is a
            // 1×1 array.
            int rows = 1;
            string[,] strRV = new string[1, 1];
            XmlNodeList tagList;
            XmlNode tagNode, childNode;
            XmlElement tagElement;

            XmlElement root = TBXmlDoc.DocumentElement;
            tagList = root.GetElementsByTagName(strTag);
            for (int y = 0; y < tagList.Count; y++)
            {
                tagNode = tagList.Item(y);
                tagElement = (XmlElement)tagNode;
                if (tagNode != null)
                    rows = tagNode.ChildNodes.Count;
                else
                    continue;

                if (tagNode != null)
                {
                    string[,] arrTmp = new string[rows, Enum.GetValues(typeof(VarNdx)).Length];
                    for (int x = 0; x < tagNode.ChildNodes.Count; x++)
                    {
                        childNode = tagNode.ChildNodes.Item(x);
                        tagElement = (XmlElement)childNode;

                        // The element name becomes the record code and its text becomes the value;
                        // the other fields come from attributes named after the VarNdx members,
                        // and absent attributes read as empty strings.
                        arrTmp[x, (int)VarNdx.Code] = childNode.Name;
                        arrTmp[x, (int)VarNdx.Value] = childNode.InnerText;
                        arrTmp[x, (int)VarNdx.Caption] = tagElement.GetAttribute(VarNdx.Caption.ToString());

                        arrTmp[x, (int)VarNdx.State] = tagElement.GetAttribute(VarNdx.State.ToString());
                        arrTmp[x, (int)VarNdx.DataType] = tagElement.GetAttribute(VarNdx.DataType.ToString());
                        arrTmp[x, (int)VarNdx.SelectOpt] = tagElement.GetAttribute(VarNdx.SelectOpt.ToString());

                        if (tagElement.HasAttribute(VarNdx.Selected.ToString()))
                            arrTmp[x, (int)VarNdx.Selected] = tagElement.GetAttribute(VarNdx.Selected.ToString());
                        else
                            arrTmp[x, (int)VarNdx.Selected] = "";

                        if (tagElement.HasAttribute(VarNdx.ToolTip.ToString()))
                            arrTmp[x, (int)VarNdx.ToolTip] = tagElement.GetAttribute(VarNdx.ToolTip.ToString());
                        else
                            arrTmp[x, (int)VarNdx.ToolTip] = "";

                    }
                    // Only the first element with this tag is read; any later ones are ignored.
                    return arrTmp;
                }
            }
            return strRV;
        }

        public bool DoDFile()
        {
            // Writes the file at DFile in a fixed order: counts, column names, data rows, then the
            // modeling, optional dose, response and ratio sections, a graph section and "end". It
            // returns false after a message if anything inside the try throws; the file is closed
            // either way and may be only partly written.
            bool bValue = true;
            int x, t, n, z;
            StringBuilder sbFragment = new StringBuilder();
            StringBuilder sbTmp = new StringBuilder();

            // Created before the try, so a failure here propagates to the caller instead of
            // producing the message below.
            StreamWriter stream = File.CreateText(DFile);
            // Zero-based header positions of the columns written for each data row, in the order
            // VAR1–VAR5, NSUB, INCD; names not found in the header are left out.
            List<int> dataColumns = new List<int>();
            List<string> headerList = dataMap["Header"];
            // Maps each main-effect variable name to its 1-based column, for lookup by the dose
            // and response sections.
            Dictionary<string, int> headerMap = new Dictionary<string, int>();

            try
            {
                t = 0;
                n = 0;

                // n counts the filled VAR1–VAR5 slots and t counts those whose EFFECT is "1";
                // VAR1–VAR3 filled, with EFFECT1 and EFFECT3 set to "1", gives n = 3 and t = 2.
                for (x = 1; x < 6; x++)
                {
                    sbFragment.Remove(0, sbFragment.Length);
                    sbFragment.Append("VAR" + x);
                    if (!String.IsNullOrEmpty(optionVars[sbFragment.ToString()].Value))
                    {
                        n++;
                        if (getVarValue("EFFECT" + x.ToString()).Equals("1"))
                            t++;
                    }
                }

                stream.WriteLine(n);
                stream.WriteLine(NObservations);

                for (x = 1; x < 6; x++)
                {
                    sbFragment.Remove(0, sbFragment.Length);
                    sbFragment.Append("VAR" + x);

                    sbTmp.Clear();
                    sbTmp.Append(optionVars[sbFragment.ToString()].Value);

                    if (!String.IsNullOrEmpty(optionVars[sbFragment.ToString()].Value))
                    {
                        stream.WriteLine(optionVars[sbFragment.ToString()].Value);
                        if (headerList.IndexOf(sbTmp.ToString()) > -1)
                            dataColumns.Add(headerList.IndexOf(sbTmp.ToString()));
                    }
                }

                // NSUB and INCD names are written even when empty or absent from the header; only
                // names that are found add a data column.
                sbTmp.Clear();
                sbTmp.Append(getVarValue("NSUB"));
                if (headerList.IndexOf(sbTmp.ToString()) > -1)
                    dataColumns.Add(headerList.IndexOf(sbTmp.ToString()));
                stream.WriteLine(sbTmp.ToString());

                sbTmp.Clear();
                sbTmp.Append(getVarValue("INCD"));
                if (headerList.IndexOf(sbTmp.ToString()) > -1)
                    dataColumns.Add(headerList.IndexOf(sbTmp.ToString()));
                stream.WriteLine(sbTmp.ToString());

                List<String> rowValues = new List<string>();
                // Rows are read by their string keys "0" to Count-2. Commas become periods so
                // decimal-comma values are written with a decimal point, and the last value of
                // each row ends the line.
                for (x = 0; x < dataMap.Count - 1; x++)
                {
                    rowValues = dataMap[x.ToString()];

                    for (z = 0; z < dataColumns.Count; z++)
                    {
                        if (z == dataColumns.Count - 1)
                            stream.WriteLine("{0}", rowValues[dataColumns[z]].Replace(",", "."));
                        else
                            stream.Write("{0} ", rowValues[dataColumns[z]].Replace(",", "."));
                    }
                }

                stream.WriteLine("");
                stream.WriteLine("modeling");

                // The first modeling line holds 1 for Probit and 2 otherwise, then BDCOR, then one
                // transform code per variable: 3 for none, 2 for reciprocal, 1 for anything else.
                // Slots 1 to n are read, so the filled variables are expected to start at VAR1
                // with no gaps.
                stream.Write("{0} {1} ", (getVarValue("MODEL") == "Probit") ? 1 : 2, getVarValue("BDCOR").Replace(",", "."));
                int dummyCntr = 0;
                for (x = 1; x <= n; x++)
                {
                    sbFragment.Remove(0, sbFragment.Length);
                    sbFragment.Append("VAR" + x);
                    if (!String.IsNullOrEmpty(optionVars[sbFragment.ToString()].Value))
                    {
                        sbTmp.Remove(0, sbTmp.Length);
                        sbTmp.Append("TRANS" + x);
                        sbFragment.Remove(0, sbFragment.Length);
                        sbFragment.Append(getVarValue(sbTmp.ToString()));

                        if (getVarValue("EFFECT" + x) == "1")
                            dummyCntr++;

                        if (sbFragment.ToString().Equals("none"))
                            z = 3;
                        else if (sbFragment.ToString().Equals("reciprocal"))
                            z = 2;
                        else
                            z = 1;

                        if (x == n)
                            stream.WriteLine(z);
                        else
                            stream.Write("{0} ", z);
                    }
                }

                // Number of main effects, followed on the next line by their 1-based header
                // columns.
                stream.WriteLine(dummyCntr);

                int cntr = 0;
                for (x = 1; x <= n; x++)
                {
                    sbFragment.Remove(0, sbFragment.Length);
                    sbFragment.Append("VAR" + x);
                    sbTmp.Remove(0, sbTmp.Length);
                    sbTmp.Append(optionVars[sbFragment.ToString()].Value);
                    if (!String.IsNullOrEmpty(sbTmp.ToString()))
                    {
                        if (getVarValue("EFFECT" + x) == "1")
                        {
                            cntr++;
                            // IndexOf gives -1 for an unknown name, so such a variable is written
                            // as column 0; two slots naming the same main-effect variable make
                            // headerMap.Add throw into the catch.
                            z = headerList.IndexOf(getVarValue(sbFragment.ToString())) + 1;
                            headerMap.Add(sbTmp.ToString(), z);

                            if (cntr == dummyCntr)
                                stream.WriteLine("{0}", z);
                            else
                                stream.Write("{0} ", z);
                        }
                    }
                }

                // get the number of product/terms present in the model
                z = 0;
                // A product counts only when both PRODUCTx and TERMx are set; the counted pairs
                // are then written on one line, whichever slots they sit in.
                for (x = 1; x < 4; x++)
                {
                    sbFragment.Remove(0, sbFragment.Length);
                    sbTmp.Remove(0, sbTmp.Length);

                    sbFragment.Append("PRODUCT" + x);
                    sbTmp.Append("TERM" + x);
                    if (!String.IsNullOrEmpty(getVarValue(sbFragment.ToString())) && !String.IsNullOrEmpty(getVarValue(sbTmp.ToString())))
                        z++;
                }
                stream.WriteLine(z);

                cntr = 0;
                // Columns are written as 1-based header positions, and an unknown name is written
                // as 0.
                for (x = 1; x < 4; x++)
                {
                    sbFragment.Remove(0, sbFragment.Length);
                    sbTmp.Remove(0, sbTmp.Length);
                    sbFragment.Append("PRODUCT" + x);
                    sbTmp.Append("TERM" + x);

                    if (!String.IsNullOrEmpty(getVarValue(sbFragment.ToString())) && !String.IsNullOrEmpty(getVarValue(sbTmp.ToString())))
                    {
                        cntr++;
                        stream.Write("{0} ", headerList.IndexOf(getVarValue(sbFragment.ToString())) + 1);
                        if (cntr == z)
                            stream.WriteLine("{0}", headerList.IndexOf(getVarValue(sbTmp.ToString())) + 1);
                        else
                            stream.Write("{0} ", headerList.IndexOf(getVarValue(sbTmp.ToString())) + 1);
                    }
                }

                stream.WriteLine("1 {0}", NObservations);

                // The dose section holds CCINDOSE, SDEVCDOSE, PERRIDOSE and the 1-based column of
                // CORRVALDOSE, then, when there are two or more main effects, one value for each
                // of WDOSE1 to WDOSE(t-1).
                if (getVarValue("DOSERUN").Equals("1"))
                {
                    stream.WriteLine("dose");
                    stream.Write("{0} {1} {2} {3} ", getVarValue("CCINDOSE").Replace(",", "."), getVarValue("SDEVCDOSE").Replace(",", "."),
                        getVarValue("PERRIDOSE").Replace(",", "."), headerList.IndexOf(getVarValue("CORRVALDOSE")) + 1);
                    if (t < 2)
                        stream.WriteLine("");
                    else
                    {
                        for (x = 1; x <= t - 1; x++)
                        {
                            sbFragment.Remove(0, sbFragment.Length);
                            sbFragment.Append("WDOSE" + x);

                            sbTmp.Remove(0, sbTmp.Length);
                            sbTmp.Append(getVarValue(sbFragment.ToString()));

                            if (String.IsNullOrEmpty(sbTmp.ToString()))
                            {
                                MessageBox.Show("There are some empty assignments in \"Dose Calculation\", \ncomputation may not return the right result", "Incomplete Assignment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                // WDOSEx names a main-effect variable, and its 1-based column
                                // selects VDOSE(column-1), so a variable in column 3 reads VDOSE2.
                                // A name missing from headerMap throws, and the method returns
                                // false through the catch.
                                z = headerMap[sbTmp.ToString()];

                                sbFragment.Remove(0, sbFragment.Length);
                                sbFragment.Append("VDOSE" + (z - 1).ToString());

                                sbTmp.Remove(0, sbTmp.Length);
                                sbTmp.Append(getVarValue(sbFragment.ToString()));

                                if (x == t - 1)
                                    stream.WriteLine(sbTmp.ToString());
                                else
                                    stream.Write("{0} ", sbTmp.ToString());
                            }
                        }
                    }
                }

                if (getVarValue("RESPRUN").Equals("1"))
                {
                    stream.WriteLine("response");
                    stream.Write("{0} {1} ", getVarValue("CCINRESP").Replace(",", "."), getVarValue("SDEVCRESP").Replace(",", "."));
                    // With no main effects, the response line ends after its two constants.
                    if (t == 0)
                        stream.WriteLine("");
                    else
                    {
                        for (x = 1; x <= t; x++)
                        {
                            sbFragment.Remove(0, sbFragment.Length);
                            sbFragment.Append("WRESP" + x);

                            sbTmp.Remove(0, sbTmp.Length);
                            sbTmp.Append(getVarValue(sbFragment.ToString()));

                            if (String.IsNullOrEmpty(sbTmp.ToString()))
                            {
                                MessageBox.Show("There are some empty assignments in \"Response Calculation\", \ncomputation may not return the right result", "Incomplete Assignment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                // Unlike the dose section, the response section takes t values,
                                // WRESP1 to WRESPt, and the column indexes VRESP directly, so
                                // column 3 reads VRESP3.
                                z = headerMap[sbTmp.ToString()];

                                sbFragment.Remove(0, sbFragment.Length);
                                sbFragment.Append("VRESP" + z.ToString());

                                sbTmp.Remove(0, sbTmp.Length);
                                sbTmp.Append(getVarValue(sbFragment.ToString()));

                                if (x == t)
                                    stream.WriteLine(sbTmp.ToString());
                                else
                                    stream.Write("{0} ", sbTmp.ToString());
                            }

                        }
                    }
                }

                if (getVarValue("RATIORUN").Equals("1"))
                {
                    stream.WriteLine("ratio");
                    // NVarsSelected is always 2 here, followed by the 1-based columns of the two
                    // ratio parameters.
                    stream.Write("{0} {1} {2} ", getVarValue("CCINRATIO").Replace(",", "."), getVarValue("SDEVCRATIO").Replace(",", "."), NVarsSelected);
                    stream.WriteLine("{0} {1}", headerList.IndexOf(getVarValue("RATIOPARA1")) + 1, headerList.IndexOf(getVarValue("RATIOPARA2")) + 1);
                }

                // The graph section reuses the response constants even when RESPRUN is not "1",
                // followed by fixed numbers.
                stream.WriteLine("graph/response");
                stream.Write("{0} {1} ", getVarValue("CCINRESP").Replace(",", "."), getVarValue("SDEVCRESP").Replace(",", "."));
                stream.WriteLine("{0} {1} {2} {3} {4} {5} {6}", 1,0,1000,2,20,3,200);
                stream.WriteLine("end");
            }
            catch (Exception ex)
            {
                bValue = false;
                MessageBox.Show("File could not be opened or read.\r\n" +
                    "Please verify that the filename is correct, and that you have read permissions for the desired directory.\r\n\r\n" +
                    "Exception: " + ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return bValue;
        }

        public bool isRunnable(bool bValidateAll, string sValidateWhat)
        {
            // Checks each section named in sValidateWhat, with names separated by ':' as in
            // "Columns:Model", and returns false at the first failure. SbNotice gets the message
            // only when bValidateAll is true and is cleared otherwise. Unrecognised names fall to
            // default and pass.
            bool bRV = true, bValidate = true;
            String illParam = "";
            int countSet = 0, n = 0, i = 0;
            StringBuilder sbFrag = new StringBuilder();
            StringBuilder sbFrag2 = new StringBuilder();

            char[] cSplitter = { ':' };
            string[] arrValidateWhat = new string[0];
            if (sValidateWhat.Contains(":"))
                arrValidateWhat = sValidateWhat.Split(cSplitter);
            else
            {
                arrValidateWhat = new string[1];
                arrValidateWhat[0] = sValidateWhat;
            }

            for (int s = 0; s < arrValidateWhat.Length; s++)
            {
                switch (arrValidateWhat[s])
                {
                    case "Columns":
                        // NSUB and INCD must both be set before the explanatory variables are
                        // examined.
                        bValidate = !String.IsNullOrEmpty(getVarValue("NSUB")) && !String.IsNullOrEmpty(getVarValue("INCD"));
                        if (!bValidate)
                        {
                            if (bValidateAll)
                                SbNotice = "# of Subject and Incidence should not be empty.";
                            else
                                SbNotice = "";

                            return false;
                        }

                        // Counts the filled VAR slots up to the first empty one, whose number goes
                        // into i. With VAR1 and VAR2 set and VAR3 empty, countSet is 2 and i is 3;
                        // slots after the first gap are not counted.
                        for (n = 1; n < 6; n++)
                        {
                            sbFrag.Remove(0, sbFrag.Length);
                            sbFrag.Append(getVarValue("VAR" + n));
                            if (String.IsNullOrEmpty(sbFrag.ToString()))
                            {
                                if (i == 0)
                                {
                                    i = n;
                                    break;
                                }
                            }
                            else
                                countSet++;
                        }

                        if (bValidate)
                        {
                            // Needs two or more leading variables; after that, either two or more
                            // leading main effects or at least one complete product pair passes.
                            if (countSet > 1 && i > 1)
                            {
                                countSet = 0;
                                i = 0;
                                for (n = 1; n < 6; n++)
                                {
                                    sbFrag.Remove(0, sbFrag.Length);
                                    sbFrag.Append(getVarValue("EFFECT" + n));
                                    if (sbFrag.ToString().Equals("0"))
                                    {
                                        if (i == 0)
                                        {
                                            i = n;
                                            break;
                                        }
                                    }
                                    else
                                        countSet++;
                                }

                                // i is one past the leading effects not equal to "0", so EFFECT1
                                // and EFFECT2 set to "1" with EFFECT3 "0" gives countSet 2 and i
                                // 3, which passes.
                                if (countSet > 1 && i > countSet)
                                    bValidate = true;
                                else
                                {
                                    countSet = 0;
                                    i = 0;
                                    // Fallback check: PRODUCTn and TERMn must both be set. With
                                    // pair 1 complete and pair 2 empty, countSet is 1 and i is 2,
                                    // which passes.
                                    for (n = 1; n < 4; n++)
                                    {
                                        sbFrag.Remove(0, sbFrag.Length);
                                        sbFrag.Append(getVarValue("PRODUCT" + n));

                                        sbFrag2.Remove(0, sbFrag2.Length);
                                        sbFrag2.Append(getVarValue("TERM" + n));

                                        if (String.IsNullOrEmpty(sbFrag.ToString()) || String.IsNullOrEmpty(sbFrag2.ToString()))
                                        {
                                            if (i == 0)
                                            {
                                                i = n;
                                                break;
                                            }
                                        }
                                        else
                                            countSet++;
                                    }

                                    if (countSet > 0 && i > countSet)
                                        bValidate = true;
                                    else
                                    {
                                        if (bValidateAll)
                                            SbNotice = "At least two \"Main Effect(s)\" should be checked OR \n one \"Product Terms\" selected.";
                                        else
                                            SbNotice = "";

                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                if (bValidateAll)
                                    SbNotice = "Explanatory Variable should not be empty.";
                                else
                                    SbNotice = "";

                                return false;
                            }
                        }
                        break;
                    case "Model":
                        sbFrag.Remove(0, sbFrag.Length);
                        sbFrag.Append(getVarValue("MODEL"));

                        sbFrag2.Remove(0, sbFrag2.Length);
                        sbFrag2.Append(getVarValue("BDCOR"));

                        bRV = (!String.IsNullOrEmpty(sbFrag.ToString()) && !String.IsNullOrEmpty(sbFrag2.ToString()));
                        if (!bRV)
                        {
                            if (bValidateAll)
                                SbNotice = "Model should not be Empty.";
                            else
                                SbNotice = "";

                            return false;
                        }
                        break;
                    case "CalculatedDose":
                        // The dose checks apply only when DOSERUN is "1"; otherwise this section
                        // passes.
                        if (getVarValue("DOSERUN") == "1")
                        {
                            sbFrag.Remove(0, sbFrag.Length);
                            sbFrag.Append(getVarValue("CORRVALDOSE"));

                            if (String.IsNullOrEmpty(sbFrag.ToString()))
                            {
                                if (bValidateAll)
                                    SbNotice = "Find Corr. Value For: should not be empty.";
                                else
                                    SbNotice = "";

                                return false;
                            }
                            else
                            {
                                countSet = 0;
                                n = 0;
                                // Scans WDOSE1 to WDOSE4 up to the first empty one. Each set
                                // WDOSEi needs a non-empty VDOSEi with the same index; otherwise
                                // its WDOSE value is kept in illParam for the message.
                                for (i = 1; i < 5; i++)
                                {
                                    sbFrag.Remove(0, sbFrag.Length);
                                    sbFrag.Append(getVarValue("WDOSE" + i));

                                    if (String.IsNullOrEmpty(sbFrag.ToString()))
                                    {
                                        if (n == 0)
                                        {
                                            n = i;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if(String.IsNullOrEmpty(getVarValue("VDOSE"+i)))
                                        {
                                            illParam = sbFrag.ToString();
                                            break;
                                        }
                                        countSet++;
                                    }
                                }

                                // Passes when at least one leading WDOSE is filled, the scan
                                // stopped at an empty slot and no value was missing; WDOSE1 set
                                // with VDOSE1 and WDOSE2 empty gives countSet 1 and n 2.
                                if (countSet > 0 && n > countSet  && String.IsNullOrEmpty(illParam))
                                    bRV = true;
                                else
                                {
                                    if (bValidateAll)
                                    {
                                        if(!String.IsNullOrEmpty(illParam))
                                            SbNotice = "Calculated Dose parameter \"" + illParam + "\" should have a value.";
                                        else
                                            SbNotice = "Calculated Dose parameter should not be empty.";
                                    }
                                    else
                                        SbNotice = "";

                                    return false;
                                }
                            }
                        }
                        break;
                    case "CalculatedResponse":
                        if (getVarValue("RESPRUN") == "1")
                        {
                            countSet = 0;
                            n = 0;
                            // Same scan as the dose check, applied to WRESP1–WRESP4 paired with
                            // VRESP1–VRESP4.
                            for (i = 1; i < 5; i++)
                            {
                                sbFrag.Remove(0, sbFrag.Length);
                                sbFrag.Append(getVarValue("WRESP" + i));

                                if (String.IsNullOrEmpty(sbFrag.ToString()))
                                {
                                    if (n == 0)
                                    {
                                        n = i;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (String.IsNullOrEmpty(getVarValue("VRESP" + i)))
                                    {
                                        illParam = sbFrag.ToString();
                                        break;
                                    }
                                    countSet++;
                                }
                            }

                            if (countSet > 0 && n > countSet && String.IsNullOrEmpty(illParam))
                                bRV = true;
                            else
                            {
                                if (bValidateAll) 
                                {
                                    if(!String.IsNullOrEmpty(illParam))
                                        SbNotice = "Calculated Response parameter \"" + illParam + "\" should have a value.";
                                    else
                                        SbNotice = "Calculated Response parameter should not be empty.";
                                }
                                else
                                    SbNotice = "";

                                return false;
                            }
                        }
                        break;
                    case "RatioParameters":
                        if (getVarValue("RATIORUN") == "1")
                        {
                            sbFrag.Remove(0, sbFrag.Length);
                            sbFrag.Append(getVarValue("RATIOPARA1"));

                            sbFrag2.Remove(0, sbFrag2.Length);
                            sbFrag2.Append(getVarValue("RATIOPARA2"));


                            // Both ratio parameters must be set and must differ from each other.
                            if (!String.IsNullOrEmpty(sbFrag.ToString()) && !String.IsNullOrEmpty(sbFrag2.ToString()))
                            {
                                if (sbFrag.ToString().Equals(sbFrag2.ToString()))
                                {
                                    if (bValidateAll)
                                        SbNotice = "Ratio for Parameters should not have the same values.";
                                    else
                                        SbNotice = "";

                                    return false;
                                }

                                bRV = true;
                            }
                            else
                            {
                                if (bValidateAll)
                                    SbNotice = "Ratio for Parameters should not be empty.";
                                else
                                    SbNotice = "";

                                return false;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // True when every named check passed.
            return bRV;
        }

        public bool doExcelTemplate()
        {
            // Stops early with a message when the Excel.Application key is missing from
            // HKEY_CLASSES_ROOT; the key is only probed and closed again before Excel is started.
            Microsoft.Win32.RegistryKey classesRoot = Microsoft.Win32.Registry.ClassesRoot;
            Microsoft.Win32.RegistryKey excel = classesRoot.OpenSubKey("Excel.Application");
            if (excel == null)
            {
                MessageBox.Show("Could not find Excel application...aborting process.", "Excel Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                excel.Close();
                bool bRV = true;
                StringBuilder sbFrag = new StringBuilder();
                StringBuilder sbLine = new StringBuilder();

                // Template under the BMDS home folder; the workbook is opened read-write and its
                // active sheet is filled.
                String template = CMiscellaneous.getBMDS_HOME() + "Sysdata\\tenBergePlotTemplate.xls";
                Excel.Application excelApp = null;
                Excel.Workbook workbook = null;
                Excel.Worksheet worksheet = null;
                Excel.Range range;

                object missing = System.Reflection.Missing.Value;
                object oMissing = System.Type.Missing;

                // Excel is shown and its alerts are off while the sheet is filled; alerts come
                // back on only after a successful fill.
                excelApp = new Excel.Application();
                excelApp.DisplayAlerts = false;
                excelApp.Visible = true;

                try
                {
                    workbook = excelApp.Workbooks.Open(template, 0, false, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", missing, false, missing, false,
                    missing, missing);

                    worksheet = (Excel.Worksheet)workbook.ActiveSheet;
                }
                catch (Exception ex)
                {
                    // Execution continues after a failed open: worksheet stays null, and a later
                    // cell write throws into the inner catch when OutFile exists.
                    bRV = false;
                    MessageBox.Show(OutFile +
                        "\nMessage: " + ex.Message +
                        "\nTargetSite: " + ex.TargetSite +
                        "\nStart Trace: " + ex.StackTrace, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                StreamReader stream = null;
                // Without an output file, nothing is written to the sheet and the method returns
                // with Excel left open on the template.
                if (File.Exists(OutFile))
                {
                    IDictionary<string, string> outputKeyValue = new Dictionary<string, string>();
                    // Keys B0 to B8 start at "0.00E+00", so a coefficient missing from the output
                    // still gets a value.
                    for (var x = 0; x < 9; x++)
                    {
                        sbFrag.Remove(0, sbFrag.Length);
                        sbFrag.Append("B" + x);
                        outputKeyValue.Add(sbFrag.ToString(), "0.00E+00");
                    }

                    try
                    {
                        stream = new StreamReader(OutFile);

                        string line;
                        while ((line = stream.ReadLine()) != null)
                        {
                            sbLine.Remove(0, sbLine.Length);
                            sbLine.Append(line.Trim());

                            if (String.IsNullOrEmpty(sbLine.ToString()))
                                continue;

                            // A line such as "B1 = 1.234567E-01" sets B1: its first two characters
                            // are the key, characters 2–4 must be " = ", and the next 12
                            // characters, trimmed, are the value. A matching line too short for
                            // these substrings throws into the catch.
                            if (outputKeyValue.ContainsKey(sbLine.ToString().Substring(0, 2)))
                            {
                                if (sbLine.ToString().Substring(2, 3) == " = ")
                                    outputKeyValue[sbLine.ToString().Substring(0, 2)] = sbLine.ToString().Substring(5, 12).Trim();
                            }
                        }

                        StringBuilder sbTmp = new StringBuilder();
                        StringBuilder sbValue = new StringBuilder();

                        int x, y;
                        double k = 0; 

                        x = 0;
                        y = 3;
                        // Keys are named by the counter x rather than the enumerated key, so B0–B8
                        // land in C3–C11 whatever order the dictionary yields. Values that do not
                        // parse as a double in the current culture leave their cell unchanged.
                        foreach (string key in outputKeyValue.Keys)
                        {
                            sbTmp.Remove(0, sbTmp.Length);
                            sbTmp.Append("B" + x);

                            sbValue.Remove(0, sbValue.Length);
                            sbValue.Append(outputKeyValue[sbTmp.ToString()]);

                            sbLine.Remove(0, sbLine.Length);
                            sbLine.Append("C" + y);

                            if (Double.TryParse(sbValue.ToString(), out k))
                            {
                                for (var z = 0; z < 50000; z++)
                                {
                                }

                                range = worksheet.Range[sbLine.ToString(), missing];
                                range.Value2 = k;
                            }

                            x++;
                            y++;
                        }

                        // Rows 4 to 8 hold VAR1 to VAR5: G is TRUE for a logarithmic transform and
                        // H for a reciprocal one, and K is 1 when the EFFECT value contains "1".
                        // The flags are written as the text "TRUE" and "FALSE".
                        y = 4;
                        for (x = 1; x < 6; x++)
                        {
                            sbFrag.Remove(0, sbFrag.Length);
                            sbFrag.Append("TRANS" + x);

                            sbValue.Remove(0, sbValue.Length);
                            sbValue.Append(getVarValue(sbFrag.ToString()));

                            sbTmp.Remove(0, sbTmp.Length);
                            sbTmp.Append("G" + y);
                            range = worksheet.Range[sbTmp.ToString(), missing];
                            for (var z = 0; z < 50000; z++)
                            {
                            }

                            if (sbValue.ToString().Contains("logarithmic"))
                                range.Value2 = "TRUE";
                            else
                                range.Value2 = "FALSE";

                            sbLine.Remove(0, sbLine.Length);
                            sbLine.Append("H" + y);
                            range = worksheet.Range[sbLine.ToString(), missing];
                            for (var z = 0; z < 50000; z++)
                            {
                            }

                            if (sbValue.ToString().Contains("reciprocal"))
                                range.Value2 = "TRUE";
                            else
                                range.Value2 = "FALSE";

                            sbFrag.Remove(0, sbFrag.Length);
                            sbFrag.Append("EFFECT" + x);

                            sbTmp.Remove(0, sbTmp.Length);
                            sbTmp.Append("K" + y);
                            range = worksheet.Range[sbTmp.ToString(), missing];
                            for (var z = 0; z < 50000; z++)
                            {
                            }

                            if (getVarValue(sbFrag.ToString()).Contains("1"))
                                range.Value2 = 1;
                            else
                                range.Value2 = 0;

                            y = y + 1;
                        }

                        sbValue.Remove(0, sbValue.Length);
                        sbValue.Append(getVarValue("MODEL"));

                        sbTmp.Remove(0, sbTmp.Length);
                        sbTmp.Append("K2");
                        range = worksheet.Range[sbTmp.ToString(), missing];
                        // Here Probit is coded 2 and any other model 1.
                        if (sbValue.ToString().Contains("Probit"))
                            range.Value2 = 2;
                        else
                            range.Value2 = 1;

                        List<String> headerList = dataMap["Header"];

                        // z is incremented before use, so product slots 1–3 map to rows 9–11, and
                        // an incomplete pair is skipped but keeps its row. K gets the 1-based
                        // column of PRODUCT and L that of TERM, with 0 for a name missing from the
                        // header.
                        for (int z = 8, i = 1; i < 4; i++ )
                        {
                            z++;
                            sbFrag.Remove(0, sbFrag.Length);
                            sbFrag.Append(getVarValue("PRODUCT" + i));

                            sbValue.Remove(0, sbValue.Length);
                            sbValue.Append(getVarValue("TERM" + i));

                            if (String.IsNullOrEmpty(sbFrag.ToString()) || String.IsNullOrEmpty(sbValue.ToString()))
                                continue;

                            x = headerList.IndexOf(sbFrag.ToString());

                            sbTmp.Remove(0, sbTmp.Length);
                            sbTmp.Append("K" + z);
                            range = worksheet.Range[sbTmp.ToString(), missing];
                            range.Value2 = x + 1;

                            y = headerList.IndexOf(sbValue.ToString());
                            sbTmp.Remove(0, sbTmp.Length);
                            sbTmp.Append("L" + z);
                            range = worksheet.Range[sbTmp.ToString(), missing];
                            range.Value2 = y + 1;
                        }

                        Excel.ChartObjects chartObjs = null;
                        Excel.ChartObject chartObj1;
                        Excel.Chart chart;
                        Excel.Axis axis;

                        // The template must contain at least two chart objects: the first gets
                        // logarithmic value and category axes, the second a logarithmic category
                        // axis only.
                        chartObjs = worksheet.ChartObjects(oMissing);
                        chartObj1 = chartObjs.Item(1);
                        chart = chartObj1.Chart;
                        axis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary);
                        axis.ScaleType = Excel.XlScaleType.xlScaleLogarithmic;
                        axis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
                        axis.ScaleType = Excel.XlScaleType.xlScaleLogarithmic;

                        chartObj1 = chartObjs.Item(2);
                        chart = chartObj1.Chart;
                        axis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
                        axis.ScaleType = Excel.XlScaleType.xlScaleLogarithmic;

                        excelApp.DisplayAlerts = true;
                        if (stream != null)
                            stream.Close();
                    }
                    catch (Exception ex)
                    {
                        bRV = false;
                        MessageBox.Show(OutFile +
                            "\nMessage: " + ex.Message +
                            "\nTargetSite: " + ex.TargetSite +
                            "\nStart Trace: " + ex.StackTrace, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        if (stream != null)
                            stream.Close();
                    }
                }
                return bRV;
            }
        }
    }
}

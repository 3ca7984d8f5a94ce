using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace BMDS20
{
    /// <summary>
    /// Shared helpers: the program's folders, the model table in SysData\BMDSModels.xml, the
    /// option defaults in SysData\Setting.xml, and the steps of a model run.
    /// </summary>
    public class CMiscellaneous
    {
        private static CGroups<string, CModels<string, CModelAttr<string>>> moGroups = null;
        private static XmlDocument mxModelTable = null;
        private static Dictionary<eFileTypes, string> mdPaths = new Dictionary<eFileTypes, string>();

        /// <summary>
        /// Empty output and temporary folders fall back to Data and Temp under the home folder,
        /// and both folders are created when missing.
        /// </summary>
        static CMiscellaneous()
        {
            if (string.IsNullOrEmpty(Properties.Settings.Default.sOutputPath))
                Properties.Settings.Default.sOutputPath = getBMDS_HOME() + "Data";
            if (string.IsNullOrEmpty(Properties.Settings.Default.sTemporaryPath) || Properties.Settings.Default.sTemporaryPath == "empty")
                Properties.Settings.Default.sTemporaryPath = getBMDS_HOME() + "Temp";
            Directory.CreateDirectory(getBMDS_HOME() + "Data");
            Directory.CreateDirectory(getBMDS_HOME() + "Temp");
        }

        /// <summary>
        /// The folder of the running program, written with backslashes and ending with one.
        /// </summary>
        public static string getBMDS_HOME()
        {
            string sHome = AppDomain.CurrentDomain.BaseDirectory.Replace('/', '\\');
            return sHome.EndsWith("\\") ? sHome : sHome + "\\";
        }

        public static string getPath4Type(eFileTypes eType)
        {
            if (mdPaths.ContainsKey(eType))
                return mdPaths[eType];
            if (eType == eFileTypes.tempFile)
                return Properties.Settings.Default.sTemporaryPath;
            if (eType == eFileTypes.outFile)
                return Properties.Settings.Default.sOutputPath;
            return getBMDS_HOME() + "Data";
        }

        public static void setPath4Type(eFileTypes eType, string sPath)
        {
            mdPaths[eType] = sPath;
        }

        /// <summary>
        /// A fresh file name with no folder and no extension.
        /// </summary>
        public static string getTempFile()
        {
            return Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
        }

        public static string convBS2Slash(string sPath, char[] aChars)
        {
            StringBuilder sb = new StringBuilder(sPath);
            foreach (char c in aChars)
                sb.Replace(c, '/');
            return sb.ToString();
        }

        public static string replSpaceWithUnderscore(string sText)
        {
            return sText.Replace(' ', '_');
        }

        /// <summary>
        /// Trims the line and turns each run of two or more blanks or tabs into one '~', so the
        /// columns of an output line can be split on '~'.
        /// </summary>
        public static string massageLine(string sLine)
        {
            return Regex.Replace(sLine.Trim(), "[ \t]{2,}|\t", "~");
        }

        /// <summary>
        /// Last filled row and column of a grid, both inclusive; the new-row placeholder is left
        /// out.
        /// </summary>
        public static void getDataGridViewRowCol(DataGridView dGridView, out int lastRow, out int lastCol)
        {
            lastRow = dGridView.Rows.Count - 1;
            if (dGridView.AllowUserToAddRows && lastRow >= 0 && dGridView.Rows[lastRow].IsNewRow)
                lastRow--;
            lastCol = dGridView.Columns.Count - 1;
        }

        /// <summary>
        /// Fills the grid from a dataset: the children of the first Datarows give the columns,
        /// each Datarows a row. Returns the number of rows loaded.
        /// </summary>
        public static int fillGridFromDataset(string sDaxFile, DataGridView dGridView)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(sDaxFile);
            XmlNodeList xRows = xDoc.SelectNodes("/BMDSdata/Datarows");
            if (xRows.Count == 0)
                return 0;
            dGridView.AllowUserToAddRows = false;
            dGridView.Columns.Clear();
            foreach (XmlNode xCell in xRows[0].ChildNodes)
                dGridView.Columns.Add(xCell.Name, xCell.Name);
            foreach (XmlNode xRow in xRows)
            {
                object[] aCells = new object[dGridView.Columns.Count];
                for (int i = 0; i < aCells.Length && i < xRow.ChildNodes.Count; i++)
                    aCells[i] = xRow.ChildNodes[i].InnerText;
                dGridView.Rows.Add(aCells);
            }
            return dGridView.Rows.Count;
        }

        private static XmlDocument getModelTable()
        {
            if (mxModelTable == null)
            {
                mxModelTable = new XmlDocument();
                mxModelTable.Load(getBMDS_HOME() + "SysData\\BMDSModels.xml");
            }
            return mxModelTable;
        }

        /// <summary>
        /// The groups of the model table, each holding its models' Name, Desc, Exec and Plotter.
        /// </summary>
        public static CGroups<string, CModels<string, CModelAttr<string>>> getGroups()
        {
            if (moGroups == null)
            {
                moGroups = new CGroups<string, CModels<string, CModelAttr<string>>>();
                foreach (XmlElement xGroup in getModelTable().SelectNodes("/BMDSModels/Group"))
                {
                    CModels<string, CModelAttr<string>> oModels = new CModels<string, CModelAttr<string>>();
                    foreach (XmlElement xModel in xGroup.SelectNodes("Model"))
                        oModels.addModel(xModel.GetAttribute("Name"), new CModelAttr<string>(xModel.GetAttribute("Name"),
                            xModel.GetAttribute("Desc"), xModel.GetAttribute("Exec"), xModel.GetAttribute("Plotter")));
                    moGroups.addGroup(xGroup.GetAttribute("Name"), oModels);
                }
            }
            return moGroups;
        }

        /// <summary>
        /// A model attribute (Name, Desc, Exec or Plotter) from the model table, or null.
        /// </summary>
        public static object getObjectPropModels(string sGroup, string sModel, string sProp)
        {
            CModels<string, CModelAttr<string>> oModels = getGroups().getGroup(sGroup);
            CModelAttr<string> oAttr = oModels == null ? null : oModels.getModel(sModel);
            if (oAttr == null)
                return null;
            return typeof(CModelAttr<string>).GetProperty(sProp).GetValue(oAttr, null);
        }

        /// <summary>
        /// The column table of a group: rows of [code, rule, state or null], read from the
        /// "CODE:Rule:State" words of the table's element.
        /// </summary>
        public static object[,] popStrArrayFromModel(string sTable, string sFilter, string sValue)
        {
            XmlNode xTable = getModelTable().SelectSingleNode("/BMDSModels/" + sTable);
            string[] aWords = xTable == null ? new string[0] : xTable.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            object[,] aRows = new object[Math.Max(aWords.Length, 1), 3];
            for (int i = 0; i < aWords.Length; i++)
            {
                string[] aParts = aWords[i].Split(':');
                aRows[i, 0] = aParts[0];
                aRows[i, 1] = aParts.Length > 1 ? aParts[1] : "";
                aRows[i, 2] = aParts.Length > 2 ? aParts[2] : null;
            }
            return aRows;
        }

        /// <summary>
        /// SysData\Setting.xml with the model's own defaults (the model table's Defaults of the
        /// model: value and attributes) in place of the shared ones.
        /// </summary>
        public static XmlDocument getModelDefaults(string sModel)
        {
            XmlDocument xSetting = new XmlDocument();
            xSetting.Load(getBMDS_HOME() + "SysData\\Setting.xml");
            foreach (XmlElement xOwn in getModelTable().SelectNodes("//Model[@Name='" + sModel + "']/Defaults/*"))
            {
                XmlElement xOpt = (XmlElement)xSetting.SelectSingleNode("//" + xOwn.Name);
                xOpt.InnerText = xOwn.InnerText;
                foreach (XmlAttribute xAttr in xOwn.Attributes)
                    xOpt.SetAttribute(xAttr.Name, xAttr.Value);
            }
            return xSetting;
        }

        /// <summary>
        /// A model's Standard or Advanced option table: rows of [code, caption, data type, default
        /// value, state]. The codes and states come from the model table, the rest from
        /// getModelDefaults. An empty table is one row of nulls.
        /// </summary>
        public static string[,] popStrArrayFromDefaults(string sModel, string sTable)
        {
            XmlNode xTable = getModelTable().SelectSingleNode("//Model[@Name='" + sModel + "']/" + sTable);
            string[] aWords = xTable == null ? new string[0] : xTable.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string[,] aRows = new string[Math.Max(aWords.Length, 1), 5];
            XmlDocument xSetting = getModelDefaults(sModel);
            for (int i = 0; i < aWords.Length; i++)
            {
                string[] aParts = aWords[i].Split(':');
                XmlElement xOpt = (XmlElement)xSetting.SelectSingleNode("//" + aParts[0]);
                aRows[i, 0] = aParts[0];
                aRows[i, 1] = xOpt == null ? aParts[0] : xOpt.GetAttribute("Caption");
                aRows[i, 2] = xOpt == null ? "String" : xOpt.GetAttribute("DataType");
                aRows[i, 3] = xOpt == null ? "" : xOpt.InnerText;
                aRows[i, 4] = aParts.Length > 1 ? aParts[1] : "";
            }
            return aRows;
        }

        /// <summary>
        /// Checks a path the program is to write or read. A path longer than the model programs
        /// take is only flagged (the run then goes under a short name); the other problems are
        /// shown to the user with RegError.yes, or logged.
        /// </summary>
        public static eErrors validateFilename(string sFile, ErrorLogStringWriter errLog, eFileTypes eType, RegError eReport)
        {
            eErrors eResult = eErrors.none;
            string sProblem = null;
            if (string.IsNullOrEmpty(sFile) || string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(sFile)))
            {
                eResult = eErrors.bmdsNoName_Err;
                sProblem = "No file name was given.";
            }
            else if (sFile.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                eResult = eErrors.bmdsBadChar_Err;
                sProblem = string.Format("{0} holds characters a file name cannot have.", sFile);
            }
            else if (!string.IsNullOrEmpty(Path.GetDirectoryName(sFile)) && !Directory.Exists(Path.GetDirectoryName(sFile)))
            {
                eResult = eErrors.bmdsNoFolder_Err;
                sProblem = string.Format("The folder of {0} does not exist.", sFile);
            }
            else if (sFile.Length > 128)
                eResult = eErrors.bmdsLenOver_Err;
            if (sProblem != null)
            {
                if (eReport == RegError.yes)
                    MessageBox.Show(sProblem, "Invalid File Name", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (errLog != null)
                    errLog.WriteString(sProblem);
            }
            return eResult;
        }

        /// <summary>
        /// True when validateFilename found nothing, or only a path too long for the model.
        /// </summary>
        public static bool checkEvalFileResult(eErrors eResult)
        {
            return (eResult & ~eErrors.bmdsLenOver_Err) == eErrors.none;
        }

        public static CBMDSModel createModel(CRunParams runParms)
        {
            return createModel(runParms.ModelName, runParms.DaxFile, runParms.OptionFile);
        }

        /// <summary>
        /// The model class for a model name, reading the data file, with its group set; null for
        /// a model that has no class.
        /// </summary>
        public static CBMDSModel createModel(string sModel, string sDaxFile, string sOptFile)
        {
            CBMDSModel oModel = null;
            // Without an option file, a model with defaults of its own starts from a copy of
            // Setting.xml that holds them.
            if (string.IsNullOrEmpty(sOptFile) && getModelTable().SelectSingleNode("//Model[@Name='" + sModel + "']/Defaults") != null)
            {
                sOptFile = getPath4Type(eFileTypes.tempFile) + "\\" + sModel + "Setting.xml";
                getModelDefaults(sModel).Save(sOptFile);
            }
            switch (sModel)
            {
                case "Power":
                    oModel = new CPower(sDaxFile, sOptFile);
                    break;
                case "Polynomial":
                    oModel = new CPolynomial(sDaxFile, sOptFile);
                    break;
                case "Exponential":
                    oModel = new CExponential(sDaxFile, sOptFile);
                    break;
                case "ToxicoDiffusion":
                    oModel = new CToxicoDiffusion(sDaxFile, sOptFile);
                    break;
                case "Probit":
                    oModel = new CProbit(sDaxFile, sOptFile);
                    break;
                case "Rai_and_Van_Ryzin":
                    oModel = new CRaiVR(sDaxFile, sOptFile);
                    break;
            }
            if (oModel != null)
            {
                foreach (object sGroup in getGroups().getGroupNames())
                    if (getGroups().getGroup((string)sGroup).getModel(sModel) != null)
                        oModel.GroupName = (string)sGroup;
            }
            return oModel;
        }

        /// <summary>
        /// Runs a program of the home folder on a file and waits for it to end.
        /// </summary>
        public static bool runProgram(string sProgram, string sFile)
        {
            if (string.IsNullOrEmpty(sProgram))
                return false;
            ProcessStartInfo psi = new ProcessStartInfo(convBS2Slash(getBMDS_HOME() + sProgram, new char[] { '\\' }),
                "\"" + convBS2Slash(sFile, new char[] { '\\' }) + "\"");
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            using (Process proc = Process.Start(psi))
            {
                proc.WaitForExit();
                return proc.ExitCode == 0;
            }
        }

        /// <summary>
        /// Runs the model program on the model's .(d) file; true when the .out was written.
        /// </summary>
        public static bool executeModel(CBMDSModel oModel, ref ErrorLogStringWriter errLog)
        {
            try
            {
                if (File.Exists(oModel.OutFile))
                    File.Delete(oModel.OutFile);
                runProgram(oModel.ModelExecutable, oModel.DFilePath);
            }
            catch (Exception e)
            {
                if (errLog != null)
                    errLog.WriteString(string.Format("Error running {0}: {1}", oModel.ModelExecutable, e.Message));
                else
                    MessageBox.Show(e.Message, string.Format("Error Running {0}", oModel.ModelName));
                return false;
            }
            return File.Exists(oModel.OutFile);
        }

        /// <summary>
        /// Runs the plotter on the model's .002 file, which writes the .plt gnuplot script.
        /// </summary>
        public static bool plotModel(CBMDSModel oModel, ErrorLogStringWriter errLog)
        {
            try
            {
                runProgram(oModel.ModelPlotter, oModel.File002);
                foreach (string sPrefix in getVariantPrefixes(oModel))
                    runProgram(oModel.ModelPlotter, variantFile(oModel.File002, sPrefix));
            }
            catch (Exception e)
            {
                if (errLog != null)
                    errLog.WriteString(string.Format("Error plotting {0}: {1}", oModel.ModelName, e.Message));
                return false;
            }
            return File.Exists(oModel.PltFile);
        }

        /// <summary>
        /// "" for the main files, then "M2".."M5" for each exponential variant that is selected.
        /// </summary>
        private static List<string> getVariantPrefixes(CBMDSModel oModel)
        {
            List<string> lstPrefix = new List<string>();
            for (int nMod = 2; nMod < 6 && oModel.ModelName.Contains("Exponential"); nMod++)
                if (oModel.optionVars.ContainsKey("MOD" + nMod) && oModel.optionVars["MOD" + nMod].Value == "1")
                    lstPrefix.Add("M" + nMod);
            return lstPrefix;
        }

        private static string variantFile(string sFile, string sPrefix)
        {
            return sFile.Substring(0, sFile.LastIndexOf("\\") + 1) + sPrefix + sFile.Substring(sFile.LastIndexOf("\\") + 1);
        }

        /// <summary>
        /// Makes each .plt write an EMF picture to the graph file (variants to their "M<n>" names).
        /// </summary>
        public static bool createEmfPlotfile(CBMDSModel oModel)
        {
            List<string> lstPrefix = getVariantPrefixes(oModel);
            lstPrefix.Insert(0, "");
            try
            {
                foreach (string sPrefix in lstPrefix)
                {
                    string sPlt = variantFile(oModel.PltFile, sPrefix);
                    if (!File.Exists(sPlt))
                        continue;
                    string sScript = File.ReadAllText(sPlt);
                    if (!sScript.StartsWith("set terminal emf"))
                        File.WriteAllText(sPlt, string.Format("set terminal emf\nset output \"{0}\"\n{1}",
                            convBS2Slash(variantFile(oModel.GraphFile, sPrefix), new char[] { '\\' }), sScript));
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error Writing Plot File");
                return false;
            }
            return File.Exists(oModel.PltFile);
        }

        /// <summary>
        /// Runs gnuplot on each .plt; true when the graph file was written.
        /// </summary>
        public static bool createEmf(CBMDSModel oModel)
        {
            List<string> lstPrefix = getVariantPrefixes(oModel);
            lstPrefix.Insert(0, "");
            try
            {
                foreach (string sPrefix in lstPrefix)
                {
                    string sPlt = convBS2Slash(variantFile(oModel.PltFile, sPrefix), new char[] { '\\' });
                    if (!File.Exists(sPlt))
                        continue;
                    ProcessStartInfo psi = new ProcessStartInfo("gnuplot", "\"" + sPlt + "\"");
                    psi.UseShellExecute = false;
                    psi.CreateNoWindow = true;
                    using (Process proc = Process.Start(psi))
                        proc.WaitForExit();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error Running gnuplot");
                return false;
            }
            return File.Exists(oModel.GraphFile);
        }

        /// <summary>
        /// Opens the output window of a run in the main window; false when the .out cannot be
        /// parsed, so the caller shows the plain text instead.
        /// </summary>
        public static bool showGraphOutForm(CBMDSModel oModel, mainForm mForm)
        {
            graphOutForm graphOutFrm = new graphOutForm(oModel, mForm);
            if (!graphOutFrm.InitVariables())
                return false;
            graphOutFrm.Show();
            return true;
        }

        /// <summary>
        /// Batch run of a session file: each BMDSDataModel (ModelGroup, ModelName, DataPath,
        /// Setting) is prepared, run and plotted, and one line per model is printed. Returns 0
        /// when every model wrote its .out.
        /// </summary>
        public static int doConsoleRun(string sSessionFile)
        {
            XmlDocument xSession = new XmlDocument();
            try
            {
                xSession.Load(sSessionFile);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot read session file {0}: {1}", sSessionFile, e.Message);
                return 2;
            }
            int nFailed = 0;
            XmlNodeList xModels = xSession.SelectNodes("/BMDSDataSession/BMDSDataModel");
            foreach (XmlNode xModel in xModels)
            {
                string sModel = xModel.SelectSingleNode("ModelName") == null ? "" : xModel.SelectSingleNode("ModelName").InnerText;
                string sData = xModel.SelectSingleNode("DataPath") == null ? "" : xModel.SelectSingleNode("DataPath").InnerText;
                string sSetting = xModel.SelectSingleNode("Setting") == null ? "" : xModel.SelectSingleNode("Setting").InnerText;
                string sResult = null;
                ErrorLogStringWriter errLog = new ErrorLogStringWriter();
                try
                {
                    CBMDSModel oModel = createModel(sModel, sData, sSetting);
                    if (oModel == null)
                        sResult = "unknown model";
                    else if (!oModel.InitVariables(errLog))
                        sResult = errLog.StrWriter.ToString().Trim();
                    else
                    {
                        StringBuilder sbIssues = oModel.validateDMap();
                        if (sbIssues != null && sbIssues.Length > 0)
                            sResult = sbIssues.ToString().Trim();
                        else if (!oModel.DoDFile())
                            sResult = "cannot write " + oModel.DFilePath;
                        else if (!executeModel(oModel, ref errLog))
                            sResult = ("model program wrote no output. " + errLog.StrWriter.ToString()).Trim();
                        else
                        {
                            if (plotModel(oModel, errLog) && createEmfPlotfile(oModel))
                                createEmf(oModel);
                            sResult = string.Format("{0} {1}", oModel.OutFile, File.Exists(oModel.GraphFile) ? oModel.GraphFile : "(no graph)");
                            Console.WriteLine("{0}\t{1}\t{2}", sModel, sData, sResult);
                            continue;
                        }
                    }
                }
                catch (Exception e)
                {
                    sResult = e.Message;
                }
                nFailed++;
                Console.WriteLine("{0}\t{1}\tfailed: {2}", sModel, sData, sResult);
            }
            if (xModels.Count == 0)
            {
                Console.WriteLine("No BMDSDataModel in {0}", sSessionFile);
                return 2;
            }
            return nFailed > 0 ? 1 : 0;
        }
    }
}

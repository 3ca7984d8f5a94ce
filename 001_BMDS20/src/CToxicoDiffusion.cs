/*
 * Prepares the input files for an R-based ToxicoDiffusion run and then displays its results. The
 * data comes from dataMap or, when that is empty, from the XML data file, and is written out as a
 * tab-separated text file. DoDFile writes an R info list that holds the option values, the
 * text-file path and every output path. executeModel deletes earlier outputs and writes a script
 * that sources ToxicoDiffFunction.R, loads that info list with dget into rVars and then sources
 * ToxicoDiffProgram.R. All paths are derived on first read from DataFile or OutFile and cached,
 * and showFiles later opens the text output and five figure files found under those same paths.
 */
using System;
using System.Collections.Generic;
using System.Globalization; // to override the decimal separator from the environment NumberDecimalSeparator
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using BMDS20.Properties;
namespace BMDS20
{
    class CToxicoDiffusion: CRepeatedMeasures
    {
        string[] temp;
        /// <summary>
        /// Cached paths. An empty string means the path has not been derived yet, so each getter
        /// computes it on first read and keeps it even if DataFile or OutFile change afterwards.
        /// </summary>
        string sObserved_Trajectory = "", sFitted_Trajectory = "", sResidual = "", sResidual_Grouped_By_Dose = "", sBootstrap = "", sBootStrapResult = "", sTextFile = "", sRData = "", theFile = "", sToxOut = "", sError = "", sRscript = "";
        /// <summary>
        /// This is the current culture's decimal separator, for example ',' under a German culture.
        /// writeTextFromDatamap swaps it for '.' so the text file always holds dot-decimal numbers.
        /// </summary>
        char sep = Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        public CToxicoDiffusion()
        { ModelName = "ToxicoDiffusion"; }
        public CToxicoDiffusion(string sDataFile)
        {
            DataFile = sDataFile;
            ModelName = "ToxicoDiffusion";
            // This constructor fills dataMap from the .dax file only when nothing has loaded it
            // yet, so writeTextFile can take the dataMap branch.
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
        }
        public CToxicoDiffusion(DataGridView dataGridView1)
            : base(dataGridView1)
        { ModelName = "ToxicoDiffusion"; }

        public CToxicoDiffusion(Dictionary<string, List<string>> dMap)
            : base(dMap)
        { ModelName = "ToxicoDiffusion"; }
        public CToxicoDiffusion(string sDataFile, string sSetFile): base(sDataFile, sSetFile)
        {
            ModelName = "ToxicoDiffusion";
            DataFile = sDataFile;
            // The base constructor may already have filled dataMap from the two files, and in that
            // case the file is not read again.
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
        }
        public string SError { get { return sError; } set { sError = value; } }
        public string SRscript
        {
            get {
                // The path comes from OutFile with ".out" replaced by ".R". If OutFile has no
                // ".out", the script path is OutFile itself.
                if (string.IsNullOrEmpty(sRscript))
                { char[] fSlash = { '\\' }; sRscript = CMiscellaneous.convBS2Slash(OutFile, fSlash).Replace(".out", ".R"); }
                return sRscript;
            }
            set { sRscript = value; }
        }
        public string TheFile
        {
            get
            {
                // The path is derived once: from DataFile when one is set, otherwise as a fresh
                // .dax name in a temporary folder.
                if (string.IsNullOrEmpty(theFile))
                {
                    char[] fSlash = { '\\' };
                    if (string.IsNullOrEmpty(DataFile))
                    {
                        // Path.GetTempFileName creates an empty .tmp file and returns its name.
                        // Only that file name is kept, and it is given a .dax extension.
                        string fTemp = Path.GetTempPath();
                        // The path in settings replaces the system temporary path unless it is
                        // empty or still the "empty" placeholder.
                        if (Settings.Default.sTemporaryPath != "empty" && !string.IsNullOrEmpty(Settings.Default.sTemporaryPath)) fTemp = Settings.Default.sTemporaryPath;
                        // A trailing backslash is added so that the folder and the file name join
                        // into a single path.
                        if (!fTemp.EndsWith("\\")) fTemp += "\\";
                        theFile = CMiscellaneous.convBS2Slash(Path.ChangeExtension(fTemp+Path.GetFileName(Path.GetTempFileName()), ".dax"), fSlash);
                    }
                    else theFile = CMiscellaneous.convBS2Slash(DataFile, fSlash);
                }
                return theFile;
            }
            set { theFile = value; }
        }
        public string RData
        {
            get
            {
                if (!string.IsNullOrEmpty(sRData)) return sRData;
                else
                {
                    // For example, "data/run1.dax" gives "data/run1.rdat". DoDFile writes the info
                    // list to this path, and the generated script reads it back with dget.
                    sRData = TheFile.Replace(".dax", ".rdat");
                    return sRData;
                }
            }
            set { sRData = value; }
        }
        public string ToxOut
        {
            get {
                // For example, an OutFile of "out/run1.dax" gives "out/run1.out". showFiles treats
                // the existence of this file as proof that the run produced output.
                if (string.IsNullOrEmpty(sToxOut))
                { char[] fSlash = { '\\' }; sToxOut = CMiscellaneous.convBS2Slash(OutFile, fSlash).Replace(".dax", ".out"); }
                return sToxOut;
            }
            set { sToxOut = value; }
        }
        public string TextFile
        {
            // The path is built from the theFile field, not from the TheFile property. TheFile
            // (read, for example, through RData in DoDFile) must run first, or this becomes an
            // empty path.
            get { if (string.IsNullOrEmpty(sTextFile)) sTextFile = theFile.Replace(".dax", ".txt"); return sTextFile; }
            set { sTextFile = value; }
        }
        public string Observed_Trajectory
        {
            get
            {
                if (string.IsNullOrEmpty(sObserved_Trajectory))
                {
                    char[] fSlash = { '\\' };
                    // The ".dax" is removed and a suffix is appended, with no extension. For
                    // example, "out/run1.dax" gives "out/run1OT". The same rule with other
                    // suffixes produces FT, Res, ResGBD, BStrap and BStrapRes.
                    sObserved_Trajectory = CMiscellaneous.convBS2Slash(OutFile, fSlash).Replace(".dax", "") + "OT";
                }
                return sObserved_Trajectory;
            }
            set { sObserved_Trajectory = value; }
        }
        public string Fitted_Trajectory
        {
            get
            {
                if (string.IsNullOrEmpty(sFitted_Trajectory))
                {
                    char[] fSlash = { '\\' };
                    sFitted_Trajectory = CMiscellaneous.convBS2Slash(OutFile, fSlash).Replace(".dax", "") + "FT";
                }
                return sFitted_Trajectory;
            }
            set { sFitted_Trajectory = value; }
        }
        public string Residual
        {
            get
            {
                if (string.IsNullOrEmpty(sResidual))
                {
                    char[] fSlash = { '\\' };
                    sResidual = CMiscellaneous.convBS2Slash(OutFile, fSlash).Replace(".dax", "") + "Res";
                }
                return sResidual;
            }
            set { sResidual = value; }
        }
        public string Residual_Grouped_By_Dose
        {
            get
            {
                if (string.IsNullOrEmpty(sResidual_Grouped_By_Dose))
                {
                    char[] fSlash = { '\\' };
                    sResidual_Grouped_By_Dose = CMiscellaneous.convBS2Slash(OutFile, fSlash).Replace(".dax", "") + "ResGBD";
                }
                return sResidual_Grouped_By_Dose;
            }
            set { sResidual_Grouped_By_Dose = value; }
        }
        public string Bootstrap
        {
            get
            {
                if (string.IsNullOrEmpty(sBootstrap))
                {
                    char[] fSlash = { '\\' };
                    sBootstrap = CMiscellaneous.convBS2Slash(OutFile, fSlash).Replace(".dax", "") + "BStrap";
                }
                return sBootstrap;
            }
            set { sBootstrap = value; }
        }
        public string BootStrapResult
        {
            get
            {
                if (string.IsNullOrEmpty(sBootStrapResult))
                {
                    char[] fSlash = { '\\' };
                    sBootStrapResult = CMiscellaneous.convBS2Slash(OutFile, fSlash).Replace(".dax", "") + "BStrapRes";
                }
                return sBootStrapResult;
            }
            set { sBootStrapResult = value; }
        }
        private string string2Command(string varName)
        {
            // Turns a path into an R paste expression with each '%' passed as '%%'. For example,
            // "out/a%d" becomes paste("out/a",'%%',"d",sep="").
            varName = "paste(\"" + varName.Replace("%", "\",'%%',\"") + "\",sep=\"\")";
            return varName;
        }

        private void writeTextFromDatamap()
        {
            int i = 0;
            // These are the column names mapped to the animal id, dose, time and response roles.
            // Only these four columns are written, in that order.
            string[] fHeader = new string[] { getVarValue("ANID"), getVarValue("DOSE"), getVarValue("TIME"), getVarValue("RESP") };
            int[] fInd = new int[4];
            List<string> lHead = dataMap["Header"];
            // IndexOf returns -1 for a name that is not in the header. The later lHead[-1] then
            // throws ArgumentOutOfRangeException, which the FileNotFoundException handler below
            // does not catch.
            for (i = 0; i < fHeader.Length; i++) fInd[i] = lHead.IndexOf(fHeader[i]);
            int fHeaderLength = fInd.GetLength(0);
            StreamWriter sw = null;
            try
            {
               // The file is opened in ASCII with overwrite (append = false), so any earlier text
               // file is replaced.
               sw = new StreamWriter(TextFile, false, System.Text.Encoding.ASCII);
               for (i = 0; i < fHeaderLength; i++){
                    if (i == fHeaderLength - 1) sw.WriteLine("{0}", lHead[fInd[i]].Replace(" ", "_"));
                    else sw.Write("{0}\t", lHead[fInd[i]].Replace(" ", "_"));
                }
               int fDmLength = dataMap.Count;
               List<string> ls;
               // The loop starts at 1 because one dataMap entry is the "Header" list and data rows
               // are keyed "1", "2" and so on. With a header plus three rows, Count is 4 and j
               // runs from 1 to 3.
               for (int j=1; j < fDmLength; j++) {
                  ls = dataMap[j.ToString()];
                  for (i = 0; i < fHeaderLength; i++){
                      // The separator is replaced in data values only, not in the header. For
                      // example, "1,5" becomes "1.5" when sep is ','.
                      if (i == fHeaderLength - 1)  sw.WriteLine("{0}", ls[fInd[i]].Replace(sep.ToString(), "."));
                      else sw.Write("{0}\t", ls[fInd[i]].Replace(sep.ToString(), "."));
                  }
               }
            }
            catch (FileNotFoundException fnfe) { MessageBox.Show(fnfe.Message, "File Not Found"); }
            finally { if (sw != null) sw.Close(); }
        }

        public int writeTextFile()
        {
            // Loaded dataMap rows take priority, and the returned count includes the "Header"
            // entry. Only when dataMap is empty is the XML data file read directly.
            if (dataMap.Count > 0)
            {
                writeTextFromDatamap();
                return dataMap.Count;
            }
            else
            {
                int cntTable = 0;
                StreamWriter sw = null;
                try
                {
                    sw = new StreamWriter(TextFile, false, System.Text.Encoding.ASCII);
                    DataTable dt;
                    DataColumnCollection dcc;
                    DataRowCollection drc;
                    DataSet ds = new DataSet();
                    // Every table in the XML file is written one after another. Each table gets
                    // its own header line, in column order, followed by its rows.
                    ds.ReadXml(DataFile);
                    DataTableCollection tableList = ds.Tables;
                    StringBuilder ls = new StringBuilder();
                    for (int n = 0; n < tableList.Count; n++)
                    {
                        ls.Remove(0, ls.Length);
                        dt = tableList[n];   //HEADER = COLUMN
                        dcc = dt.Columns;  // count = number of columns
                        for (int i = 0; i < dcc.Count; i++)
                        {
                            if (i == dcc.Count - 1) ls.Append(string.Format("{0}", dcc[i].ColumnName.Replace(" ", "_")));
                            else ls.Append(string.Format("{0}\t", dcc[i].ColumnName.Replace(" ", "_")));
                        }
                        sw.WriteLine(ls.ToString());
                        object[] ob = new object[dcc.Count];
                        drc = dt.Rows;     // count = number of rows
                        for (int j = 0; j < drc.Count; j++)
                        {
                            ls.Remove(0, ls.Length);
                            ob = drc[j].ItemArray;
                            for (int i = 0; i < ob.GetLength(0); i++)
                            {
                                // In this branch values are written with ToString() as they are,
                                // with no decimal-separator replacement and no column selection.
                                if (i == ob.GetLength(0) - 1) ls.Append(string.Format("{0}", ob[i].ToString()));
                                else ls.Append(string.Format("{0}\t", ob[i].ToString()));
                            }
                            sw.WriteLine(ls.ToString());
                        }
                    }
                    sw.Flush(); sw.Close();
                }
                catch (IOException) { MessageBox.Show("Could not create data file."); }
                finally { if (sw != null) sw.Close(); }
                // The DataSet branch returns 0 whether or not any rows were written.
                return cntTable;
            }
        }

        public override bool DoDFile()
        {
            // Reading RData also fills the cached theFile field through TheFile, which the
            // TextFile path depends on later.
            string fFilename = RData;
            // Validation runs only when validDMap has not been filled. Any messages it collects
            // are shown, and no info list is written.
            if (validDMap == null || validDMap.Count == 0)
            {
                StringBuilder sb = validateDMap();
                if (sb.Length > 0)
                {
                    MessageBox.Show(sb.ToString(), "Issue(s) Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            char[] fSlash = { '\\' };
            // The folder containing the .rdat file is passed to R both as workDir and, on closing
            // the list, as DataDir.
            string theWorkDir = CMiscellaneous.convBS2Slash(Path.GetDirectoryName(fFilename), fSlash);
            C2R rWriter = new C2R();
            rWriter.open_r_file(fFilename, 0,0,2);
            rWriter.open_r_info_list("info");
            rWriter.wrt_r_info_item("workDir", theWorkDir, null);
            rWriter.wrt_r_info_item("DebugFile", "", null);
            int rCount = optionVars.Count;
            StringBuilder sb1 = new StringBuilder();
            varInfo vf = null;
            // Each option is written under a name chosen by its Location, and options with any
            // other Location are skipped. "Col" entries become "Header.<name>", so R can find the
            // data column chosen for that role.
            foreach (string f in optionVars.Keys)
            {  // f == name of optionVar
                vf = optionVars[f];
                switch (vf.Location)
                {
                    case "Col":
                        rWriter.wrt_r_info_item("Header." + vf.Name, vf.Value, vf.DataType);
                        break;
                    case "Std":
                        // Boolean options stored as "1" are sent as R TRUE. Any other value,
                        // including "0" or empty, is sent as FALSE.
                        if (vf.DataType.Contains("Boolean"))
                        {
                            if (vf.Value.ToString() == "1") rWriter.wrt_r_info_item(vf.Name, "TRUE", vf.DataType);
                            else rWriter.wrt_r_info_item(vf.Name, "FALSE", vf.DataType);
                        }
                        else rWriter.wrt_r_info_item(vf.Name, vf.Value, vf.DataType);
                        break;
                    case "Adv":
                        if (string.IsNullOrEmpty(vf.Selected) || (vf.DataType == "String")) { if (string.IsNullOrEmpty(vf.Selected) && vf.Selected == "Default") rWriter.wrt_r_info_item(vf.Name, "-9999", vf.DataType); else rWriter.wrt_r_info_item(vf.Name, vf.Value, vf.DataType); }
                        else
                        {
                            // For advanced non-String options with a selection, "Default" is sent
                            // as the sentinel -9999, and any other selection sends the stored
                            // value.
                            if (vf.Selected == "Default") rWriter.wrt_r_info_item(vf.Name, "-9999", vf.DataType); else rWriter.wrt_r_info_item(vf.Name, vf.Value, vf.DataType);
                        }
                        break;
                    default: break;
                }
            }
            // When OutFile contains '%', the five figure paths are passed as R commands built by
            // string2Command, not as plain strings.
            if (!OutFile.Contains("%"))
            {
                rWriter.wrt_r_info_item("Observed_Trajectory", Observed_Trajectory, null);
                rWriter.wrt_r_info_item("Fitted_Trajectory", Fitted_Trajectory, null);
                rWriter.wrt_r_info_item("Residual", Residual, null);
                rWriter.wrt_r_info_item("Residual_Grouped_By_Dose", Residual_Grouped_By_Dose, null);
                rWriter.wrt_r_info_item("Bootstrap", Bootstrap, null);
            }
            else
            {
                rWriter.wrt_r_info_item("Observed_Trajectory", string2Command(Observed_Trajectory), "Command");
                rWriter.wrt_r_info_item("Fitted_Trajectory", string2Command(Fitted_Trajectory), "Command");
                rWriter.wrt_r_info_item("Residual", string2Command(Residual), "Command");
                rWriter.wrt_r_info_item("Residual_Grouped_By_Dose", string2Command(Residual_Grouped_By_Dose), "Command");
                rWriter.wrt_r_info_item("Bootstrap", string2Command(Bootstrap), "Command");
            }
            // ToxOut, BootStrapResult and TextFile are always written as plain strings, even when
            // OutFile contains '%'.
            rWriter.wrt_r_info_item("OutFile", ToxOut, null);
            rWriter.wrt_r_info_item("BStrapResult", BootStrapResult, null);
            rWriter.wrt_r_info_item("DataText", TextFile, null);
            rWriter.close_r_info_list("DataDir", theWorkDir, "String");
            rWriter.close_r_file();
            return true;
        }
        public string executeModel(ref ErrorLogStringWriter errSW)
        {
            string fReturn = "";
            StringBuilder sb = new StringBuilder();
            try
            {
                // The text file is rewritten before each run so that it holds the current data.
                writeTextFile();  // both from dataMap and from DataSet
                // Earlier outputs are removed, both the raw figure files and their .emf renames.
                // Otherwise showFiles could find files from a previous run and show them as
                // results of this one.
                if (File.Exists(ToxOut)) File.Delete(ToxOut);
                if (File.Exists(Observed_Trajectory)) File.Delete(Observed_Trajectory);
                if (File.Exists(Observed_Trajectory + ".emf")) File.Delete(Observed_Trajectory + ".emf");
                if (File.Exists(Fitted_Trajectory)) File.Delete(Fitted_Trajectory);
                if (File.Exists(Fitted_Trajectory + ".emf")) File.Delete(Fitted_Trajectory + ".emf");
                if (File.Exists(Residual)) File.Delete(Residual);
                if (File.Exists(Residual + ".emf")) File.Delete(Residual + ".emf");
                if (File.Exists(Residual_Grouped_By_Dose)) File.Delete(Residual_Grouped_By_Dose);
                if (File.Exists(Residual_Grouped_By_Dose + ".emf")) File.Delete(Residual_Grouped_By_Dose + ".emf");
                if (File.Exists(Bootstrap)) File.Delete(Bootstrap);
                if (File.Exists(Bootstrap + ".emf")) File.Delete(Bootstrap + ".emf");
                // Build the R script with relevant functions included.
                StreamWriter sw = new StreamWriter(SRscript, false, System.Text.Encoding.ASCII);
                char[] fSlash = { '\\' };
                sb.Remove(0, sb.Length);
                // The function definitions are sourced first so that they exist before the program
                // script runs.
                sb.Append("source(\"");
                sb.Append(CMiscellaneous.convBS2Slash(CMiscellaneous.getBMDS_HOME(), fSlash));
                sb.Append("/ToxicoDiffFunction.R");
                sb.Append("\")");
                sw.WriteLine(sb.ToString());
                // variable list with data from .RData
                sb.Remove(0, sb.Length);
                // The info list written by DoDFile is loaded into rVars. It must come before
                // ToxicoDiffProgram.R is sourced, so DoDFile has to have run earlier.
                sb.Append("rVars=dget(\"");
                sb.Append(RData);
                sb.Append("\")");
                sw.WriteLine(sb.ToString());
                sb.Remove(0, sb.Length);
                sb.Append("source(\"");
                sb.Append(CMiscellaneous.convBS2Slash(CMiscellaneous.getBMDS_HOME(), fSlash));
                sb.Append("/ToxicoDiffProgram.R");
                sb.Append("\")");
                sw.WriteLine(sb.ToString());
                sw.Flush(); sw.Close();
            }
            catch (IOException exe)
            {
                // An IOException from any step is logged together with the script line being built
                // when it failed, and is not rethrown.
                errSW.WriteString(string.Format("Error Message:\n{0}\n\nError Trace:\n{1}\n\nSB:{2}\n",
                                exe.Message, exe.StackTrace, sb.ToString()));
            }
            // The returned string is empty on both success and failure. Failures are reported only
            // through errSW.
            return fReturn;
        }

        public void showFiles(Form parentFrm)
        {
            int errCnt = 0;
            if (File.Exists(ToxOut))
            {
                TextIOForm txtFrm = new TextIOForm(ToxOut);
                txtFrm.MdiParent = parentFrm;
                txtFrm.InitVariables(false);
                txtFrm.Show();
                // Each row holds a figure label, the .emf path or "", and an empty third entry.
                string[,] figFile = new string[5, 3];
                for (int j = 0; j < 5; j++)
                {
                    // The five figures are labelled "1" to "5", counting up from '1'.
                    // The display order differs from the order in which the files are
                    // deleted.
                    figFile[j, 0] = ((char)('1' + j)).ToString(); //asc(1), asc(2), ...
                    figFile[j, 2] = "";
                    switch (j)
                    {
                        case 0:
                            // A raw figure file without an .emf copy is renamed to the .emf name.
                            // Running showFiles again then finds the .emf directly, and each
                            // missing figure adds one to errCnt.
                            if (File.Exists(Observed_Trajectory) && !File.Exists(Observed_Trajectory + ".emf")) Directory.Move(Observed_Trajectory, Observed_Trajectory+".emf");
                            if (File.Exists(Observed_Trajectory + ".emf")) figFile[j, 1] = Observed_Trajectory + ".emf"; else { figFile[j, 1] = ""; errCnt++; }
                            break;
                        case 1:
                            if (File.Exists(Residual_Grouped_By_Dose) && !File.Exists(Residual_Grouped_By_Dose + ".emf")) Directory.Move(Residual_Grouped_By_Dose, Residual_Grouped_By_Dose + ".emf");
                            if (File.Exists(Residual_Grouped_By_Dose + ".emf")) figFile[j, 1] = Residual_Grouped_By_Dose + ".emf"; else {figFile[j, 1] = ""; errCnt++; }
                            break;
                        case 2:
                            if (File.Exists(Residual) && !File.Exists(Residual + ".emf")) Directory.Move(Residual, Residual + ".emf");
                            if (File.Exists(Residual + ".emf")) figFile[j, 1] = Residual + ".emf"; else { figFile[j, 1] = ""; errCnt++; }
                            break;
                        case 3:
                            if (File.Exists(Fitted_Trajectory) && !File.Exists(Fitted_Trajectory + ".emf")) Directory.Move(Fitted_Trajectory, Fitted_Trajectory +".emf");
                            if (File.Exists(Fitted_Trajectory + ".emf")) figFile[j, 1] = Fitted_Trajectory + ".emf"; else { figFile[j, 1] = ""; errCnt++; }
                            break;
                        default:
                            if (File.Exists(Bootstrap) && !File.Exists(Bootstrap + ".emf")) Directory.Move(Bootstrap, Bootstrap + ".emf");
                            if (File.Exists(Bootstrap + ".emf")) figFile[j, 1] = Bootstrap + ".emf"; else { figFile[j, 1] = ""; errCnt++; }
                            break;
                    }
                }
                // The graph form opens only when all five figures exist. A single missing figure
                // suppresses every graph, but the text output window still opens.
                if (errCnt == 0)
                {
                    sumryGraphForm sgForm = new sumryGraphForm("ToxicoDiffusion Output Graphs");
                    sgForm.MdiParent = parentFrm;
                    if (sgForm.InitVariables(figFile)) sgForm.Show();
                }
            }
            // The same message covers both a missing output file and any missing figure.
            if (!File.Exists(ToxOut) || errCnt > 0) MessageBox.Show(string.Format("ToxicoDiffusion run for data {0} has abnormally ended.", DataFile), "Problem Encountered");
        }

        public void showDFile(Form parentFrm)
        {
            // This opens the info list written by DoDFile for viewing, and nothing happens if it
            // has not been written.
            if (File.Exists(RData))
            {
                TextIOForm txtFrm = new TextIOForm(RData);
                txtFrm.MdiParent = parentFrm;
                txtFrm.InitVariables(false);
                txtFrm.Show();
            }
        }
        public override string ToString()
        {
            // The model name is prefixed to the base description, for example "ToxicoDiffusion->"
            // followed by whatever the base class returns.
            return ModelName + "->" +base.ToString();
        }
    }
}

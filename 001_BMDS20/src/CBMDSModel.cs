/*
 * Holds one model's option variables, its data table and the paths of the files a model run reads
 * and writes. InitVariables builds optionVars from a column table and standard and advanced
 * default tables, then fills values from the setting XML and takes column headers from dataMap or
 * the data XML. The path properties derive names lazily and cache them: DFilePath from the model,
 * data and setting names; OutFile from the data file or DFilePath; File002 and PltFile from
 * DFilePath; GraphFile from OutFile. While a short name exists and IsBMDSFiles is false, those
 * properties return short temporary names instead, and copyShort2Long moves the short files to
 * their long names. validateData checks the mapped columns for blank cells and numbers, and fills
 * validDMap.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Data;
using System.IO;

namespace BMDS20
{
    /// <summary>
    /// The virtual members DoDFile, validateDMap, getColumnAssignments, popArrayFromData and
    /// popDArrayFromData return fixed defaults here and do no work.
    /// </summary>
    public class CBMDSModel
    {
        /// <summary>
        /// Keyed by option code and filled once by InitVariables, so a code that appears in two of
        /// its tables makes Add throw; most lookups use the indexer and throw KeyNotFoundException
        /// for an unknown code.
        /// </summary>
        public Dictionary<string, varInfo> optionVars = new Dictionary<string, varInfo>();
        /// <summary>
        /// Holds the data column names plus one extra last slot holding "", so Array.IndexOf finds
        /// an empty column assignment and counts it as a known header.
        /// </summary>
        public object[] m_aColHeaders;
        /// <summary>
        /// Key "Header" holds the column names. Keys "1", "2", ... hold each row's cell strings in
        /// column order, so rows are looked up by a one-based number turned into a string.
        /// </summary>
        public Dictionary<string, List<string>> dataMap = new Dictionary<string,List<string>>();
        /// <summary>
        /// Filled only by validateData, keyed by mapped header name, holding the cells of that
        /// column that parsed as numbers.
        /// </summary>
        public Dictionary<string, List<string>> validDMap = new Dictionary<string, List<string>>();

        /// <summary>
        /// Row count, set by readDGridView to nLastRow + 1, by popColumnValuesFromData to the
        /// number of Datarows nodes, and by validateData to the common count of filled rows.
        /// </summary>
        public int mnObservations = 0;

        /// <summary>
        /// Row counts of the column, standard and advanced tables loaded by InitVariables.
        /// </summary>
        public int m_naStandardRow = 0;
        public int m_naColumnRow = 0;
        public int m_naAdvanceRow = 0;
        public int m_naOptionsRow = 0;

        public static int m_naColumnCol = 5;
        public static int m_naStandardCol = 4;
        public static int m_naAdvanceCol = 5;
        public static int m_naOptionsCol = 2;

        public int mnOptionNdx = 0;
        /// <summary>
        /// Zero-based last row and column indexes reported by CMiscellaneous.getDataGridViewRowCol;
        /// readDGridView loops up to and including them.
        /// </summary>
        public int nLastRow = 0;
        public int nLastCol = 0;

        /// <summary>
        /// Loaded from DataFile by InitVariables. calculateDoseGroups and popColumnValuesFromData
        /// read it when dataMap is empty.
        /// </summary>
        public XmlDocument xDocDataFile = null;

        /// <summary>
        /// An empty backing path means "derive on the next read"; the path getters fill these
        /// fields and keep them.
        /// </summary>
        private string mGraphFile = "";
        private string mOutFile = "";
        private string mDFilePath = "";
        private string mGroupName = "";
        private string mSettingFile = "";
        private string mDataFile = "";
        private string mModelName = "";

        private string mFile002 = "";
        private string mPltFile = "";
        private string mModelExecutable = "";
        private string mModelPlotter = "";
        /// <summary>
        /// Base path without extension for temporary files; the Short* properties append a fixed
        /// extension to it.
        /// </summary>
        private string shortName = "";
        /// <summary>
        /// While false and a short name exists, the path getters return the short names.
        /// copyShort2Long sets it true while it copies, so the same getters then yield the long
        /// targets.
        /// </summary>
        private bool isBMDSFiles = true;
        /// <summary>
        /// Set by doUseData; makes OutFile take its folder and base name from the data file.
        /// </summary>
        private bool isUseData = false;
        /// <summary>
        /// The current culture's decimal separator. readDGridView turns both "." and "," in cells
        /// into it, so double.TryParse in validateData reads them under that culture; for example,
        /// with a comma separator "1.5" becomes "1,5".
        /// </summary>
        private char sep = System.Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        
        /// <summary>
        /// Leaves every path and table empty; callers set names and call InitVariables before the
        /// derived paths are useful.
        /// </summary>
        public CBMDSModel()
        {
        }

       /// <summary>
       /// Deletes generated files only when their path contains "tmp" in any case, so files written
       /// next to user data are left alone. It runs on the finalizer thread at an unpredictable
       /// time, so a file still in use is left where it is.
       /// </summary>
       ~CBMDSModel()
       {
           // Every exception is swallowed, because an exception escaping a finalizer ends the
           // process.
           try
           {
            // Reads the backing fields, not the properties, so finalization never derives a path
            // or creates a folder, and only paths already built are removed.
            if (!string.IsNullOrEmpty(mDFilePath) && mDFilePath.ToLower().Contains("tmp") && File.Exists(mDFilePath))
                File.Delete(mDFilePath);
            if (!string.IsNullOrEmpty(mGraphFile) && mGraphFile.ToLower().Contains("tmp") && File.Exists(mGraphFile))
                File.Delete(mGraphFile);
            if (!string.IsNullOrEmpty(mFile002) && mFile002.ToLower().Contains("tmp") && File.Exists(mFile002))
                File.Delete(mFile002);
            if (!string.IsNullOrEmpty(mPltFile) && mPltFile.ToLower().Contains("tmp") && File.Exists(mPltFile))
                File.Delete(mPltFile);
           }
           catch (Exception ex)
           {
           }
        }

        /// <summary>
        /// Same type plus equal model, group, data and setting names count as equal. When both
        /// option dictionaries exist, only their entry counts are compared, not the values.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (GetType() != obj.GetType()) return false;
            CBMDSModel oModel = (CBMDSModel)obj;
            if (ModelName != oModel.ModelName || GroupName != oModel.GroupName || DataFile != oModel.DataFile || SettingFile != oModel.SettingFile)
                return false;
            if (optionVars != null && oModel.optionVars != null) return optionVars.Count == oModel.optionVars.Count;
            return true;
        }

        /// <summary>
        /// Hashes the names Equals compares, so two models that Equals calls equal hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return (ModelName + "|" + GroupName + "|" + DataFile + "|" + SettingFile).GetHashCode();
        }

        /// <summary>
        /// Only the data and setting paths are stored; every other path is derived from them on its
        /// first read.
        /// </summary>
        public CBMDSModel(string sDat, string sSet)
        {
            mDataFile = sDat;
            mSettingFile = sSet;
        }

        /// <summary>
        /// Fills dataMap from the grid; a null grid leaves an empty model.
        /// </summary>
        public CBMDSModel(DataGridView dataGridView1)
        {
          if (dataGridView1 != null)
            {
                readDGridView(dataGridView1);
            }
        }

        /// <summary>
        /// Loads the data file through readDax2Datamap; a file that does not exist leaves dataMap
        /// empty.
        /// </summary>
        public CBMDSModel(string sDaxFile)
        {
            if (sDaxFile != null && !string.IsNullOrEmpty(sDaxFile))
            {
                mDataFile = sDaxFile;
                readDax2Datamap();
            }
        }

        /// <summary>
        /// Keeps a reference to the given dictionary rather than a copy, so later changes to either
        /// one show in both. An empty map is ignored and the fresh empty one is kept. A null map
        /// throws at Count.
        /// </summary>
        public CBMDSModel(Dictionary<string, List<string>> dMap)
        {
            if (dMap.Count > 0)
                dataMap = dMap;
        }

        /// <summary>
        /// Clears dataMap and rebuilds it: "Header" gets each column's header text, then keys
        /// "1".."n" get each row's trimmed cell text. It returns the last row index and sets
        /// mnObservations to the row count, so a last index of 4 gives keys "1" to "5" and 5
        /// observations.
        /// </summary>
        public int readDGridView(DataGridView dGridView)
        {
            dataMap.Clear();
            CMiscellaneous.getDataGridViewRowCol(dGridView, out nLastRow, out nLastCol);
            int i;
            int j;
            List<string> lstCol = new List<string>();

            j = 0;
            while (j <= nLastCol)
            {
                lstCol.Add(dGridView.Columns[j].HeaderText);
                ++j;
            }
            dataMap.Add("Header", lstCol);
            // A failure while reading cells resets nLastRow to 0 and is rethrown as
            // NullReferenceException naming DataFile. dataMap keeps the rows already added.
            try
            {
                i = 0;
                while (i <= nLastRow)
                {
                    lstCol = new List<string>();
                    j = 0;
                    while (j <= nLastCol)
                    {
                        // A null cell becomes "", so every row list has nLastCol + 1 entries and
                        // its indexes line up with Header.
                        if (dGridView.Rows[i].Cells[j].Value == null)
                            lstCol.Add("");
                        else
                            lstCol.Add(dGridView.Rows[i].Cells[j].Value.ToString().Trim().Replace(".", sep.ToString()).Replace(",", sep.ToString()));
                        ++j;
                    }
                    dataMap.Add((i+1).ToString(), lstCol);
                    ++i;
                }
            }
            catch (Exception e)
            {
                nLastRow = 0;
                throw new NullReferenceException(string.Format("Invalid data in {0}.", DataFile));
            }
            mnObservations = nLastRow + 1;
            return nLastRow;
        }

        /// <summary>
        /// Fills a new grid that is never shown through CMiscellaneous.fillGridFromDataset, then
        /// reuses readDGridView. It returns 0 when the file does not exist or the fill reports no
        /// rows.
        /// </summary>
        public int readDax2Datamap()
        {
            if (!File.Exists(DataFile))
                return 0;
            DataGridView dGridView = new DataGridView();
            if (CMiscellaneous.fillGridFromDataset(DataFile, dGridView) > 0)
                return readDGridView(dGridView);
            return 0;
        }
       
        /// <summary>
        /// Points the model at a data file and derives its output names. A bare name with no
        /// backslash is placed in the daxFile folder, so mDataFile always holds a folder
        /// afterwards; sData itself stays as given for the names built from it below.
        /// </summary>
        public void doUseData(string sData)
        {
            StringBuilder sbTemp = new StringBuilder();
            if(sData.LastIndexOf("\\") < 0)
            {
                sbTemp.Append(CMiscellaneous.getPath4Type(eFileTypes.daxFile));
                if(!sbTemp.ToString().EndsWith("\\"))
                    sbTemp.Append("\\");
                sbTemp.Append(sData);
                mDataFile = sbTemp.ToString();
                sbTemp.Remove(0, sbTemp.Length); // clear the contents
            }
            else
                mDataFile = sData;
            
             // mOutFile is set before DFilePath is read on the next line: if DFilePath has to
             // derive itself, it reads OutFile, and this cached value is what it gets. For
             // example, "C:\d\rats.dax" gives "C:\d\rats.out"; a bare name gives just "rats.out".
             mOutFile = sData.Substring(0, sData.LastIndexOf("\\")+1) + Path.GetFileNameWithoutExtension(sData) + ".out";
             sbTemp.Append(DFilePath);
             // The final out name is DFilePath's folder and base name with ".out", and PltFile is
             // built the same way with ".plt".
             mOutFile = DFilePath.Substring(0, DFilePath.LastIndexOf("\\")+1) + Path.GetFileNameWithoutExtension(DFilePath) + ".out";
             mPltFile = sbTemp.ToString().Substring(0, sbTemp.ToString().LastIndexOf("\\") + 1) + Path.GetFileNameWithoutExtension(sbTemp.ToString()) + ".plt";
             sbTemp.Remove(0, sbTemp.Length); // clear the contents
            sbTemp.Append(CMiscellaneous.getPath4Type(eFileTypes.tempFile) );
            if(!sbTemp.ToString().EndsWith("\\"))
                sbTemp.Append("\\");
            // GraphFile's getter, in long mode, moves this name into the temp folder, so only its
            // file name survives a read through the property.
            mGraphFile = sData.Substring(0, sData.LastIndexOf("\\") + 1) + Path.GetFileNameWithoutExtension(DFilePath) + ".emf";
            isUseData = true;
        }


        public bool IsUseData
        {
            get { return isUseData; }
            set { isUseData = value; }
        }


        public bool IsBMDSFiles
        {
            get { return isBMDSFiles; }
            set { isBMDSFiles = value; }
        }
       
        public string ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }

        /// <summary>
        /// Each short file name is ShortName plus a fixed extension; the path getters return these
        /// while IsBMDSFiles is false.
        /// </summary>
        public string ShortDFile {get { return  ShortName + ".(d)"; }}
        public string ShortOutFile {get { return ShortName + ".out"; }}
        public string ShortPltFile {get { return ShortName + ".plt"; }}
        public string ShortGraphFile{ get { return ShortName + ".emf"; }}
        public string ShortFile002 { get { return ShortName + ".002"; } }

        /// <summary>
        /// Asks CMiscellaneous.getTempFile for names until one has no ".(d)" file beside it, then
        /// stores it and clears IsBMDSFiles so the path getters switch to short names. It returns
        /// false only when the name is empty.
        /// </summary>
        public bool doShortName()
        {
            StringBuilder sb = new StringBuilder(CMiscellaneous.getTempFile());
            while(System.IO.File.Exists(sb.ToString()+".(d)"))
            {
                sb.Remove(0, sb.Length);
                sb.Append(CMiscellaneous.getTempFile());
            }
            ShortName = sb.ToString();
            IsBMDSFiles = false;
            return !string.IsNullOrEmpty(sb.ToString());
        }

        public bool isShortName()
        {
            return !string.IsNullOrEmpty(ShortName);
        }

       
        /// <summary>
        /// Copies a text output file line by line and replaces the rest of the "Data File:" and
        /// "Plotting File:" lines with DFilePath and PltFile, then deletes the source. It returns
        /// false when the source is missing or any step throws. When called from copyShort2Long,
        /// IsBMDSFiles is true, so those properties give the long paths.
        /// </summary>
        private bool copyShortOutFile(string sSrc, string sTarget)
        {
            bool bRtn = true;
            if (!File.Exists(sSrc))
                return false;

            string sLine = "";
            StringBuilder sb = new StringBuilder();
            System.IO.StreamWriter txtwriter = null;
            StreamReader streamReader= null;
            try
            {

                txtwriter = System.IO.File.CreateText(sTarget);
                streamReader = File.OpenText(sSrc);
                while ((sLine = streamReader.ReadLine()) != null)
                {
                    // The replaced line keeps its text up to the first colon plus one more
                    // character. For example, "Data File: a1.(d)" becomes "Data File: " followed
                    // by DFilePath.
                    if (sLine.Contains("Data File:"))
                    {
                        sb.Append(sLine.Substring(0, sLine.IndexOf(":") + 2));
                        sb.Append(DFilePath);
                    }
                    if (sLine.Contains("Plotting File:"))
                    {
                        sb.Append(sLine.Substring(0, sLine.IndexOf(":") + 2));
                        sb.Append(PltFile);
                    }
                    // A non-empty sb means this line was rewritten; it is cleared so the next line
                    // is judged on its own.
                    if (sb.Length > 0)
                    {
                        txtwriter.WriteLine(sb.ToString());
                        sb.Remove(0, sb.Length);
                    }
                    else
                        txtwriter.WriteLine(sLine);
                }
                // Both streams are closed before the source is deleted, because an open reader
                // keeps the file locked. Closing them again in finally does no harm.
                if (txtwriter != null) txtwriter.Close();
                if (streamReader != null) streamReader.Close();
                if(File.Exists(sSrc)) File.Delete(sSrc);
            }
            catch (Exception ex)
            {
                bRtn = false;
            }
            finally
            {
                if (txtwriter != null) txtwriter.Close();
                if (streamReader != null) streamReader.Close();
            }
            return bRtn;
        }
        /// <summary>
        /// For exponential models not grouped (GRPD not "1"), it also copies the M2..M5 variants
        /// that sit beside the main file. It returns whether the main file was copied.
        /// </summary>
        private bool copyShortOutFiles(string sSrc, string sTarget)
        {
            bool bRtn = true;

            bRtn = copyShortOutFile(sSrc, sTarget);
            // When there is no GRPD option, getVarValue shows an error box and returns "", which
            // counts here as not grouped.
            if(ModelName.ToLower().Contains("exponential") && getVarValue("GRPD") != "1")
            {
                StringBuilder sbSN = new StringBuilder();
                StringBuilder sbSrc = new StringBuilder();
                StringBuilder sbTag = new StringBuilder();
                for (int nMod = 2; nMod < 6; nMod++)
                {

                    sbSrc.Remove(0, sbSrc.Length);
                    // A variant sits in the same folder with "M" and its number before the file
                    // name, so "C:\t\a1.out" gives "C:\t\M2a1.out". Both paths need a backslash,
                    // or Substring throws.
                    sbSrc.Append(sSrc.Substring(0, sSrc.LastIndexOf("\\"))+ "\\M"+nMod.ToString()+Path.GetFileName(sSrc));
                    if(!File.Exists(sbSrc.ToString()))
                        continue;
                    sbTag.Remove(0, sbTag.Length);
                    sbTag.Append(sTarget.Substring(0, sTarget.LastIndexOf("\\"))+ "\\M" + nMod.ToString()+Path.GetFileName(sTarget));
                    copyShortOutFile(sbSrc.ToString(), sbTag.ToString());
                }
            }
            return bRtn;
        }

        /// <summary>
        /// For each exponential variant 2 to 5 whose MOD option is not "0", moves the "M&lt;n&gt;"
        /// file beside src into the folder of the matching long path. The new name is "M&lt;n&gt;",
        /// OutFile's base name and sExt, and it overwrites any existing file. For example, src
        /// "C:\t\a1.emf" with OutFile "C:\o\exp_r.out" gives "M2exp_r.emf" in GraphFile's folder.
        /// MOD2 to MOD5 must exist in optionVars, or the lookup throws.
        /// </summary>
        private void copyShortOtherFile(string src, string sExt)
        {
            StringBuilder sbLongName = new StringBuilder();
            string sTag = "";
            string sLongOut = "";
            
            // Picks the long path whose folder receives the variants: ".emf" and ".002" use
            // GraphFile's folder, ".plt" uses PltFile's, and anything else uses OutFile's.
            switch (sExt)
            {
                case ".emf":
                    sLongOut = GraphFile;
                    break;
                case ".plt":
                    sLongOut = PltFile;
                    break;
                case ".002":
                    sLongOut = GraphFile;
                    break;
                default:
                    sLongOut = OutFile;
                    break;
            }
            for (int nMod = 2; nMod < 6; nMod++)
            {
                if(optionVars["MOD" + nMod.ToString()].Value == "0")
                    continue;

                sTag = src.Substring(0, src.LastIndexOf("\\"));
                if(!sTag.EndsWith("\\"))
                    sTag += "\\";
                sTag = sTag + "M" + nMod.ToString() + Path.GetFileName(src);
                if(!File.Exists(sTag))
                    continue;

                sbLongName.Remove(0, sbLongName.Length);
                sbLongName.Append(sLongOut.Substring(0, sLongOut.LastIndexOf("\\")));
                if(!sbLongName.ToString().EndsWith("\\"))
                    sbLongName.Append("\\");
                sbLongName.Append("M" + nMod.ToString());
                sbLongName.Append(Path.GetFileNameWithoutExtension(OutFile) + sExt);
                // A variant left by an earlier run is overwritten.
                File.Copy(sTag, sbLongName.ToString(), true);
                File.Delete(sTag);
            }

        }

        /// <summary>
        /// Moves one kind of file from its short temporary name to its long name. The result is
        /// false when any exception occurs, and files already moved stay moved.
        /// </summary>
        public bool copyShort2Long(eFileTypes ftype)
        {
            bool bRtn = true;
            // With IsBMDSFiles true, DFilePath, OutFile, PltFile, GraphFile and File002 return
            // long paths, while the Short* properties still name the temporary files.
            IsBMDSFiles = true;
            try
            {
                if (ftype == eFileTypes.outFile)
                {
                    // A short out file of zero length is deleted and not copied, but the variant
                    // loop below still runs.
                    bool bEmptyOut = false;
                    if (File.Exists(ShortOutFile))
                    {
                        FileInfo fi = new FileInfo(ShortOutFile);
                        if (fi.Length == 0)
                        {
                            fi.Delete();
                            bEmptyOut = true;
                        }
                    }
                    if (!bEmptyOut)
                        bRtn = copyShortOutFiles(ShortOutFile, OutFile);
                    // Copies each enabled variant out file beside the short out file to "M<n>"
                    // plus OutFile's name, replacing any target. A variant that copyShortOutFiles
                    // has already moved is gone from the source folder by now, so File.Exists
                    // skips it.
                    if (ModelName.Contains("Exponential"))
                    {
                        StringBuilder sbCopyFile = new StringBuilder();
                        string sSrc = "";
                        for (int i = 2; i < 6; ++i)
                        {
                            if (optionVars["MOD" + i.ToString()].Value == "0")
                                continue;
                            sSrc = ShortOutFile.Substring(0, ShortOutFile.LastIndexOf("\\"));
                            if (!sSrc.EndsWith("\\"))
                                sSrc +="\\";
                            sSrc = sSrc + "M" + i.ToString() + Path.GetFileName(ShortOutFile);
                            if (!File.Exists(sSrc))
                                continue;
                            
                            sbCopyFile.Remove(0, sbCopyFile.Length);
                            sbCopyFile.Append(OutFile.Substring(0, OutFile.LastIndexOf("\\")));
                            if(!sbCopyFile.ToString().EndsWith("\\")) sbCopyFile.Append("\\");
                            sbCopyFile.Append("M"+i.ToString());
                            sbCopyFile.Append(Path.GetFileName(OutFile));
                            if (File.Exists(sbCopyFile.ToString()))
                                File.Delete(sbCopyFile.ToString());
                            copyShortOutFile(sSrc, sbCopyFile.ToString());
                        }
                    }
                }
                else
                {
                    switch(ftype)
                    {
                        // ShortDFile is copied without an existence check, so a missing file
                        // throws FileNotFoundException, and the method returns false.
                        case eFileTypes.dFile:
                            if(File.Exists(DFilePath)) File.Delete(DFilePath);
                            File.Copy(ShortDFile, DFilePath);
                            File.Delete(ShortDFile);
                            break;
                        case eFileTypes.emfFile:
                            // The graph and plot cases copy only when the short file exists and
                            // replace any existing long file before copying.
                            if(File.Exists(ShortGraphFile))
                            {
                              if (File.Exists(GraphFile)) File.Delete(GraphFile);
                              File.Copy(ShortGraphFile, GraphFile);
                              File.Delete(ShortGraphFile);
                            }
                            if (ModelName.ToLower().Contains("exponential"))
                            {
                                copyShortOtherFile(ShortGraphFile, ".emf");
                            }
                           break;
                        case eFileTypes.pltFile:
                            if(File.Exists(ShortPltFile))
                            {
                               if(File.Exists(PltFile)) File.Delete(PltFile);
                               File.Copy(ShortPltFile, PltFile);
                               File.Delete(ShortPltFile);
                            }
                            if (ModelName.ToLower().Contains("exponential"))
                            {
                                copyShortOtherFile(ShortPltFile, ".plt");
                            }
                           break;
                        // The .002 file goes to the sTemporaryPath setting folder, or to BMDS_HOME
                        // plus "Temp" when that setting is empty, under File002's file name.
                        // Without a short name, the file at File002 itself is moved there.
                        case eFileTypes.oo2File:
                            StringBuilder sb = new StringBuilder(Properties.Settings.Default.sTemporaryPath);
                            if (string.IsNullOrEmpty(sb.ToString())) sb.Append(CMiscellaneous.getBMDS_HOME() + "Temp");
                            if (!sb.ToString().EndsWith("\\")) sb.Append("\\");
                            sb.Append(Path.GetFileName(File002));
                            if (File.Exists(sb.ToString())) File.Delete(sb.ToString());
                            if (isShortName())
                            {

                                File.Copy(ShortFile002, sb.ToString());
                                File.Delete(ShortFile002);
                            }
                            else
                            {
                                File.Copy(File002, sb.ToString());
                                File.Delete(File002);
                            }
                            if (ModelName.ToLower().Contains("exponential"))
                            {
                                copyShortOtherFile(ShortFile002, ".002");
                            }

                            break;
                    }
                }
            }
            catch (ArgumentException aex)
            {
                // Every exception type listed here, and any other through the last catch, gives a
                // false result; nothing already copied or deleted is undone.
                bRtn = false;
            }
            catch (NotSupportedException nsex)
            {
                bRtn = false;
            }
            catch (UnauthorizedAccessException uaex)
            {
                bRtn = false;
            }
            catch (DirectoryNotFoundException dnfex)
            {
                bRtn = false;
            }
            catch (PathTooLongException ptlex)
            {
                bRtn = false;
            }
            catch (IOException ioex)
            {
                bRtn = false;
            }
            catch (Exception ex)
            {
                bRtn = false;
            }
            // Switches back to short-name mode so later reads of the path getters again return
            // temporary names.
            if(isShortName())
                IsBMDSFiles = false;
            return bRtn;
        }

        /// <summary>
        /// Moves the d, out, emf, 002 and plt files in that order. copyShort2Long catches its own
        /// failures and its results are not checked, so this returns true in every case.
        /// </summary>
        public bool copyAllShort()
        {
            eFileTypes[] eFiles = { eFileTypes.dFile, eFileTypes.outFile, eFileTypes.emfFile, eFileTypes.oo2File, eFileTypes.pltFile };
            foreach(eFileTypes eFT in eFiles)
            {
                copyShort2Long(eFT);
            }
            return true;
        }

        /// <summary>
        /// Looked up by group and model name on first use; the plotter is fetched at the same time.
        /// A null result leaves the field empty, so the lookup repeats on the next read, and a
        /// result that is not a string makes the cast throw.
        /// </summary>
        public string ModelExecutable
        {
            get
            {
                if (string.IsNullOrEmpty(mModelExecutable))
                {
                    mModelExecutable = (string)CMiscellaneous.getObjectPropModels(mGroupName, mModelName, "Exec");
                    ModelPlotter = (string)CMiscellaneous.getObjectPropModels(mGroupName, mModelName, "Plotter");
                }
                return mModelExecutable;
            }
            set { mModelExecutable = value; }
        }

        /// <summary>
        /// Mirrors ModelExecutable: reading either one fills both when the plotter is still empty.
        /// </summary>
        public string ModelPlotter
        {
            get
            {
                if (string.IsNullOrEmpty(mModelPlotter))
                {

                    ModelPlotter = (string)CMiscellaneous.getObjectPropModels(mGroupName, mModelName, "Plotter");

                    mModelExecutable = (string)CMiscellaneous.getObjectPropModels(mGroupName, mModelName, "Exec");
                }
                return mModelPlotter;
            }
            set { mModelPlotter = value; }
        }

        public string GroupName
        {
            get { return mGroupName; }
            set { mGroupName = value; }
        }

        public string SettingFile
        {
            get { return mSettingFile; }
            set { mSettingFile = value; }
        }

        /// <summary>
        /// DFilePath with ".(d)" replaced by ".opt"; reading it may derive and cache DFilePath.
        /// </summary>
        public string FileOpt
        {
            get { return DFilePath.Replace(".(d)", ".opt"); }
        }

        public string DataFile
        {
            get { return mDataFile; }
            set { mDataFile = value; }
        }

        public string ModelName
        {
            get { return mModelName; }
            set { mModelName = value; }
        }

        /// <summary>
        /// Returns ShortDFile in short-name mode, or else the cached path. Otherwise it builds a
        /// three-letter model prefix, "_" plus the data file's base name (or "_Dax"), "_" plus the
        /// setting file's base name (or "_Opt") and ".(d)". The folder is the data file's; without
        /// one, the setting file's unless it contains "SysData"; otherwise BMDS_HOME. For example,
        /// Linear with "C:\d\rats.dax" and "C:\s\run.opt" gives "C:\d\lin_rats_run.(d)".
        /// </summary>
        public string DFilePath
        {
            get
            {

                if (isShortName() && !IsBMDSFiles)
                    return ShortDFile;
                if (!string.IsNullOrEmpty(mDFilePath))
                    return mDFilePath;
                StringBuilder tmpFile = new StringBuilder();
                // The match is exact and case-sensitive; a model name not listed gets the prefix
                // "xxx".
                switch (mModelName)
                {
                    case "Exponential":
                        tmpFile.Append("exp");
                        break;
                    case "Hill":
                        tmpFile.Append("hil");
                        break;
                    case "Linear":
                        tmpFile.Append("lin");
                        break;
                    case "Polynomial":
                        tmpFile.Append("ply");
                        break;
                    case "Power":
                        tmpFile.Append("pow");
                        break;
                    case "Gamma":
                        tmpFile.Append("gam");
                        break;
                    case "Logistic":
                        tmpFile.Append("log");
                        break;
                    case "LogLogistic":
                        tmpFile.Append("lnl");
                        break;
                    case "LogProbit":
                        tmpFile.Append("lnp");
                        break;
                    case "Multistage":
                        tmpFile.Append("mst");
                        break;
                    case "Multistage-Cancer":
                        tmpFile.Append("msc");
                        break;
                    case "Probit":
                        tmpFile.Append("pro");
                        break;
                    case "Weibull":
                        tmpFile.Append("wei");
                        break;
                    case "Quantal-Linear":
                        tmpFile.Append("qln");
                        break;
                    case "NLogistic":
                        tmpFile.Append("nln");
                        break;
                    case "NCTR":
                        tmpFile.Append("nct");
                        break;
                    case "Rai_and_Van_Ryzin":
                        tmpFile.Append("rvr");
                        break;
                    case "Gamma-BgDose":
                        tmpFile.Append("gmb");
                        break;
                    case "Dichotomous-Hill":
                        tmpFile.Append("dhl");
                        break;
                    case "Logistic-BgResponse":
                        tmpFile.Append("lnb");
                        break;
                    case "LogProbit-BgDose":
                        tmpFile.Append("lpb");
                        break;
                    case "Multistage-BgDose":
                        tmpFile.Append("msb");
                        break;
                    case "Multistage-Cancer-BgDose":
                        tmpFile.Append("mcb");
                        break;
                    case "Probit-BgResponse":
                        tmpFile.Append("prb");
                        break;
                    case "Weibull-BgDose":
                        tmpFile.Append("web");
                        break;
                    case "ToxicoDiffusion":
                        tmpFile.Append("txd");
                        break;
                    case "Multitumor":
                        tmpFile.Append("msm");
                        break;
                    case "tenBerge":
                        tmpFile.Append("ten");
                        break;
                    default:
                        tmpFile.Append("xxx");
                        break;
                }

                string sPath = null;
                if (!string.IsNullOrEmpty(mDataFile))
                {
                    tmpFile.Append("_" + System.IO.Path.GetFileNameWithoutExtension(mDataFile));
                    // A bare data file name is made absolute in the daxFile folder and stored back
                    // in mDataFile, so reading DFilePath can change DataFile.
                    if (mDataFile.LastIndexOf("\\") < 0)
                        mDataFile = CMiscellaneous.getPath4Type(eFileTypes.daxFile)+"\\"+ mDataFile;
                    sPath = mDataFile.Substring(0, mDataFile.LastIndexOf("\\")) + "\\";
                }
                else
                    tmpFile.Append("_Dax");
                // The setting file's folder is used only when no data file gave one, and never
                // when the setting path contains "SysData".
                if (!string.IsNullOrEmpty(mSettingFile))
                {
                    tmpFile.Append("_" + System.IO.Path.GetFileNameWithoutExtension(mSettingFile));
                    if (sPath == null && !mSettingFile.Contains("SysData")) sPath = mSettingFile.Substring(0, mSettingFile.LastIndexOf("\\")) + "\\";
                }
                else
                    tmpFile.Append("_Opt");
                if (sPath == null)
                    sPath = CMiscellaneous.getBMDS_HOME();
                tmpFile.Append(".(d)");
                mDFilePath = sPath + tmpFile.ToString();
                tmpFile.Remove(0, tmpFile.Length);
                // mDFilePath is assigned before OutFile is read. If OutFile is not cached, it
                // reads DFilePath again, gets this value at once and caches its own, so the two
                // getters call each other only once.
                tmpFile.Append(OutFile.Substring(0, OutFile.LastIndexOf("\\")));
                if (!string.IsNullOrEmpty(mDataFile))
                {
                    // mDFilePath begins with the data file's folder, so this cut gives that
                    // folder. When it differs from OutFile's folder, the d file moves beside the
                    // out file and takes its name: "C:\o\x.out" gives "C:\o\x.(d)".
                    if (mDFilePath.Substring(0, mDataFile.LastIndexOf("\\")) != tmpFile.ToString())
                    {
                        if (!tmpFile.ToString().EndsWith("\\")) tmpFile.Append("\\");
                        mDFilePath = tmpFile.ToString() + Path.GetFileNameWithoutExtension(OutFile) + ".(d)";
                    }
                }
                else
                {
                    // Without a data file, a path with no "Data" anywhere in it gets a "Data"
                    // subfolder: "C:\B\lin_Dax_run.(d)" becomes "C:\B\Data\lin_Dax_run.(d)". The
                    // test is a substring match, so a folder such as "Database" also counts.
                    if (!string.IsNullOrEmpty(mDFilePath) && !mDFilePath.Contains("Data"))
                    {
                        mDFilePath = Path.GetDirectoryName(mDFilePath) + "\\Data\\" + Path.GetFileName(mDFilePath);
                    }
                }
                return mDFilePath;
            }
            set { mDFilePath = value; }
        }

        /// <summary>
        /// Returns ShortOutFile in short-name mode, or else the cached path. With IsUseData, the
        /// name is the data file's folder and base name with ".out", and mDataFile must then
        /// contain a backslash. Otherwise it is the sOutputPath setting folder plus DFilePath's
        /// base name with ".out".
        /// </summary>
        public string OutFile
        {
            get
            {
                if (isShortName() && !IsBMDSFiles)
                    return ShortOutFile;
                if (string.IsNullOrEmpty(mOutFile))
                {
                    StringBuilder sbOutPath = new StringBuilder();
                    if(IsUseData)
                        sbOutPath.Append(mDataFile.Substring(0, mDataFile.LastIndexOf("\\")));
                    else
                        sbOutPath.Append(CMiscellaneous.getBMDS_HOME() + "Data");
                    if(!sbOutPath.ToString().EndsWith("\\"))
                        sbOutPath.Append("\\");
                    string sOutPath = "";
                    if (string.IsNullOrEmpty(sOutPath))
                    {
                        if (IsUseData)
                        {
                            mOutFile = sbOutPath.ToString() + Path.GetFileNameWithoutExtension(mDataFile) + ".out";
                        }
                        else
                            if (!Properties.Settings.Default.sOutputPath.EndsWith("\\"))
                                mOutFile = Properties.Settings.Default.sOutputPath + "\\" + Path.GetFileNameWithoutExtension(DFilePath) + ".out";
                            else
                                mOutFile = Properties.Settings.Default.sOutputPath + Path.GetFileNameWithoutExtension(DFilePath) + ".out";
                    }

                }
                return mOutFile;
            }
            set { mOutFile = value; }
        }

        /// <summary>
        /// Caches DFilePath with ".(d)" replaced by ".002"; in short-name mode it returns
        /// ShortFile002 instead.
        /// </summary>
        public string File002
        {
            get
            {
                if (isShortName() && !IsBMDSFiles)
                    return ShortFile002;
                if (string.IsNullOrEmpty(mFile002))
                    mFile002 = DFilePath.Replace(".(d)", ".002");
                return mFile002;
            }
            set { mFile002 = value; }
        }

        /// <summary>
        /// Caches DFilePath with ".(d)" replaced by ".plt"; in short-name mode it returns
        /// ShortPltFile instead.
        /// </summary>
        public string PltFile
        {
            get
            {
                if (isShortName() && !IsBMDSFiles)
                    return ShortPltFile;
                if (string.IsNullOrEmpty(mPltFile))
                    mPltFile = DFilePath.Replace(".(d)", ".plt");
                return mPltFile;
            }
            set { mPltFile = value; }
        }

        /// <summary>
        /// In long mode the graph file always lives in the tempFile folder, which is created when
        /// missing. The name is first derived from OutFile by replacing ".out" with ".emf", and
        /// backquotes are removed. For example, "C:\o\lin_r.out" gives "&lt;temp
        /// folder&gt;\lin_r.emf". Each read puts the temp folder back in front of the cached name's
        /// file name, and any failure is rethrown as a plain Exception naming the file.
        /// </summary>
        public string GraphFile
        {
            get
            {
                if (isShortName() && !IsBMDSFiles)
                    return ShortGraphFile;
                string sPath = System.IO.Path.GetTempPath();
                
                sPath = CMiscellaneous.getPath4Type(eFileTypes.tempFile);

                try
                {
                    if (!Directory.Exists(sPath))
                    {
                        Directory.CreateDirectory(sPath);
                    }

                    if (!sPath.EndsWith("\\")) sPath += "\\";
                    if (string.IsNullOrEmpty(mGraphFile)) mGraphFile = OutFile.Replace(".out", ".emf");
                    if (mGraphFile.Contains("`")) mGraphFile = mGraphFile.Replace("`", "");

                        mGraphFile = sPath + Path.GetFileName(mGraphFile);
                }
                catch(Exception ex)
                {
                    throw new Exception(string.Format("Failed to crete graphics file {0}.", mGraphFile));
                }
                return mGraphFile;
            }
            set { mGraphFile = value; }
        }

        /// <summary>
        /// Returns the group name, not the model name.
        /// </summary>
        public override string ToString()
        {
            return GroupName;
        }

        /// <summary>
        /// Builds optionVars from three tables: column variables for GroupName + "Col" (code,
        /// value, location), then standard and advanced defaults for ModelName (code, caption,
        /// type, value, location), tagged "Col", "Std" and "Adv". It then makes sure a setting file
        /// exists, loads it and the data XML, fills headers and column values, blanks unknown
        /// column assignments and lays the setting values over the rest. It returns true only when
        /// every step completes; errors go to errLog, or to a message box when errLog is null. A
        /// second call on the same instance throws on duplicate keys.
        /// </summary>
        public bool InitVariables(ErrorLogStringWriter errLog)
        {
            bool bRtn = false;

            int i = 0;
            int j = 0;
            string sGType = GroupName + "Col";
            object[,] dArr = CMiscellaneous.popStrArrayFromModel(sGType, "", "");
            m_naColumnRow = dArr.GetLength(0);
            // One array sized by the VarNdx count is cleared and refilled for each row, so fields
            // a table does not supply stay "".
            string[] sArr = new string[Enum.GetValues(typeof(VarNdx)).Length];

            for (i = 0; i < dArr.GetLength(0); i++)
            {
                for (j = 0; j < sArr.Length; j++)
                {
                    sArr[j] = "";
                }
                sArr[(int)VarNdx.vCode] = dArr[i, 0].ToString();
                sArr[(int)VarNdx.vValue] = dArr[i, 1].ToString();
                // The column table's location cell may be null; it becomes "".
                sArr[(int)VarNdx.vlocation] = (dArr[i, 2] ?? "").ToString();
                sArr[(int)VarNdx.vLocColumn] = "Col";

                varInfo vInfo = new varInfo(sArr);
                optionVars.Add(dArr[i, 0].ToString(), vInfo);
            }

            // The standard and advanced table cells are read without null checks, so their first
            // five columns must be filled on every row.
            object[,] dAStnd = CMiscellaneous.popStrArrayFromDefaults(ModelName, "Standard");
            m_naStandardRow = dAStnd.GetLength(0);
            for (i = 0; i < dAStnd.GetLength(0); i++)
            {
                for (j = 0; j < sArr.Length; j++)
                {
                    sArr[j] = "";
                }
                sArr[(int)VarNdx.vCode] = dAStnd[i, 0].ToString();
                sArr[(int)VarNdx.vCaption] = dAStnd[i, 1].ToString();
                sArr[(int)VarNdx.vDataType] = dAStnd[i, 2].ToString();
                sArr[(int)VarNdx.vValue] = dAStnd[i, 3].ToString();
                sArr[(int)VarNdx.vlocation] = dAStnd[i, 4].ToString();
                sArr[(int)VarNdx.vLocColumn] = "Std";

                varInfo vInfo = new varInfo(sArr);
                optionVars.Add(dAStnd[i, 0].ToString(), vInfo);
            }

            object[,] dAAdv = CMiscellaneous.popStrArrayFromDefaults(ModelName, "Advanced");
            m_naAdvanceRow = dAAdv.GetLength(0);
            // The advanced table may be empty or have a null first cell, and then it is skipped
            // here and below.
            if (m_naAdvanceRow > 0 && dAAdv[0, 0] != null)
            {
                for (i = 0; i < dAAdv.GetLength(0); i++)
                {
                    for (j = 0; j < sArr.Length; j++)
                    {
                        sArr[j] = "";
                    }
                    sArr[(int)VarNdx.vCode] = dAAdv[i, 0].ToString();
                    sArr[(int)VarNdx.vCaption] = dAAdv[i, 1].ToString();
                    sArr[(int)VarNdx.vDataType] = dAAdv[i, 2].ToString();
                    sArr[(int)VarNdx.vValue] = dAAdv[i, 3].ToString();
                    sArr[(int)VarNdx.vlocation] = dAAdv[i, 4].ToString();
                    sArr[(int)VarNdx.vLocColumn] = "Adv";

                    varInfo vInfo = new varInfo(sArr);
                    optionVars.Add(dAAdv[i, 0].ToString(), vInfo);
                }
            }
            // Values are read from files only after ValidateSettingFile has made SettingFile point
            // at an existing file.
            if (ValidateSettingFile(errLog))
            {
                try
                {
                    // update the option values from the data base file.
                    XmlDocument xDocSetFile = loadXmlOptionDoc();

                    bool bUseDataMap = false;

                    try
                    {
                        // A DataFile that does not load as XML is tolerated when dataMap already
                        // has rows; headers then come from dataMap instead.
                        xDocDataFile = new XmlDocument();
                        xDocDataFile.Load(DataFile);
                    }
                    catch (XPathException e)
                    {
                        if (dataMap.Count > 0)
                            bUseDataMap = true;
                        else
                        {
                            if (errLog != null)
                                errLog.WriteString(string.Format("Error opening {0}.", DataFile));
                            else
                                MessageBox.Show(string.Format("XPathException Handler: {0}", e), string.Format("Error Opening {0}", SettingFile));
                            return bRtn;
                        }
                    }
                    catch (Exception e)
                    {
                        if (dataMap.Count > 0)
                            bUseDataMap = true;
                        else
                        {
                            if (errLog != null)
                                errLog.WriteString(string.Format("Error opening {0}.", DataFile));
                            else
                                MessageBox.Show(string.Format("Generic Error Handler: {0}", e), string.Format("Error Opening {0}", SettingFile));
                            return bRtn;
                        }
                    }
                    // Without a data map, the column and standard tables must have a first row, or
                    // the executable is treated as missing; the advanced table may be empty.
                    if (!bUseDataMap && (dArr[0, 0] == null || dAStnd[0, 0] == null))
                    {
                        if (errLog != null)
                            errLog.WriteString(string.Format("Error opening {0} or \nmodel executable does not exist.", SettingFile));
                        return bRtn;
                    }
                    // Its result is not checked; XPath and XML errors inside it leave the headers
                    // as far as they got.
                    popColumnValuesFromData(dArr, xDocSetFile);
                    // A column variable whose value names no header becomes "". Because
                    // m_aColHeaders ends with "", an empty value counts as found and stays as it
                    // is.
                    foreach (string vKey in optionVars.Keys)
                    {
                        if (optionVars[vKey].Location.Contains("Col"))
                        {
                            if (Array.IndexOf(m_aColHeaders, optionVars[vKey].Value) < 0)
                                optionVars[vKey].Value = "";
                        }
                    }
                    // Standard values are applied before advanced ones, and each option only takes
                    // values for its own codes.
                    popValuesFromOptionFile(dAStnd, xDocSetFile);
                    if (m_naAdvanceRow > 0 && dAAdv[0, 0] != null)
                        popValuesFromOptionFile(dAAdv, xDocSetFile);
                    bRtn = true;
                }
                catch (XPathException e)
                {
                    if (errLog != null)
                        errLog.WriteString(string.Format("Error opening {0}/{1}.", DataFile, SettingFile));
                    else
                        MessageBox.Show(string.Format("XPathException Handler: {0}", e), string.Format("Error Opening {0}", SettingFile));
                }
                catch (Exception e)
                {
                    if (errLog != null)
                        errLog.WriteString(string.Format("Error initializing {0}.", ModelName));
                    else
                        MessageBox.Show(string.Format("Generic Error Handler: {0}", e), string.Format("Error Opening {0}", SettingFile));
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Counts distinct dose values, stores the count in DGRPS and returns it; it returns 0 when
        /// there is no DGRPS option.
        /// </summary>
        public int calculateDoseGroups()
        {
            int nDose = 0;
            if (optionVars.ContainsKey("DGRPS"))
            {
                int nDx = 0;
                int nDGroups = 0;
                string sDVar = getVarValue("DOSE");
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                System.Text.StringBuilder tempSb = new System.Text.StringBuilder();
                if (dataMap.Count > 0)
                {
                    Dictionary<string, string> doses = new Dictionary<string, string>();
                    // From dataMap, distinct cells in the column named by DOSE are counted and a
                    // blank is not counted: 0, 0, 10, 50, "" gives 3.
                    if (!string.IsNullOrEmpty(sDVar) && dataMap["Header"].Count > 0)
                    {
                        nDx = dataMap["Header"].IndexOf(sDVar);
                        foreach (string sObs in dataMap.Keys)
                        {
                            if (sObs == "Header")
                                continue;
                            try
                            {
                                // A repeated dose makes Add throw, so only its first occurrence is
                                // kept. If the DOSE name is not in Header, the index is -1, every
                                // lookup throws and the count is 0.
                                doses.Add(dataMap[sObs][nDx], "");
                            }
                            catch (Exception e) { ;}

                        }
                        if (doses.ContainsKey(""))
                        {
                            optionVars["DGRPS"].Value = (doses.Count-1).ToString();
                            nDose = doses.Count-1;
                        }
                        else
                        {
                            optionVars["DGRPS"].Value = (doses.Count).ToString();
                            nDose = doses.Count;
                        }
                    }
                    else
                    {
                        optionVars["DGRPS"].Value = (0).ToString();
                    }
                }
                else
                {
                    XPathNodeIterator rows = null;
                    // With no DOSE value, four spellings are tried in order and the first one that
                    // has nodes is used. If none do, rows holds the last, empty selection.
                    string[] sDX = { "DOSE", "Dose", "dose", "dOSE" };
                    if (string.IsNullOrEmpty(sDVar))
                    {
                        for (nDx = 0; nDx < sDX.Length; ++nDx)
                        {
                            rows = xDocDataFile.CreateNavigator().Select("BMDSdata/Datarows/" + sDX[nDx]);
                            if (rows != null && rows.Count > 0)
                            {
                                break;
                            }
                        }
                    }
                    else
                        rows = xDocDataFile.CreateNavigator().Select("BMDSdata/Datarows/" + sDVar);
                    // With no dose nodes, DGRPS falls back to mnObservations; sb then stays ":"
                    // and the block below leaves that value alone.
                    if (rows.Count == 0)
                    {
                        optionVars["DGRPS"].Value = mnObservations.ToString();
                        nDose = mnObservations;
                    }
                    // Distinct values are kept as ":a:b:", so a value is searched for as ":v:" and
                    // "1" is not found inside "10". For example, 0, 10, 0, 50 gives ":0:10:50:",
                    // which is trimmed to "0:10:50", 3 groups.
                    sb.Append(":");
                    for (nDx = 0; nDx < rows.Count; ++nDx)
                    {
                        rows.MoveNext();
                        tempSb.Remove(0, tempSb.Length);
                        tempSb.Append(":" + rows.Current.InnerXml + ":");
                        if (!string.IsNullOrEmpty(rows.Current.InnerXml) && !sb.ToString().Contains(tempSb.ToString()))
                        {
                            sb.Append(rows.Current.InnerXml + ":");
                        }
                    }
                    // Anything after the leading ":" is at least one dose, e.g. ":0:".
                    if (sb.Length > 1)
                    {
                        sb.Remove(sb.Length - 1, 1);
                        sb.Remove(0, 1);
                        string[] grps = sb.ToString().Split(':');
                        optionVars["DGRPS"].Value = grps.Length.ToString();
                        nDose = grps.Length;
                    }
                }
            }
            return nDose;
        }

        /// <summary>
        /// Makes SettingFile name an existing file. An empty name becomes the default
        /// SysData\Setting.xml under BMDS_HOME, and a missing file is created as a copy of that
        /// default. It returns false and reports when any file step throws.
        /// </summary>
        public bool ValidateSettingFile(ErrorLogStringWriter errLog)
        {
            bool bRtn = true;
            string sDefOptionFile = CMiscellaneous.getBMDS_HOME() + "SysData\\Setting.xml";
            try
            {
                if (string.IsNullOrEmpty(SettingFile))
                {
                    SettingFile = sDefOptionFile;
                }
                if (!File.Exists(SettingFile))
                {
                    File.Copy(sDefOptionFile, SettingFile, true);
                }
                else
                {
                    if (SettingFile.Contains("Untitled.opt"))
                    {
                        FileInfo fi = new FileInfo(SettingFile);
                        // An existing "Untitled.opt" keeps its content only if it was created
                        // within the last 5 seconds. Created 3 s ago it is kept; created 10 s ago
                        // it is reset from the default.
                        TimeSpan ts = DateTime.Now - fi.CreationTime;
                        TimeSpan tsRef = new TimeSpan(0, 0, 5);
                        if (ts > tsRef) File.Copy(sDefOptionFile, SettingFile, true);
                    }
                }
            }
            catch (Exception e)
            {
                if (errLog != null)
                    errLog.WriteString("Invalid option file path or file doesn't exist.");
                else
                    MessageBox.Show(string.Format("Invalid option file {0}, path or file doesn't exist {1}.", SettingFile, sDefOptionFile), "File Open Error");
                bRtn = false;
            }

            return bRtn;
        }

        /// <summary>
        /// Writes the current option values into a copy of the setting XML and then points
        /// SettingFile at the saved file. It returns the saved path, or "" when there are no
        /// options or when an error occurs.
        /// </summary>
        public string SaveSetFile(string strFile2Save)
        {
            string sOptFile;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (optionVars.Count == 0)
                return "";

            try
            {
                // The source is SettingFile when it exists; otherwise it is the default
                // Sysdata\Setting.xml under BMDS_HOME.
                if (string.IsNullOrEmpty(SettingFile) || !System.IO.File.Exists(SettingFile))
                    sOptFile = CMiscellaneous.getBMDS_HOME() + "Sysdata\\Setting.xml";
                else
                    sOptFile = SettingFile;
                if (string.IsNullOrEmpty(strFile2Save))
                {
                    // With no target given, a Setting.xml source is saved beside itself as ".opt",
                    // so "C:\B\Sysdata\Setting.xml" becomes "C:\B\Sysdata\Setting.opt"; otherwise
                    // SettingFile is overwritten.
                    if (sOptFile.LastIndexOf("Setting.xml") >= 0)
                        strFile2Save = sOptFile.Replace(".xml", ".opt");
                    else if (!string.IsNullOrEmpty(SettingFile))
                        strFile2Save = SettingFile;
                    else
                        return "";
                }
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(sOptFile);

                XPathNavigator xPNavChild;
                XPathNavigator nav = xDoc.CreateNavigator();
                foreach (string sOpt in optionVars.Keys)
                {
                    // "//" plus the code selects the first element with that name at any depth, so
                    // only a code that is unique as an element name in the file is written
                    // reliably.
                    xPNavChild = nav.SelectSingleNode("//" + sOpt);
                    if (xPNavChild != null)
                    {
                        xPNavChild.SetValue(optionVars[sOpt].Value);
                        if (!string.IsNullOrEmpty(optionVars[sOpt].SelectOpt))
                        {
                            XPathNavigator xPNC = xPNavChild.Clone();
                            // A clone moves to the attribute so xPNavChild stays on the element.
                            // Selected is written only when the element already has that
                            // attribute.
                            if (xPNC.MoveToAttribute("Selected", string.Empty))
                                xPNC.SetValue(optionVars[sOpt].Selected);
                        }
                    }
                }

                // Whitespace is preserved and the output is indented with one tab per level.
                xDoc.PreserveWhitespace = true;
                XmlTextWriter txtwriter = new XmlTextWriter(strFile2Save, null);
                txtwriter.Formatting = System.Xml.Formatting.Indented;
                txtwriter.Indentation = 1;
                txtwriter.IndentChar = '\t';
                xDoc.Save(txtwriter);
                txtwriter.Close();
                SettingFile = strFile2Save;
            }
            catch (XPathException e)
            {
                MessageBox.Show(string.Format("XPathException Handler: {0}", e), string.Format("Error Opening {0}", SettingFile));
                return "";
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Generic Error Handler: {0}", e), string.Format("Error Opening {0}", SettingFile));
                return "";
            }
            return strFile2Save;
        }

        /// <summary>
        /// Returns false here and writes no d file.
        /// </summary>
        public virtual bool DoDFile()
        {
            return false;
        }

        /// <summary>
        /// Returns an empty message, which callers of validateData read as no problems.
        /// </summary>
        public virtual StringBuilder validateDMap()
        {
            return new StringBuilder();
        }
        
        /// <summary>
        /// Returns a one-element array whose only entry is null.
        /// </summary>
        public virtual string[] getColumnAssignments()
        {
            return new string[1];
        }

        /// <summary>
        /// Reads a fresh copy of the setting file, not optionVars. An element with a Selected
        /// attribute gives "Selected:value", with "-9999" put in for an empty value; otherwise it
        /// gives its plain value, and "" when no element has that name. For example, Selected="2"
        /// with no text gives "2:-9999".
        /// </summary>
        public string getXmlSetValue(string sVarCode)
        {
            XmlDocument xdoc = loadXmlOptionDoc();
            XPathNavigator nv = xdoc.CreateNavigator();
            XPathNavigator nvVar = nv.SelectSingleNode("//" + sVarCode);
            if (nvVar != null)
            {
                string sSelect = nvVar.GetAttribute("Selected", "");
                if (string.IsNullOrEmpty(sSelect)) return nvVar.Value.ToString();
                sSelect = sSelect + ":" + (string.IsNullOrEmpty(nvVar.Value.ToString()) ? "-9999" : nvVar.Value.ToString());
                return sSelect;
            }
            else return "";
        }

        /// <summary>
        /// Loads SettingFile, or the default Sysdata\Setting.xml when the name is empty or the file
        /// is missing; load errors reach the caller.
        /// </summary>
        public XmlDocument loadXmlOptionDoc()
        {
            string sOptFile = "";
            XmlDocument xDoc = new XmlDocument();
            if (string.IsNullOrEmpty(SettingFile) || !File.Exists(SettingFile))
                sOptFile = CMiscellaneous.getBMDS_HOME() + "Sysdata\\Setting.xml";
            else
                sOptFile = SettingFile;
            xDoc.Load(sOptFile);
            return xDoc;
        }

        /// <summary>
        /// Column variables return their value as it is. Others return "Selected:Value" when
        /// Selected is set, so Selected "1" with Value "0.1" gives "1:0.1". An unknown code shows
        /// an error box and returns "".
        /// </summary>
        public string getVarValue(string sVarCode)
        {
            try
            {
                if (optionVars[sVarCode].Location.Contains("Col"))
                    return optionVars[sVarCode].Value;
                if (string.IsNullOrEmpty(optionVars[sVarCode].Selected))
                    return optionVars[sVarCode].Value;
                return optionVars[sVarCode].Selected + ":" + optionVars[sVarCode].Value;
            }
            catch (Exception e)
            {
                MessageBox.Show(sVarCode + " " + e.Message, "Error Reading Value");
                return "";
            }
        }

        /// <summary>
        /// Does nothing here.
        /// </summary>
        public virtual void popArrayFromData(double[,] aDouble)
        {
            ;
        }

        /// <summary>
        /// Returns a new 1 by 1 array holding 0.
        /// </summary>
        public virtual double[,] popDArrayFromData()
        {
            return new double[1,1];
        }


        /// <summary>
        /// Fills m_aColHeaders from dataMap's "Header" when dataMap has entries; otherwise it takes
        /// the element names below the first Datarows node of xDocDataFile and counts Datarows into
        /// mnObservations. It then copies caption, value and data type from the setting element of
        /// each column code. XPath and XML errors give false; other exceptions reach the caller.
        /// </summary>
        public bool popColumnValuesFromData(object[,] oCol, XmlDocument xDocSetFile)
        {
            bool bRtn = true;
            XPathNavigator nav, child;
            int i = 0;
            try
            {
                if (dataMap.Count > 0)
                {
                    List<string> lstCol;
                    // The first key containing "Header" supplies the headers and the loop stops
                    // there.
                    foreach (string sObs in dataMap.Keys)
                    {
                        lstCol = dataMap[sObs];
                        if (sObs.Contains("Header"))
                        {
                            m_aColHeaders = new string[dataMap[sObs].Count + 1];
                            for (i = 0; i < lstCol.Count; ++i)
                            {
                                m_aColHeaders[i] = lstCol[i];
                            }
                            m_aColHeaders[i] = "";
                            break;
                        }
                    }
                    
                }
                else
                {
                    nav = xDocDataFile.CreateNavigator();
                    //# of experiments
                    mnObservations = nav.Select("/BMDSdata/Datarows").Count;

                    child = nav.SelectSingleNode("//Datarows");
                    // Takes every element below the first Datarows node, nested ones included, in
                    // document order; only that first row supplies the header names.
                    XPathNodeIterator nodeiter = child.SelectDescendants(XPathNodeType.Element, false);
                    m_aColHeaders = new string[nodeiter.Count + 1];
                    while (nodeiter.MoveNext())
                    {
                        m_aColHeaders[i] = nodeiter.Current.Name;
                        ++i;
                    }
                    string empStr = "";
                    m_aColHeaders[i] = new string(empStr.ToCharArray());
                    
                }
                nav = xDocSetFile.CreateNavigator();
                child = nav.SelectSingleNode("//Columns");
                for (i = 0; i < oCol.GetLength(0); ++i)
                {
                    // Each code is looked up anywhere in the document, and its element name must
                    // also be a key of optionVars.
                    child = nav.SelectSingleNode("//" + oCol[i, 0]);
                    if (child != null)
                    {
                        optionVars[child.Name].Caption = child.GetAttribute("Caption", "");
                        optionVars[child.Name].Value = child.Value;
                        optionVars[child.Name].DataType = child.GetAttribute("DataType", "");
                        // Selected comes from the column table's second cell, not from the setting
                        // file.
                        optionVars[child.Name].Selected = oCol[i, 1].ToString();
                    }
                }
            }
            catch (XPathException e)
            {
                bRtn = false;
            }
            catch (System.Xml.XmlException e)
            {
                bRtn = false;
            }


            return bRtn;
        }

        /// <summary>
        /// For each code in aObj's first column, copies the caption from the first element with
        /// that name and, when the element has SelectOpt, copies SelectOpt and Selected. The result
        /// is false in every case, and InitVariables does not check it.
        /// </summary>
        public bool popValuesFromOptionFile(object[,] aObj, XmlDocument xDocSetFile)
        {
            bool bRtn = false;
            StringBuilder sb = new StringBuilder();
            StringBuilder sbS = new StringBuilder();
            XPathNavigator child;
            XPathNavigator nav = xDocSetFile.CreateNavigator();
            for(int nDim = aObj.GetLength(0), i=0; i < nDim; ++i)
            {
                child = nav.SelectSingleNode("//"+aObj[i,0]);
                if ( child != null )
                {
                    optionVars[child.Name].Caption = child.GetAttribute("Caption","");
                    // An entry with a non-empty State keeps its current Value; only its caption
                    // and selection are refreshed.
                    if (string.IsNullOrEmpty(optionVars[child.Name].State))
                    {
                        optionVars[child.Name].Value = child.Value;
                    }
                    sb.Remove(0, sb.Length);
                    sb.Append(child.GetAttribute("SelectOpt", ""));
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        optionVars[child.Name].SelectOpt = sb.ToString();
                        sbS.Remove(0, sbS.Length);
                        sbS.Append(child.GetAttribute("Selected", ""));
                        optionVars[child.Name].Selected = sbS.ToString();
                    }
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Counts column variables whose value is a known header (positive) and those whose value
        /// is not (negative); an empty value counts as positive because the headers end with "".
        /// Only entries whose Location is exactly "Col" are counted. m_aColHeaders must be filled
        /// first, or Array.IndexOf throws.
        /// </summary>
        public bool validateSetfileVsData()
        {
            bool bRtn = false;
            if (string.IsNullOrEmpty(DataFile) || string.IsNullOrEmpty(SettingFile))
                return bRtn;
            else
            {
                int ngNegative = 0;
                int ngPositive = 0;
                foreach (string vKey in optionVars.Keys)
                {
                    if (optionVars[vKey].Location == "Col")
                    {
                        if (Array.IndexOf(m_aColHeaders, optionVars[vKey].Value) < 0)
                            ngNegative++;
                        else
                            ngPositive++;
                    }
                }
                // Dichotomous groups need positive - negative >= 2. Continuous needs more than 2
                // or exactly -1, so 4 found and 1 missing gives 3 and passes. Nested and
                // repeated-measures groups need at least one found and none missing, and any other
                // group gives false.
                if (GroupName == "Dichotomous" || GroupName == "Dichotomous_Alternative")
                    bRtn = (ngPositive - ngNegative) >= 2;
                else if (GroupName == "Continuous")
                    bRtn = (((ngPositive - ngNegative) > 2) || ((ngPositive - ngNegative) == -1));
                else if (GroupName == "Nested_Dichotomous")
                    bRtn = (ngPositive > 0 & ngNegative == 0);
                else if (GroupName == "Rptd_Resp_Measures")
                    bRtn = (ngPositive > 0 & ngNegative == 0);
                return bRtn;
            }
        }

        /// <summary>
        /// Checks the data columns named in aVar and copies their numeric cells into validDMap. It
        /// returns the messages it collects; an empty result means the mapped columns are usable,
        /// and mnObservations is then their common count of filled rows.
        /// </summary>
        public StringBuilder validateData(string[] aVar)
        {
            if (validDMap != null && validDMap.Count > 0)
                validDMap.Clear();
           
            StringBuilder sbMessage = new StringBuilder("");
            Dictionary<string, int> dictAvail = new Dictionary<string, int>();
            Dictionary<string, int> dictNA = new Dictionary<string, int>();
            int nColCount = aVar.GetLength(0);
            // process the column headers
            int i, j, k, ncTemp;
            Dictionary<string, int> mapping;

            // m_aColHeaders must already be filled by popColumnValuesFromData. Its trailing "" is
            // skipped by the empty check.
            for (i = 0; i < m_aColHeaders.GetLength(0); ++i)
            {
                try
                {
                    if (!string.IsNullOrEmpty(m_aColHeaders[i].ToString().Trim()))
                        dictAvail.Add(m_aColHeaders[i].ToString(), i);
                }
                catch (Exception e)
                {
                    // A repeated header name lands here, however often it repeats. A header that is
                    // also a variable name makes the next loop's Add throw, and that is reported as
                    // a duplicate.
                    dictNA[m_aColHeaders[i].ToString()] = i;
                }
            }

            i = 0;
            j=0;
            k = 0;
            mapping = new Dictionary<string, int>();

            for (ncTemp = 0; ncTemp < nColCount; ++ncTemp)
            {
                try
                {
                    // Add throws when a variable name equals a repeated header or an earlier
                    // variable name. For example, {"Dose", "N", "Dose"} fails on the third entry
                    // and reports "Dose".
                    dictNA.Add(aVar[ncTemp], ncTemp);

                    k = dataMap["Header"].IndexOf(aVar[ncTemp]);
                    if (k > -1)
                    {
                        mapping.Add(dataMap["Header"][k], k);
                        // j keeps the highest mapped column index and bounds both column loops
                        // below.
                        j = Math.Max(j, k);
                        if(dataMap.Count>1)
                            i = Math.Max(i, dataMap[1.ToString()].Count);
                    }
                }
                catch (Exception e)
                {// This means there are one set of duplicate/similar column names used for two variables which should not be.
                    sbMessage.Append(string.Format("BMDS cannot determine which column to use.  Revise the duplicate column name [{0}], re-specify the columns in the Options Screen, and try again.\n", aVar[ncTemp]));
                    break;
                }
            }

            if (sbMessage.Length == 0)
            {

                object oTemp = null;
                Dictionary<string, CnDxRowCnt> rcDct = new Dictionary<string, CnDxRowCnt>();
                int nX = -1;
                int nRowCnt = 0;
                double dTemp = 0.0;
                CnDxRowCnt cndxCol = null;
                List<string> cndxLst;
                int nCDx = 0;
                // For each mapped column up to j, counts rows from "1" on until the first blank
                // cell: "0", "10", "", "50" gives 2.
                while(nCDx <= j)
                {
                    if (!mapping.ContainsKey(dataMap["Header"][nCDx]))
                    {
                        nCDx++;
                        continue;
                    }
                    nX = mapping[dataMap["Header"][nCDx]];
                    if (nX > -1)
                    {
                        cndxCol = new CnDxRowCnt();
                        cndxCol.NDx = nX;
                        if (rcDct.ContainsKey(dataMap["Header"][nCDx]))
                            rcDct[dataMap["Header"][nCDx]] = cndxCol;
                        else
                            rcDct.Add(dataMap["Header"][nCDx], cndxCol);
                        nRowCnt = 0;
                        for (int nRow = 1; nRow < dataMap.Count; ++nRow)
                        {
                            oTemp = dataMap[nRow.ToString()][nX];
                            if (oTemp != null && !string.IsNullOrEmpty(oTemp.ToString()))
                            {
                                nRowCnt++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        rcDct[dataMap["Header"][nCDx]].NRows = nRowCnt;
                    }
                    nCDx++;
                }
                nRowCnt = 0;
                // Every mapped column must have the same count. The reference is the first
                // non-zero count, so counts of 5, 5 and 4 give the message. A column with 0 rows
                // met before any non-zero count is passed over.
                foreach (string key in rcDct.Keys)
                {
                    if (rcDct[key].NRows != nRowCnt && nRowCnt == 0)
                        nRowCnt = rcDct[key].NRows;
                    else if (rcDct[key].NRows != nRowCnt)
                    {
                        sbMessage.Append("One or more dataset rows are missing values.  ");
                        sbMessage.Append("Enter valid data for any blank cells in the mapped columns.  ");
                        sbMessage.Append("Refer to the Options Screen to view the mapped columns for the dataset.\n");
                        break;
                    }
                }

                if (sbMessage.Length > 0)
                    return sbMessage;

                // mnObservations takes the common count even when some cells fail the number check
                // below.
                mnObservations = nRowCnt;
                i = nRowCnt - 1;

                cndxLst = null;

                // Each mapped column gets its list in header order. A cell that does not parse as
                // a double under the current culture gives a message with its one-based row and
                // header and is left out, so the lists can differ in length when messages are
                // returned.
                for (i = 0; i <= j; ++i)
                {
                    if (!mapping.ContainsKey(dataMap["Header"][i]))
                        continue;
                    validDMap.Add(dataMap["Header"][i], new List<string>());
                    cndxLst = validDMap[dataMap["Header"][i]];
                    for (k = 0; k < rcDct[dataMap["Header"][i]].NRows; ++k)
                    {
                        
                        {
                            oTemp = dataMap[(k+1).ToString()][i];
                            if (oTemp == null || string.IsNullOrEmpty(oTemp.ToString()))
                            {
                                sbMessage.Append(string.Format("Invalid value in row {0}, column [{1}].\n", k + 1, dataMap["Header"][i]));
                                continue;
                            }
                            if (!double.TryParse(oTemp.ToString(), out dTemp))
                            {
                                sbMessage.Append(string.Format("Invalid value in row {0}, column [{1}].\n", k + 1, dataMap["Header"][i]));
                                continue;
                            }
                            cndxLst.Add(oTemp.ToString());
                        }
                    }

                }
               
            }
            return sbMessage;
        }
    }
}

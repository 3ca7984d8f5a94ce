/*
 * Parses one model's text output file into two stores. adOutVar holds scalar entries keyed by code
 * name, and each entry's Value is filled from the first line that matches it. adArrVars holds
 * tables as lists of cell rows under a normalized header. Lines are matched through
 * ClookOut.adLookUp, which maps label text to code names; every code name the lookup can return
 * must be a key in adOutVar, which the constructors fill through ClookOut.initVars, because
 * entries are indexed directly. Construct the parser, call getOutData2Array, then read adOutVar
 * and getArrVars; the msLine field carries the current line to getDescFromKey while reading.
 */
using System;
using BMDS20;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

using System.Collections;


namespace BMDS20
{
    public class CoutParser
    {
        private enum eReg
        {
            name,
            value
        }
        public enum varNdx
        {
            DESC,
            VALUE,
            DATATYPE,
            CODENAME,
            SMARKS
        }
        /// <summary>
        /// Set to the model's observation count plus one, and forced to 6 when it is still zero at
        /// parse time; the parse itself does not read it otherwise.
        /// </summary>
        private int mnDose;
        private string msGraphFile = "";
        private string msModel = "";
        private string msOutFile = "";
        private string msDataFile = "";
        private string msOptionFile = "";
        /// <summary>
        /// Four slots, so the accessors accept index 0 to 3 and throw IndexOutOfRangeException
        /// outside that range.
        /// </summary>
        private int[] aExpoModelRun = new int[4];
        private string msGroupName = "";
        private bool bExpoGrouped = false;
        private System.IO.StreamReader msr;
        /// <summary>
        /// The current trimmed line of the file; getDescFromKey reads it, so that method gives
        /// meaningful results only while getOutData2Array is reading.
        /// </summary>
        private string msLine;
        /// <summary>
        /// Maps a header with tildes turned into spaces to the rows captured under it. Row 0 is
        /// whatever line first matched the header's markers.
        /// </summary>
        private IDictionary<string, List<List<string>>> adArrVars = new Dictionary<string, List<List<string>>>();
        /// <summary>
        /// Scratch for one "name = value ... name = value" line; nine rows hold the nine pieces
        /// such a line may be split into.
        /// </summary>
        private string[,] regexArr = new string[9, (int)eReg.value + 1];

        /// <summary>
        /// Prefilled by ClookOut.initVars with an entry per code name. A non-empty Value is never
        /// overwritten by the parser, so the first occurrence in the file wins.
        /// </summary>
        public IDictionary<string, COutVars<string>> adOutVar = new Dictionary<string, COutVars<string>>();
        public CoutParser()
        {

            this.mnDose = 0;
            this.msOutFile = "";
            this.msModel = "";
            this.msGraphFile = "";
            this.msDataFile = "";
            this.msOptionFile = "";
            ClookOut.initVars(ref this.adOutVar);
            
        }

        public CoutParser(CBMDSModel oModel)
        {
            // One more than the model's observation count, e.g. 5 observations give 6.
            this.mnDose = oModel.mnObservations + 1;
            this.msModel = oModel.ModelName;
            this.msOutFile = oModel.OutFile;
            this.msGraphFile = oModel.GraphFile;
            this.msDataFile = oModel.DataFile;
            this.msOptionFile = oModel.SettingFile;
            this.msGroupName = oModel.GroupName;

            ClookOut.initVars(ref this.adOutVar);
           
        }

        public void setExpoModelRun(int index, int nVal)
        {
            this.aExpoModelRun[index] = nVal;
        }

        public int getExpoModelRun(int index)
        {
            return this.aExpoModelRun[index];
        }

        public int getArrVarsLen() { return adArrVars.Count; }

        /// <summary>
        /// Expects the normalized header, with tildes already turned into spaces; returns null
        /// rather than throwing when the header is absent.
        /// </summary>
        public List<List<string>> getArrVars(string sKey)
        {
            if (this.adArrVars.ContainsKey(sKey))
                return (this.adArrVars[sKey]);
            else
                return null;
        }

        public bool ExpoGrouped
        {
            get
            {
                return this.bExpoGrouped;
            }
            set
            {
                this.bExpoGrouped = value;
            }
        }

        public string sGroupName
        {
            get
            {
                return this.msGroupName;
            }
            set
            {
                this.msGroupName = value;
            }
        }

        public string sOptionFile
        {
            get
            {
                return this.msOptionFile;
            }
            set
            {
                this.msOptionFile = value;
            }

        }

        public string sDataFile
        {
            get
            {
                return this.msDataFile;
            }
            set
            {
                this.msDataFile = value;
            }

        }
        public int nDose
        {
            get
            {
                return this.mnDose;
            }
            set
            {
                this.mnDose = value;
            }
        }

        public string sOutFile
        {
            get
            {
                return this.msOutFile;
            }
            set
            {
                this.msOutFile = value;
            }
        }

        public string sModel
        {
            get
            {
                return this.msModel;
            }
            set
            {
                this.msModel = value;
            }
        }

        public string sGraphFile
        {
            get
            {
                return this.msGraphFile;
            }
            set
            {
                this.msGraphFile = value;
            }
        }

        public int getOutVarLen()
        {
            return this.adOutVar.Count;
        }

        /// <summary>
        /// Exact, case-sensitive match of the whole text against the lookup keys; returns the
        /// mapped code name, or "" when there is no match.
        /// </summary>
        private string doLookUp(string sLook)
        {
            string sRet = "";
            if (ClookOut.adLookUp.ContainsKey(sLook))
            {
               return (ClookOut.adLookUp[sLook]);
            }


            return sRet;
        }
        /// <summary>
        /// Returns the code name for the first lookup key, in dictionary enumeration order, that
        /// the text starts with; returns "" when none matches or the text is null or empty.
        /// </summary>
        private string doSubstrKey(string sSearch)
        {
            if(!string.IsNullOrEmpty(sSearch))
            {
                foreach (string sKey in ClookOut.adLookUp.Keys)
                {
                    // When the text contains '=', the part before it must be exactly as long as
                    // the key. For example, key "AIC" matches "AIC=5" but is skipped for "AICc=5"
                    // because "AICc" has length 4.
                    if (sSearch.Contains(sKey) && sSearch.IndexOf(sKey) == 0)
                    {
                        if (sSearch.IndexOf('=') > -1)
                        {
                            if (!(sSearch.Substring(0, sSearch.IndexOf('=')).Length == sKey.Length))
                            {
                                continue;
                            }
                        }
                        
                        return (ClookOut.adLookUp[sKey]);
                    }
                }
            }
            return ("");
        }

        /// <summary>
        /// Reverse lookup: finds a label text that maps to the given code name and also appears in
        /// the current msLine; returns "" if none does.
        /// </summary>
        private string getDescFromKey(string sKey)
        {
            if (!string.IsNullOrEmpty(sKey))
            {
                foreach (string sDesc in ClookOut.adLookUp.Keys)
                {
                    if (ClookOut.adLookUp[sDesc] == sKey && msLine.Contains(sDesc))
                        return (sDesc);
                }
            }
            return ("");
        }

        /// <summary>
        /// Returns false when the file path is empty, the file is missing, reading throws, or
        /// adOutVar is empty; otherwise returns true. Each line is tried in turn as a single "name
        /// = value" pair, as several pairs on one line, as a table row while a table is open, and
        /// finally as a label followed by its value.
        /// </summary>
        public bool getOutData2Array()
        {
            if (string.IsNullOrEmpty(msOutFile)) return (false);
            if (!File.Exists(msOutFile))
            {
                return (false);
            }
            

            if (mnDose == 0) mnDose = 6;
            int nLines = 0, nRow, nCol, nSeparators, nRows, nBlankLines;
            int nArrCount = nCol = nSeparators = nRows = nRow = nBlankLines = nLines = 0;
            int nMaxCol = 0;
            bool bByArray = false; 
            bool bArrInHeaders = false;
            string sHeaders = "";
            string sArrMarkers = "";
            string sUpperLine = "";
            string sLine = "";
            string sHeaderKey = "";
            double dDum = 0.0;
            List<string> iarrList;
            char[] cArrTildes = new char[] { '~' };
            char[] cArrSplits = new char[] { '=',':' };
            COutVars<string> oTempOut = new COutVars<string>();
            // A table stops taking rows once this many blank lines have been counted without a
            // data row between them: 2 for Exponential models and 3 for the others.
            int nMaxBlankLines = 0;
            

            try
            {
                
                if (msModel.Contains("Exponential"))
                {
                    nMaxBlankLines = 2;
                }
                else
                    nMaxBlankLines = 3;
               
                string[] sArr;
                string[] sArrVars, sArrMarks;
                System.Text.StringBuilder reHeaderSB = new System.Text.StringBuilder();
                System.Text.StringBuilder sbLook = new System.Text.StringBuilder();
                msr = new System.IO.StreamReader(msOutFile);
                while ((msLine = msr.ReadLine()) != null)
                {

                    nLines++;
                    // Trimming first means a line of only spaces counts as blank; blank lines are
                    // counted only while a table is open.
                    msLine = msLine.Trim();
                    if (String.IsNullOrEmpty(msLine))
                    {
                        if (bByArray)
                            nBlankLines++;

                        continue;
                    }
                    sbLook.Remove(0, sbLook.Length);
                    // Splits on both '=' and ':', so "AIC = 12.3" and "AIC: 12.3" each give the
                    // two parts "AIC " and " 12.3".
                    sArr = msLine.Split(cArrSplits);
                    if (sArr.Length == 2)
                    {
                        sbLook.Append(doLookUp(sArr[(int)eReg.name].Trim()));
                        if (String.IsNullOrEmpty(sbLook.ToString()))
                        {
                            // A name ending in '>' or '<' is retried as a prefix match, and its
                            // value is then cut from the full line starting one character past the
                            // entry's Desc. This keeps any further '=' or ':' in the rest of the
                            // line.
                            if ((sArr[(int)eReg.name].Trim().EndsWith(">") || sArr[(int)eReg.name].Trim().EndsWith("<")))
                            {
                              
                                    sbLook.Append(doSubstrKey(sArr[(int)eReg.name].Trim()));
                                    if(sbLook.Length>0) sArr[(int)eReg.value] = msLine.Substring(adOutVar[sbLook.ToString()].Desc.Length + 1);
                            }
                        }
                        // Fills the entry only when it is still empty and then closes any open
                        // table. An entry that is already filled, or a name with no match, falls
                        // through to the header checks below.
                        if (!String.IsNullOrEmpty(sbLook.ToString()) && String.IsNullOrEmpty(adOutVar[sbLook.ToString()].Value))
                        {
                            // For the RISK entry, the value text "Estimated standard deviations"
                            // is stored as the short marker "SD".
                            if (sbLook.ToString() == "RISK" && sArr[(int)eReg.value].Trim().Contains("Estimated standard deviations"))
                            {
                                adOutVar[sbLook.ToString()].Value = "SD";
                            }
                            else
                                 adOutVar[sbLook.ToString()].Value = sArr[(int)eReg.value].Trim();
                            if (bByArray) bByArray = false;
                            continue;
                        }

                        
                    }
                    else if( sArr.Length > 2)
                    {
                        // More than nine pieces would run past the nine-row scratch, so such lines
                        // are dropped.
                        if (sArr.Length > 9) continue;
                        // Clears every scratch row so that names and values from the previous line
                        // cannot leak into this one.
                        for (int i = 0; i < this.regexArr.GetLength(0); i++)
                        {
                            regexArr[i, (int)eReg.value] = null;
                            regexArr[i, (int)eReg.name] = null;

                        }
                        // Piece 0 is the first name, and the last piece is the last value. When a
                        // middle piece, once massaged, splits on '~' into exactly two parts, the
                        // first part becomes the previous name's value and the second becomes the
                        // next name.
                        for (int i = 0; i < sArr.Length; i++)
                        {
                            if (i == 0)
                            {
                                this.regexArr[i, (int)eReg.name] = sArr[i].Trim();
                                continue;
                            }
                            reHeaderSB.Remove(0, reHeaderSB.Length);
                            reHeaderSB.Append(CMiscellaneous.massageLine(sArr[i].Trim()));
                            sArrVars = reHeaderSB.ToString().Split(cArrTildes);
                            if (sArrVars.Length == 2)
                            {
                                this.regexArr[i - 1, (int)eReg.value] = sArrVars[(int)eReg.name].Trim();
                                this.regexArr[i, (int)eReg.name] = sArrVars[(int)eReg.value].Trim();
                            }
                            if (sArr.Length - i == 1)
                            {
                                this.regexArr[i - 1, (int)eReg.value] = sArr[i].Trim();
                                continue;
                            }
                        }

                        nCol = nMaxCol = 0;
                        // Each named row found in the lookup fills its still-empty entry. Rows
                        // with no name are counted in nCol, and each entry filled is counted in
                        // nMaxCol.
                        for (int i = 0; i < this.regexArr.GetLength(0); i++)
                        {
                            // The second test adds nothing to the first: the row is counted only
                            // when its name is null.
                            if (regexArr[i, (int)eReg.name] == null && String.IsNullOrEmpty(this.regexArr[i, (int)eReg.name]))
                            {
                                nCol++;
                                continue;
                            }
                            sbLook.Remove(0, sbLook.Length);
                            sbLook.Append(doLookUp(this.regexArr[i, (int)eReg.name]));
                            if (!String.IsNullOrEmpty(sbLook.ToString()))
                            {
                                if (String.IsNullOrEmpty(adOutVar[sbLook.ToString()].Value))
                                {
                                    adOutVar[sbLook.ToString()].Value = (this.regexArr[i, (int)eReg.value] ?? "").Trim();
                                    nMaxCol++;
                                    if (bByArray) bByArray = false;
                                }

                                continue;

                            }
                        }
                        // An empty slot means fewer pairs than the scratch holds were on the line,
                        // and the line is then dropped without falling through to the table
                        // handling below.
                        if (nCol > 0)
                            continue;
                        if (nMaxCol > 0)
                        {
                            nMaxCol = 0;
                            continue;
                        }


                    }

                    // Normalizes the whole line with tildes turned into spaces, so it can match a
                    // table header or a label in the lookup as a complete string.
                    reHeaderSB.Remove(0, reHeaderSB.Length);
                    reHeaderSB.Append(CMiscellaneous.massageLine(msLine));
                    reHeaderSB.Replace("~ ", " ");
                    reHeaderSB.Replace(" ~", " ");
                    reHeaderSB.Replace("~", " ");
                    sbLook.Append(doLookUp(reHeaderSB.ToString()));

                    // Applies only after the open table has taken at least one line; an earlier
                    // header match cannot end it.
                    if (bByArray && nRows > 0)
                    {
                        if (this.adOutVar.ContainsKey(sbLook.ToString()))
                        {
                            sHeaderKey = CMiscellaneous.massageLine(sHeaders);
                            sHeaderKey = sHeaderKey.Replace("~", " ");
                            if (this.adArrVars.Keys.Contains(sHeaderKey) && adArrVars[sHeaderKey].Count > 0)
                            {
                                // a known header ends the table once it already holds rows
                                bByArray = false;
                                sHeaders = string.Empty;
                            }
                        }
                    }

                    // While a table is open, every non-blank line is consumed here and never
                    // reaches the label matching below.
                    if (bByArray)
                    {
                        nSeparators = 0;
                        sUpperLine = msLine.ToUpper();


                        nRows++;
                        // Lines are skipped until one whose upper-cased text contains one of the
                        // '~'-separated markers and no "**"; that line becomes the table's header
                        // row and starts capture.
                        if (!bArrInHeaders)
                        {
                            nCol = 0;
                            sArrMarks = sArrMarkers.Split(new char[] { '~' });
                            if (!string.IsNullOrEmpty(sArrMarks[0]) && sArrMarks.Length != 0)
                            {
                                for (int i = 0; i < sArrMarks.Length; i++)
                                {
                                    if(sUpperLine.Contains(sArrMarks[i]) && !sUpperLine.Contains("**"))nCol++;
                                }
                            }
                            bArrInHeaders = (nCol > 0);

                        }
                        // Rows are stored only while fewer than nMaxBlankLines blank lines have
                        // built up. After that, lines are consumed but ignored until a pair line
                        // or a new header ends the table.
                        if (bArrInHeaders && nBlankLines < nMaxBlankLines)
                        {
                            
                            sLine = CMiscellaneous.massageLine(msLine);
                            sArrVars = sLine.Split( new char[]{'~'});
                            nRow = sArrVars.Length;
                            // In "Tests of Interest", a short row of fewer than 4 cells after one
                            // blank line counts as a second blank line, which brings the table's
                            // end closer.
                            if (nRow < 4 && nBlankLines == 1 && sHeaders.Contains("Tests of Interest"))
                            {
                                nBlankLines++;
                                continue;
                            }
                            if (!String.IsNullOrEmpty(sArrVars[0]))
                            {

                                // Tracks the widest row of "Estimated Values of Interest"; a
                                // narrower row later gets an empty first cell so its values line
                                // up with the wider rows.
                                if(sHeaders== "Estimated Values of Interest")nMaxCol = Math.Max(nMaxCol, nRow);

                                if (nRow >= 1)
                                {

                                    iarrList = new List<string>();
                                    for (int i = 0; i < nRow; i++)
                                    {
                                        // On the marker row of an "Asymptotic" table, nCol is
                                        // above zero and the label "Parameters" is put in front of
                                        // the first cell.
                                        if (sHeaders.Contains("Asymptotic") && (i == 0 && nCol > 0))
                                        {
                                            iarrList.Add("Parameters");
                                        }
                                        // Counts cells that look like rule or label text: a '-' in
                                        // a cell that is not a number, or any '=' or '_'. A value
                                        // such as "-1.5" parses as a number and is not counted.
                                        if ((sArrVars[i].Contains("-") && !double.TryParse(sArrVars[i], out dDum)) || sArrVars[i].Contains("=")|| sArrVars[i].Contains("_"))
                                            nSeparators++;

                                        if (nMaxCol > nRow && i == 0) iarrList.Add("");

                                        iarrList.Add(sArrVars[i]);

                                    }
                                    if (nArrCount == 0) nArrCount = iarrList.Count;

                                    // A row made only of such cells, e.g. "----- -----", is a
                                    // ruling line and is not stored; it also does not reset the
                                    // blank-line count.
                                    if (nRow == nSeparators) continue;


                                    if (iarrList.Count > 0)
                                    {
                                        nBlankLines = 0;
                                    }
                                    // Skips a lone single cell under a table whose last stored row
                                    // was wider.
                                    if (nArrCount > iarrList.Count && iarrList.Count == 1)
                                    { // if there is no data
                                        continue;
                                    }
                                    // In these two tables, a row whose width differs from the last
                                    // stored row is skipped, so each stored row keeps the same
                                    // width.
                                    if (nArrCount != iarrList.Count && ( CMiscellaneous.massageLine(sHeaders).Contains("Tests of Interest") || CMiscellaneous.massageLine(sHeaders).Contains("Likelihoods of Interest")))
                                    {
                                        continue;
                                    }
                                    // Tables are keyed by the header text, so rows from a later
                                    // occurrence of the same header are appended to the existing
                                    // table.
                                    addToiArrVars(sHeaders, iarrList);

                                    nArrCount = iarrList.Count;
                                    // The "Combined" row of the bootstrap table also sets the
                                    // COMPVAL entry from its second cell.
                                    if (sHeaders == "Bootstrapping Results" && iarrList[0] == "Combined")
                                    {
                                        adOutVar["COMPVAL"].Value = iarrList[1];
                                    }
                                }
                            }
                            nCol = 0;
                        }
                        continue;
                    }

                    // A whole-line label match whose entry has DataType "Array" opens a table with
                    // that entry's Desc and Marks and resets every counter. The entry's Value is
                    // set to "Array". Other matches are ignored.
                    if (sbLook.Length > 0)
                    {
                        oTempOut = adOutVar[sbLook.ToString()];


                        if (oTempOut != null && oTempOut.DataType == "Array")
                        {

                            oTempOut.Value = "Array";
                            sArrMarkers = oTempOut.Marks;
                            sHeaders = oTempOut.Desc;
                            bByArray = true;
                            nRows = nMaxCol = 0;
                            sUpperLine = "";
                            sLine = "";
                            dDum = 0.0;
                            nSeparators = nBlankLines = nCol = nRow = nArrCount = 0;
                            bArrInHeaders = false;
                        }
                        continue;
                    }

                    sbLook.Remove(0, sbLook.Length);

                    sbLook.Append(this.doSubstrKey(msLine.Trim()));
                    // For "Dichotomous-Hill", a VPAR prefix match in the first 21 lines is
                    // ignored.
                    if (msModel == "Dichotomous-Hill" && sbLook.ToString() == "VPAR" && nLines< 22)
                    {
                        continue;
                    }
                    if (!String.IsNullOrEmpty(sbLook.ToString()))
                    {

                        oTempOut = null;
                        oTempOut = adOutVar[sbLook.ToString()];
                        if (oTempOut != null && !String.IsNullOrEmpty(oTempOut.Desc))
                        {
                            // Takes the value as the rest of the line after the entry's Desc, but
                            // only when a blank follows the Desc. For example, if Desc is
                            // "Chi-square" and the line is "Chi-square  4.2", the value becomes
                            // "4.2".
                            if (String.IsNullOrEmpty(oTempOut.Value) && (oTempOut.Desc.Length < msLine.Length && (String.IsNullOrEmpty(msLine.Substring(oTempOut.Desc.Length, 1).Trim()))))
                                oTempOut.Value = msLine.Substring(oTempOut.Desc.Length).Trim();
                            else if (String.IsNullOrEmpty(oTempOut.Value))
                            {
                                // When the line does not contain this entry's Desc, another label
                                // text mapped to the same code name is searched for in the line,
                                // and the value is cut from the line at that label's length.
                                if (msLine.IndexOf(oTempOut.Desc) == -1)
                                {
                                    reHeaderSB.Remove(0, reHeaderSB.Length);
                                    reHeaderSB.Append(this.getDescFromKey(sbLook.ToString()));
                                    if (reHeaderSB.Length> 0)
                                    {
                                        oTempOut.Value = msLine.Substring(reHeaderSB.Length);
                                    }
                                        
                                }
                            }

                        }

                        continue;
                    }

                }
            }
            catch (Exception ex)
            {
                // The reader is closed here and again in finally, and the message box means a
                // failed parse shows a dialog even in console runs.
                if (msr != null)
                {
                    msr.Close();
                } 
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally 
            {
                if (msr != null)
                {
                    msr.Close();
                }
            }
            // adOutVar is filled by the constructor, so this catches only a lookup setup that
            // produced no entries.
            if (adOutVar.Count == 0) return false;


            // Exponential runs also get an "Exponential AICs" table, built from "Likelihoods of
            // Interest", with one Model and AIC pair per numbered model row.
            if (sModel.Contains("Exponential"))
            {
                int nAIC_NDX=0;
                int i;
                int nGroupCnt = 0;
                List<string> iarrTemp = null;
                List<string> iarrArrayNames;
                List<List<string>> llExpo;
                List<List<string>> llTemp;

                List<List<string>> arrTemp;
                arrTemp = this.getArrVars("Likelihoods of Interest");


                if (arrTemp != null && arrTemp.Count > 0)
                {
                    System.Text.StringBuilder sbTemp = new System.Text.StringBuilder();
                    //gets the index for AIC value
                    for (int j = 0; j < arrTemp.Count; j++)
                    {
                        iarrArrayNames = arrTemp[j];
                        // Row 0 holds the column names; the last column whose name contains "AIC"
                        // gives the index used for every later row.
                        if (j == 0)
                            for (int k = 0; k < iarrArrayNames.Count; k++)
                            {
                                if (iarrArrayNames[k].Contains("AIC"))
                                    nAIC_NDX = k;
                            }
                        else
                        {
                            sbTemp.Remove(0, sbTemp.Length);
                            sbTemp.Append(sModel.Substring(sModel.Length - 1, 1));
                            // Groups a row only when its first cell is an integer and the model
                            // name does not end in a digit. A plain "Exponential" name groups; a
                            // name ending in, say, '3' does not.
                            if (int.TryParse(iarrArrayNames[0], out i) && !int.TryParse(sbTemp.ToString(), out i))
                            {
                                // if we have more than 1 exp model we will group all the exp models together
                                try
                                {
                                    // The first grouped row adds the key together with the header
                                    // row ["Model", "AIC"].
                                    if (nGroupCnt == 0)
                                    {
                                        iarrTemp = new List<string>();
                                        iarrTemp.Add("Model");
                                        iarrTemp.Add("AIC");

                                        llExpo = new List<List<string>>();
                                        llExpo.Add(iarrTemp);

                                        adArrVars.Add("Exponential AICs", llExpo);
                                        nGroupCnt++;

                                    }
                                    iarrTemp = new List<string>();
                                    iarrTemp.Add(iarrArrayNames[0]);
                                    iarrTemp.Add(iarrArrayNames[nAIC_NDX]);
                                    llExpo = new List<List<string>>();
                                    llExpo.Add(iarrTemp);

                                    // Once the key exists, this Add throws ArgumentException, and
                                    // the catch appends the row instead. Rows 1 and 2 with model
                                    // numbers 2 and 3 give [[Model, AIC], [2, aic2], [3, aic3]].
                                    adArrVars.Add("Exponential AICs", llExpo);
                                   
                                }
                                catch (ArgumentException)
                                { // key already exists...
                                    llTemp = adArrVars["Exponential AICs"];
                                    llTemp.Add(iarrTemp);
                                }
                            }
                        }
                    }
                    // Set only when at least one row was grouped; otherwise it keeps its earlier
                    // value.
                    if (nGroupCnt > 0) ExpoGrouped = true;
                }
            }

            return (true);
        }

        /// <summary>
        /// Appends the row to the table under the normalized key, creating the table on first use.
        /// Returns the number of distinct tables, not the number of rows.
        /// </summary>
        public int addToiArrVars(string sKey,List<string> iarrList)
        {
            // The same normalization as the header check in the parse loop, so tables stored here
            // can be found again there and through getArrVars.
            string sLook = CMiscellaneous.massageLine(sKey);
            sLook = sLook.Replace("~", " ");
            List<List<string>> larrList;
            try
            {
                larrList = new List<List<string>>();
                larrList.Add(iarrList);
                // Adding a key that already exists throws ArgumentException; the catch then
                // appends to the existing list, which is how repeated headers collect rows.
                adArrVars.Add(sLook, larrList);
            }
            catch (ArgumentException)
            { // key already exists...
                larrList = adArrVars[sLook];
                larrList.Add(iarrList);
            }
            return (adArrVars.Count);
        }
    }
}

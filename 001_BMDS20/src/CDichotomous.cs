using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

namespace BMDS20
{
    /// <summary>
    /// Dichotomous model group (dose, N, and incidence or percent positive). It writes the model
    /// input file and checks the data column assignments.
    /// </summary>
    public class CDichotomous : CBMDSModel
    {
        public CDichotomous():base()
        {
            GroupName = "Dichotomous";
        }

        public CDichotomous(DataGridView dataGridView1): base(dataGridView1)
        {
            GroupName = "Dichotomous";
        }

        public CDichotomous(Dictionary<string, List<string>> dMap) : base(dMap)
        {
            GroupName = "Dichotomous";
        }

        /// <summary>
        /// Line 5 is the number of observations; the option lines carry 0 where the nested
        /// group writes its litter covariate flag, and every parameter is written.
        /// </summary>
        public override bool DoDFile()
        {
            return writeDFile(this, "", "0", int.MaxValue);
        }

        /// <summary>
        /// Writes the input file of a dichotomous or nested model in CContinuous.DoDFile's order:
        /// model name, user notes, data file, out file, the observations followed by sLine5,
        /// "ITER RELF PARM BMDLC BMDC", "BMRT BMR sLsc COLEV" (BMRT Added gives 0, Extra 1), the
        /// specified values of the first nParms parameters (others -9999), a flag that is 1 when
        /// any is Initialized, their initialized values, the column names and the data rows. A
        /// percent positive column is written as incidence, N * PPOS / 100. Returns false on a
        /// validation message or any exception.
        /// </summary>
        public static bool writeDFile(CBMDSModel oModel, string sLine5, string sLsc, int nParms)
        {
            string sSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string[] aCols = oModel.getColumnAssignments();
            StreamWriter streamD = File.CreateText(oModel.DFilePath);
            try
            {
                StringBuilder sbIssues = oModel.validateDMap();
                if (sbIssues.Length > 0)
                {
                    if (!string.IsNullOrEmpty(oModel.DataFile))
                        sbIssues.Insert(0, string.Format("For dataset {0}\n\n", oModel.DataFile));
                    MessageBox.Show(sbIssues.ToString(), "Issue(s) Encountered", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    streamD.Close();
                    return false;
                }
                streamD.WriteLine(oModel.ModelName);
                streamD.WriteLine(oModel.getVarValue("USERNOTES"));
                // Spaces and '~' are dropped from the data file name, as CContinuous does.
                streamD.WriteLine(string.IsNullOrEmpty(oModel.DataFile) ? "UnsavedData" : oModel.DataFile.Replace(" ", "").Replace("~", ""));
                streamD.WriteLine(CMiscellaneous.replSpaceWithUnderscore(oModel.OutFile));
                streamD.WriteLine("{0}{1}", oModel.mnObservations, sLine5);
                streamD.WriteLine("{0} {1} {2} {3} {4}", oModel.getVarValue("ITER"), oModel.getVarValue("RELF").Replace(sSep, "."),
                    oModel.getVarValue("PARM").Replace(sSep, "."), oModel.getVarValue("BMDLC"), oModel.getVarValue("BMDC"));
                streamD.WriteLine("{0} {1} {2} {3}", oModel.getVarValue("BMRT") == "Added" ? "0" : "1",
                    oModel.getVarValue("BMR").Replace(sSep, "."), sLsc, oModel.getVarValue("COLEV").Replace(sSep, "."));

                // Parameters are the Advanced options after ITER, RELF and PARM, in the model
                // table's order; one with no selection counts as Default.
                StringBuilder sbSpec = new StringBuilder();
                StringBuilder sbInit = new StringBuilder();
                int nInit = 0;
                string[,] arrDvars = CMiscellaneous.popStrArrayFromDefaults(oModel.ModelName, "Advanced");
                for (int ndx = 0; ndx < arrDvars.GetLength(0) && nParms > 0; ndx++)
                {
                    varInfo vParm = oModel.optionVars[arrDvars[ndx, 0]];
                    if ("ITER:RELF:PARM".Contains(vParm.Name))
                        continue;
                    sbSpec.Append((vParm.Selected == "Specified" ? vParm.Value.Replace(sSep, ".") : "-9999") + " ");
                    sbInit.Append((vParm.Selected == "Initialized" ? vParm.Value.Replace(sSep, ".") : "-9999") + " ");
                    if (vParm.Selected == "Initialized")
                        nInit++;
                    nParms--;
                }
                streamD.WriteLine(sbSpec.ToString().Trim());
                streamD.WriteLine(nInit > 0 ? "1" : "0");
                streamD.WriteLine(sbInit.ToString().Trim());

                streamD.WriteLine(string.Join(" ", aCols));
                bool bPpos = oModel.optionVars.ContainsKey("PPOS") && aCols[2] == oModel.optionVars["PPOS"].Value;
                string[] aRow = new string[aCols.Length];
                for (int mn = 0; mn < oModel.mnObservations; mn++)
                {
                    for (int nc = 0; nc < aCols.Length; nc++)
                        aRow[nc] = oModel.validDMap[aCols[nc]][mn];
                    if (bPpos)
                        aRow[2] = (double.Parse(aRow[1]) * double.Parse(aRow[2]) / 100).ToString(CultureInfo.InvariantCulture);
                    streamD.WriteLine(string.Join(" ", aRow).Replace(sSep, "."));
                }
                streamD.Close();
            }
            catch (Exception ex)
            {
                streamD.Close();
                MessageBox.Show("File could not be written.\r\n\r\nException: " + ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Dose, N, then incidence, or percent positive when no incidence column is set.
        /// </summary>
        public override string[] getColumnAssignments()
        {
            string sIncd = getVarValue("INCD");
            return new string[] { getVarValue("DOSE"), getVarValue("NSUB"), string.IsNullOrEmpty(sIncd) ? getVarValue("PPOS") : sIncd };
        }

        public override StringBuilder validateDMap()
        {
            return validateColumns(this);
        }

        /// <summary>
        /// A message when there is no data or a column is not assigned, otherwise whatever
        /// validateData reports.
        /// </summary>
        public static StringBuilder validateColumns(CBMDSModel oModel)
        {
            string[] aCols = oModel.getColumnAssignments();
            if (oModel.dataMap.Count == 0 || Array.IndexOf(aCols, "") > -1)
                return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
            return oModel.validateData(aCols);
        }
    }//class
}//namespace

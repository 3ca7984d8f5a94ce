using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

namespace BMDS20
{
    /// <summary>
    /// Nested dichotomous model group: one row per litter (dose, litter-specific covariate,
    /// litter size, incidence). It writes the model input file and checks the data column
    /// assignments.
    /// </summary>
    public class CNested : CBMDSModel
    {
        public CNested():base()
        {
            GroupName = "Nested_Dichotomous";
        }

        public CNested(DataGridView dataGridView1): base(dataGridView1)
        {
            GroupName = "Nested_Dichotomous";
        }

        public CNested(Dictionary<string, List<string>> dMap) : base(dMap)
        {
            GroupName = "Nested_Dichotomous";
        }

        /// <summary>
        /// The dichotomous layout (CDichotomous.writeDFile) with line 5 "observations, dose
        /// groups, FLTS" (Control Group Mean gives 1, else 0) and the ULSC flag beside BMR. Five
        /// parameters plus one per dose group are written.
        /// </summary>
        public override bool DoDFile()
        {
            int nDoseGroups = calculateDoseGroups();
            return CDichotomous.writeDFile(this, string.Format(" {0} {1}", nDoseGroups, getVarValue("FLTS") == "Control Group Mean" ? "1" : "0"),
                getVarValue("ULSC"), nDoseGroups + 5);
        }

        public override string[] getColumnAssignments()
        {
            return new string[] { getVarValue("DOSE"), getVarValue("LSC"), getVarValue("NSUB"), getVarValue("INCD") };
        }

        public override StringBuilder validateDMap()
        {
            return CDichotomous.validateColumns(this);
        }
    }//class
}//namespace

using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Repeated-measures model group: each animal's response at several times, columns animal id,
    /// dose, time and response.
    /// </summary>
    public class CRepeatedMeasures : CBMDSModel
    {
        public CRepeatedMeasures() : base()
        {
            GroupName = "Rptd_Resp_Measures";
        }

        public CRepeatedMeasures(DataGridView dataGridView1) : base(dataGridView1)
        {
            GroupName = "Rptd_Resp_Measures";
        }

        public CRepeatedMeasures(Dictionary<string, List<string>> dMap) : base(dMap)
        {
            GroupName = "Rptd_Resp_Measures";
        }

        public CRepeatedMeasures(string sDat, string sSet) : base(sDat, sSet)
        {
            GroupName = "Rptd_Resp_Measures";
        }

        public override string[] getColumnAssignments()
        {
            return new string[] { getVarValue("ANID"), getVarValue("DOSE"), getVarValue("TIME"), getVarValue("RESP") };
        }

        /// <summary>
        /// Empty when there is no data or nothing is wrong with the four mapped columns.
        /// </summary>
        public override StringBuilder validateDMap()
        {
            if (dataMap == null || dataMap.Count == 0)
                return new StringBuilder();
            return validateData(getColumnAssignments());
        }
    }
}

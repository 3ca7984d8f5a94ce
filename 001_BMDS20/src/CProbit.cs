/*
 * Sets up the dichotomous model named "Probit". Each constructor assigns the name and then calls
 * InitProbit, which sets the inherited m_naOptionsRow to 5. The constructors that take a file path
 * set DataFile before they fill dataMap, and they fill it only when it is null or empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BMDS20;

namespace BMDS20
{
    public class CProbit : CDichotomous
    {
        public CProbit()
        {
            this.ModelName = "Probit";


            this.InitProbit();
        }
        public CProbit(string sDataFile)
        {
            this.ModelName = "Probit";
            this.DataFile = sDataFile;
            // The read happens only when no map is loaded yet, so a populated dataMap is kept.
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
            this.InitProbit();
        }

        public CProbit(DataGridView dataGridView1)
            : base(dataGridView1)
        {

            this.ModelName = "Probit";
            this.InitProbit();
        }

        public CProbit(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            this.ModelName = "Probit";
            this.InitProbit();
        }

        public CProbit(string sDataFile, string sSetFile)
        {
            this.ModelName = "Probit";
            this.SettingFile = sSetFile;
            this.DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
            this.InitProbit();
        }

        /// <summary>
        /// Produces "Probit-&gt;" followed by the base class's string form.
        /// </summary>
        public override string ToString()
        {
           return (this.ModelName + "->" + base.ToString());
        }

        /// <summary>
        /// Always returns true; the only work is setting the row value to 5.
        /// </summary>
        public bool InitProbit()
        {
            bool bRet = true;
            this.m_naOptionsRow = 5;
            return (bRet);
        }

    }
}

/*
 * Sets up the continuous model named "Power". Every constructor sets that name and calls
 * InitPower, which sets the inherited m_naOptionsRow to 7. The constructors that take a data file
 * set DataFile first and then read the data map only when it is null or empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BMDS20;

namespace BMDS20
{
    class CPower : CContinuous
    {
        public CPower()
        {
            this.ModelName = "Power";
            this.InitPower();
        }
        public CPower(string sDataFile)
        {
            this.ModelName = "Power";
            this.DataFile = sDataFile;
            // Skips reading when dataMap already holds entries, so an existing map is not
            // reloaded.
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
            this.InitPower();
        }
        public CPower(DataGridView dataGridView1)
            : base(dataGridView1)
        {

            this.ModelName = "Power";
            this.InitPower();
        }

        public CPower(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            this.ModelName = "Power";
            this.InitPower();
        }

        public CPower(string sDataFile, string sSetFile)
        {
            this.ModelName = "Power";
            this.SettingFile = sSetFile;
            this.DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
            this.InitPower();
        }

        /// <summary>
        /// Produces "Power-&gt;" followed by the text that CContinuous.ToString returns.
        /// </summary>
        public override string ToString()
        {
            return (this.ModelName + "->" + base.ToString());
        }

        /// <summary>
        /// Always returns true after assigning 7.
        /// </summary>
        public bool InitPower()
        {
            bool bRet = true;
            this.m_naOptionsRow = 7;
            return (bRet);
        }


    }
}

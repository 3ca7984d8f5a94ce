/*
 * Exponential variant of the continuous model. Every constructor sets ModelName to Exponential and
 * calls InitExponential, which sets m_naOptionsRow to 7. Constructors given a data file path fill
 * the data map through readDax2Datamap unless it already holds entries, and the two-argument form
 * also records a setting file. ToString puts the model name in front of the base text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMDS20
{
    class CExponential : CContinuous
    {
        public CExponential() : base() { ModelName = "Exponential"; this.InitExponential(); }
        public CExponential(string sDataFile)  : base()
        { 
            ModelName = "Exponential";
            DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0)
                this.readDax2Datamap();
            this.InitExponential();
        }
        public CExponential(DataGridView dataGridView1) : base(dataGridView1) { ModelName = "Exponential"; this.InitExponential(); }
        public CExponential(Dictionary<string, List<string>> dMap) : base(dMap) { ModelName = "Exponential"; this.InitExponential(); }

        /// <summary>
        /// Implicitly runs the parameterless base constructor, so GroupName is still set to
        /// Continuous.
        /// </summary>
        public CExponential(String sDataFile, String sSetFile)
        {
            ModelName = "Exponential";
            SettingFile = sSetFile;
            DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0)
                this.readDax2Datamap();
            this.InitExponential();
        }

        public override string ToString()
        {
            return ModelName + "->" + base.ToString();
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool InitExponential()
        {
            bool success = true;
            m_naOptionsRow = 7;
            return success;
        }
    }//class
}//namespace

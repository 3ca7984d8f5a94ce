/*
 * Sets up the continuous model named "Polynomial". Every constructor assigns that name and then
 * calls InitPolynomial, which sets the inherited field m_naOptionsRow to 14. The constructors that
 * take a data file set DataFile and then fill the data map only if it is still null or empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BMDS20;

namespace BMDS20
{
    class CPolynomial : CContinuous
    {
        public CPolynomial()
        {
            this.ModelName = "Polynomial";
            this.InitPolynomial();
        }
        public CPolynomial(string sDataFile)
        {
            this.ModelName = "Polynomial";
            this.DataFile = sDataFile;
            // Reads the data file into dataMap only when no map is present, so a map that is
            // already filled is kept as it is.
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
            this.InitPolynomial();
        }
        public CPolynomial(DataGridView dataGridView1)
            : base(dataGridView1)
        {

            this.ModelName = "Polynomial";
            this.InitPolynomial();
        }

        public CPolynomial(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            this.ModelName = "Polynomial";
            this.InitPolynomial();
        }

        public CPolynomial(string sDataFile, string sSetFile)
        {
            this.ModelName = "Polynomial";
            this.SettingFile = sSetFile;
            this.DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
            this.InitPolynomial();
        }

        /// <summary>
        /// Produces "Polynomial-&gt;" followed by the text of the CContinuous string form.
        /// </summary>
        public override string ToString()
        {
            return (this.ModelName + "->" + base.ToString());
        }

        
        /// <summary>
        /// Always returns true; its only effect is assigning 14.
        /// </summary>
        public bool InitPolynomial()
        {
            bool bRet = true;
            this.m_naOptionsRow = 14;
            return (bRet);
        }


    }
}

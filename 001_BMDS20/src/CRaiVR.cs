/*
 * Sets up the nested model named "Rai_and_Van_Ryzin". Each constructor sets that name and calls
 * InitRaiVR, which sets the inherited m_naOptionsRow to 15. The constructors that take a file path
 * read dataMap only when it is null or empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BMDS20;

namespace BMDS20
{
    public class CRaiVR : CNested
    {
        public CRaiVR()
        {
            this.ModelName = "Rai_and_Van_Ryzin";


            this.InitRaiVR();
        }
        public CRaiVR(string sDataFile)
        {
            this.DataFile = sDataFile;
            this.ModelName = "Rai_and_Van_Ryzin";
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
            this.InitRaiVR();
        }
        public CRaiVR(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            this.ModelName = "Rai_and_Van_Ryzin";
            this.InitRaiVR();
        }

        public CRaiVR(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            this.ModelName = "Rai_and_Van_Ryzin";
            this.InitRaiVR();
        }

       

        /// <summary>
        /// Chains to the parameterless constructor, which already sets the name and runs InitRaiVR.
        /// The body then sets the name again and runs InitRaiVR a second time after the files are
        /// assigned; the second run assigns the same value, 15.
        /// </summary>
        public CRaiVR(string sDataFile, string sSetFile)
            : this ()
        {
            this.SettingFile = sSetFile;
            this.DataFile = sDataFile;
            this.ModelName = "Rai_and_Van_Ryzin";
            
            // No read happens when dataMap already has entries.
            if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
            this.InitRaiVR();
        }

        /// <summary>
        /// Produces "Rai_and_Van_Ryzin-&gt;" followed by the CNested string form.
        /// </summary>
        public override string ToString()
        {
            return (this.ModelName + "->" + base.ToString());
        }


        public void InitRaiVR()
        {
            this.m_naOptionsRow = 15;
        }
    }
}

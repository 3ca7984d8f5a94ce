using System;
using System.IO;

namespace BMDS20
{
    /// <summary>
    /// What an options screen is opened for: the mode, the model and the files it works on.
    /// </summary>
    public class CRunParams
    {
        public eToDo doWhat = eToDo.run;
        public string Caption = "";
        public string DaxFile = "";
        public string ModelName = "";
        public string ModelGroup = "";
        private string msOptionFile = "";

        public string OptionFile
        {
            get { return msOptionFile; }
            set { msOptionFile = value; }
        }

        public bool daxExist()
        {
            return !string.IsNullOrEmpty(DaxFile) && File.Exists(DaxFile);
        }

        public bool optionExist()
        {
            return !string.IsNullOrEmpty(msOptionFile) && File.Exists(msOptionFile);
        }
    }
}

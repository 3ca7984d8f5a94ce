using System;

namespace BMDS20
{
    /// <summary>
    /// Slots of an option's string array. The v-names are the model tables' layout and the others
    /// the ten Berge layout; each keeps its own value because the ten Berge names are also written
    /// as XML attribute names.
    /// </summary>
    public enum VarNdx { Code, Value, State, DataType, Caption, SelectOpt, Selected, ToolTip, Location, vCode, vValue, vlocation, vLocColumn, vCaption, vDataType };

    /// <summary>
    /// One option variable. Each slot is read under either of its two names; a caller fills one
    /// and leaves the other "", so the two are joined. The array is copied.
    /// </summary>
    public class varInfo
    {
        private string msName;
        private string msValue;
        private string msCaption;
        private string msDataType;
        private string msState;
        private string msLocation;
        private string msSelectOpt;
        private string msSelected;
        private string msToolTip;

        public varInfo(string[] aInfo)
        {
            msName = aInfo[(int)VarNdx.Code] + aInfo[(int)VarNdx.vCode];
            msValue = aInfo[(int)VarNdx.Value] + aInfo[(int)VarNdx.vValue];
            msCaption = aInfo[(int)VarNdx.Caption] + aInfo[(int)VarNdx.vCaption];
            msDataType = aInfo[(int)VarNdx.DataType] + aInfo[(int)VarNdx.vDataType];
            msState = aInfo[(int)VarNdx.State] + aInfo[(int)VarNdx.vlocation];
            msLocation = aInfo[(int)VarNdx.Location] + aInfo[(int)VarNdx.vLocColumn];
            msSelectOpt = aInfo[(int)VarNdx.SelectOpt];
            msSelected = aInfo[(int)VarNdx.Selected];
            msToolTip = aInfo[(int)VarNdx.ToolTip];
        }

        public string Name { get { return msName; } }
        public string State { get { return msState; } }
        public string Location { get { return msLocation; } }
        public string ToolTip { get { return msToolTip; } }

        public string Value
        {
            get { return msValue; }
            set { msValue = value; }
        }

        public string Caption
        {
            get { return msCaption; }
            set { msCaption = value; }
        }

        public string DataType
        {
            get { return msDataType; }
            set { msDataType = value; }
        }

        public string SelectOpt
        {
            get { return msSelectOpt; }
            set { msSelectOpt = value; }
        }

        public string Selected
        {
            get { return msSelected; }
            set { msSelected = value; }
        }

        /// <summary>
        /// The choices of a selection option, e.g. "Default:Specified:Initialized".
        /// </summary>
        public string[] createOptSelections()
        {
            return (msSelectOpt ?? "").Split(':');
        }
    }

    /// <summary>
    /// Column index and count of filled leading rows of one mapped column.
    /// </summary>
    public class CnDxRowCnt
    {
        public int NDx;
        public int NRows;
    }

    /// <summary>
    /// One export selection of a group file.
    /// </summary>
    public class locateRow
    {
        public string Description;
        public bool Selected;
    }

    public enum eFileTypes { daxFile, tempFile, outFile, dFile, emfFile, pltFile, oo2File, optFile };

    public enum eToDo { create = 0, edit, view, run };

    public enum eLastAct { none, cancelled, saved };

    public enum RegError { yes, no };

    /// <summary>
    /// Problems validateFilename finds in a path; bmdsLenOver_Err alone still lets the run go on
    /// under a short name.
    /// </summary>
    [Flags]
    public enum eErrors { none = 0, bmdsLenOver_Err = 1, bmdsNoName_Err = 2, bmdsBadChar_Err = 4, bmdsNoFolder_Err = 8 };

    /// <summary>
    /// A default option value as the options screens keep it.
    /// </summary>
    public class CDatInfo
    {
        public string dValue;
        public string dDataType;
        public string dState;

        public CDatInfo(string sValue, string sDataType, string sState)
        {
            dValue = sValue;
            dDataType = sDataType;
            dState = sState;
        }
    }
}

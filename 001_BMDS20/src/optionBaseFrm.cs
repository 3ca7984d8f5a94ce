using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// What the two options screens share: the model, the option controls by code, the files and
    /// the state of the edit.
    /// </summary>
    public class optionBaseFrm : Form
    {
        public CBMDSModel moModel = null;
        public Dictionary<string, Control> aColCtrl = new Dictionary<string, Control>();
        public Dictionary<string, Control> aOtherCtrl = new Dictionary<string, Control>();
        public bool bInitialized = false;
        public bool bDataChanged = false;

        protected mainForm mParentForm = null;
        protected CRunParams runParms = null;
        protected string msSsnCaption = "";
        protected string msSettingFile = "";
        protected bool bNewFile = false;
        protected eLastAct LastAct = eLastAct.none;
        protected int nDoseGroups = 0;
        protected ToolStripStatusLabel mMainTStripStatusLabel = null;
        protected CRemember mItsMe = null;
        protected CcolAssignment colAss = null;
        protected CcolAssignment varAss = null;
        protected BackgroundWorker backgroundWorker1;

        public optionBaseFrm()
        {
        }

        public virtual bool InitVariables(bool bFlag)
        {
            return false;
        }

        protected string SettingFile
        {
            get { return msSettingFile; }
            set { msSettingFile = value; }
        }

        protected string DataFile
        {
            get { return runParms == null ? "" : runParms.DaxFile; }
        }

        /// <summary>
        /// An option file opened to view is not to be changed.
        /// </summary>
        protected bool bReadOnly
        {
            get { return runParms != null && runParms.doWhat == eToDo.view; }
        }

        /// <summary>
        /// After a save, tells on the status strip which column and option assignments differ
        /// from those the screen opened with, since results made with the old ones are stale.
        /// </summary>
        protected void chk4ColumnChanges()
        {
            List<string> lstChanged = new List<string>();
            foreach (CcolAssignment oAss in new CcolAssignment[] { colAss, varAss })
            {
                if (oAss == null)
                    continue;
                foreach (string sKey in oAss.dAssigned.Keys)
                {
                    Control cTemp = aColCtrl.ContainsKey(sKey) ? aColCtrl[sKey] : (aOtherCtrl.ContainsKey(sKey) ? aOtherCtrl[sKey] : null);
                    if (cTemp != null && (cTemp is CheckBox ? (((CheckBox)cTemp).Checked ? "1" : "0") : cTemp.Text) != oAss.dAssigned[sKey])
                        lstChanged.Add(sKey);
                }
            }
            if (lstChanged.Count > 0 && mMainTStripStatusLabel != null)
                mMainTStripStatusLabel.Text = string.Format("Changed in {0}: {1}; rerun the models that use it.", SettingFile, string.Join(", ", lstChanged.ToArray()));
        }
    }
}

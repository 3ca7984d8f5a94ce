/*
 * Check box for the options form that stores its state in the model's option variables as "1" or
 * "0" and enables or disables dependent controls. Each change writes the value, marks the form
 * changed once it is initialized, and then applies rules keyed by the box's own name.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BMDS20
{
    public class optsChkBox : CheckBox
    {
        private optionsFrm Frm;

        public optsChkBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            Frm = (optionsFrm)oFrm;
            this.Name = sName;
            // Any "1" in sValue checks the box. Because Frm and Name are already set, the change
            // handler can run during construction.
            Checked = sValue.Contains("1");
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            if (sState.Contains("ReadOnly")) this.Enabled = false;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.AutoSize = true;
            this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Margin = new Padding(10, 1, 1, 1);
            this.Dock = DockStyle.Fill;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // optionVars must already contain this Name, or the indexer throws.
            Frm.moModel.optionVars[this.Name].Value =  Checked ? "1":"0";
            if (Frm.bInitialized) Frm.bDataChanged = true;
            // Unchecking GRPD disables outFileTBox; checking it again does not enable it.
            if ((!Checked) && (this.Name == "GRPD")) Frm.outFileTBox.Enabled = false;
            if (Frm.bInitialized)
            {
                // Checking PWREST locks LOBPWR at "1"; unchecking enables LOBPWR and sets it to
                // "0".
                if ((this.Name == "PWREST") && (Frm.aOtherCtrl.ContainsKey("LOBPWR")))
                {
                    ((optsTxtBox)Frm.aOtherCtrl["LOBPWR"]).Enabled = !Checked;
                    ((optsTxtBox)Frm.aOtherCtrl["LOBPWR"]).Text = Checked ? "1":"0";
                }
            }
            if (this.Name == "BSDEF")
            {
                ((optsTxtBox)Frm.aOtherCtrl["BSSEED"]).Enabled = Checked;
                if (!Checked) ((optsTxtBox)Frm.aOtherCtrl["BSSEED"]).Text = "0";
            }
            if (this.Name == "ULSC")
            {
                ((optsCboBox)Frm.aOtherCtrl["FLTS"]).Enabled = Checked;
            }
            base.OnCheckedChanged(e);
        }
    }
}

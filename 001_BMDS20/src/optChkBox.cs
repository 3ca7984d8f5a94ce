/*
 * A check box bound to an optionFrm that stores its state in the form's model as "1" or "0" under
 * its Name. Any value containing "1" starts it checked. On each change it flags the form as
 * modified once initialized, disables the output file box when GRPD is unchecked, and keeps the
 * LOBPWR text box in step with PWREST.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace BMDS20
{
    /// <summary>
    /// A simple checkbox that is specific to the optionFrm class
    /// </summary>
    public class optChkBox : CheckBox
    {
        /////////////////////////////////////////////////////////////////
        #region Fields & Properties

        private optionFrm Frm = null;
        #endregion

        /////////////////////////////////////////////////////////////////

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public optChkBox(string sName, string sValue, string sAccessName,
            string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            // Frm and Name are set before Checked because changing Checked raises
            // OnCheckedChanged, which already reads both.
            Frm = (optionFrm)oFrm;

            this.Name = sName;
            // For example, "1" or "10" gives checked, while "0" or an empty string gives
            // unchecked.
            Checked = sValue.Contains("1");
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            if (sState.Contains("ReadOnly"))
                this.Enabled = false;
            InitializeComponent();
        }


        /// <summary>
        /// Builds the component
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoSize = true;
            this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(10, 1, 1, 1);
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Assigning a state depending on status
        /// of check
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {

            Frm.moModel.optionVars[this.Name].Value = (Checked == true) ? "1" : "0";

            if (Frm.bInitialized) Frm.bDataChanged = true;
            // Unchecking GRPD disables outFileTBox; checking it does not re-enable the box here.
            if (Checked == false && this.Name == "GRPD") Frm.outFileTBox.Enabled = false;

            // After initialization, checking PWREST locks LOBPWR at "1" and unchecking unlocks it
            // at "0", so loading values does not overwrite LOBPWR.
            if (Frm.bInitialized && this.Name == "PWREST")
            {
                if (Frm.aOtherCtrl.ContainsKey("LOBPWR"))
                {
                    ((optsTxtBox)Frm.aOtherCtrl["LOBPWR"]).Enabled = !(Checked);                       
                    ((optsTxtBox)Frm.aOtherCtrl["LOBPWR"]).Text = ((Checked) ? "1" : "0");
                }    
            }
            base.OnCheckedChanged(e);
        }

        #endregion
    }
}

/*
 * Drop-down list control for the options form that copies its selection into the model's option
 * variables and keeps related controls in step. The constructor casts the owning form to
 * optionsFrm and keeps it in Frm, which every handler later reads. When the selection changes, the
 * handler takes one of two paths. Keys found in aAdv2CboCtrl record the choice and then focus or
 * clear the paired value box. Other keys clear mutually exclusive column choices according to the
 * model group. getNBetas counts specified Beta entries and shows or hides the form's
 * msgRichTextBox; bDataChanged is set only after the form reports bInitialized.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BMDS20
{
    public class optsCboBox : ComboBox
    {
        /// <summary>
        /// Owning form, read by every handler; if the constructor is passed a Form that is not an
        /// optionsFrm, the cast below throws.
        /// </summary>
        private optionsFrm Frm;

        public optsCboBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            Frm = (optionsFrm)oFrm;
            this.Name = sName;
            this.Text = sValue;
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            // The test is a substring match, so any sState containing "ReadOnly" or "Disable" (for
            // example "Disabled") disables the box.
            if ((sState.Contains("ReadOnly")) || (sState.Contains("Disable"))) this.Enabled = false;
            // Runs after the caller's values are assigned, so the list style, font, margin and
            // fill docking are applied last.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, 
                                              System.Drawing.GraphicsUnit.Point, 0);
            this.Margin = new Padding(1, 0, 1, 2);
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Adds nothing beyond the base call.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            double dF, dN;
            dF = dN = 0;
            int iNBetas;

            // Before the form sets bInitialized, a selection change writes nothing to optionVars
            // and runs no DOSE logic.
            if ((Frm.bInitialized) && (Frm.moModel.optionVars.ContainsKey(this.Name)))
            {
                Frm.moModel.optionVars[this.Name].Value = this.Text;
                // A DOSE change recomputes the dose groups in the model, then copies the DGRPS
                // option value into the DGRPS text box; a value that does not parse is shown as
                // "0".
                if (this.Name == "DOSE")
                {
                    Frm.moModel.calculateDoseGroups();
                    if (Frm.aOtherCtrl.ContainsKey("DGRPS"))
                    {
                        if (!double.TryParse(Frm.moModel.optionVars["DGRPS"].Value, out dN)) dN = 0;
                    }
                    if (Frm.aOtherCtrl.ContainsKey("DGRPS")) ((optsTxtBox)Frm.aOtherCtrl["DGRPS"]).Text = dN.ToString();
                    if (Frm.aOtherCtrl.ContainsKey("DEGP"))
                    {
                        if (!double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DEGP"]).Text, out dF)) dF = 0;
                    }
                    // getNBetas is called here for its side effect of showing or hiding
                    // msgRichTextBox.
                    iNBetas = getNBetas();
                }
            }

            // Selectors in aAdv2CboCtrl pair with a value control of the same name in aAdv2Ctrl;
            // the choice is stored in Selected, not Value.
            if (Frm.aAdv2CboCtrl.ContainsKey(this.Name))
            {
                Frm.moModel.optionVars[this.Name].Selected = this.Text;
                // For Polynomial or Multistage models, a change to a Beta or Background selector
                // re-evaluates the red message through getNBetas.
                if ((Frm.moModel.ModelName.Contains("Polynomial")) || (Frm.moModel.ModelName.Contains("Multistage")))
                {
                    if ((Frm.aAdv2Ctrl.ContainsKey(this.Name)) &&
                        ((Frm.aAdv2Ctrl[this.Name].AccessibleDescription.Contains("Beta")) ||
                            (Frm.aAdv2Ctrl[this.Name].AccessibleDescription.Contains("Background"))))
                    {
                        iNBetas = 0;
                        dN = 0;
                        bool bTmp = double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DEGP"]).Text, out dF);
                        if (bTmp)
                        {
                            bTmp = double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DGRPS"]).Text, out dN);
                            if (!bTmp) dN = 0;
                        }
                        iNBetas = getNBetas();
                    }
                }
                // A non-Default choice moves focus to the paired box so a value can be typed;
                // Default empties a paired text box, and that box's OnTextChanged then writes the
                // empty text into optionVars.
                if (this.Text != "Default")
                {
                    if (Frm.aAdv2Ctrl.ContainsKey(this.Name)) Frm.aAdv2Ctrl[this.Name].Focus();
                }
                else
                    if (Frm.aAdv2Ctrl.ContainsKey(this.Name))
                    if (Frm.aAdv2Ctrl[this.Name] is optsTxtBox) Frm.aAdv2Ctrl[this.Name].Text = "";
            }
            else {
                // GroupName is lowercased, so "Dichotomous" and "DICHOTOMOUS" both match the first
                // case.
                switch (Frm.moModel.GroupName.ToLower())
                {
                    case "dichotomous":
                    case "dichotomous_alternative":
                        // INCD and PPOS exclude each other. Picking a non-empty column in one
                        // blanks the other; the blanked box then has empty text, so if its handler
                        // runs it skips this block and does not clear back.
                        if ((Frm.aColCtrl.ContainsKey("INCD")) && (Frm.aColCtrl.ContainsKey("PPOS")))
                        {
                            if (!string.IsNullOrEmpty(this.Text))
                            {
                                if ((this.Name.Contains("INCD")) || (this.Name.Contains("PPOS")))
                                {
                                    if (this.Name.Contains("INCD"))
                                    {
                                        if (!string.IsNullOrEmpty(((optsCboBox)Frm.aColCtrl["PPOS"]).Text))
                                            ((optsCboBox)Frm.aColCtrl["PPOS"]).Text = "";
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(((optsCboBox)Frm.aColCtrl["INCD"]).Text))
                                            ((optsCboBox)Frm.aColCtrl["INCD"]).Text = "";
                                    }
                                }
                            }
                        }
                        break;
                    case "continuous":
                        // Only a RESP change is handled here. Choosing RESP blanks NSUB, MEAN and
                        // SDEV and disables them while RESP has text; clearing RESP enables them
                        // again, still empty.
                        if ((Frm.aColCtrl.ContainsKey("RESP")) && (Frm.aColCtrl.ContainsKey("NSUB")) &&
                                (Frm.aColCtrl.ContainsKey("MEAN")) && (Frm.aColCtrl.ContainsKey("SDEV")))
                        {
                            switch (this.Name)
                            {
                                case "RESP":
                                    ((optsCboBox)Frm.aColCtrl["NSUB"]).Text = "";
                                    ((optsCboBox)Frm.aColCtrl["MEAN"]).Text = "";
                                    ((optsCboBox)Frm.aColCtrl["SDEV"]).Text = "";
                                    ((optsCboBox)Frm.aColCtrl["NSUB"]).Enabled = string.IsNullOrEmpty(this.Text);
                                    ((optsCboBox)Frm.aColCtrl["MEAN"]).Enabled = string.IsNullOrEmpty(this.Text);
                                    ((optsCboBox)Frm.aColCtrl["SDEV"]).Enabled = string.IsNullOrEmpty(this.Text);
                                    break;
                            }
                        }
                        break;
                }
            }
            // The change flag is set before base raises SelectedValueChanged, so subscribers
            // already see it.
            if (Frm.bInitialized) Frm.bDataChanged = true;
            base.OnSelectedValueChanged(e);
        }

        /// <summary>
        /// Returns 0 for models whose name contains neither Multistage nor Polynomial, and then
        /// leaves msgRichTextBox untouched.
        /// </summary>
        private int getNBetas()
        {
            if ((!Frm.moModel.ModelName.Contains("Multistage")) && (!Frm.moModel.ModelName.Contains("Polynomial"))) return 0;

            int nBetas = 0;
            double dF = 0;
            double dN = 0;

            if (Frm.aOtherCtrl.ContainsKey("DGRPS"))
            {
                if (!double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DGRPS"]).Text, out dN)) dN = 0;
            }

            if (Frm.aOtherCtrl.ContainsKey("DEGP"))
            {
                if (!double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DEGP"]).Text, out dF)) dF = 0;
            }

            // Each key in aAdv2CboCtrl must also exist in aAdv2Ctrl. A Beta selector set to
            // "Specified" with a non-empty box counts only while the count is <= (int)DEGP, so the
            // Beta count is at most DEGP+1.
            foreach (string sKey in Frm.aAdv2CboCtrl.Keys)
            {
                if (Frm.aAdv2Ctrl[sKey].AccessibleDescription.Contains("Beta"))
                {
                    if (((optsCboBox)Frm.aAdv2CboCtrl[sKey]).Text == "Specified")
                        if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl[sKey]).Text))
                            if (nBetas <= (int)dF) nBetas++;
                }
            }

            // A Multistage model also counts a specified, non-empty BKPA as one more beta.
            if (Frm.moModel.ModelName.Contains("Multistage"))
            {
                if (Frm.aAdv2CboCtrl.ContainsKey("BKPA"))
                {
                    if (((optsCboBox)Frm.aAdv2CboCtrl["BKPA"]).Text == "Specified")
                        if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl["BKPA"]).Text))
                            nBetas++;
                }
            }

            // Example: DEGP 4 with two counted Betas and DGRPS 3 gives 4-2=2, which is below 3, so
            // the message is hidden; with DGRPS 2 it is shown.
            Frm.msgRichTextBox.Visible = ((int)dF - nBetas >= dN);
            return nBetas;
        }
    }
}

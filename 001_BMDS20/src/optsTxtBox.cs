/*
 * Text box for the options form that checks typed values against per-name ranges and copies
 * accepted text into the model's option variables. OnValidating first decides whether to cancel,
 * using a rule chosen by the box's Tag and by which control dictionary of the form holds its Name.
 * It then maps a numeric error code to a message, marks the box through errorProvider1 and shows a
 * message box. OnTextChanged writes each edit to optionVars and, for Polynomial and Multistage
 * models, compares DEGP minus the specified betas against DGRPS. Whenever that difference is >=
 * DGRPS it flags DEGP and the red msgRichTextBox. OnValidated stores the final text after
 * validation succeeds.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BMDS20
{
    public class optsTxtBox : TextBox
    {
        private optionsFrm Frm;
        /// <summary>
        /// Rebuilt each time validation fails; left empty when no message box should appear.
        /// </summary>
        private string errorMessage = "";

        public optsTxtBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            // Layout is applied before the values; Frm and Name are assigned before Text, so
            // OnTextChanged can already use them when the constructor sets Text.
            InitializeComponent();
            Frm = (optionsFrm)oFrm;
            this.Name = sName;
            // Surrounding spaces in the incoming value are dropped.
            this.Text = sValue.Trim();
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            // sTag must not be null, since Tag.ToString() is called here and in every validation.
            // Any tag other than "String" is treated as numeric and right-aligned; BSSEED is
            // right-aligned even though it is a string.
            if (this.Tag.ToString() != "String" || this.Name == "BSSEED") TextAlign = HorizontalAlignment.Right;
            else TextAlign = HorizontalAlignment.Left;
            if ((sState.Contains("ReadOnly")) || (sState.Contains("Disable"))) this.Enabled = false;
        }

        private void InitializeComponent()
        {
            this.Dock = DockStyle.Fill;
            this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Margin = new Padding(1, 2, 2, 0);
        }

        /// <summary>
        /// Empty text and filled text are checked by separate rules. Filled text is parsed as a
        /// number unless its Tag is "String", and the number is checked by the first dictionary
        /// that holds the Name. Adv2 is used only when its selector is not "Default"; Adv1 and then
        /// Other follow.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            double d = 0;
            double dLOB = 0;
            int iNBetas = 0;
            int iNBmd = 0;
            // Codes pick the message below: 1 is the BGDEG range, 2 a negative EXPT or LOBPWR, 3
            // text that is not a number, 4 an empty box, 5 a value that must be > 0, 6 text that
            // is not hex and 7 a DEGP with a fraction. 99 leaves the message to a switch on Name.
            int iError = 99;

            e.Cancel = false;
            bool bTemp = true;

            if (!string.IsNullOrEmpty(this.Text))
            {
                if (this.Tag.ToString() != "String")
                {
                    // Parsing follows the current culture's number format.
                    bTemp = double.TryParse(this.Text, out d);
                    if ((!bTemp))
                    {
                        e.Cancel = true;
                        iError = 3;
                    }
                    else
                    {
                        if (Frm != null)
                        {
                            // Assumes a box listed in aAdv2Ctrl has a selector of the same name in
                            // aAdv2CboCtrl. When that selector reads "Default", the range checks
                            // below are skipped and the Adv1 and Other branches are tried.
                            if ((Frm.aAdv2Ctrl.ContainsKey(this.Name)) &&
                                (((optsCboBox)Frm.aAdv2CboCtrl[this.Name]).Text!="Default"))
                            {
                                switch (this.Name)
                                {
                                    case "VPAR":
                                        if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                        {
                                            // VPAR must be in (0, 1], and only for dichotomous
                                            // groups.
                                            if (!((d > 0) && d <= 1)) e.Cancel = true;
                                        }
                                        break;
                                    case "GPAR":
                                        // GPAR must be in [0, 1) for every group.
                                        if (!((d >= 0) && d < 1)) e.Cancel = true;
                                        break;
                                    case "SLPA":
                                        // For dichotomous groups, a checked SLREST requires SLPA
                                        // >= 1, otherwise SLPA must be > 0; for example 0.5 is
                                        // rejected only when SLREST is checked.
                                        if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                        {
                                            if (Frm.aOtherCtrl.ContainsKey("SLREST"))
                                            {
                                                if (((optsChkBox)Frm.aOtherCtrl["SLREST"]).Checked)
                                                {
                                                    if (d < 1) e.Cancel = true;
                                                }
                                                else if (d <= 0) e.Cancel = true;
                                            }
                                            else if (d <= 0) e.Cancel = true;
                                        }
                                        break;
                                    case "BKPA":
                                        // In the Alternative dichotomous group, BKPA is limited to
                                        // [0, 1] only for BgResponse models; in other dichotomous
                                        // groups it is always limited to [0, 1].
                                        if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                        {
                                            if (Frm.moModel.GroupName.Contains("Alternative"))
                                            {
                                                if (Frm.moModel.ModelName.Contains("BgResponse"))
                                                    if (!((d >= 0) && (d <= 1))) e.Cancel = true;
                                            }
                                            else
                                                if (!((d >= 0) && (d <= 1))) e.Cancel = true;
                                        }
                                        break;
                                    case "P1PA":
                                    case "P2PA":
                                    case "P3PA":
                                    case "P4PA":
                                    case "P5PA":
                                    case "P6PA":
                                    case "P7PA":
                                    case "P8PA":
                                    case "P9PA":
                                    case "P10PA":
                                        // The range [0, 1] applies only when GroupName is exactly
                                        // "Nested_Dichotomous".
                                        if (Frm.moModel.GroupName == "Nested_Dichotomous")
                                            if (!((d >= 0) && (d <= 1))) e.Cancel = true;
                                        break;
                                    case "POPA":
                                        // Continuous Power models require [1, 18] when PWREST is
                                        // checked and (0, 18] otherwise; with no PWREST control,
                                        // no check is made.
                                        if (Frm.moModel.GroupName == "Continuous")
                                        {
                                            if (Frm.moModel.ModelName == "Power")
                                            {
                                                if (Frm.aOtherCtrl.ContainsKey("PWREST"))
                                                {
                                                    if (((optsChkBox)Frm.aOtherCtrl["PWREST"]).Checked)
                                                    {
                                                        if (!((d >= 1) && d <= 18)) e.Cancel = true;
                                                    }
                                                    else
                                                    {
                                                        if (!((d > 0) && d <= 18)) e.Cancel = true;
                                                    }
                                                }
                                            }
                                        }
                                        else if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                        {
                                            if (Frm.aOtherCtrl.ContainsKey("PWREST"))
                                            {
                                                if (((optsChkBox)Frm.aOtherCtrl["PWREST"]).Checked)
                                                {
                                                    if (!((d >= 1) && d <= 18)) e.Cancel = true;
                                                }
                                                else
                                                {
                                                    // When PWREST is unchecked, the lower bound comes
                                                    // from LOBPWR. A bound of 0 requires POPA > 0; any
                                                    // other bound requires POPA >= bound. Example: with
                                                    // LOBPWR 0.5, 0.4 is rejected and 0.5 passes. An
                                                    // unparsable LOBPWR skips this bound.
                                                    if (Frm.aOtherCtrl.ContainsKey("LOBPWR"))
                                                    {
                                                        if (double.TryParse(((optsTxtBox)Frm.aOtherCtrl["LOBPWR"]).Text, out dLOB))
                                                        {
                                                            if (dLOB == 0)
                                                            {
                                                                if (!(d > dLOB)) e.Cancel = true;
                                                            }
                                                            else
                                                            {
                                                                if (!(d >= dLOB)) e.Cancel = true;
                                                            }
                                                        }
                                                    }
                                                    // The (0, 18] limit is tested only if the LOBPWR
                                                    // test passed, so the first failure stands.
                                                    if (!e.Cancel)
                                                    {
                                                        if (!((d > 0) && d <= 18)) e.Cancel = true;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case "KPAR":
                                        // For Hill models, KPAR must be > 0.
                                        if (Frm.moModel.ModelName == "Hill")
                                            if (!(d > 0)) e.Cancel = true;
                                        break;
                                    case "NPAR":
                                        // For Hill models, NPAR follows the same limits as a
                                        // restricted or unrestricted power: [1, 18] with NREST
                                        // checked and (0, 18] without; with no NREST control, no
                                        // check is made.
                                        if (Frm.moModel.ModelName == "Hill")
                                        {
                                            if (Frm.aOtherCtrl.ContainsKey("NREST"))
                                            {
                                                if (((optsChkBox)Frm.aOtherCtrl["NREST"]).Checked)
                                                {
                                                    if (!((d >= 1) && d <= 18)) e.Cancel = true;
                                                }
                                                else
                                                {
                                                    if (!((d > 0) && d <= 18)) e.Cancel = true;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            else if (Frm.aAdv1Ctrl.ContainsKey(this.Name))
                            {
                                switch (this.Name)
                                {
                                    case "ITER":
                                    case "DEGP":
                                    case "RELF":
                                    case "PARM":
                                    case "BKV":
                                    case "SLV":                                    
                                    case "POV":
                                    case "NTPT":
                                        // These names only need a value > 0; code 5 selects the
                                        // "integer > 0" message.
                                        if (d <= 0)
                                        {
                                            iError = 5;
                                            e.Cancel = true;
                                        }
                                        break;
                                    case "XAMI":
                                    case "XAMX":
                                    case "YAMI":
                                    case "YAMX":
                                        // Negative values are rejected except exactly -9999, which
                                        // passes.
                                        if ((d < 0) && (d != -9999)) 
                                        {
                                            iError = 5;
                                            e.Cancel = true;
                                        }
                                        break;
                                    default:
                                        // Other Adv1 names also require > 0, but code 99 sends
                                        // them to the Name switch, where most fall to the default
                                        // message.
                                        if (d <= 0)
                                        {
                                            iError = 99;
                                            e.Cancel = true;
                                        }
                                        break;
                               }
                            }
                            else if (Frm.aOtherCtrl.ContainsKey(this.Name))
                            {
                                switch (this.Name)
                                {
                                    // The Betas are counted the same way as in getNBetas, but
                                    // against d, the value being validated, rather than text
                                    // stored elsewhere.
                                    case "DEGP":
                                        if ((Frm.moModel.ModelName == "Polynomial")  || (Frm.moModel.ModelName.Contains("Multistage")))
                                        {
                                            foreach (string s in Frm.aAdv2CboCtrl.Keys)
                                            {
                                                if (Frm.aAdv2Ctrl[s].AccessibleDescription.Contains("Beta"))
                                                {
                                                    if (((optsCboBox)Frm.aAdv2CboCtrl[s]).Text == "Specified")
                                                        if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl[s]).Text))
                                                            if (iNBetas <= (int)d) iNBetas++;
                                                }
                                            }

                                            if (Frm.moModel.ModelName.Contains("Multistage"))
                                            {
                                                if (Frm.aAdv2CboCtrl.ContainsKey("BKPA"))
                                                {
                                                    if (((optsCboBox)Frm.aAdv2CboCtrl["BKPA"]).Text == "Specified")
                                                        if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl["BKPA"]).Text))
                                                            iNBetas++;
                                                }
                                            }

                                            // A fraction, such as 2.5, gives code 7 and the degree
                                            // message. Otherwise DGRPS must parse as an int for
                                            // the rule below to run; if it does not, nothing is
                                            // cancelled.
                                            if ((d % 1) != 0) 
                                            {
                                                e.Cancel = true;
                                                iError = 7;
                                            }
                                            else if (Frm.aOtherCtrl.ContainsKey("DGRPS"))
                                            {
                                                if (int.TryParse(Frm.aOtherCtrl["DGRPS"].Text, out iNBmd))
                                                {
                                                    // The box cancels when d minus the Betas is still >=
                                                    // DGRPS, or when d < 1. Example: DEGP 3 with one
                                                    // Beta and DGRPS 2 gives 2 >= 2, so it cancels; the
                                                    // DEGP message case below then lifts that cancel.
                                                    e.Cancel = (((int)d - iNBetas) >= iNBmd);
                                                    if ((int)d < 1) e.Cancel = true;
                                                }
                                            }
                                        }
                                        break;
                                    case "BMR":
                                        // Continuous groups with BMRT "Extra" need BMR in (0, 1);
                                        // other BMRT choices need only BMR >= 0; with no BMRT
                                        // control, no check is made. Non-continuous groups always
                                        // need (0, 1).
                                        if (Frm.moModel.GroupName == "Continuous")
                                        {
                                            if (Frm.aOtherCtrl.ContainsKey("BMRT"))
                                            {
                                                if (((optsCboBox)Frm.aOtherCtrl["BMRT"]).Text == "Extra")
                                                {
                                                    if (!((d > 0) && (d < 1))) e.Cancel = true;
                                                }
                                                else
                                                    if (d < 0) e.Cancel = true;
                                            }
                                        }
                                        else
                                        {
                                            if (!((d > 0) && (d < 1))) e.Cancel = true;
                                        }
                                        break;
                                    case "COLEV":
                                        // COLEV must lie strictly between 0 and 1.
                                        if (!((d < 1) && (d > 0))) e.Cancel = true;
                                        break;
                                    case "EXPT":
                                    case "LOBPWR":
                                        // EXPT and LOBPWR accept 0 and any larger number.
                                        if (d < 0) 
                                        {
                                            iError = 2;
                                            e.Cancel = true;
                                        }
                                        break;
                                    case "BGDEG":
                                        // BGDEG outside [0, 1] selects code 1, whose message for
                                        // this name is fixed text.
                                        if ((d < 0) || (d > 1)) 
                                        {
                                            iError = 1;
                                            e.Cancel = true;
                                        }
                                        break;
                                    case "BSITER":
                                        if (d <= 0)
                                        {
                                            iError = 5;
                                            e.Cancel = true;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                else if (this.Tag.ToString() == "String")
                {
                    if (Frm.aOtherCtrl.ContainsKey(this.Name))
                    {
                        if (this.Name == "BSSEED")
                        {
                            Int64 iSeed = 0;
                            if (!(Int64.TryParse(this.Text, System.Globalization.NumberStyles.HexNumber, null, out iSeed)))
                            {
                                iError = 6;
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Empty text is allowed beside a Default selector and for string boxes. It is
                // refused beside a non-Default selector and for any numeric box without a
                // selector.
                if (Frm != null)
                {
                    if (Frm.aAdv2CboCtrl.ContainsKey(this.Name))
                        e.Cancel = (((optsCboBox)Frm.aAdv2CboCtrl[this.Name]).Text != "Default");
                    else if (this.Tag.ToString() != "String") e.Cancel = true;
                }
                if (e.Cancel)
                    iError = 4;
            }

            if (e.Cancel)
            {
                if (Frm != null)
                {
                    errorMessage = "";
                    // Codes 4, 7 and 99 have no case of their own and reach the Name switch
                    // through default.
                    switch (iError)
                    {
                        case 1:
                            if (this.Name.Contains("BGDEG")) errorMessage = "Value should be a number = zero or = 1.";
                            else errorMessage = "Value should be a number > 0 and <= 1.";
                            break;
                        case 2:
                            if (this.Name.Contains("EXPT") || this.Name.Contains("LOBPWR")) errorMessage = "Value should be a number >= zero.";
                            else errorMessage = "Value should be number >= 0 and < 1.";
                            break;
                        case 3:
                            errorMessage = "Value should be a number.";
                            break;
                        case 5:
                            errorMessage = "Value should be an integer > 0.";
                            break;
                        case 6:
                            errorMessage = "Value should be hexadecimal.";
                            break;
                        default:
                            // Names not listed here get a generic message chosen by Tag; a listed
                            // name whose model or group condition is not met gets no message.
                            switch (this.Name)
                                {
                                    case "VPAR":
                                        if (Frm.moModel.GroupName.Contains("Dichotomous")) 
                                        {
                                            errorMessage = "The parameter Value must be a number > 0 and <= 1.";
                                        }
                                        break;
                                    case "GPAR":
                                        errorMessage = "The parameter Value must be a number >= 0 and < 1.";
                                        break;
                                    case "SLPA":
                                        if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                            errorMessage = "The Slope parameter must be a number > 0. If Slope is restricted, the number must be >= 1.";
                                        break;
                                    case "BKPA":
                                        if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                            errorMessage = "The Value parameter must be a number >= 0 and <= 1.";
                                        break;
                                    case "POPA":
                                        if (Frm.moModel.GroupName == "Continuous")
                                        {
                                            if (Frm.moModel.ModelName == "Power") 
                                                errorMessage = "The Value parameter must be a positive number <= 18. If Power is restricted, the number must be >= 1.";
                                        }
                                        else if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                        {
                                            // Only Weibull in a dichotomous group gets the longer
                                            // text that describes the LOBPWR bound.
                                            if (Frm.moModel.ModelName == "Weibull") errorMessage = "The Power parameter must be a positive number <= 18. If Power is restricted, the number must be >= 1. If Power is unrestricted, the number must be greater than or equal to the value entered for the Lower Bound on Power (strictly greater than that bound if it is 0).";
                                            else errorMessage = "The Power parameter must be a positive number <= 18. If Power is restricted, the number must be >= 1.";
                                        }
                                        break;
                                    case "P1PA":
                                    case "P2PA":
                                    case "P3PA":
                                    case "P4PA":
                                    case "P5PA":
                                    case "P6PA":
                                    case "P7PA":
                                    case "P8PA":
                                    case "P9PA":
                                    case "P10PA":
                                        if (Frm.moModel.GroupName == "Nested_Dichotomous")
                                            errorMessage = "Value must be a number >= 0 and <= 1.";
                                        break;
                                    case "DEGP":
                                        if ((Frm.moModel.ModelName == "Polynomial") || (Frm.moModel.ModelName.Contains("Multistage")))
                                        {
                                            // For DEGP, code 7 gives the degree message. Otherwise
                                            // the message stays empty, so no message box appears.
                                            // When d minus the Betas is >= DGRPS, the cancel is
                                            // lifted and only the red message shows. A DEGP below
                                            // 1 stays cancelled with no message.
                                            if (iError == 7)
                                                errorMessage = "The degree of polynomial must be a positive integer (typically less than the number of dose groups).";
                                            else
                                            {
                                                errorMessage = "";
                                                if (((int)d - iNBetas) >= iNBmd)
                                                {
                                                    Frm.msgRichTextBox.Visible = true;
                                                    e.Cancel = false;
                                                }
                                                else
                                                    Frm.msgRichTextBox.Visible = false;
                                            }
                                        }
                                        break;
                                    case "KPAR":
                                        if (Frm.moModel.ModelName == "Hill")
                                            errorMessage = "The parameter k must be a positive number.";
                                        break;
                                    case "NPAR":
                                        if (Frm.moModel.ModelName == "Hill")
                                            errorMessage = "The parameter n must be a positive number <= 18. If n is restricted, the number must be >= 1.";
                                        break;
                                    case "COLEV":
                                        errorMessage = "Value must be a number > 0 and < 1.";
                                        break;
                                    case "BMR":
                                        if (Frm.moModel.GroupName == "Continuous")
                                            errorMessage = "BMRF must be a positive number.  If the BMR Type is ‘Extra’, BMRF must also be > 0 and < 1.";
                                        else
                                            errorMessage = "BMR must be a number > 0 and < 1.";
                                        break;
                                   default:
                                        if (string.IsNullOrEmpty(errorMessage))
                                            if (this.Tag.ToString() != "String")
                                                errorMessage = "Value should be a number.";
                                            else errorMessage = "Value should not be empty.";
                                        break;
                                }
                                break;
                    }
                    // The icon text is set before the replacement below, so it keeps the word
                    // "Value". The message box text has every "Value" replaced by the control's
                    // AccessibleDescription, searched in the Adv1, Adv2 and then Other
                    // dictionaries; for example, "Value should be a number." becomes
                    // "<description> should be a number." Hex errors keep "Value".
                    if (Frm.errorProvider1 != null)
                    {
                        Frm.errorProvider1.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
                        Frm.errorProvider1.SetError(this, errorMessage);
                        if (Frm.aAdv1Ctrl.ContainsKey(this.Name))
                        {
                            if (iError != 6) errorMessage = errorMessage.Replace("Value", Frm.aAdv1Ctrl[this.Name].AccessibleDescription);
                        }
                        else if (Frm.aAdv2Ctrl.ContainsKey(this.Name))
                        {
                            if (iError != 6) errorMessage = errorMessage.Replace("Value", Frm.aAdv2Ctrl[this.Name].AccessibleDescription);
                        }
                        else if (Frm.aOtherCtrl.ContainsKey(this.Name))
                            if (iError != 6) errorMessage = errorMessage.Replace("Value", Frm.aOtherCtrl[this.Name].AccessibleDescription);
                        // An empty message sets an empty error, which clears the icon, and shows
                        // no box.
                        if (! string.IsNullOrEmpty(errorMessage)) 
                            MessageBox.Show(errorMessage + "\n\nYou must enter a correct value to proceed.", "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            // e.Cancel is final before base raises the Validating event.
            base.OnValidating(e);
        }

        /// <summary>
        /// Works the same as the combo box version: it counts specified Betas up to (int)DEGP+1,
        /// adds one for a specified BKPA on Multistage models, and shows msgRichTextBox when DEGP
        /// minus that count is &gt;= DGRPS.
        /// </summary>
        private int getNBetas()
        {
            if ((! Frm.moModel.ModelName.Contains("Multistage")) && 
                (! Frm.moModel.ModelName.Contains("Polynomial")) ) return 0;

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

            foreach (string sKey in Frm.aAdv2CboCtrl.Keys)
            {
                if (Frm.aAdv2Ctrl[sKey].AccessibleDescription.Contains("Beta"))
                {
                    if (((optsCboBox)Frm.aAdv2CboCtrl[sKey]).Text == "Specified")
                        if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl[sKey]).Text))
                            if (nBetas <= (int)dF) nBetas++;

                }
            }

            if (Frm.moModel.ModelName.Contains("Multistage"))
            {
                if (Frm.aAdv2CboCtrl.ContainsKey("BKPA"))
                {
                    if (((optsCboBox)Frm.aAdv2CboCtrl["BKPA"]).Text == "Specified")
                        if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl["BKPA"]).Text))
                            nBetas++;
                }
            }

            Frm.msgRichTextBox.Visible = ((int)dF - nBetas >= dN);
            return nBetas;
        }

        /// <summary>
        /// Runs only after Validating was not cancelled. For Polynomial and Multistage models the
        /// icon is left as is, so the DEGP warning set in OnTextChanged remains. optionVars must
        /// contain this Name.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            if ((!Frm.moModel.ModelName.Contains("Polynomial")) && (!Frm.moModel.ModelName.Contains("Multistage")))
                Frm.errorProvider1.SetError(this, "");
            Frm.moModel.optionVars[this.Name].Value = this.Text;
            base.OnValidated(e);
        }

        /// <summary>
        /// Handles every edit, including the Text assignment in the constructor.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            Frm.bDataChanged = true;
            // Applies to DEGP, Beta boxes and BKPA, and only for Polynomial or Multistage models.
            if (((this.Name == "DEGP") || (Frm.aAdv2Ctrl.ContainsKey(this.Name) &&
                    (Frm.aAdv2Ctrl[this.Name].AccessibleDescription.Contains("Beta")) || 
                    ((this.Name == "BKPA"))))
                    && ((Frm.moModel.ModelName.Contains("Polynomial")) || (Frm.moModel.ModelName.Contains("Multistage"))))
            {
                if ((Frm.bInitialized) && (Frm.aOtherCtrl.ContainsKey("DGRPS")))
                {
                    double dF = 0;
                    int iNBetas = 0;
                    // If DEGP or DGRPS does not parse, bTemp is false and the warning is cleared.
                    double dN = -9999;
                    bool bTemp = double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DEGP"]).Text, out dF);
                    if (bTemp) bTemp = double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DGRPS"]).Text, out dN);
                    iNBetas = getNBetas();
                    // Example: DEGP 3 with no Betas and DGRPS 3 gives 3 >= 3, so the DEGP icon
                    // reads "See message in red."; getNBetas has already shown the red message.
                    if ((bTemp) && ((dF - iNBetas) >= dN))
                    {
                        if (Frm.errorProvider1 != null)
                        {
                            if (this.Name == "DEGP")
                            {
                                Frm.errorProvider1.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
                                Frm.errorProvider1.SetError(this, "See message in red.");
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the red message is hidden and the DEGP icon is cleared, even
                        // when the edit was in a Beta or BKPA box.
                        Frm.msgRichTextBox.Visible = false;
                        if (this.Name == "DEGP")
                            Frm.errorProvider1.SetError(this, "");
                        else if (Frm.aOtherCtrl.ContainsKey("DEGP"))
                            Frm.errorProvider1.SetError((optsTxtBox)Frm.aOtherCtrl["DEGP"], "");
                    }
                }
            }
            
            // Unlike OnValidated, this checks for the key, so a box without an option entry is
            // skipped.
            if (Frm.moModel.optionVars.ContainsKey(this.Name)) Frm.moModel.optionVars[this.Name].Value = this.Text;
            if (Frm.bInitialized) Frm.bDataChanged = true;
            base.OnTextChanged(e);
        }
    }
}

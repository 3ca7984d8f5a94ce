/*
 * A text box that keeps the owning form's option entry, keyed by the box's Name, in step with its
 * text. It checks on validation that the text is a number and reports failures through the form's
 * error provider. It casts the supplied form to TenBergeFrm and reads Frm.tenBerge.optionVars, so
 * an entry for this Name must exist. When the text changes after the form is initialized, the box
 * can enable the next weight combo box in its chain and asks the form to refresh which controls
 * are enabled. A validation that passes clears the error and asks the form to re-validate the
 * related groups.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace BMDS20
{
    public class TBTxtBox : TextBox
    {
        TenBergeFrm Frm;
        string errorMessage = "";

        public TBTxtBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
            : base()
        {
            // Frm is assigned before Text because setting Text raises OnTextChanged, which
            // dereferences Frm.
            Frm = (TenBergeFrm)oFrm;
            this.Name = sName;
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            // sValue must not be null because it is trimmed; surrounding spaces are dropped, so "
            // 5 " becomes "5".
            this.Text = (!string.IsNullOrEmpty(sValue.Trim()) ? sValue.Trim() : "");
            this.Tag = sTag;

            // A state containing "ReadOnly" disables the whole control rather than setting the
            // ReadOnly property.
            if (sState.Contains("ReadOnly")) this.Enabled = false;

            // This runs after Tag is set because InitializeComponent reads Tag.ToString() to
            // choose the text alignment.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            if (this.Tag.ToString() != "String") TextAlign = HorizontalAlignment.Right;
            else TextAlign = HorizontalAlignment.Left;
            Dock = DockStyle.Fill;
            BorderStyle = System.Windows.Forms.BorderStyle.None;

            Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (((byte)(0))));
            Margin = new Padding(1, 2, 2, 0);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            // A name containing "OUTFILE" skips the numeric check and always passes.
            if (Name.Contains("OUTFILE"))
            {
                e.Cancel = false;
                base.OnValidating(e);
                return;
            }

            double dT;
            int iLevel = 99;

            Boolean bIsNum = true;
            if (!string.IsNullOrEmpty(this.Text))
            {
                // Any non-empty text, whatever its Tag, must parse as a double in the current
                // culture. "abc" fails here and sets level 3, while "1e3" passes.
                bIsNum = Double.TryParse(this.Text, out dT);
                if (!bIsNum)
                {
                    e.Cancel = true;
                    iLevel = 3;
                }

            }
            else
            {
                // Empty text always cancels and falls to the default message. A "String" tag gives
                // "Value should not be empty." and any other tag gives "Value should be a number."
                e.Cancel = true;
                iLevel = 4;
            }
            // A cancelled Validating keeps focus in the box and stops Validated from firing, so
            // the error shown here stays until a later validation passes.
            if (e.Cancel && Frm != null)
            {
                errorMessage = "";
                switch (iLevel)
                {
                    case 1:
                        errorMessage = "Value should be equal to zero or equal to one.";
                        break;
                    case 2:
                        errorMessage = "Value should be greater than or equal to zero and less than one.";
                        break;
                    case 3:
                        errorMessage = "Value should be a number.";
                        break;
                    case 5:
                        errorMessage = "Value should be an integer greater than 0.";
                        break;
                    default:
                        if (string.IsNullOrEmpty(errorMessage))
                            if (this.Tag.ToString() != "String") errorMessage = "Value should be a number.";
                            else errorMessage = "Value should not be empty.";
                        break;
                }
                if (Frm.errorProvider1 != null)
                {
                    Frm.errorProvider1.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
                    Frm.errorProvider1.SetError(this, errorMessage);
                }
            }

            base.OnValidating(e);
        }

        protected override void OnValidated(System.EventArgs e)
        {
            // OnValidated only runs after validation passed, so any earlier error icon is cleared
            // here.
            Frm.errorProvider1.SetError(this, "");
            Frm.tenBerge.optionVars[this.Name].Value = this.Text;

            if (Frm != null)
            {
                Frm.bDataChanged = true;
                // The substring in the name chooses which group string validateTB is asked to
                // re-check.
                if (this.Name.Contains("VDOSE")) Frm.validateTB(false, "Columns:Model:CalculatedDose");
                if (this.Name.Contains("VRESP")) Frm.validateTB(false, "Columns:Model:CalculatedResponse");
                if (this.Name.Contains("SDEVCRATIO")) Frm.validateTB(false, "Columns:Model:RatioParameters");
            }

            base.OnValidated(e);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            Frm.bDataChanged = true;

            // The write is skipped when optionVars has no entry for this Name.
            if (Frm.tenBerge.optionVars.ContainsKey(this.Name))
            {
                Frm.tenBerge.optionVars[this.Name].Value = this.Text;
            }

            if (Frm.bInitialized)
            {
                if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcDoses") && this.Name.Contains("VDOSE"))
                {
                    int iIdx = 0;
                    // The last character of the name is taken as the index. For example, VDOSE2
                    // enables WDOSE3, while VDOSE4 enables nothing further.
                    if (int.TryParse(this.Name.Substring(this.Name.Length - 1), out iIdx))
                        if (iIdx < 4) ((TBcboBox)Frm.aCalcDoseCtrl["WDOSE" + (iIdx + 1).ToString()]).Enabled = true;
                }

                if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcResponses") && this.Name.Contains("VRESP"))
                {
                    int iIdx = 0;
                    if (int.TryParse(this.Name.Substring(this.Name.Length - 1), out iIdx))
                        if (iIdx < 4) ((TBcboBox)Frm.aCalcRespCtrl["WRESP" + (iIdx + 1).ToString()]).Enabled = true;
                }

                Frm.bDataChanged = true;
                Frm.enDisableControls(false);
            }

            base.OnTextChanged(e);
        }
    }
}

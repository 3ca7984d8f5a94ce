using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// A simple textbox that is specific to the optionFrm class: a Tag other than "String" asks
    /// for a number
    /// </summary>
    public class optTxtBox : TextBox
    {
        private optionFrm Frm;

        /// <summary>
        /// Constructor
        /// </summary>
        public optTxtBox(string sName, string sValue, string sAccessName,
            string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            // Frm and Name first: setting Text raises OnTextChanged, which reads both
            Frm = (optionFrm)oFrm;
            this.Name = sName;
            this.Text = sValue.Trim();
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            this.TextAlign = (sTag != "String") ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            if (sState.Contains("ReadOnly") || sState.Contains("Disable"))
                this.Enabled = false;
            this.Dock = DockStyle.Fill;
            this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// A number is required unless the Tag is "String" or the parameter's option is "Default";
        /// the error icon tells what is wrong and the focus stays
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            double d;
            bool bDefault = Frm.aAdv2CboCtrl.ContainsKey(this.Name) && Frm.aAdv2CboCtrl[this.Name].Text == "Default";
            e.Cancel = (this.Tag.ToString() != "String") && !double.TryParse(this.Text, out d) && !(bDefault && this.Text == "");
            Frm.errorProvider1.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
            Frm.errorProvider1.SetError(this, e.Cancel ? "Value should be a number." : "");
            base.OnValidating(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (Frm.moModel.optionVars.ContainsKey(this.Name)) Frm.moModel.optionVars[this.Name].Value = this.Text;
            if (Frm.bInitialized) Frm.bDataChanged = true;
            base.OnTextChanged(e);
        }
    }
}

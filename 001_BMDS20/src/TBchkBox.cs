/*
 * A check box whose state is stored as "1" or "0" in the form's optionVars entry for its Name once
 * the form is initialized. Toggling a box whose name contains "RUN" re-validates the matching
 * group and asks the form to enable or disable that group's controls. Toggling a box whose name
 * contains "EFFECT" re-validates Columns and asks the form to repopulate its calculation
 * selections.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace BMDS20
{
    public class TBchkBox : CheckBox
    {
        TenBergeFrm Frm;

        public TBchkBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
            : base()
        {
            // Frm must be set before Checked, because setting Checked to true raises
            // OnCheckedChanged, which reads Frm.bInitialized.
            Frm = (TenBergeFrm)oFrm;
            this.Name = sName;
            // The box is checked when the value contains "1" anywhere, so "1" and "10" check it
            // while "0" or "" leave it clear.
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
            Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (((byte)(0))));
            Margin = new Padding(15, 1, 1, 1);
            Dock = DockStyle.Fill;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Frm.bInitialized)
            {
                Frm.tenBerge.optionVars[this.Name].Value = Checked ? "1" : "0";
                Frm.bDataChanged = true;

                if (this.Name.Contains("RUN"))
                {
                    switch (this.Name)
                    {
                        case "DOSERUN":
                            Frm.validateTB(false, "Columns:CalculatedDose");
                            break;
                        case "RESPRUN":
                            Frm.validateTB(false, "Columns:CalculatedResponse");
                            break;
                        // Any other name containing "RUN" besides DOSERUN and RESPRUN re-validates
                        // the ratio-parameter groups.
                        default:
                            Frm.validateTB(false, "Columns:Model:RatioParameters");
                            break;
                    }
                    Frm.enDisableGroups(this.Name, Checked);
                }
                else if (this.Name.Contains("EFFECT"))
                {
                    Frm.validateTB(false, "Columns");
                    Frm.rePopCalcSelections();
                }
            }

            base.OnCheckedChanged(e);
        }
    }
}

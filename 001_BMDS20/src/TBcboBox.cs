/*
 * A drop-down-list combo box bound by Name to an entry in the form's optionVars. After the form is
 * initialized, a new selection is stored in that entry. Then the Location of the entry (Columns,
 * Products, CalcDoses, CalcResponses or PRatios) decides which next control in that group is
 * enabled or disabled, which dependent text boxes are cleared and which group the form
 * re-validates. On validation, a selection already used by an earlier control in the same group's
 * fixed order is rejected with a message box. The form's control dictionaries must hold the named
 * controls with the types they are cast to.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace BMDS20
{
    public class TBcboBox : ComboBox
    {
        TenBergeFrm Frm;

        public TBcboBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
            : base()
        {
            // Frm is assigned first because the Text and SelectedItem setters below can raise
            // selection events that read Frm.
            Frm = (TenBergeFrm)oFrm;
            this.Name = sName; 
            
            this.Text = sValue;
            SelectedItem = (!string.IsNullOrEmpty(sValue.Trim()) ? sValue.Trim() : "");
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;

            // Either "ReadOnly" or "Disable" in the state string starts the box disabled.
            if (sState.Contains("ReadOnly") || sState.Contains("Disable")) this.Enabled = false;

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            FlatStyle = FlatStyle.Flat;
            Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (((byte)(0))));
            Margin = new Padding(1, 0, 1, 2);
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Nothing happens until Frm.bInitialized is true and an item is selected. An empty item
        /// still counts as a selection, and bHasValue turns false for it, which disables the next
        /// control in the chain.
        /// </summary>
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (this != null && SelectedItem != null)
            {
                if (Frm.bInitialized)
                {
                    Boolean bHasValue = (!string.IsNullOrEmpty(SelectedItem.ToString()));
                    Frm.tenBerge.optionVars[this.Name].Value = SelectedItem.ToString();

                    if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Columns"))
                    {
                        // On a new file the column boxes form a chain NSUB → INCD → VAR1 → VAR2 →
                        // VAR3 → VAR4 → VAR5, where each non-empty choice enables the next box and
                        // an empty one disables it. VAR2 also enables PRODUCT1.
                        if (Frm.bNewFile)
                        {
                            if (this.Name.Equals("NSUB")) ((TBcboBox)Frm.aColCtrl["INCD"]).Enabled = bHasValue;
                            else if (this.Name.Equals("INCD")) { ((TBcboBox)Frm.aColCtrl["VAR1"]).Enabled = bHasValue; Frm.updateCboSelections(); }
                            else if (this.Name.Equals("VAR1")) ((TBcboBox)Frm.aColCtrl["VAR2"]).Enabled = bHasValue;
                            else if (this.Name.Equals("VAR2")) { ((TBcboBox)Frm.aColCtrl["VAR3"]).Enabled = bHasValue; ((TBcboBox)Frm.aProductCtrl["PRODUCT1"]).Enabled = bHasValue; }
                            else if (this.Name.Equals("VAR3")) ((TBcboBox)Frm.aColCtrl["VAR4"]).Enabled = bHasValue;
                            else if (this.Name.Equals("VAR4")) ((TBcboBox)Frm.aColCtrl["VAR5"]).Enabled = bHasValue;
                        }
                    }

                    if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Products"))
                    {
                        // Every Products name must end in a digit, because int.Parse throws
                        // otherwise. PRODUCT2 enables TERM2. TERM2 enables PRODUCT3 and
                        // re-validates Columns. TERM3 reaches no further product because iIdx is
                        // not below 3.
                        int iIdx = int.Parse(this.Name.Substring(this.Name.Length - 1));
                        if (this.Name.Contains("PRODUCT"))
                            ((TBcboBox)Frm.aProductCtrl["TERM" + iIdx.ToString()]).Enabled = bHasValue;
                        else
                        {
                            if (iIdx < 3) ((TBcboBox)Frm.aProductCtrl["PRODUCT" + (iIdx + 1).ToString()]).Enabled = bHasValue;
                            if (this.Name.Contains("TERM")) Frm.validateTB(false, "Columns");
                        }
                        Frm.findProductVarInCols(SelectedItem.ToString());
                    }

                    if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcDoses"))
                    {
                        int iIdx = 0;
                        // A CORRVAL name enables WDOSE1. WDOSEn enables and clears VDOSEn, and
                        // clearing raises that box's TextChanged, which also updates its option
                        // entry.
                        if (this.Name.Contains("CORRVAL"))
                            ((TBcboBox)Frm.aCalcDoseCtrl["WDOSE1"]).Enabled = bHasValue;
                        else if (int.TryParse(this.Name.Substring(this.Name.Length - 1), out iIdx))
                            if (this.Name.Contains("WDOSE"))
                            {
                                ((TBTxtBox)Frm.aCalcDoseCtrl["VDOSE" + iIdx.ToString()]).Enabled = bHasValue;
                                ((TBTxtBox)Frm.aCalcDoseCtrl["VDOSE" + iIdx.ToString()]).Clear();
                            }

                        // The CalculatedDose group is re-validated after any CalcDoses change,
                        // including names that matched no branch.
                        Frm.validateTB(false, "CalculatedDose");
                    }

                    if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcResponses"))
                    {
                        int iIdx = 0;
                        // WRESPn enables and clears its paired VRESPn in the same way as the dose
                        // weights.
                        if (int.TryParse(this.Name.Substring(this.Name.Length - 1), out iIdx))
                            if (this.Name.Contains("WRESP"))
                            {
                                ((TBTxtBox)Frm.aCalcRespCtrl["VRESP" + iIdx.ToString()]).Enabled = bHasValue;
                                ((TBTxtBox)Frm.aCalcRespCtrl["VRESP" + iIdx.ToString()]).Clear();
                            }
                        Frm.validateTB(false, "CalculatedResponse");
                    }

                    if (Frm.tenBerge.optionVars[this.Name].Location.Equals("PRatios"))
                    {
                        // RATIOPARA1 gates RATIOPARA2, and a change to RATIOPARA2 instead
                        // refreshes the form's enabled controls.
                        if (this.Name.Contains("RATIOPARA1"))
                            ((TBcboBox)Frm.aMiscCtrl["RATIOPARA2"]).Enabled = bHasValue;
                        else if (this.Name.Contains("RATIOPARA2")) Frm.enDisableControls(false);
                        Frm.validateTB(false, "RatioParameters");
                    }


                    // MODEL, NSUB and INCD refresh the form only with a non-empty selection. Any
                    // name containing "VAR" refreshes even when its selection is cleared.
                    if ((bHasValue && (this.Name.Equals("MODEL") || this.Name.Equals("NSUB") || this.Name.Equals("INCD"))) || this.Name.Contains("VAR"))
                    {
                        Frm.enDisableControls(false);
                        if (this.Name.EndsWith("MODEL"))
                            Frm.validateTB(false, "MODEL");
                    }
                }
            }

            base.OnSelectedValueChanged(e);
        }

        protected override void OnValidated(System.EventArgs e)
        {
            if (Frm != null)
                if (Frm.bInitialized)
                {
                    Frm.bDataChanged = true;
                    if (this != null && SelectedItem != null)
                    {
                        // After validation, a non-empty MODEL, NSUB, INCD or VAR1 selection
                        // refreshes the enabled controls again.
                        if ((!string.IsNullOrEmpty(SelectedItem.ToString()) && (this.Name.Equals("MODEL") || this.Name.Equals("NSUB") || this.Name.Equals("INCD") || this.Name.Equals("VAR1"))))
                            Frm.enDisableControls(false);
                    }
                }

            base.OnValidated(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            string sSel = "";
            // These arrays fix each group's order, and a control is compared only against the
            // controls before it.
            string[] sCols = { "NSUB", "INCD", "VAR1", "VAR2", "VAR3", "VAR4", "VAR5" };
            string[] sProd = { "PRODUCT1", "TERM1", "PRODUCT2", "TERM2", "PRODUCT3", "TERM3" };
            string[] sDoses = { "CORRVALDOSE", "WDOSE1", "WDOSE2", "WDOSE3", "WDOSE4" };
            string[] sResps = { "WRESP1", "WRESP2", "WRESP3", "WRESP4" };
            string[] sPMs = { "RATIOPARA1", "RATIOPARA2" };
            // iIdx stays 0 for a Location outside the five groups, and becomes -1 for a name
            // missing from its group's array. In both cases the loop below does not run.
            int iIdx = 0;

            if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Columns"))
                iIdx = Array.IndexOf(sCols, this.Name);

            else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Products"))
                iIdx = Array.IndexOf(sProd, this.Name);

            else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcDoses"))
                iIdx = Array.IndexOf(sDoses, this.Name);

            else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcResponses"))
                iIdx = Array.IndexOf(sResps, this.Name);

            else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("PRatios"))
                iIdx = Array.IndexOf(sPMs, this.Name);

            if (this != null && SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.ToString()))
            {
                sSel = SelectedItem.ToString();
                // For example, VAR3 sits at index 4, so it is compared against NSUB, INCD, VAR1
                // and VAR2. If VAR1 already shows the same item, the check cancels. NSUB, at index
                // 0, is never compared.
                for (int i = 0; i < iIdx; i++)
                {
                    if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Columns"))
                    {
                        // An earlier field with no selection counts as a mismatch.
                        if (Convert.ToString(((TBcboBox)Frm.aColCtrl[sCols[i]]).SelectedItem) == sSel)
                        { e.Cancel = true; break; }
                    }
                    else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Products"))
                    {
                        if (Convert.ToString(((TBcboBox)Frm.aProductCtrl[sProd[i]]).SelectedItem) == sSel)
                        { e.Cancel = true; break; }
                    }
                    else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcDoses"))
                    {
                        if (Convert.ToString(((TBcboBox)Frm.aCalcDoseCtrl[sDoses[i]]).SelectedItem) == sSel)
                        { e.Cancel = true; break; }
                    }
                    else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcResponses"))
                    {
                        if (Convert.ToString(((TBcboBox)Frm.aCalcRespCtrl[sResps[i]]).SelectedItem) == sSel)
                        { e.Cancel = true; break; }
                    }
                    else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("PRatios"))
                    {
                        if (Convert.ToString(((TBcboBox)Frm.aMiscCtrl[sPMs[i]]).SelectedItem) == sSel)
                        { e.Cancel = true; break; }
                    }

                }
            }

            // Cancelling keeps focus on this box. Columns groups get a column-specific message,
            // and all other groups share a parameter message.
            if (e.Cancel)
                if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Columns"))
                    System.Windows.Forms.MessageBox.Show("Column name has already been assigned", "Column Assigned");
                else
                    System.Windows.Forms.MessageBox.Show("Parameter has already been assigned", "Parameter Assigned");

            base.OnValidating(e);
        }
    } 
}

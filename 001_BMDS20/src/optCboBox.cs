/*
 * A drop-down list bound to an optionFrm that writes each selection back into the form's model and
 * keeps related option controls consistent. The constructor copies the caller's name, text,
 * accessibility strings and tag, disables the control for read-only or disabled states, then
 * applies fixed styling. On a selection change the text is stored in moModel.optionVars under this
 * control's Name. Then one of two paths runs: a RESP selection clears the NSUB, MEAN and SDEV
 * columns, or else the Exponential and expert-tab rules adjust LOGNORM, SOLUTION, SPRL, THOL and
 * UPTL through the form's aColCtrl and aOtherCtrl dictionaries.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Collections.Generic;

namespace BMDS20
{
    /// <summary>
    /// A simple combobox that is specific to the optionFrm class
    /// </summary>
    public class optCboBox : ComboBox
    {
        /////////////////////////////////////////////////////////////////
        #region Fields & Properties

        private optionFrm Frm;
        #endregion

        /////////////////////////////////////////////////////////////////

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public optCboBox(string sName, string sValue, string sAccessName,
            string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            // oFrm must be an optionFrm or the cast throws; every later selection change reads the
            // form's dictionaries and model through this field.
            Frm = (optionFrm)oFrm;

            // The Name doubles as the key into moModel.optionVars and the form's control
            // dictionaries, so it must match an existing option key.
            this.Name = sName;
            this.Text = sValue;
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            // Substring matching, so any state text containing either word disables the control.
            if (sState.Contains("ReadOnly") || sState.Contains("Disable"))
                this.Enabled = false;

            InitializeComponent();
        }


        /// <summary>
        /// Builds the component
        /// </summary>
        private void InitializeComponent()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FlatStyle = FlatStyle.System;
            this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(1, 0, 1, 2);
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Assigns a value
        /// </summary>
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            //Updates the associate value when someone makes a change to the form
            if (Frm.aAdv2CboCtrl.ContainsKey(this.Name))
                Frm.moModel.optionVars[this.Name].Selected = this.Text;
            else
            {
                // The value is stored before the rules below run, so the Exponential check, which
                // reads the model rather than the controls, already sees this selection.
                Frm.moModel.optionVars[this.Name].Value = this.Text;
                // bLognormal and bSolutionTab collect the enabled states that are applied to
                // LOGNORM and SOLUTION at the end of the Exponential rules.
                bool bLognormal = true;
                bool bSolutionTab = true;

                // Tri-state: true means approximate, false means exact, and null means the filled
                // columns do not settle it yet.
                bool? bApproximate = null;
                // Set when the RESP branch runs, so that the Exponential and expert-tab rules are
                // skipped for that change.
                bool bRespCleared = false;

                //A)Check to see if RESP is present
                if (Frm.aColCtrl.ContainsKey("RESP") && Frm.moModel.GroupName.Contains("Continuous"))
                {
                    // Only the RESP control itself, with a non-empty selection, triggers the
                    // clearing of the other column selections.
                    if (this.Name.Contains("RESP") && !string.IsNullOrEmpty(((optCboBox)Frm.aColCtrl["RESP"]).Text))
                    {
                        //If so clear out the textboxes
                        //Also regulates Lognormal/Solution
                        ((optCboBox)Frm.aColCtrl["NSUB"]).Text = "";
                        ((optCboBox)Frm.aColCtrl["MEAN"]).Text = "";
                        ((optCboBox)Frm.aColCtrl["SDEV"]).Text = "";

                        // A Normal distribution forces the Exact solution and locks SOLUTION; for
                        // any other LOGNORM text SOLUTION stays enabled.
                        if (((optCboBox)Frm.aOtherCtrl["LOGNORM"]).Text == "Normal")
                        {
                            ((optCboBox)Frm.aOtherCtrl["SOLUTION"]).Text = "Exact";
                            bSolutionTab = false;
                        }

                        ((optCboBox)Frm.aOtherCtrl["SOLUTION"]).Enabled = bSolutionTab;
                        ((optCboBox)Frm.aOtherCtrl["LOGNORM"]).Enabled = true;

                        bRespCleared = true;
                    }
                }

                if (!bRespCleared)
                {
                    #region blank

                    //B)Regulates Lognormal/Solution for Exponential
                    //That is Exponential model is "special" and needs to be managed here programatically
                    if (Frm.moModel.GroupName.Contains("Continuous") && Frm.moModel.ModelName.Contains("Exponential"))
                    {
                        // Collects the names of the column options that currently have a stored
                        // value.
                        List<string> aCols = new List<string>();

                        //Which ones have data?
                        string[] aColNames = { "DOSE", "NSUB", "MEAN", "SDEV", "RESP" };
                        foreach (string s in aColNames)
                        {
                            if (!String.IsNullOrEmpty(Frm.moModel.optionVars[s].Value))
                                aCols.Add(s);
                        }

                        //If there is some data then proceed
                        if (aCols.Count > 0)
                        {
                            // For example, DOSE, NSUB, MEAN and SDEV filled gives four columns and
                            // true. DOSE and RESP filled gives two columns including RESP and
                            // false. Three filled columns gives null.
                            bApproximate = (aCols.Count == 4);
                            if (!bApproximate.Value)
                            {
                                //this is possible if Dose,NSUB,RESP
                                if(aCols.Count == 2 && aCols.IndexOf("RESP") > -1)
                                {
                                    //it can be 1-2 if resp is either nonevent(1) or event(0)
                                    //Try just exact for that RESP first
                                    bApproximate = false;
                                    bLognormal = true;                               
                                }
                                else
                                    //Now this one is truly ambiguous... What to do put off till later the user can decide...
                                    bApproximate = null;                            
                            }

                            // An undecided case locks both LOGNORM and SOLUTION until more columns
                            // are filled.
                            if (bApproximate == null)
                            {
                                bLognormal = false;
                                bSolutionTab = false;
                            }
                            else if (bApproximate.Value)
                            {
                                // Approximate case: SOLUTION is locked and set from LOGNORM,
                                // Approximate for Lognormal and Exact otherwise. Both the control
                                // text and the model value are written so the two stay in step.
                                if (Frm.aOtherCtrl.ContainsKey("LOGNORM"))
                                {
                                    bSolutionTab = false;
                                    if (((optCboBox)Frm.aOtherCtrl["LOGNORM"]).Text.Contains("Lognormal"))
                                    {
                                        if (Frm.aOtherCtrl.ContainsKey("SOLUTION"))
                                        {
                                            ((optCboBox)Frm.aOtherCtrl["SOLUTION"]).Text = "Approximate";
                                            Frm.moModel.optionVars["SOLUTION"].Value = "Approximate";
                                        }
                                    }
                                    else
                                    {
                                        if (Frm.aOtherCtrl.ContainsKey("SOLUTION"))
                                        {
                                            ((optCboBox)Frm.aOtherCtrl["SOLUTION"]).Text = "Exact";
                                            Frm.moModel.optionVars["SOLUTION"].Value = "Exact";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Exact case: SOLUTION stays enabled only under Lognormal.
                                // Otherwise it is forced to Exact and locked.
                                if (Frm.aOtherCtrl.ContainsKey("LOGNORM"))
                                {
                                    bSolutionTab = false;
                                    if (((optCboBox)Frm.aOtherCtrl["LOGNORM"]).Text.Contains("Lognormal"))
                                        bSolutionTab = true;
                                    else
                                    {
                                        if (Frm.aOtherCtrl.ContainsKey("SOLUTION"))
                                        {
                                            ((optCboBox)Frm.aOtherCtrl["SOLUTION"]).Text = "Exact";
                                            Frm.moModel.optionVars["SOLUTION"].Value = "Exact";
                                        }
                                    }
                                }
                            }

                            // Each control is updated only if the form created it, so models
                            // without these options are unaffected.
                            if (Frm.aOtherCtrl.ContainsKey("LOGNORM"))
                                ((optCboBox)Frm.aOtherCtrl["LOGNORM"]).Enabled = bLognormal;
                            if (Frm.aOtherCtrl.ContainsKey("SOLUTION"))
                                ((optCboBox)Frm.aOtherCtrl["SOLUTION"]).Enabled = bSolutionTab;
                        }
                        else
                        {
                            // With no column data, the distribution and solution fall back to
                            // Normal and Exact and both are locked.
                            if (Frm.aOtherCtrl.ContainsKey("LOGNORM"))
                            {
                                ((optCboBox)Frm.aOtherCtrl["LOGNORM"]).Text = "Normal";
                                Frm.moModel.optionVars["LOGNORM"].Value = "Normal";
                                ((optCboBox)Frm.aOtherCtrl["LOGNORM"]).Enabled = false;
                            }
                            if (Frm.aOtherCtrl.ContainsKey("SOLUTION"))
                            {
                                ((optCboBox)Frm.aOtherCtrl["SOLUTION"]).Text = "Exact";
                                Frm.moModel.optionVars["SOLUTION"].Value = "Exact";
                                ((optCboBox)Frm.aOtherCtrl["SOLUTION"]).Enabled = false;
                            }
                            bLognormal = false;
                            bSolutionTab = false;
                        }
                    }
                    #endregion
                    //C)Controls enable/disabled in expert tab
                    if (this.Name.Contains("BMDM"))
                    {
                        // The rules run only when all three expert controls exist. All three are
                        // first enabled, then narrowed. A Background choice in ADDE leaves only
                        // SPRL active. Otherwise SPRL is disabled, and a Lowertail selection in
                        // this control disables UPTL while an Uppertail selection disables THOL.
                        if (Frm.aOtherCtrl.ContainsKey("UPTL") && Frm.aOtherCtrl.ContainsKey("THOL") && Frm.aOtherCtrl.ContainsKey("SPRL"))
                        {
                            Frm.aOtherCtrl["SPRL"].Enabled = true;
                            Frm.aOtherCtrl["THOL"].Enabled = true;
                            Frm.aOtherCtrl["UPTL"].Enabled = true;

                            if (Frm.aOtherCtrl["ADDE"].Text.Contains("Background"))
                            {
                                Frm.aOtherCtrl["THOL"].Enabled = false;
                                Frm.aOtherCtrl["UPTL"].Enabled = false;
                            }
                            else
                            {
                                Frm.aOtherCtrl["SPRL"].Enabled = false;
                                if (this.Text.Contains("Lowertail"))
                                    Frm.aOtherCtrl["UPTL"].Enabled = false;
                                else if (this.Text.Contains("Uppertail"))
                                    Frm.aOtherCtrl["THOL"].Enabled = false;
                            }
                        }
                    }

                    // This mirrors the BMDM rule from the ADDE side. It matches the fuller text
                    // Background Rate and reads the tail choice from the BMDM control.
                    if (this.Name.Contains("ADDE"))
                    {
                        if (Frm.aOtherCtrl.ContainsKey("UPTL") && Frm.aOtherCtrl.ContainsKey("THOL") && Frm.aOtherCtrl.ContainsKey("SPRL"))
                        {
                            Frm.aOtherCtrl["SPRL"].Enabled = true;
                            Frm.aOtherCtrl["THOL"].Enabled = true;
                            Frm.aOtherCtrl["UPTL"].Enabled = true;

                            if (this.Text.Contains("Background Rate"))
                            {
                                Frm.aOtherCtrl["THOL"].Enabled = false;
                                Frm.aOtherCtrl["UPTL"].Enabled = false;
                            }
                            else
                            {
                                Frm.aOtherCtrl["SPRL"].Enabled = false;
                                if (Frm.aOtherCtrl["BMDM"].Text.Contains("Lowertail"))
                                    Frm.aOtherCtrl["UPTL"].Enabled = false;
                                if (Frm.aOtherCtrl["BMDM"].Text.Contains("Uppertail"))
                                    Frm.aOtherCtrl["THOL"].Enabled = false;
                            }
                        }
                    }
                }
            } //end else not Advanced2

            // Changes made while the form is still loading do not mark the data as modified.
            if (Frm.bInitialized) Frm.bDataChanged = true;

            // The base call comes last, so handlers attached to this event see the updated model.
            base.OnSelectedValueChanged(e);
        }

        #endregion
    }
}

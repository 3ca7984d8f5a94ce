/*
 * Builds the options window for one model run, fills it with controls generated from the model's
 * option variables, checks and saves those options to an option file, and in run mode runs the
 * model in the background. The three-argument constructor creates moModel from the run parameters;
 * InitVariables then sorts each option variable by its Location into dictionaries of controls,
 * lays those out in the column, optimizer, parameter and other grids, and applies defaults or
 * default states. Save, Save As and closing all go through saveAllDGV2Xml, which first calls
 * saveAll2Xml to check moModel.optionVars and then asks the model to write the file. Run calls
 * saveAll2Xml too, then a BackgroundWorker writes the d-file, executes and plots the model, and
 * the completion handler shows the output. InitVariables must run before any button is used,
 * because it creates errSWLog, the error provider and every generated control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BMDS20.Properties;

namespace BMDS20
{
    /// <summary>
    /// Form for editing one model's options. The dictionaries aColCtrl, aOtherCtrl, aAdv1Ctrl,
    /// aAdv2CboCtrl and aAdv2Ctrl are keyed by each option's Name. defaultButton_Click and
    /// establishState pass those same keys to the defaults table, so a key has to match in both
    /// places for its default value and default state to apply. bDataChanged and LastAct hold the
    /// edit and save state that the Closing handler reads.
    /// </summary>
    public class optionsFrm : optionBaseFrm
    {

        #region Declaration Section

        /// <summary>
        /// Grid with a label column and a combo-box column, one 26-pixel row per entry in aColCtrl.
        /// InitVariables creates it and places it inside colPanel.
        /// </summary>
        private TableLayoutPanel colGridTableLayoutPanel;

        //These variable holds the default values. This is loaded on first use by areDefaultValuesToArray(). This values would be used by Standard Group Box 
        //Parameters that are drawn within the scroll window
        private Dictionary<string, CDatInfo> aDefaultValues = new Dictionary<string, CDatInfo>();

        // Global Advanced List that will be filled with dynamic WinForm Controls During InitVariables()
        public Dictionary<string, Control> aAdv1Ctrl = new Dictionary<string, Control>();
        /// <summary>
        /// Grid for the optimizer entries in aAdv1Ctrl, laid out the same way as the column grid
        /// and placed in adv1Panel, which InitVariables hides for some model names.
        /// </summary>
        private TableLayoutPanel adv1GridTableLayoutPanel;
        /// <summary>
        /// Value text boxes for parameters that pair an option combo box with a value. Each key
        /// here also appears in aAdv2CboCtrl, because InitVariables adds both controls under the
        /// same option name.
        /// </summary>
        public Dictionary<string, Control> aAdv2Ctrl = new Dictionary<string, Control>();
        /// <summary>
        /// Three-column grid (label, option combo box, value box) for the aAdv2CboCtrl and
        /// aAdv2Ctrl pairs, placed inside adv2panel under a separate header table.
        /// </summary>
        private TableLayoutPanel adv2GridTableLayoutPanel;
        //holds the option comboboxes that go with the values in aAdv2Ctrl.
        public Dictionary<string, Control> aAdv2CboCtrl = new Dictionary<string, Control>();
        /// <summary>
        /// Grid for the "Std" options in aOtherCtrl, not counting USERNOTES, which goes to
        /// notesTableLayoutPanel. It is added to row 0 of othersTableLayoutPanel, above
        /// msgRichTextBox.
        /// </summary>
        private TableLayoutPanel otherGridTableLayoutPanel;
        /// <summary>
        /// Created in InitVariables inside the components container, so Dispose releases it. It is
        /// set never to blink and reports against this form.
        /// </summary>
        public ErrorProvider errorProvider1;
        /// <summary>
        /// Error log shared by the run path: runBtn_Click clears it, the worker thread writes to it
        /// during execute_Cmd, and backgroundWorker1_RunWorkerCompleted shows anything it holds.
        /// InitVariables creates it, so Run cannot be used before InitVariables has run.
        /// </summary>
        private ErrorLogStringWriter errSWLog;
        private DataGridView dGrid = null;
        //! Added to handle the decimal separator according to culture; this may be different from developers culture.
        private char sep = Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

        #endregion

        /// <summary>
        /// Constructor with no arguments: it points the setting file at the untitled option file
        /// and hooks up the Closing prompt. It creates no model, run parameters or background
        /// worker, so the run and save paths depend on the three-argument constructor.
        /// </summary>
        public optionsFrm()
        {
            InitializeComponent();
            StringBuilder strBldr1 = new StringBuilder("");
            //! Fill default info with the untitled option file.
            strBldr1.Append("Data\\Untitled.opt");
            // The home path is joined to the relative path with no separator added, so a home of
            // "C:\X\" gives "C:\X\Data\Untitled.opt".
            msSettingFile = CMiscellaneous.getBMDS_HOME() + strBldr1.ToString();
            // Every close, including one started by closeButton_Click, passes through
            // optionForm_Closing, which can cancel it to offer a save.
            Closing += new CancelEventHandler(optionForm_Closing);
            bInitialized = false;
        }

        /// <summary>
        /// Main constructor: it stores the parent form and run parameters, creates the model from
        /// them, decides whether this is a new option file, and chooses whether the form becomes an
        /// MDI child. It also creates the background worker used by Run.
        /// </summary>
        public optionsFrm(mainForm mForm, ref CRunParams rPar, DataGridView dgv)
        {
            InitializeComponent();
            mParentForm = mForm;
            runParms = rPar;
            LastAct = eLastAct.none;
            bInitialized = false;
            // Create mode and run mode both count as a new file. Only other modes
            // take the option file from runParms.
            bNewFile = (eToDo.create == runParms.doWhat || eToDo.run == runParms.doWhat);
            // In run mode the form becomes an MDI child of the main window, but only when a parent
            // was given.
            if (eToDo.run == runParms.doWhat && null != mParentForm)
                MdiParent = mParentForm;
            msSsnCaption = runParms.Caption;
            // A null grid leaves dGrid at its initial null.
            if (null != dgv)
                dGrid = dgv;
            // The model is built from runParms. InitVariables builds a second one only when this
            // one is null.
            moModel = CMiscellaneous.createModel(runParms);
            // For an existing option file the path goes both to the form and to the model, so a
            // later Save writes back to the file that was opened.
            if (!bNewFile)
            {
                msSettingFile = runParms.OptionFile;
                moModel.SettingFile = runParms.OptionFile;
            }
            // The data file is set even when it is empty; the model loads its data now only in run
            // mode, and only when the file exists.
            moModel.DataFile = rPar.DaxFile;
            if (!String.IsNullOrEmpty(rPar.DaxFile) && File.Exists(rPar.DaxFile) && eToDo.run == runParms.doWhat)
                moModel.doUseData(rPar.DaxFile);

            // In view mode, and in any mode other than create, run and edit, an existing file also
            // makes the form an MDI child. Edit mode with an existing file leaves MdiParent as it
            // is.
            if (!bNewFile && eToDo.edit != runParms.doWhat)
                MdiParent = mParentForm;
            // Without this call backgroundWorker1 is never created, and runBtn_Click would fail on
            // its first use.
            InitializeBackgroundWorker();
            Closing += new CancelEventHandler(optionForm_Closing);
        }

        /// <summary>
        /// Wires the worker's handlers. DoWork runs on a thread-pool thread, while
        /// RunWorkerCompleted is raised back on the window's thread because RunWorkerAsync is
        /// called from a UI event.
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork +=
                new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }

        /// <summary>
        /// The Run button has two states, read from its own caption. "Cancel" asks the worker to
        /// stop; any other caption checks the options and the output file name, then starts the
        /// worker.
        /// </summary>
        private void runBtn_Click(object sender, EventArgs e)
        {
            // Clearing the log here keeps messages from an earlier run out of this run's error
            // reports.
            errSWLog.clearFields();

            // The caption is the only record that a run is in progress: it is set to "Cancel" just
            // before RunWorkerAsync and set back to "Run" in the completion handler.
            if (runBtn.Text == "Cancel")
            {
                // Cancel the asynchronous operation.
                backgroundWorker1.CancelAsync();
            }
            else
            {
                // Start the asynchronous operation.
                if (saveAll2Xml())
                {
                    //save changes in the file if shortening was requested.
                    //this creates a shortname if required by the long file name
                    eErrors res = CMiscellaneous.validateFilename(moModel.OutFile, errSWLog, eFileTypes.outFile, RegError.no);
                    // checkEvalFileResult decides whether the name is acceptable at all. eErrors
                    // is tested as bit flags, so a result holding the length-over flag together
                    // with other flags still triggers the short name.
                    if (CMiscellaneous.checkEvalFileResult(res))
                    {
                        // When the output path is too long, doShortName makes the model write
                        // under a short name; the completion handler copies the results back to
                        // the long name.
                        if ((eErrors.bmdsLenOver_Err & res) == eErrors.bmdsLenOver_Err)
                        {
                            moModel.doShortName();
                        }
                    }
                    else
                    {
                        // A rejected name is reported only if the validator wrote to the log. The
                        // return leaves the button as "Run" and the worker idle.
                        if (!String.IsNullOrEmpty(errSWLog.StrWriter.ToString()))
                            MessageBox.Show(errSWLog.StrWriter.ToString(), "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The wait cursor, the disabled Close button and the hidden control box last
                    // until the completion handler restores them, so the form offers no close
                    // route while the worker is using moModel.
                    Cursor.Current = Cursors.WaitCursor;
                    // Cleared again so that the completion handler sees only what the worker
                    // itself writes.
                    errSWLog.clearFields();
                    closeButton.Enabled = false;
                    ControlBox = false;
                    // Changing the caption before starting means a second click goes to the cancel
                    // branch instead of calling RunWorkerAsync on a busy worker, which would
                    // throw.
                    runBtn.Text = "Cancel";
                    backgroundWorker1.WorkerSupportsCancellation = true;
                    backgroundWorker1.RunWorkerAsync();
                }
            }

        }

        /// <summary>
        /// Runs on the window's thread when the worker finishes, whether the work failed, was
        /// cancelled or succeeded, and puts the buttons, control box and cursor back in every case.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Starts as true, so the plain-text viewer opens only when showGraphOutForm has run
            // and returned false.
            bool bShowOutOverride = true;
            Cursor.Current = Cursors.Default;
            // First, handle the case where an exception was thrown.
            if (e.Error != null)
            {
                //! Handles run-time error (RegSysError) that could occur while running outside the application.
                MessageBox.Show(String.Format("Problem encountered processing {0}\n", moModel.ModelName), "", MessageBoxButtons.OK);
            }

            // Next, handle the case where the user canceled the operation.
            // If Cancelled, back thread process does not return a value. 
            else if (e.Cancelled) { }
            // Finally, handle the case where the operation succeeded.
            else
            {
                //! handling exception thrown outside managed code.
                if (!String.IsNullOrEmpty(errSWLog.StrWriter.ToString()))
                    MessageBox.Show(errSWLog.StrWriter.ToString(), "Process Aborted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    //! Copy D-File output name from short name to long name.
                    if (moModel.isShortName())
                    {
                        moModel.copyAllShort();                  //copy (d), plt, out, emf files from short file name to long file name
                        moModel.IsBMDSFiles = true;   //to enable store toolstrip images 
                    }
                    else
                        //if model error run only out file is created
                        moModel.copyShort2Long(eFileTypes.oo2File);

                    //! Copy all short name output files into long name files then send report to 
                    //! GraofOutForm() else
                    //! TextIOForm() with either the running errors or out file with quit errors in it.

                    if (File.Exists(moModel.OutFile))
                        bShowOutOverride = CMiscellaneous.showGraphOutForm(moModel, mParentForm);

                    // Text fallback: if the graph form declined to show the output and the out
                    // file exists, the out file opens in a text viewer inside the same MDI parent,
                    // provided that viewer initialises.
                    if (File.Exists(moModel.OutFile) && !bShowOutOverride)
                    {
                        TextIOForm txtIoFrm1 = new TextIOForm(moModel.OutFile);
                        if (txtIoFrm1.InitVariables(false))
                        {
                            txtIoFrm1.MdiParent = MdiParent;
                            txtIoFrm1.Show();
                        }
                    }
                }
            }

            // Runs after all three outcomes, restoring the controls that runBtn_Click disabled and
            // the "Run" caption that runBtn_Click reads as the idle state.
            closeButton.Enabled = true;
            ControlBox = true;
            runBtn.Text = "Run";
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs on the worker thread. The result is stored for the completion handler, which does
        /// not read it; control access from this thread goes through Invoke inside execute_Cmd.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the BackgroundWorker that raised this event.
            BackgroundWorker worker = sender as BackgroundWorker;

            // Assign the result of the computation to the Result property of the DoWorkEventArgs object.
            // This is will be available to the RunWorkerCompleted eventhandler.
            e.Result = execute_Cmd(worker, e);

        }

        /// <summary>
        /// Runs the model steps in order: save the options (when needed) and write the d-file,
        /// execute the model, write the plt file, then build the emf picture. Each step runs only
        /// if the one before it succeeded, and failures are reported through errSWLog or a message
        /// box on the window's thread.
        /// </summary>
        private long execute_Cmd(BackgroundWorker w, DoWorkEventArgs e)
        {
            long val = 0;
            // Check for cancellation periodically when you do work.
            if (w.CancellationPending)
                e.Cancel = true;
            else
            {
                // The option file is saved to FileOpt only when dataMap is empty, because of the
                // short-circuit. It then becomes the setting file, so the d-file is built from
                // what was just saved.
                // The save touches the screen, so it runs on the window's thread.
                if (moModel.dataMap.Count > 0 || (bool)Invoke(new Func<bool>(() => saveAllDGV2Xml(moModel.FileOpt))))
                {
                    // Checked again because the condition above has already saved to FileOpt when
                    // dataMap is empty; pointing SettingFile at FileOpt makes DoDFile read the
                    // file just written.
                    if (moModel.dataMap.Count == 0)
                        moModel.SettingFile = moModel.FileOpt;
                    // write dax information into dfile.
                    errSWLog.clearFields();
                    // DoDFile writes the d-file from the current settings; a false result skips
                    // all later steps and adds nothing to the log here.
                    if (moModel.DoDFile())
                    {
                        // executeModel takes the log by ref. With a local copy, if it replaces the
                        // writer, only bmdsSWLog changes and errSWLog still refers to the writer
                        // the completion handler reads.
                        ErrorLogStringWriter bmdsSWLog = errSWLog;
                        if (CMiscellaneous.executeModel(moModel, ref bmdsSWLog))  //! assume output is in Text form.
                        {
                            // Writes the plt file. When this fails, the run still counts as done
                            // if the out file exists.
                            if (CMiscellaneous.plotModel(moModel, null))     //! create a *.plt file and store in Ascii Format
                            {
                                //! we are assuming that emf was the graph that was created
                                if (CMiscellaneous.createEmfPlotfile(moModel) && File.Exists(moModel.OutFile))
                                {
                                    // Success on this path needs both the emf graph file and the
                                    // out file to exist after createEmf.
                                    if (CMiscellaneous.createEmf(moModel))         //! create a *.emf picture file and store in Ascii Format
                                        if (File.Exists(moModel.GraphFile) && File.Exists(moModel.OutFile))
                                            return 0;
                                }
                                else
                                {
                                    // Invoke waits while the window's thread shows the box, so the
                                    // worker does not continue until the user closes it.
                                    Invoke((MethodInvoker)delegate { MessageBox.Show(String.Format("BMDS cound not find {0}", moModel.OutFile), ""); });
                                }
                            }
                            else
                                if (File.Exists(moModel.OutFile))
                                    return 0;
                        }
                        else
                        {
                            // A failed model run goes to the error log, which the completion
                            // handler shows.
                            if (String.IsNullOrEmpty(errSWLog.StrWriter.ToString()))
                                errSWLog.WriteString(string.Format("{0} wrote no output {1}.", moModel.ModelExecutable, moModel.OutFile));
                        }
                    }
                }
            }
            return val;
        }

        /// <summary>
        /// Makes Enter act like Tab: when the form has no AcceptButton and focus is not in a
        /// multiline text box, focus moves to the next tab stop (wrapping at the end) and the key
        /// is consumed. Multiline boxes keep Enter for new lines.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                if (AcceptButton == null)
                {
                    TextBoxBase txtBox = this.ActiveControl as TextBoxBase;
                    if (txtBox == null || !txtBox.Multiline)
                    {
                        SelectNextControl(ActiveControl, true, true, true, true);
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Builds the whole form from the model: creates the tooltip, error provider and log, makes
        /// sure a model exists and initialises it, generates one control per visible option, lays
        /// out the four grids, applies model-specific rules, restores remembered column choices,
        /// then applies defaults or default states. Returns false when no model can be made or the
        /// model's own InitVariables fails.
        /// </summary>
        public override bool InitVariables(bool bOpen)
        {
            // One ToolTip serves every generated control; the grid loops below copy each control's
            // tooltip onto its label, so tooltips must be set before the grids are built.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 3000;
            // The buttons' Tag strings double as their tooltip text, so both buttons need a
            // non-null Tag.
            toolTip1.SetToolTip(outBrowseBtn, outBrowseBtn.Tag.ToString());
            toolTip1.SetToolTip(dataFileShowBtn, dataFileShowBtn.Tag.ToString());
            // Created here and not in a constructor, so runBtn_Click and the worker rely on
            // InitVariables having run first.
            errSWLog = new ErrorLogStringWriter();
            // This container owns errorProvider1 and is released in Dispose.
            components = new Container();
            errorProvider1 = new ErrorProvider(components);
            ((ISupportInitialize)(errorProvider1)).BeginInit();
            errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider1.ContainerControl = this;
            ((ISupportInitialize)(errorProvider1)).EndInit();


            // The status label and progress bar are looked up by name on the parent's status
            // strip, which needs mParentForm; the three-argument constructor sets it.
            mMainTStripStatusLabel = (ToolStripStatusLabel)mParentForm.statusStrip1.Items["leftToolStripStatusLabel"];

            // A marquee bar shows while the form is built; it is hidden again at the end or when
            // no model can be created.
            ToolStripProgressBar toolStripProgressBar = (ToolStripProgressBar)mParentForm.statusStrip1.Items["toolStripProgressBar"];
            toolStripProgressBar.Style = ProgressBarStyle.Marquee;
            toolStripProgressBar.Enabled = true;
            toolStripProgressBar.Visible = true;

            // The open-child count goes up here and down in optionForm_Closing when a close goes
            // through.
            mainForm.miMdiKidCount++;
            bool OK = false;

            //! Load Information into the text items and display datafile name.
            toolStripStatusLabel1.Text = "";
            // Title by mode: create with caption "S" gives "S->New" and with no caption "New";
            // edit and view give the caption plus the option file path, or "New" when there is
            // none; run always gives "New".
            switch (runParms.doWhat)
            {
                case eToDo.create:
                    Text = msSsnCaption + (string.IsNullOrEmpty(msSsnCaption) ? "" : "->") + "New";
                    break;
                case eToDo.edit:
                case eToDo.view:
                    Text = runParms.Caption + (string.IsNullOrEmpty(runParms.Caption) ? "" : "->") + ((!string.IsNullOrEmpty(runParms.OptionFile)) ? runParms.OptionFile : "New");
                    break;
                case eToDo.run:
                    Text = "New";
                    break;
                default:
                    break;
            }
            int nCntr, nReCnt;
            StringBuilder cTemp1 = new StringBuilder();
            StringBuilder cTemp2 = new StringBuilder();
            if (runParms.daxExist())
            {
                cTemp1.Append(DataFile);
                cTemp1.Replace(".dax", ".out");
            }

            // Fallback for when the constructor produced no model: a new file with no option file
            // starts from the SysData setting file under the home path.
            if (null == moModel && !String.IsNullOrEmpty(runParms.ModelName) && !String.IsNullOrEmpty(runParms.DaxFile))
            {
                if (bNewFile && String.IsNullOrEmpty(runParms.OptionFile))
                    runParms.OptionFile = CMiscellaneous.getBMDS_HOME() + "SysData\\Setting.xml";
                moModel = CMiscellaneous.createModel(runParms.ModelName, runParms.DaxFile, runParms.OptionFile);
            }

            // With no model there is nothing to build, so the progress bar is hidden and the form
            // reports failure.
            if (null == moModel)
            {
                toolStripProgressBar.Visible = false;
                toolStripProgressBar.Enabled = false;
                return false;
            }

            // The group name is set before the model's own initialisation; the existing note
            // requires that initialisation before anything else here.
            moModel.GroupName = runParms.ModelGroup;
            OK = moModel.InitVariables(null);     //! must be done before all other initializations

            if (!OK)
                return OK;

            // The parameter panel is built in code rather than in InitializeComponent. It must
            // exist before the parameter grid is added to it further down.
            adv2panel = new Panel();
            adv2panel.AutoScroll = true;
            adv2panel.BackColor = Color.White;
            adv2panel.Dock = DockStyle.Fill;
            adv2panel.Location = new Point(0, 20);
            adv2panel.Margin = new Padding(0);
            adv2panel.Name = "adv2panel";
            adv2panel.Size = new Size(296, 105);
            adv2panel.TabIndex = 0;
            // 
            // adv2TableLayoutPanel
            // 
            this.adv2TableLayoutPanel = new TableLayoutPanel();
            this.adv2TableLayoutPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.adv2TableLayoutPanel.ColumnCount = 1;
            this.adv2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // adv2panel takes row 1 under a 20-pixel row 0, which later receives the header table
            // with the Parameters, Options and Values titles.
            this.adv2TableLayoutPanel.Controls.Add(this.adv2panel, 0, 1);
            this.adv2TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adv2TableLayoutPanel.Location = new System.Drawing.Point(3, 17);
            this.adv2TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.adv2TableLayoutPanel.Name = "adv2TableLayoutPanel";
            this.adv2TableLayoutPanel.RowCount = 2;
            this.adv2TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.adv2TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.adv2TableLayoutPanel.Size = new System.Drawing.Size(296, 125);
            this.adv2TableLayoutPanel.TabIndex = 0;
            // The parameter table fills the Parameter Assignments group box.
            this.parameterGroupBox.Controls.Add(this.adv2TableLayoutPanel);

            if (OK)
            {
                toolStripStatusLabel1.Text = moModel.ToString();
                // nDoseGroups keeps the count of dose groups; it seeds the DGRPS option here,
                // DGRPS in defaultButton_Click, and is reduced later if a recount gives fewer.
                nDoseGroups = moModel.calculateDoseGroups();
                nReCnt = 0;
                if (moModel.GroupName == "Nested_Dichotomous")
                {
                    nReCnt = nDoseGroups + 5;
                }

                // Writing the count into DGRPS lets the option file and the DGRPS box carry the
                // computed number instead of a stored one.
                if (moModel.optionVars.ContainsKey("DGRPS"))
                    moModel.optionVars["DGRPS"].Value = nDoseGroups.ToString();

                string[] aSelections1 = null;
                string[] aSelections = null;
                optsCboBox cbo_Temp = null;
                optsChkBox chk_Temp = null;
                optsTxtBox txt_Temp = null;

                // Each option goes to one dictionary according to its Location: "Col" to aColCtrl,
                // "Std" to aOtherCtrl, "Adv" to aAdv1Ctrl or to the aAdv2CboCtrl/aAdv2Ctrl pair,
                // and anything else is skipped. Dictionary.Add throws on a repeated key, so option
                // Names must be unique within each dictionary.
                foreach (string sKeys in moModel.optionVars.Keys)
                {
                    // Options whose State contains "Invisible" get no control at all, so no grid
                    // row, no defaults and no enabling rules apply to them.
                    if (moModel.optionVars[sKeys].State.Contains("Invisible"))
                    { }
                    else
                    {
                        cbo_Temp = null;
                        chk_Temp = null;
                        txt_Temp = null;

                        // Manually handled separation regarding grouping specific  variables into its parts:
                        //  action 1: Add  variable to the controls. Do nothing for anything else different from Col, Std or Adv.
                        //  Note that other global variables can be handled using the Others section of the Options forms
                        switch (moModel.optionVars[sKeys].Location)
                        {
                            case "Col":
                                {
                                    // The combo box starts with the stored value only when that
                                    // value is one of the data's column headers; otherwise it
                                    // starts empty. Every header is added as a choice, and Text is
                                    // then set to the stored value.
                                    if (Array.IndexOf(moModel.m_aColHeaders, moModel.optionVars[sKeys].Value) > -1)
                                        cbo_Temp = new optsCboBox(moModel.optionVars[sKeys].Name, moModel.optionVars[sKeys].Value, moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption, moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);
                                    else
                                        cbo_Temp = new optsCboBox(moModel.optionVars[sKeys].Name, "", moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption, moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);
                                    for (int i = 0; i < moModel.m_aColHeaders.GetLength(0); i++)
                                    {
                                        cbo_Temp.Items.Add(moModel.m_aColHeaders[i]);
                                    }
                                    cbo_Temp.Text = moModel.optionVars[sKeys].Value;

                                    // add the cbo_Temp to the collection
                                    aColCtrl.Add(moModel.optionVars[sKeys].Name, cbo_Temp);

                                    // make a copy of the ctrl inserted so that
                                    Control cTemp;
                                    // TryGetValue returns the control just added, so the tooltip
                                    // goes on that same instance.
                                    aColCtrl.TryGetValue(moModel.optionVars[sKeys].Name, out cTemp);

                                    // add a tooltip to this Control
                                    toolTip1.SetToolTip(cTemp, moModel.optionVars[sKeys].ToolTip);

                                    break;
                                }

                            // "Std" options become a check box for Boolean types, a combo box for
                            // String types that have selection options, and a text box for other
                            // Strings and for Float, Double and Integer types.
                            case "Std":
                                {
                                    if (moModel.optionVars[sKeys].DataType.Contains("Boolean"))
                                    {
                                        //isCheckBox
                                        chk_Temp = new optsChkBox(moModel.optionVars[sKeys].Name, moModel.optionVars[sKeys].Value, moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption, moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);
                                        // add the chk_Temp to the collection
                                        aOtherCtrl.Add(moModel.optionVars[sKeys].Name, chk_Temp);

                                        // make a copy of the ctrl inserted so that
                                        Control cTemp;
                                        aOtherCtrl.TryGetValue(moModel.optionVars[sKeys].Name, out cTemp);

                                        // add a tooltip to this Control
                                        toolTip1.SetToolTip(cTemp, moModel.optionVars[sKeys].ToolTip);
                                    }
                                    else
                                    {
                                        //isListOrTextBox  is a : Outfile, Constant Risk, Threshold BMR, ADDEpsg
                                        if (moModel.optionVars[sKeys].DataType.Contains("String"))
                                        {
                                            // cTemp1 is reused as scratch space; an empty
                                            // SelectOpt means the String option has no choices and
                                            // gets a free-text box.
                                            cTemp1.Remove(0, cTemp1.Length);
                                            cTemp1.Append(moModel.optionVars[sKeys].SelectOpt);
                                            if (String.IsNullOrEmpty(cTemp1.ToString()))
                                            {
                                                txt_Temp = new optsTxtBox(moModel.optionVars[sKeys].Name, moModel.optionVars[sKeys].Value, moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption, moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);
                                                aOtherCtrl.Add(moModel.optionVars[sKeys].Name, txt_Temp);

                                                Control cTemp;
                                                aOtherCtrl.TryGetValue(moModel.optionVars[sKeys].Name, out cTemp);
                                                toolTip1.SetToolTip(cTemp, moModel.optionVars[sKeys].ToolTip);
                                            }
                                            else
                                            {
                                                // For Exponential models the ADVD choices come
                                                // straight from SelectOpt: the "Automatic:" text is
                                                // removed and the rest is split on ':', so
                                                // "Automatic:x:y" gives the choices x and y. Other
                                                // options use createOptSelections.
                                                if (sKeys.Contains("ADVD") && moModel.ModelName.Contains("Exponential"))
                                                {
                                                    cTemp2.Remove(0, cTemp2.Length);
                                                    cTemp2.Append(cTemp1.ToString().Replace("Automatic:", ""));
                                                    aSelections = cTemp2.ToString().Split(new char[] { ':' });
                                                }
                                                else
                                                    aSelections = moModel.optionVars[sKeys].createOptSelections();

                                                cbo_Temp = new optsCboBox(moModel.optionVars[sKeys].Name, moModel.optionVars[sKeys].Value, moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption, moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);
                                                for (int i = 0; i < aSelections.GetLength(0); i++)
                                                {
                                                    // For Continuous-group models other than Hill, the
                                                    // "Extra" choice is left out of the BMRT list.
                                                    if ("BMRT" == sKeys && "Extra" == aSelections[i] && (moModel.GroupName == "Continuous" && moModel.ModelName != "Hill"))
                                                        continue;
                                                    else cbo_Temp.Items.Add(aSelections[i]);
                                                }
                                                cbo_Temp.Text = moModel.optionVars[sKeys].Value;

                                                // add the cbo_Temp to the collection
                                                aOtherCtrl.Add(moModel.optionVars[sKeys].Name, cbo_Temp);

                                                // make a copy of the ctrl inserted so that
                                                Control cTemp;
                                                aOtherCtrl.TryGetValue(moModel.optionVars[sKeys].Name, out cTemp);

                                                // add a tooltip to this Control
                                                toolTip1.SetToolTip(cTemp, moModel.optionVars[sKeys].ToolTip);
                                            }

                                        }
                                        else
                                        {
                                            //isTextBox for a:  Float, Double, Integer type
                                            txt_Temp = new optsTxtBox(moModel.optionVars[sKeys].Name, moModel.optionVars[sKeys].Value.ToString(),
                                                                      moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption,
                                                                      moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);
                                            aOtherCtrl.Add(moModel.optionVars[sKeys].Name, txt_Temp);

                                            Control cTemp;
                                            aOtherCtrl.TryGetValue(moModel.optionVars[sKeys].Name, out cTemp);
                                            toolTip1.SetToolTip(cTemp, moModel.optionVars[sKeys].ToolTip);
                                        }
                                    }
                                }
                                break;
                            case "Adv":
                                {
                                    // this is for any Advanced Parameter that should show up in the Optimizer Assignments section.
                                    bool bIsString;
                                    // An "Adv" option with no Selected value is treated as a
                                    // string and gets a plain text box. One with a Selected value
                                    // and DataType "String" gets a combo box of its choices. Every
                                    // other "Adv" option gets an option combo box plus a value box
                                    // in the parameter grid.
                                    if (String.IsNullOrEmpty(moModel.optionVars[sKeys].Selected))
                                        bIsString = true;
                                    else
                                        bIsString = ("String" == moModel.optionVars[sKeys].DataType);
                                    if (bIsString)
                                    {
                                        if (String.IsNullOrEmpty(moModel.optionVars[sKeys].Selected))
                                        {
                                            txt_Temp = new optsTxtBox(moModel.optionVars[sKeys].Name, moModel.optionVars[sKeys].Value,
                                                                     moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption,
                                                                     moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);
                                            aAdv1Ctrl.Add(moModel.optionVars[sKeys].Name, txt_Temp);

                                            Control cTemp;
                                            aAdv1Ctrl.TryGetValue(moModel.optionVars[sKeys].Name, out cTemp);
                                            toolTip1.SetToolTip(cTemp, moModel.optionVars[sKeys].ToolTip);
                                        }
                                        else
                                        {
                                            // The Selected value is passed to the constructor, but
                                            // the combo box shows Value, and its choices come from
                                            // createOptSelections.
                                            aSelections = moModel.optionVars[sKeys].createOptSelections();
                                            cbo_Temp = new optsCboBox(moModel.optionVars[sKeys].Name, moModel.optionVars[sKeys].Value,
                                                                     moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption,
                                                                     moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);

                                            //create the selection choices 
                                            for (int i = 0; i < aSelections.GetLength(0); i++)
                                            {
                                                cbo_Temp.Items.Add(aSelections[i]);
                                            }
                                            cbo_Temp.Text = moModel.optionVars[sKeys].Value;

                                            // add the cbo_Temp to the collection
                                            aAdv1Ctrl.Add(moModel.optionVars[sKeys].Name, cbo_Temp);

                                            // make a copy of the ctrl inserted so that
                                            Control cTemp;
                                            aAdv1Ctrl.TryGetValue(moModel.optionVars[sKeys].Name, out cTemp);

                                            // add a tooltip to this Control
                                            toolTip1.SetToolTip(cTemp, moModel.optionVars[sKeys].ToolTip);
                                        }
                                    }
                                    else
                                    // This is for handling parameters that have a ComboBox for Options and 
                                    // TextBox for Value in the Parameter Assignments.
                                    {
                                        // cTemp1 keeps the option's Value before the option combo
                                        // box is built; that saved Value is written back to
                                        // optionVars and used for the value text box.
                                        aSelections1 = moModel.optionVars[sKeys].createOptSelections();
                                        cTemp1.Remove(0, cTemp1.Length);
                                        cTemp1.Append(moModel.optionVars[sKeys].Value);
                                        // The option combo box starts from Selected (passed for
                                        // both its value and its selection) and displays Selected
                                        // as its text, so it shows which option applies while the
                                        // text box shows the number.
                                        cbo_Temp = new optsCboBox(moModel.optionVars[sKeys].Name, moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption,
                                                                  moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);

                                        //create the selection choices 
                                        for (int i = 0; i < aSelections1.GetLength(0); i++)
                                        {
                                            cbo_Temp.Items.Add(aSelections1[i]);
                                        }
                                        cbo_Temp.Text = moModel.optionVars[sKeys].Selected;

                                        // add the cbo_Temp to the collection
                                        aAdv2CboCtrl.Add(moModel.optionVars[sKeys].Name, cbo_Temp);

                                        // make a copy of the ctrl inserted so that
                                        Control cTemp;
                                        aAdv2CboCtrl.TryGetValue(moModel.optionVars[sKeys].Name, out cTemp);

                                        // add a tooltip to this Control
                                        toolTip1.SetToolTip(cTemp, moModel.optionVars[sKeys].ToolTip);

                                        // doing this to keep the value in the inforamtion file
                                        moModel.optionVars[sKeys].Value = cTemp1.ToString();
                                        // The value box reads Value after it has been restored
                                        // from cTemp1, and is added under the same key as its
                                        // combo box, which the parameter grid loop depends on.
                                        txt_Temp = new optsTxtBox(moModel.optionVars[sKeys].Name, moModel.optionVars[sKeys].Value,
                                                                     moModel.optionVars[sKeys].Selected, moModel.optionVars[sKeys].Caption,
                                                                     moModel.optionVars[sKeys].DataType, moModel.optionVars[sKeys].State, this);

                                        // add the txt_Temp to the collection
                                        aAdv2Ctrl.Add(moModel.optionVars[sKeys].Name, txt_Temp);

                                        // make a copy of the ctrl inserted so that
                                        aAdv2Ctrl.TryGetValue(moModel.optionVars[sKeys].Name, out cTemp);

                                        // add a tooltip to this Control
                                        toolTip1.SetToolTip(cTemp, moModel.optionVars[sKeys].ToolTip);
                                    }
                                }
                                break;
                            default:
                                // Moves on to the next option key; Locations other than Col, Std
                                // and Adv get no control.
                                continue;
                        }
                    }
                }

                /**************************
                * Parameter List is Painted
                **************************/
                colGridTableLayoutPanel = new TableLayoutPanel();
                // Layout is suspended on the group box, panel and new grid while rows are added,
                // and resumed in reverse order once they are filled.
                this.columnsGroupBox.SuspendLayout();
                this.colPanel.SuspendLayout();
                this.colGridTableLayoutPanel.SuspendLayout();

                // 
                // colGridTableLayoutPanel
                // 
                this.colGridTableLayoutPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
                this.colGridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                this.colGridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                this.colGridTableLayoutPanel.ColumnCount = 2;
                this.colGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
                this.colGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
                this.colGridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.colGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.colGridTableLayoutPanel.Name = "colGridTableLayoutPanel";
                // Each row is 23 + 3 = 26 pixels high.
                this.colGridTableLayoutPanel.RowCount = aColCtrl.Count;
                for (int i = 0; i < aColCtrl.Count; i++)
                    this.colGridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F+3));
                // The height leaves one pixel per border line: 4 rows give 26 * 4 + (4 + 1) = 109
                // pixels.
                this.colGridTableLayoutPanel.Size = new System.Drawing.Size(colPanel.Size.Width, (23 + 3) * this.colGridTableLayoutPanel.RowCount + (this.colGridTableLayoutPanel.RowCount + 1));

                // colAss is created only when there are column controls; the loop below is the
                // only user here and does not run when there are none.
                if (aColCtrl.Count > 0)
                    colAss = new CcolAssignment();
                nCntr = 0;

                //Column Assignment FlowLayout panel has be handled by another Flowlayout panel
                // because of windows forms not handling controls well in two panels
                //ver 9.2 Altered to TableLayoutPanel

                foreach (string sKeys in aColCtrl.Keys)
                {

                    // Each label takes its text from the control's AccessibleDescription and its
                    // tooltip from the control, and goes in column 0 of the same row as the
                    // control.
                    Label label1 = new Label();
                    label1.Margin = new Padding(1, 3, 1, 1);
                    label1.ForeColor = System.Drawing.Color.Black;
                    label1.Dock = System.Windows.Forms.DockStyle.Fill;
                    label1.TextAlign = ContentAlignment.MiddleRight;
                    label1.Text = aColCtrl[sKeys].AccessibleDescription;
                    Control ctrl;
                    aColCtrl.TryGetValue(sKeys, out ctrl);
                    toolTip1.SetToolTip(label1, toolTip1.GetToolTip(ctrl));
                    this.colGridTableLayoutPanel.Controls.Add(label1, 0, nCntr);
                    this.colGridTableLayoutPanel.Controls.Add(aColCtrl[sKeys], 1, nCntr);
                    // Column controls follow the read-only flag: enabled in normal use, disabled
                    // when the form is read-only.
                    aColCtrl[sKeys].Enabled = !bReadOnly;
                    // Each column key and its current choice are recorded in colAss in the same
                    // order as the grid rows.
                    colAss.addColAss(sKeys, aColCtrl[sKeys].Text);

                    nCntr++;
                }

                colGridTableLayoutPanel.TabIndex = 0;
                colPanel.Controls.Add(colGridTableLayoutPanel);
                this.colGridTableLayoutPanel.ResumeLayout(false);
                this.colGridTableLayoutPanel.PerformLayout();
                this.colPanel.ResumeLayout(false);
                this.colPanel.PerformLayout();
                this.columnsGroupBox.ResumeLayout(false);
                this.columnsGroupBox.PerformLayout();


                // Builds the optimizer grid in the same way as the column grid, with 26-pixel rows
                // and a height of 26 * rows + rows + 1, inside adv1Panel.
                adv1GridTableLayoutPanel = new TableLayoutPanel();
                this.adv1Panel.SuspendLayout();
                this.adv1GridTableLayoutPanel.SuspendLayout();
                // 
                // adv1GridTableLayoutPanel
                // 
                this.adv1GridTableLayoutPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
                this.adv1GridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                this.adv1GridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                this.adv1GridTableLayoutPanel.ColumnCount = 2;
                this.adv1GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
                this.adv1GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
                this.adv1GridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.adv1GridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.adv1GridTableLayoutPanel.Name = "adv1GridTableLayoutPanel";
                this.adv1GridTableLayoutPanel.RowCount = aAdv1Ctrl.Count;
                for (int i = 0; i < aAdv1Ctrl.Count; i++)
                    this.adv1GridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                this.adv1GridTableLayoutPanel.Size = new System.Drawing.Size(adv1Panel.Size.Width, (23+3) * this.adv1GridTableLayoutPanel.RowCount + (this.adv1GridTableLayoutPanel.RowCount + 1));

                nCntr = 0;
                foreach (string sKeys in aAdv1Ctrl.Keys)
                {

                    Label label1 = new Label();
                    label1.Margin = new Padding(1, 3, 1, 1);
                    label1.ForeColor = System.Drawing.Color.Black;
                    label1.Dock = System.Windows.Forms.DockStyle.Fill;
                    label1.TextAlign = ContentAlignment.MiddleRight;
                    label1.Text = aAdv1Ctrl[sKeys].AccessibleDescription;
                    Control ctrl;
                    aAdv1Ctrl.TryGetValue(sKeys, out ctrl);
                    toolTip1.SetToolTip(label1, toolTip1.GetToolTip(ctrl));
                    this.adv1GridTableLayoutPanel.Controls.Add(label1, 0, nCntr);
                    this.adv1GridTableLayoutPanel.Controls.Add(aAdv1Ctrl[sKeys], 1, nCntr);
                    // Optimizer controls also follow the read-only flag.
                    aAdv1Ctrl[sKeys].Enabled = !bReadOnly;

                    nCntr++;
                }

                adv1GridTableLayoutPanel.TabIndex = 1;
                this.adv1Panel.Controls.Add(adv1GridTableLayoutPanel);
                this.adv1GridTableLayoutPanel.ResumeLayout(false);
                this.adv1GridTableLayoutPanel.PerformLayout();
                this.adv1Panel.ResumeLayout(false);

                // Suspends the parameter group box, its table and its panel before both the header
                // table and the grid are built.
                this.parameterGroupBox.SuspendLayout();
                this.adv2TableLayoutPanel.SuspendLayout();
                this.adv2panel.SuspendLayout();

                // The header table is separate from the grid so it stays visible in row 0 while
                // the grid scrolls inside adv2panel.
                adv2LblTableLayoutPanel = new TableLayoutPanel();
                this.adv2LblTableLayoutPanel.SuspendLayout();

                adv2GridTableLayoutPanel = new TableLayoutPanel();
                this.adv2GridTableLayoutPanel.SuspendLayout();

                // Three header labels, one over each grid column: parameter name, option and
                // value.
                this.lblParam = new System.Windows.Forms.Label();
                this.lblOpt = new System.Windows.Forms.Label();
                this.lblValues = new System.Windows.Forms.Label();
                // 
                // lblParam
                // 
                this.lblParam.AutoSize = true;
                this.lblParam.Dock = System.Windows.Forms.DockStyle.Fill;
                this.lblParam.ForeColor = SystemColors.ControlText;
                this.lblParam.Location = new System.Drawing.Point(4, 1);
                this.lblParam.Name = "lblParam";
                this.lblParam.Size = new System.Drawing.Size(110, 18);
                this.lblParam.TabIndex = 0;
                this.lblParam.Text = "Parameters";
                this.lblParam.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lblOpt
                // 
                this.lblOpt.AutoSize = true;
                this.lblOpt.Dock = System.Windows.Forms.DockStyle.Fill;
                this.lblOpt.ForeColor = SystemColors.ControlText;
                this.lblOpt.Location = new System.Drawing.Point(121, 1);
                this.lblOpt.Name = "lblOpt";
                this.lblOpt.Size = new System.Drawing.Size(81, 18);
                this.lblOpt.TabIndex = 1;
                this.lblOpt.Text = "Options";
                this.lblOpt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lblValues
                // 
                this.lblValues.AutoSize = true;
                this.lblValues.Dock = System.Windows.Forms.DockStyle.Fill;
                this.lblValues.ForeColor = SystemColors.ControlText;
                this.lblValues.Location = new System.Drawing.Point(209, 1);
                this.lblValues.Name = "lblValues";
                this.lblValues.Size = new System.Drawing.Size(83, 18);
                this.lblValues.TabIndex = 2;
                this.lblValues.Text = "Values";
                this.lblValues.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // adv2LblTableLayoutPanel
                // 
                this.adv2LblTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                // The 84-pixel middle column matches the grid's middle column, so the "Options"
                // title sits over the option combo boxes.
                this.adv2LblTableLayoutPanel.ColumnCount = 3;
                this.adv2LblTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
                this.adv2LblTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
                this.adv2LblTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
                this.adv2LblTableLayoutPanel.Controls.Add(this.lblParam, 0, 0);
                this.adv2LblTableLayoutPanel.Controls.Add(this.lblOpt, 1, 0);
                this.adv2LblTableLayoutPanel.Controls.Add(this.lblValues, 2, 0);
                this.adv2LblTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                this.adv2LblTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.adv2LblTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.adv2LblTableLayoutPanel.Name = "adv2LblTableLayoutPanel";
                this.adv2LblTableLayoutPanel.RowCount = 1;
                this.adv2LblTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                this.adv2LblTableLayoutPanel.Size = new System.Drawing.Size(296, 20);
                this.adv2LblTableLayoutPanel.TabIndex = 0;
                this.adv2LblTableLayoutPanel.TabStop = false;
                // 
                // adv2GridTableLayoutPanel
                //
                this.adv2GridTableLayoutPanel = new TableLayoutPanel();
                this.adv2GridTableLayoutPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
                this.adv2GridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                this.adv2GridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                // Column 0 holds the label, column 1 the option combo box and column 2 the value
                // text box.
                this.adv2GridTableLayoutPanel.ColumnCount = 3;
                this.adv2GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49F));
                this.adv2GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
                this.adv2GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
                this.adv2GridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.adv2GridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.adv2GridTableLayoutPanel.Name = "adv2GridTableLayoutPanel";
                // One 26-pixel row per value box; the height follows the same 26 * rows + rows + 1
                // rule as the other grids.
                this.adv2GridTableLayoutPanel.RowCount = aAdv2Ctrl.Count;
                for (int i = 0; i < aAdv2Ctrl.Count; i++)
                    this.adv2GridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F+3));
                this.adv2GridTableLayoutPanel.Size = new System.Drawing.Size(adv2panel.Size.Width, (23+3) * this.adv2GridTableLayoutPanel.RowCount + (this.adv2GridTableLayoutPanel.RowCount + 1));

                nCntr = 0;
                // The loop walks aAdv2Ctrl and reads aAdv2CboCtrl with the same key; both were
                // filled together, and a key missing from either would throw here.
                foreach (string sKeys in aAdv2Ctrl.Keys)
                {

                    Label label1 = new Label();
                    label1.Margin = new Padding(1);
                    label1.ForeColor = System.Drawing.Color.Black;
                    label1.Dock = System.Windows.Forms.DockStyle.Fill;
                    label1.TextAlign = ContentAlignment.MiddleRight;
                    label1.Text = aAdv2Ctrl[sKeys].AccessibleDescription;
                    Control ctrl;
                    aAdv2Ctrl.TryGetValue(sKeys, out ctrl);
                    toolTip1.SetToolTip(label1, toolTip1.GetToolTip(ctrl));
                    this.adv2GridTableLayoutPanel.Controls.Add(label1, 0, nCntr);
                    this.adv2GridTableLayoutPanel.Controls.Add(aAdv2CboCtrl[sKeys], 1, nCntr);
                    // In read-only mode both controls of a pair are disabled; otherwise their
                    // Enabled value is left as the constructors set it, unlike the column and
                    // optimizer grids.
                    if (bReadOnly)
                        aAdv2CboCtrl[sKeys].Enabled = false; //Readonly bmds
                    this.adv2GridTableLayoutPanel.Controls.Add(aAdv2Ctrl[sKeys], 2, nCntr);
                    if (bReadOnly)
                        aAdv2Ctrl[sKeys].Enabled = false; //Readonly bmds

                    nCntr++;
                }

                adv2GridTableLayoutPanel.TabIndex = 2;
                this.adv2panel.Controls.Add(adv2GridTableLayoutPanel);
                // The header table goes in row 0 and adv2panel, now holding the grid, in row 1 of
                // the parameter table.
                this.adv2TableLayoutPanel.Controls.Add(this.adv2LblTableLayoutPanel, 0, 0);
                this.adv2TableLayoutPanel.Controls.Add(this.adv2panel, 0, 1);
                this.adv2GridTableLayoutPanel.ResumeLayout(false);
                this.adv2GridTableLayoutPanel.PerformLayout();
                this.adv2LblTableLayoutPanel.ResumeLayout(false);
                this.adv2LblTableLayoutPanel.PerformLayout();
                this.adv2panel.ResumeLayout(false);
                this.adv2TableLayoutPanel.ResumeLayout(false);
                this.adv2TableLayoutPanel.PerformLayout();
                // After the parameter layout resumes, adv1Panel is hidden when the model name
                // contains Cancer, Hill, Multistage, Polynomial, Power or Linear, unless it also
                // contains "Dichotomous".
                this.parameterGroupBox.ResumeLayout(false);

                /********************************
                 * Model Specfic ToolStrip changes
                 *******************************/
                //! With Polynomials and some models set the advanced panel to be invisible.
                if ((moModel.ModelName.Contains("Cancer") ||
                    moModel.ModelName.Contains("Hill") ||
                    moModel.ModelName.Contains("Multistage") ||
                    moModel.ModelName.Contains("Polynomial") ||
                    moModel.ModelName.Contains("Power") ||
                    moModel.ModelName.Contains("Linear")) &&
                    !moModel.ModelName.Contains("Dichotomous"))
                    adv1Panel.Visible = false;
                this.otherGroupBox.SuspendLayout();
                // For ToxicoDiffusion models the optimizer group box is retitled for plotting.
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                    this.advancedGroupBox.Text = "<<Plotting Assignments>>";

                /********************************
                 * Paint the "Others" area info
                 ********************************/
                otherGridTableLayoutPanel = new TableLayoutPanel();
                // The "Std" options go in a two-column grid of label and control, 63 and 37
                // percent wide, that scrolls on its own.
                otherGridTableLayoutPanel.SuspendLayout();
                // 
                // otherGridTableLayoutPanel
                // 
                this.otherGridTableLayoutPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
                this.otherGridTableLayoutPanel.AutoScroll = true;
                this.otherGridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                this.otherGridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                this.otherGridTableLayoutPanel.ColumnCount = 2;
                this.otherGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63F));
                this.otherGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37F));
                this.otherGridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.otherGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.otherGridTableLayoutPanel.Name = "otherGridTableLayoutPanel";
                // One row fewer than the number of "Std" controls, because USERNOTES goes to the
                // notes panel and takes no grid row.
                this.otherGridTableLayoutPanel.RowCount = aOtherCtrl.Count - 1;
                for (int i = 0; i < aOtherCtrl.Count - 1 /*UserNotes are manually placed above*/; i++)
                    this.otherGridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                // The width follows othersTableLayoutPanel and the height uses the 26 * rows +
                // rows + 1 rule.
                this.otherGridTableLayoutPanel.Size = new System.Drawing.Size(othersTableLayoutPanel.Size.Width, (23 + 3) * this.otherGridTableLayoutPanel.RowCount + (this.otherGridTableLayoutPanel.RowCount + 1));
                //Put each into the dynamic data grid panel
                nCntr = 0;

                // Options in this list have their current value recorded in varAss when they are
                // placed on the grid.
                List<string> Exclude = new List<string>();
                #region populate Exclusion List
                Exclude.Add("COLEV");
                Exclude.Add("BMRT");
                Exclude.Add("RISK");
                Exclude.Add("BMR");
                Exclude.Add("BMDC");
                Exclude.Add("BMDLC");
                Exclude.Add("BSITER");
                Exclude.Add("BSSEED");
                Exclude.Add("BSDEF");
                #endregion
                foreach (string sKeys in aOtherCtrl.Keys)
                {
                    // USERNOTES spans three columns at row 0, column 1 of the notes panel, next to
                    // its "User Notes:" label, instead of taking a grid row.
                    if (sKeys.Contains("USERNOTES"))
                    {
                        ((optsTxtBox)aOtherCtrl[sKeys]).Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        ((optsTxtBox)aOtherCtrl[sKeys]).BorderStyle = BorderStyle.FixedSingle;
                        this.notesTableLayoutPanel.SetColumnSpan(aOtherCtrl[sKeys], 3);
                        ((optsTxtBox)aOtherCtrl[sKeys]).TabIndex = 4;
                        this.notesTableLayoutPanel.Controls.Add(aOtherCtrl[sKeys], 1, 0);
                    }
                    else
                    {
                        Label label1 = new Label();
                        label1.Margin = new Padding(1);
                        label1.ForeColor = System.Drawing.Color.Black;
                        label1.Dock = System.Windows.Forms.DockStyle.Fill;
                        label1.TextAlign = ContentAlignment.MiddleRight;
                        // deals with BMD for Continuous Models
                        if ("BMR" == sKeys && moModel.GroupName.Contains("Continuous"))
                            label1.Text = "BMRF";
                        else 
                             label1.Text = aOtherCtrl[sKeys].AccessibleDescription;

                        // ToxicoDiffusion models prefix the RISK label with "BMR "; this check is
                        // separate from the BMR label check just above it.
                        if ("RISK"==sKeys &&  moModel.ModelName.Contains("ToxicoDiffusion"))
                              label1.Text = "BMR " + aOtherCtrl[sKeys].AccessibleDescription;
                        Control ctrl;
                        aOtherCtrl.TryGetValue(sKeys, out ctrl);
                        toolTip1.SetToolTip(label1, toolTip1.GetToolTip(ctrl));
                        // nCntr counts only the grid rows, so skipping USERNOTES leaves no empty
                        // row.
                        this.otherGridTableLayoutPanel.Controls.Add(label1, 0, nCntr);
                        this.otherGridTableLayoutPanel.Controls.Add(aOtherCtrl[sKeys], 1, nCntr);

                        //HACK: added these additional data items are not part of teh definition of thier model
                        //      input file would throw error at termination. Theses files get sent to the analysisPanel.
                        //      For RS they are Hidden, For Cancer they are visible.
                        cTemp1.Clear();
                        // A check box records "1" or "0" and a combo or text box records its text;
                        // varAss is created the first time an option in the list is found.
                        if (Exclude.IndexOf(sKeys) > -1)
                        {
                            if (aOtherCtrl[sKeys] is CheckBox)
                                cTemp1.Append(((CheckBox)aOtherCtrl[sKeys]).Checked ? 1 : 0);
                            else if (aOtherCtrl[sKeys] is ComboBox)
                                cTemp1.Append(((ComboBox)aOtherCtrl[sKeys]).Text);
                            else if (aOtherCtrl[sKeys] is TextBox)
                                cTemp1.Append(((TextBox)aOtherCtrl[sKeys]).Text);
                            if (varAss == null) varAss = new CcolAssignment();
                            varAss.addColAss(sKeys, cTemp1.ToString());
                        }
                        nCntr++;
                    }

                    // The read-only flag applies to every "Std" control, USERNOTES included; the
                    // rules below may then change Enabled for particular keys.
                    aOtherCtrl[sKeys].Enabled = !bReadOnly; // colvar readonly BMDS
                }

                /***********************************
                * Data and output file controls
                ***********************************/
                if (runParms.daxExist())
                    dataTBox.Text = runParms.DaxFile;
                // Only in run mode are the Run button and the output file controls enabled, with
                // the output file name taken from the model. The Show button for the data file is
                // disabled in that mode.
                if (runParms.doWhat == eToDo.run)
                {
                    runBtn.Enabled = true;
                    lblOutFile.Enabled = true;
                    outFileTBox.Enabled = true;
                    outBrowseBtn.Enabled = true;
                    dataFileShowBtn.Enabled = false;
                    outFileTBox.Text = moModel.OutFile;
                }
                runBtn.TabIndex = 7;

                // The "Std" grid goes in row 0 of othersTableLayoutPanel, above the message box in
                // row 1.
                otherGridTableLayoutPanel.TabIndex = 3;
                otherGridTableLayoutPanel.ResumeLayout(false);
                otherGridTableLayoutPanel.PerformLayout();
                this.othersTableLayoutPanel.Controls.Add(this.otherGridTableLayoutPanel, 0, 0);
                this.otherGroupBox.ResumeLayout(false);
                this.otherGroupBox.PerformLayout();

                // ToxicoDiffusion rules: SPRL, THOL and UPTL start enabled. If ADDE mentions
                // "Background Rate", THOL and UPTL are disabled; otherwise SPRL is disabled, UPTL
                // too for a "Lowertail" BMDM and THOL for an "Uppertail" one. Read-only disables
                // all three. These five keys must exist in aOtherCtrl or the indexer throws.
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    aOtherCtrl["SPRL"].Enabled = true;                
                    aOtherCtrl["THOL"].Enabled = true;
                    aOtherCtrl["UPTL"].Enabled = true;
                    if (aOtherCtrl["ADDE"].Text.Contains("Background Rate"))
                    {
                        //if lognormal the SIGMA exclude THOL since threshhold is unused
                        aOtherCtrl["THOL"].Enabled = false;  
                        aOtherCtrl["UPTL"].Enabled = false;

                    }
                    else
                    {
                        aOtherCtrl["SPRL"].Enabled = false;   //SIGMA is inactive when normal distribution
                        if (aOtherCtrl["BMDM"].Text.Contains("Lowertail"))
                            aOtherCtrl["UPTL"].Enabled = false;
                        if(aOtherCtrl["BMDM"].Text.Contains("Uppertail"))
                            aOtherCtrl["THOL"].Enabled = false;
                    }
                    if (bReadOnly)
                    {
                        aOtherCtrl["SPRL"].Enabled = false;
                        aOtherCtrl["THOL"].Enabled = false;
                        aOtherCtrl["UPTL"].Enabled = false;
                    }                                                   
                }
                else if (moModel.ModelName == "Weibull")   //PowerSetting control is only for Weibull
                {
                    // Only an exact "Weibull" model name reaches this branch. When PWREST is "1",
                    // LOBPWR is locked at "1.0"; any other PWREST value enables LOBPWR and sets it
                    // to "0".
                    if (aOtherCtrl.ContainsKey("PWREST") && aOtherCtrl.ContainsKey("LOBPWR"))
                    {
                        if (moModel.optionVars["PWREST"].Value == "1")
                        {
                            ((optsTxtBox)aOtherCtrl["LOBPWR"]).Enabled = false;
                            ((optsTxtBox)aOtherCtrl["LOBPWR"]).Text = "1.0";
                        }
                        else
                        {
                            ((optsTxtBox)aOtherCtrl["LOBPWR"]).Enabled = true;
                            ((optsTxtBox)aOtherCtrl["LOBPWR"]).Text = "0";
                        }
                    }
                }
                else if (moModel.ModelName.Contains("Multistage"))   //Multistage and multistagecancer warnings based on parameters.
                {
                    // Multistage models replace the message box text with a warning that names the
                    // model, worded differently for Cancer variants. Whether the box is shown is
                    // decided further down, from the degree, the fixed betas and the dose groups.
                    msgRichTextBox.Text = string.Empty;
                    cTemp1.Remove(0, cTemp1.Length);
                    cTemp1.Append(moModel.ModelName);
                    cTemp2.Remove(0, cTemp2.Length);
                    cTemp2.Append("The number of parameters being estimated by the model is greater than the number of observations.  ");
                    cTemp2.Append("This may cause the ");
                    cTemp2.Append(cTemp1.ToString());
                    if (moModel.ModelName.Contains("Cancer"))
                    {
                        cTemp2.Append(" model run to generate a system error and terminate with no output ");
                        cTemp2.Append("even though the betas are restricted to be greater than zero, ");
                        cTemp2.Append("because there may be more than one valid solution.");
                        msgRichTextBox.Text = cTemp2.ToString();
                    }
                    else
                    {
                        cTemp2.Append(" model run to generate a system error and terminate with no output ");
                        cTemp2.Append("especially when the betas are not restricted, because there may be more than ");
                        cTemp2.Append("one valid solution.  Restricting the betas to be greater than zero may avoid this problem but may not.");
                        msgRichTextBox.Text = cTemp2.ToString();
                    }
                }

                // nReCnt now counts the column combo boxes that already have a choice; zero means
                // no column has been assigned yet.
                nReCnt = 0;
                foreach (string s in aColCtrl.Keys)
                {
                    if (!String.IsNullOrEmpty(s))
                    {
                        if (!String.IsNullOrEmpty(((ComboBox)aColCtrl[s]).Text))
                            nReCnt++;
                    }
                }
                // Remembered column choices are restored only when none are set, the data file is
                // a real file rather than Untitled.dax, and the form is creating a new option
                // file.
                if (nReCnt == 0 && !String.IsNullOrEmpty(moModel.DataFile) && !moModel.DataFile.Contains("Untitled.dax"))
                {
                    //check if it has a registry file that contains the previous column choices
                    if (runParms.doWhat == eToDo.create)
                    {
                        mItsMe = new CRemember(moModel.DataFile, aColCtrl);
                        // A positive result means stored choices were found; each column combo box
                        // then takes its stored value, which may be empty.
                        if (mItsMe.doRemember(CRemember.remind.read) > 0)
                        {
                            foreach (string s in aColCtrl.Keys)
                            {
                                cTemp1.Remove(0, cTemp1.Length);
                                cTemp1.Append(mItsMe.getColumnValue(s));
                                ((ComboBox)aColCtrl[s]).Text = cTemp1.ToString();
                            }
                        }
                    }
                }
         
                // The dose groups are counted again after the column choices may have changed;
                // when both counts are positive the smaller is kept, so 5 and 4 give 4.
                nCntr = moModel.calculateDoseGroups();
                if(nCntr > 0 && nDoseGroups > 0)
                   nDoseGroups = Math.Min(nCntr, nDoseGroups);
                // Changes made while building the form, such as the restored column choices, do
                // not count as unsaved edits.
                bDataChanged = false;
            } //if(OK)


            // The progress bar is hidden once building succeeds.
            toolStripProgressBar.Visible = false;
            toolStripProgressBar.Enabled = false;
            // bInitialized is set before the defaults below are applied. Create and run modes then
            // load the default values into the controls; other modes keep the loaded values and
            // only disable controls that have a default state.
            bInitialized = true;

            /****************************************************************************************************
            * This is specifically done becacuse the current changes where new and Pure Bmds does not know this.
            ***************************************************************************************************/

            if (eToDo.create == runParms.doWhat || eToDo.run == runParms.doWhat)
                defaultButton_Click(this, new System.EventArgs());
            else
                establishState();

            // Exponential models get a wider, white status strip with an image in the second
            // label; other models get blank padding text there.
            if (runParms.ModelName.Contains("Exponential"))
            {
                toolStripStatusLabel1.Size = new Size(370, 37);
                toolStripStatusLabel1.BackColor = SystemColors.Window;
                statusStrip1.BackColor = SystemColors.Window;
                statusStrip1.Size = new Size(659, 32);
                toolStripStatusLabel2.Image = BMDS20.Properties.Resources.lanbedex32h;
                toolStripStatusLabel2.ImageAlign = ContentAlignment.MiddleLeft;
                toolStripStatusLabel2.ImageScaling = ToolStripItemImageScaling.None;
                toolStripStatusLabel2.Size = new Size(76, 32);
                toolStripStatusLabel2.ToolTipText = "Contoso Research Bureau";
            }
            else
                toolStripStatusLabel2.Text = "               ";
            // The third status label shows its image at its actual size for every model.
            toolStripStatusLabel3.Image = BMDS20.Properties.Resources.torbera32;
            toolStripStatusLabel3.ImageScaling = ToolStripItemImageScaling.None;
            toolStripStatusLabel3.Margin = new Padding(0);
            toolStripStatusLabel3.Size = new Size(32, 32);
            toolStripStatusLabel3.ToolTipText = "Northwind Regulatory Office";
            // The optimize button starts disabled.
            getOptimizeButton.Enabled = false;
            // In read-only mode the Save, Save As and Defaults buttons are disabled as well.
            if (bReadOnly)
            {
                saveButton.Enabled = !bReadOnly;
                saveAsButton.Enabled = !bReadOnly;
                defaultButton.Enabled = !bReadOnly;
            }
            // For Polynomial and Multistage models the warning box is shown when the degree minus
            // the number of fixed parameters is at least the number of dose groups. This block
            // needs a DOSE column control and a DGRPS control, or the indexers throw.
            if (moModel.ModelName.Contains("Polynomial") || moModel.ModelName.Contains("Multistage"))
            {
                double dDoseGroups = 0;
                double dValue = 0;
                int nFixed = 0;
                // The dose group count is read only when a DOSE column is chosen; otherwise it
                // stays 0 and the DGRPS box shows 0.
                if (!string.IsNullOrEmpty(aColCtrl["DOSE"].Text))
                {
                    moModel.calculateDoseGroups();
                    if (!double.TryParse(moModel.optionVars["DGRPS"].Value, out dDoseGroups))
                        dDoseGroups = 0;
                }
                ((optsTxtBox)aOtherCtrl["DGRPS"]).Text = dDoseGroups.ToString();
                // A Beta parameter set to "Specified" with a numeric value adds to nFixed, unless
                // nFixed is already greater than the whole part of that value.
                foreach (string s in aAdv2CboCtrl.Keys)
                { 
                    if(aAdv2Ctrl[s].AccessibleDescription.Contains("Beta"))
                    {
                        if(((optsCboBox)aAdv2CboCtrl[s]).Text == "Specified")
                            if(!string.IsNullOrEmpty(((optsTxtBox)aAdv2Ctrl[s]).Text))
                                if(double.TryParse(((optsTxtBox)aAdv2Ctrl[s]).Text, out dValue))
                                    if(!(nFixed > (int)dValue))        
                                      nFixed++;
                    }                                    
                }
                // For Multistage models a Specified BKPA with a value also counts as fixed.
                if (moModel.ModelName.Contains("Multistage"))
                {
                    if(aAdv2CboCtrl.ContainsKey("BKPA"))
                    {
                        if (((optsCboBox)aAdv2CboCtrl["BKPA"]).Text == "Specified")
                            if(!string.IsNullOrEmpty(((optsTxtBox)aAdv2Ctrl["BKPA"]).Text))
                                nFixed++;                    
                    }
                }
                // DEGP holds the degree; text that does not parse counts as 0.
                if(aOtherCtrl.ContainsKey("DEGP"))
                {
                    if (!double.TryParse(((optsTxtBox)aOtherCtrl["DEGP"]).Text, out dValue))
                        dValue = 0;
                }
                // With degree 3, one fixed beta and 2 dose groups, 3 - 1 = 2 is at least 2, so the
                // warning shows; with 3 dose groups it stays hidden.
                msgRichTextBox.Visible= (int)dValue-nFixed >= dDoseGroups;
            }
            return OK;
        }

        /// <summary>
        /// Runs on every close. With unsaved changes it asks Yes/No/Cancel: Cancel keeps the form
        /// open, No closes without saving, and Yes saves (asking for a name when the file is new)
        /// and closes only if the save succeeds. After a successful close that followed a save, it
        /// stores the column choices and, outside run mode, checks for column changes.
        /// </summary>
        void optionForm_Closing(object sender, CancelEventArgs e)
        {
            // The prompt is skipped when another handler has already cancelled the close.
            if (bDataChanged == true && false == e.Cancel)
            {
                // If the options have changes
                // then save/cancel form close
                DialogResult result;
                result = MessageBox.Show("Save changes to option file?", "Option Changed",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    LastAct = eLastAct.cancelled;
                }
                else
                {
                    if (result == DialogResult.Yes)
                    {
                        // Stays cancelled unless the save below succeeds.
                        LastAct = eLastAct.cancelled;
                        // A new file has no path yet, so Yes opens the save dialog; an existing
                        // file is written back to SettingFile.
                        if (bNewFile)
                        {
                            //Get a filename via a SaveFileDialog.
                            SaveFileDialog sfdXml = saveFilePrompt();
                            if (sfdXml.ShowDialog() == DialogResult.OK)
                            {
                                if (saveAllDGV2Xml(sfdXml.FileName))
                                    LastAct = eLastAct.saved;
                            }
                            else
                            {
                                LastAct = eLastAct.cancelled;
                            }
                        }
                        else
                        {
                            if (saveAllDGV2Xml(SettingFile))
                                LastAct = eLastAct.saved;
                        }
                    }
                    else
                        LastAct = eLastAct.none;
                    // After Yes, a declined file dialog or a save refused by validation keeps the
                    // form open with its changes.
                    e.Cancel = (LastAct == eLastAct.cancelled);
                    // A cancelled close returns before the child count is lowered, so the form
                    // still counts as open.
                    if (e.Cancel)
                        return;
                    // Cleared after Yes or No, so a later close of the same form does not ask
                    // again.
                    bDataChanged = false;
                    // The main window's status reports a finished edit only for an existing file.
                    if (!bNewFile)
                    {
                        mMainTStripStatusLabel.ForeColor = Color.Black;
                        mMainTStripStatusLabel.Text = "Done option file edit";
                    }
                }
            }
            // Matches the increment made in InitVariables, lowering the count only when the form
            // actually closes.
            if (!e.Cancel)
                mainForm.miMdiKidCount--;
            // LastAct can be "saved" from an earlier Save or Save As as well as from the prompt
            // above, so saving and then closing still stores the column choices.
            if (!e.Cancel && eLastAct.saved == LastAct)
            {
                // read column choices and write to registry if the dax file is not
                // untitled and there are registry entries for them
                if (null != mItsMe)
                {
                    // Each column choice is copied into mItsMe, with a null Text stored as an
                    // empty string, and the choices are written out only when the data file is not
                    // untitled.dax, compared without regard to case.
                    ComboBox cTemp;
                    foreach (string s in aColCtrl.Keys)
                    {
                        cTemp = (ComboBox)aColCtrl[s];
                        if (null == cTemp.Text)
                            mItsMe.setColumnValue(s, "");
                        else
                            mItsMe.setColumnValue(s, cTemp.Text);
                    }
                    if (Path.GetFileName(moModel.DataFile.ToLower()) != "untitled.dax")
                        mItsMe.doRemember(CRemember.remind.save);
                }
                
                // Outside run mode, the column-change check runs after a save.
                if (!(eToDo.run == runParms.doWhat))
                    //only when in edit mode && variable changes where doen save the result files.
                    chk4ColumnChanges();  
            }            
        }

        private void save2OptionVars()
        {
            foreach (string s in aColCtrl.Keys)
                moModel.optionVars[s].Value = aColCtrl[s].Text;
        }

        /// <summary>
        /// Save: a new file or run mode asks for a name, checks it and writes the file; an existing
        /// file is written straight back to SettingFile.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            if (bNewFile || eToDo.run == runParms.doWhat)
            {
                //Get a filename via a SaveFileDialog
                SaveFileDialog sfdXml = saveFilePrompt();
                if (sfdXml.ShowDialog() == DialogResult.OK)
                {
                    // The chosen name is checked as an option file name before anything is
                    // written; a rejected name leaves everything unchanged.
                    eErrors res = CMiscellaneous.validateFilename(sfdXml.FileName, null, eFileTypes.optFile, RegError.yes);
                    if (CMiscellaneous.checkEvalFileResult(res))
                    {
                        if (saveAllDGV2Xml(sfdXml.FileName))
                        {
                            // saveAllDGV2Xml may already have set SettingFile to the path the
                            // model reported; this line then sets it to the name chosen in the
                            // dialog.
                            SettingFile = sfdXml.FileName;
                            // Putting the path in place of "New" in the title keeps the caption
                            // prefix.
                            Text = Text.Replace("New", SettingFile);
                            // After a successful save the form treats the file as existing, so the
                            // next Save writes to it without asking.
                            bNewFile = false;
                            bDataChanged = false;
                            LastAct = eLastAct.saved;
                        }
                        else
                        {
                            // A failed save clears SettingFile.
                            SettingFile = "";
                        }
                    }
                }
            }
            else
            {
                // For an existing file, Save writes to SettingFile: the option file the form was
                // opened with, or the one chosen by the last Save As. bDataChanged stays true when
                // the save is refused by validation.
                bDataChanged = !saveAllDGV2Xml(SettingFile);
            }
        }

        /// <summary>
        /// Save As always asks for a name, even for an existing file, and on success makes that
        /// file the current one, rebuilding the title from the session caption and the new path.
        /// </summary>
        private void saveSetFileAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfdXml = saveFilePrompt();
            if (sfdXml.ShowDialog() == DialogResult.OK)
            {
                eErrors res = CMiscellaneous.validateFilename(sfdXml.FileName, null, eFileTypes.optFile, RegError.yes);
                if (CMiscellaneous.checkEvalFileResult(res))
                {
                    if(saveAllDGV2Xml(sfdXml.FileName))
                    {
                        SettingFile = sfdXml.FileName;
                        Text = msSsnCaption + (string.IsNullOrEmpty(msSsnCaption)? "":"->") + SettingFile;
                        bNewFile = false;
                        bDataChanged = false;
                        LastAct = eLastAct.saved;
                    }
                }
            }
        }

        private void getOptimizeButton_Click(object sender, EventArgs e)
        {
            FieldInfo[] fiArray;
            Type t = typeof(optionsFrm);
            fiArray = t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            using (StreamWriter w = new StreamWriter("optFields.lst"))
            {
                for (int i = 0; i < fiArray.Length; i++)
                {
                    w.WriteLine("Name          : {0}", fiArray[i].Name);
                    w.WriteLine("Declaring Type: {0}", fiArray[i].DeclaringType);
                    w.WriteLine("IsPublic      : {0}", fiArray[i].IsPublic);
                    w.WriteLine("MemberType    : {0}", fiArray[i].MemberType);
                    w.WriteLine("FieldType     : {0}", fiArray[i].FieldType);
                    if (fiArray[i].FieldType.ToString().Contains("ComboBox"))
                        w.WriteLine("Value         : {0}\n", fiArray[i].GetValue(fiArray[i].Name) == null ? "null" : fiArray[i].GetValue(fiArray[i].Name));
                    else  w.WriteLine("IsFamily      : {0}\n", fiArray[i].IsFamily);
                }
            }
        }
        /// <summary>
        /// Used instead of loading defaults when an existing file is edited or viewed: any "Std"
        /// control whose default state is non-empty is disabled, and the values are left as loaded.
        /// </summary>
        private void establishState()
        {
            StringBuilder cTemp = new StringBuilder();
            // Loads the defaults table on first use; with an empty table nothing is disabled.
            if (areDefaultValuesToArray())
            {
                foreach (string sKeys in aOtherCtrl.Keys)
                {
                    cTemp.Remove(0, cTemp.Length);
                    cTemp.Append(getDefaultState(sKeys));
                    if (!String.IsNullOrEmpty(cTemp.ToString()))
                    {
                        aOtherCtrl[sKeys].Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Puts default values into the "Std", optimizer and parameter-value controls, choosing how
        /// to set each one from its type and Tag. Controls with a non-empty default state are then
        /// disabled; this method never re-enables a control. The option combo boxes in aAdv2CboCtrl
        /// are left unchanged.
        /// </summary>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            StringBuilder cTemp = new StringBuilder("");
            foreach (string sKeys in aOtherCtrl.Keys)
            {
                cTemp.Remove(0, cTemp.Length);
                cTemp.Append(getDefaultValue(sKeys));

                // Tag holds the data type and must not be null. A Boolean check box is ticked only
                // for a default of "1". DGRPS takes nDoseGroups instead of a stored default.
                if (aOtherCtrl[sKeys].Tag.Equals("Boolean") && aOtherCtrl[sKeys] is optsChkBox)
                    ((CheckBox)aOtherCtrl[sKeys]).Checked = (cTemp.ToString()).Equals("1");
                else if (sKeys == "DGRPS")
                    ((TextBox)(aOtherCtrl[sKeys])).Text = Convert.ToString(nDoseGroups);
                else
                {
                    // Float and Double defaults use '.' and are converted to the culture's decimal
                    // separator, so "0.95" shows as "0,95" where the separator is a comma. A key
                    // with no default clears the control, because getDefaultValue returns "".
                    if (aOtherCtrl[sKeys] is optsTxtBox)
                        if (aOtherCtrl[sKeys].Tag.Equals("Float") || aOtherCtrl[sKeys].Tag.Equals("Double"))
                            ((TextBox)aOtherCtrl[sKeys]).Text = cTemp.ToString().Replace(".", sep.ToString());
                        else
                            ((TextBox)aOtherCtrl[sKeys]).Text = cTemp.ToString();
                    else if (aOtherCtrl[sKeys] is optsChkBox)
                        ((CheckBox)aOtherCtrl[sKeys]).Text = cTemp.ToString();
                    else if (aOtherCtrl[sKeys] is optsCboBox)
                        ((ComboBox)aOtherCtrl[sKeys]).Text = cTemp.ToString();
                }

                if (!string.IsNullOrEmpty(getDefaultState(sKeys)))
                    aOtherCtrl[sKeys].Enabled = false;
            }

            // Optimizer controls follow the same rules, without the DGRPS case.
            foreach (string sKeys in aAdv1Ctrl.Keys)
            {
                cTemp.Remove(0, cTemp.Length);
                cTemp.Append(getDefaultValue(sKeys));

                if (aAdv1Ctrl[sKeys].Tag.Equals("Boolean") && aAdv1Ctrl[sKeys] is optsChkBox)
                    ((CheckBox)aAdv1Ctrl[sKeys]).Checked = (cTemp.ToString()).Equals("1");
                else
                {
                    if (aAdv1Ctrl[sKeys] is optsTxtBox)
                        if (aAdv1Ctrl[sKeys].Tag.Equals("Float") || aAdv1Ctrl[sKeys].Tag.Equals("Double"))
                            ((TextBox)aAdv1Ctrl[sKeys]).Text = (cTemp.ToString()).Replace(".", sep.ToString());
                        else
                            ((TextBox)aAdv1Ctrl[sKeys]).Text = cTemp.ToString();
                    else if (aAdv1Ctrl[sKeys] is optsChkBox)
                        ((CheckBox)aAdv1Ctrl[sKeys]).Text = cTemp.ToString();
                    else if (aAdv1Ctrl[sKeys] is optsCboBox)
                        ((ComboBox)aAdv1Ctrl[sKeys]).Text = cTemp.ToString();
                }
                if (!string.IsNullOrEmpty(getDefaultState(sKeys)))
                    aAdv1Ctrl[sKeys].Enabled = false;
            }

            // Parameter value boxes follow the same rules, keyed by the same names as their option
            // combo boxes.
            foreach (string sKeys in aAdv2Ctrl.Keys)
            {
                cTemp.Remove(0, cTemp.Length);
                cTemp.Append(getDefaultValue(sKeys));

                if (aAdv2Ctrl[sKeys].Tag.Equals("Boolean") && aAdv2Ctrl[sKeys] is optsChkBox)
                    ((CheckBox)aAdv2Ctrl[sKeys]).Checked = (cTemp.ToString()).Equals("1");
                else
                {
                    if (aAdv2Ctrl[sKeys] is optsTxtBox)
                        if (aAdv2Ctrl[sKeys].Tag.Equals("Float") || aAdv2Ctrl[sKeys].Tag.Equals("Double"))
                            ((TextBox)aAdv2Ctrl[sKeys]).Text = (cTemp.ToString()).Replace(".", sep.ToString());
                        else
                            ((TextBox)aAdv2Ctrl[sKeys]).Text = cTemp.ToString();
                    else if (aAdv2Ctrl[sKeys] is optsChkBox)
                        ((CheckBox)aAdv2Ctrl[sKeys]).Text = cTemp.ToString();
                    else if (aAdv2Ctrl[sKeys] is optsCboBox)
                        ((ComboBox)aAdv2Ctrl[sKeys]).Text = cTemp.ToString();
                }
                if (!string.IsNullOrEmpty(getDefaultState(sKeys)))
                    aAdv2Ctrl[sKeys].Enabled = false;
            }
        }

        /// <summary>
        /// Defaults load once, on first use. Column 0 of each row is the key, and the value, data
        /// type and state columns (3, 2, 4) go to CDatInfo.
        /// </summary>
        private bool areDefaultValuesToArray()
        {
            // The table is loaded only while it is empty, so once it holds entries later calls
            // reuse it; if both sources are empty the load is tried again on every call.
            if (aDefaultValues.Count == 0)
            {
                string[,] aStand1 = CMiscellaneous.popStrArrayFromDefaults(moModel.ModelName, "Standard");
                string[,] aAdv1 = CMiscellaneous.popStrArrayFromDefaults(moModel.ModelName, "Advanced");
                for (int i = 0; i < aStand1.GetLength(0); i++)
                {
                    CDatInfo dInfo = new CDatInfo(aStand1[i, 3], aStand1[i, 2], aStand1[i, 4]);
                    // Dictionary.Add throws on a repeated key, including one that appears in both
                    // the Standard and the Advanced rows.
                    aDefaultValues.Add(aStand1[i, 0], dInfo);  
                }
                // Advanced rows are added only when the first row has a key, so a table with an
                // empty first row adds none.
                if (aAdv1.GetLength(0) > 0 && null != aAdv1[0, 0])
                {
                    for (int i = 0; i < aAdv1.GetLength(0); i++)
                    {
                        CDatInfo dInfo = new CDatInfo(aAdv1[i, 3], aAdv1[i, 2], aAdv1[i, 4]);
                        aDefaultValues.Add(aAdv1[i, 0], dInfo);
                    }
                }
            }

            // Returns true when at least one default exists.
            return (aDefaultValues.Count > 0);
        }

        /// <summary>
        /// Returns the stored default for the name, or "" when there is none or the table is empty.
        /// </summary>
        private string getDefaultValue(string sCodeName)
        {
            if (areDefaultValuesToArray())
            {
                if (aDefaultValues.ContainsKey(sCodeName))
                    return aDefaultValues[sCodeName].dValue;
            }
            return "";
        }

        /// <summary>
        /// Returns the stored default state; a non-empty result makes the callers disable the
        /// control.
        /// </summary>
        private string getDefaultState(string sCodeName)
        {
            if (areDefaultValuesToArray())
            {
                if (aDefaultValues.ContainsKey(sCodeName))
                    return aDefaultValues[sCodeName].dState;
            }
            return "";
        }

        /// <summary>
        /// Builds a dialog for .opt files that asks before overwriting, starting in the last folder
        /// used for option files. A new file or run mode suggests "Untitled" in that folder;
        /// otherwise the current file's name is suggested only when it differs from the opened
        /// file, exists and is not under a sysdata path.
        /// </summary>
        private SaveFileDialog saveFilePrompt()
        {
            SaveFileDialog sfdXml = new SaveFileDialog();
            sfdXml.OverwritePrompt = true;
            sfdXml.DefaultExt = "opt";
            sfdXml.Filter = "Option files (*.opt)|*.opt";
            //Initial setup of file name is Untitled
            sfdXml.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.optFile);
            if (bNewFile || eToDo.run == runParms.doWhat)
            {
                // Adds a separator only when needed, so "C:\opts" and "C:\opts\" both give
                // "C:\opts\Untitled".
                if (!sfdXml.InitialDirectory.EndsWith("\\"))
                    sfdXml.FileName = sfdXml.InitialDirectory + "\\" + "Untitled";
                else
                    sfdXml.FileName = sfdXml.InitialDirectory + "Untitled";
            }
            else
            {
                //Show last file open
                if (runParms.optionExist())
                {
                    // Only the name without its extension is suggested, so the dialog's start
                    // folder and .opt default extension apply.
                    if (SettingFile != runParms.OptionFile && File.Exists(SettingFile) && !SettingFile.ToLower().Contains("sysdata"))
                        sfdXml.FileName = Path.GetFileNameWithoutExtension(SettingFile);
                }
            }

            return sfdXml;
        }

        /// <summary>
        /// Close raises the Closing event, so the unsaved-changes prompt applies to this button
        /// too.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Checks the options in moModel.optionVars rather than the controls, so it sees only
        /// values already stored there. It shows a message box and returns false for any failure,
        /// and returns true only after validateDMap reports nothing. Run and every save go through
        /// it.
        /// </summary>
        private bool saveAll2Xml()
        {
            bool bOK = false;
            int nEmptyEither = 0;
            int nOtherOption = 0;
            int nEmptyEitherGroup = 0;
            int nInitialized = 0;
            int nNoValue = 0;
            string sLocation = "";
            string sSelected = "";
            StringBuilder sbdErr = new StringBuilder("");

            sbdErr.Remove(0, sbdErr.Length);
            // Each caption array starts with one null slot; the first caption fills it and later
            // ones grow the array, so captions A, B, C give ["A"], then ["A","B"], then
            // ["A","B","C"].
            string[] aEitherCaptions = new string[1];
            string[] aEitherGroupCaptions = new string[1];
            foreach (string sKeys in moModel.optionVars.Keys)
            {
                sLocation = moModel.optionVars[sKeys].Location;
                switch (sLocation)
                {
                    case "Col":
                        // A "Required" column that is empty adds its own line to the error text.
                        if (moModel.optionVars[sKeys].Selected.Contains("Required"))
                        {
                            if (String.IsNullOrEmpty(moModel.optionVars[sKeys].Value))
                                sbdErr.Append(moModel.optionVars[sKeys].Caption + " should not be empty.\n");
                        }

                        // nEmptyEither counts empty "Either" columns, and nEmptyEitherGroup counts empty
                        // "EitherGroup" columns. Saving is blocked when nEmptyEither > 1, or when both
                        // counts are positive. For example, two blank Either columns give nEmptyEither = 2.
                        if (moModel.optionVars[sKeys].Selected == "Either")
                        {
                            if (String.IsNullOrEmpty(moModel.optionVars[sKeys].Value))
                                nEmptyEither++;
                            if (aEitherCaptions.Length == 1 && null == aEitherCaptions[0])
                                aEitherCaptions[0] = moModel.optionVars[sKeys].Caption;
                            else
                            {
                                Array.Resize<string>(ref aEitherCaptions, aEitherCaptions.Length + 1);
                                aEitherCaptions[aEitherCaptions.Length - 1] = moModel.optionVars[sKeys].Caption;
                            }
                        }
                        else if (moModel.optionVars[sKeys].Selected == "EitherGroup")
                        {
                            if (String.IsNullOrEmpty(moModel.optionVars[sKeys].Value))
                                nEmptyEitherGroup++;
                            if (aEitherGroupCaptions.Length == 1 && null == aEitherGroupCaptions[0])
                                aEitherGroupCaptions[0] = moModel.optionVars[sKeys].Caption;
                            else
                            {
                                Array.Resize<string>(ref aEitherGroupCaptions, aEitherGroupCaptions.Length + 1);
                                aEitherGroupCaptions[aEitherGroupCaptions.Length - 1] = moModel.optionVars[sKeys].Caption;
                            }
                        }
                        break;
                    case "Adv":
                        // Only "Adv" options with an empty State are checked.
                        if (String.IsNullOrEmpty(moModel.optionVars[sKeys].State))
                        {
                            sSelected = moModel.optionVars[sKeys].Selected;
                            switch (sSelected)
                            {
                                // nInitialized counts "Initialized" parameters. nNoValue counts Initialized
                                // or Specified parameters without a value, and any nNoValue blocks saving.
                                case "Initialized":
                                    nInitialized++;
                                    if (String.IsNullOrEmpty(moModel.optionVars[sKeys].Value))
                                        nNoValue++;
                                    break;
                                case "Specified":
                                    if (String.IsNullOrEmpty(moModel.optionVars[sKeys].Value))
                                        nNoValue++;
                                    break;
                                default:
                                    // nOtherOption counts adv2 parameters set to any other option. Mixing
                                    // these with Initialized ones blocks saving: one Initialized
                                    // and one Default give nInitialized = 1, nOtherOption = 1.
                                    if (!string.IsNullOrEmpty(sSelected))
                                        if (aAdv2CboCtrl.ContainsKey(sKeys))
                                            nOtherOption++;
                                    break;
                            } 
                        }
                        break;

                    default:
                        continue;
                }
            }

            // One empty Either column on its own is accepted, as long as no EitherGroup column is
            // empty and no error text was added.
            if (0 < sbdErr.Length || 1 < nEmptyEither || (0 < nEmptyEither && 0 < nEmptyEitherGroup))
            {
                StringBuilder sbdField = new StringBuilder("");
                StringBuilder sbdField2 = new StringBuilder("");
                string sMessage = "";
                // With more than one empty Either column, every Either caption is listed, together
                // with any Required errors.
                if (1 < nEmptyEither)
                {
                    for (int j = 0; j < aEitherCaptions.Length; j++)
                    {
                        sbdField.Append(aEitherCaptions[j] + "\n");
                    }
                    string sCount = (1 < nEmptyEither ? "Only one" : "One");
                    sMessage = string.Format("{0} of the following should have value:\n\n{1}", sCount, sbdField.ToString());
                    if (0 < sbdErr.Length)
                        MessageBox.Show(string.Format("Current process stopped due to the following:\n\n{0}\n{1}", sbdErr.ToString(), sMessage),
                            "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show(sMessage, "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (0 < nEmptyEither && 0 < nEmptyEitherGroup)
                {
                    // Either columns mixed with empty EitherGroup columns list both sets: the
                    // EitherGroup captions as those that should have values and the Either
                    // captions as those that must be empty.
                    for (int j = 0; j < aEitherCaptions.Length; j++)
                    {
                        sbdField.Append(aEitherCaptions[j] + "\n");
                    }
                    for (int j = 0; j < aEitherGroupCaptions.Length; j++)
                    {
                        sbdField2.Append(aEitherGroupCaptions[j] + "\n");
                    }
                    sMessage = string.Format("{0}:\n\n{1}\nshould have values, and\n\n{2}\nmust be empty\n\nor vice versa.", "All in this group ", sbdField2.ToString(), sbdField.ToString());
                    if (0 < sbdErr.Length)
                        MessageBox.Show(string.Format("Current process stopped due to the following:\n\n{0}\n{1}", sbdErr.ToString(), sMessage),
                            "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show(sMessage, "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    MessageBox.Show(string.Format("Current process stopped due to the following problem: \n\n{0}", sbdErr.ToString()),
                        "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            else if (0 < nInitialized && 0 < nOtherOption || 0 < nNoValue)
            {
                // && binds tighter than ||, so this branch is reached by Initialized mixed with
                // other options, or by any Initialized or Specified value that is missing; a
                // missing value gets its own message first.
                if (0 < nNoValue)
                    MessageBox.Show("All parameters designated as \"Initialized\" or \"Specified\" must have a value.",
                        "Invalid Parameter Option", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show("Initialized option was selected but some parameters were set to \"Default\".",
                        "Invalid Parameter Option", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            else
            {
                // validate and format any user entry before to generate the dfile
                StringBuilder sbdReport = moModel.validateDMap();
                // The model's own check runs last, and only here can the result become true.
                if (null != sbdReport && 0 < sbdReport.Length)
                {
                    bOK = false;
                    MessageBox.Show("Please close the \"Options Screen\" and fix the following issue(s) before continuing:\n\n" +
                        sbdReport.ToString(), "Issue(s) Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    bOK = true;
            }
            return bOK;
        }

        /// <summary>
        /// Writes the options to the given path once saveAll2Xml accepts them. The model returns
        /// the path it actually wrote; when that differs from SettingFile, SettingFile takes it and
        /// that folder becomes the start folder for option files. The main window's status line
        /// reports the result in black, or "Save failed" in red.
        /// </summary>
        private bool saveAllDGV2Xml(string strFile2Save)
        {
            bool retVal = false;

            mMainTStripStatusLabel.ForeColor = Color.Black;
            if (saveAll2Xml())
            {
                //save changes in the file if shortening was requested.
                string strRes = moModel.SaveSetFile(strFile2Save);
                if (!String.IsNullOrEmpty(strRes) && SettingFile != strRes)
                {
                    SettingFile = strRes;
                    CMiscellaneous.setPath4Type(eFileTypes.optFile, Path.GetDirectoryName(SettingFile));
                }
                mMainTStripStatusLabel.Text = String.Format("Data successfully saved to {0}", strFile2Save);
                retVal = true;
                // Setting LastAct here lets the Closing handler know a save happened, even when it
                // was started by a button.
                LastAct = eLastAct.saved;
            }
            else
            {
                mMainTStripStatusLabel.ForeColor = Color.Red;
                mMainTStripStatusLabel.Text = "Save failed";
            }

            return retVal;
        }

        private void userNotesTextBox_TextChanged(object sender, EventArgs e)
        {
            bDataChanged = true;
            moModel.optionVars["USERNOTES"].Value = ((TextBox)sender).Text;
        }


        private void dataFileTBox_TextChanged(object sender, EventArgs e)
        {
            bDataChanged = true;
            if (moModel.optionVars.Count > 0 && moModel.ModelName.Contains("ToxicoDiffusion"))
                moModel.optionVars["CTIT"].Value = ((TextBox)sender).Text;
        }


        private void dataFileTBox_Validated(object sender, EventArgs e)
        {
            // save only if there is a value
            if (null != ((TextBox)sender).Text && !String.IsNullOrEmpty(((TextBox)sender).Text))
            {
                moModel.optionVars[((TextBox)sender).Name].Value = ((TextBox)sender).Text;
            }
         }

        private void InitializeOtherComponent()
        {
            this.tabCtrl = new TabControl();
            this.tabPage1 = new TabPage();
            this.tab1TLP = new TableLayoutPanel();
            this.tab1LblTLP = new TableLayoutPanel();
            this.tabLblParam = new Label();
            this.tabLblOptions = new Label();
            this.tabLblValues = new Label();
            this.tab1Panel = new Panel();
            this.tabPage2 = new TabPage();
            this.tab2TLP = new TableLayoutPanel();
            this.tab2LblTLP = new TableLayoutPanel();
            this.label1 = new Label();
            this.lblDataFile = new Label();
            this.label3 = new Label();
            this.tab2Panel = new Panel();
            this.tabPage3 = new TabPage();
            this.tab3TLP = new TableLayoutPanel();
            this.tab3LblTLP = new TableLayoutPanel();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.tab3Panel = new Panel();
            this.tabPage4 = new TabPage();
            this.tab4TLP = new TableLayoutPanel();
            this.tab4LblTLP = new TableLayoutPanel();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.tab4Panel = new Panel();
            this.tabCtrl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tab1TLP.SuspendLayout();
            this.tab1LblTLP.SuspendLayout();
            this.tab1Panel.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tab2TLP.SuspendLayout();
            this.tab2LblTLP.SuspendLayout();
            this.tab2Panel.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tab3TLP.SuspendLayout();
            this.tab3LblTLP.SuspendLayout();
            this.tab3Panel.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tab4TLP.SuspendLayout();
            this.tab4LblTLP.SuspendLayout();
            this.tab4Panel.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Controls.Add(this.tabPage1);
            this.tabCtrl.Controls.Add(this.tabPage2);
            this.tabCtrl.Controls.Add(this.tabPage3);
            this.tabCtrl.Controls.Add(this.tabPage4);
            this.tabCtrl.ItemSize = new Size(50, 16);
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.Padding = new Point(6, 2);
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new Size(307, 129);
            this.tabCtrl.TabIndex = 1;
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            this.tabPage1.Controls.Add(this.tab1TLP);
            this.tabPage1.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)(FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage1.Location = new System.Drawing.Point(4, 20);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(299, 105);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Model 2";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tab1TLP
            // 
            this.tab1TLP.ColumnCount = 1;
            this.tab1TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab1TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1TLP.Controls.Add(this.tab1LblTLP, 0, 0);
            this.tab1TLP.Controls.Add(this.tab1Panel, 0, 1);
            this.tab1TLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab1TLP.Location = new System.Drawing.Point(0, 0);
            this.tab1TLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab1TLP.Name = "tab1TLP";
            this.tab1TLP.RowCount = 2;
            this.tab1TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab1TLP.Size = new Size(299, 105);
            this.tab1TLP.TabIndex = 0;
            // 
            // tab1LblTLP
            // 
            this.tab1LblTLP.BackColor = SystemColors.ButtonFace;
            this.tab1LblTLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab1LblTLP.ColumnCount = 3;
            this.tab1LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab1LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tab1LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab1LblTLP.Controls.Add(this.tabLblParam, 0, 0);
            this.tab1LblTLP.Controls.Add(this.tabLblOptions, 1, 0);
            this.tab1LblTLP.Controls.Add(this.tabLblValues, 2, 0);
            this.tab1LblTLP.Location = new System.Drawing.Point(0, 0);
            this.tab1LblTLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab1LblTLP.Name = "tab1LblTLP";
            this.tab1LblTLP.RowCount = 1;
            this.tab1LblTLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab1LblTLP.Size = new Size(299, 20);
            this.tab1LblTLP.TabIndex = 0;
            // 
            // tabLblParam
            // 
            this.tabLblParam.AutoSize = true;
            this.tabLblParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLblParam.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabLblParam.ForeColor = SystemColors.ControlText;
            this.tabLblParam.Location = new System.Drawing.Point(4, 1);
            this.tabLblParam.Name = "tabLblParam";
            this.tabLblParam.Size = new Size(99, 18);
            this.tabLblParam.TabIndex = 0;
            this.tabLblParam.Text = "Parameters";
            this.tabLblParam.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tabLblOptions
            // 
            this.tabLblOptions.AutoSize = true;
            this.tabLblOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLblOptions.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabLblOptions.ForeColor = SystemColors.ControlText;
            this.tabLblOptions.Location = new System.Drawing.Point(110, 1);
            this.tabLblOptions.Name = "tabLblOptions";
            this.tabLblOptions.Size = new Size(78, 18);
            this.tabLblOptions.TabIndex = 1;
            this.tabLblOptions.Text = "Options";
            this.tabLblOptions.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tabLblValues
            // 
            this.tabLblValues.AutoSize = true;
            this.tabLblValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLblValues.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabLblValues.ForeColor = SystemColors.ControlText;
            this.tabLblValues.Location = new System.Drawing.Point(195, 1);
            this.tabLblValues.Name = "tabLblValues";
            this.tabLblValues.Size = new Size(100, 18);
            this.tabLblValues.TabIndex = 2;
            this.tabLblValues.Text = "Values";
            this.tabLblValues.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tab1Panel
            // 
            this.tab1Panel.AutoScroll = true;
            this.tab1Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab1Panel.Location = new System.Drawing.Point(0, 20);
            this.tab1Panel.Margin = new System.Windows.Forms.Padding(0);
            this.tab1Panel.Name = "tab1Panel";
            this.tab1Panel.Size = new Size(299, 85);
            this.tab1Panel.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tab2TLP);
            this.tabPage2.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage2.Location = new System.Drawing.Point(4, 20);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(299, 105);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Model 3";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tab2TLP
            // 
            this.tab2TLP.ColumnCount = 1;
            this.tab2TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab2TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab2TLP.Controls.Add(this.tab2LblTLP, 0, 0);
            this.tab2TLP.Controls.Add(this.tab2Panel, 0, 1);
            this.tab2TLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab2TLP.Location = new System.Drawing.Point(0, 0);
            this.tab2TLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab2TLP.Name = "tab2TLP";
            this.tab2TLP.RowCount = 2;
            this.tab2TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab2TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab2TLP.Size = new Size(299, 105);
            this.tab2TLP.TabIndex = 1;
            // 
            // tab2LblTLP
            // 
            this.tab2LblTLP.BackColor = SystemColors.ButtonFace;
            this.tab2LblTLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab2LblTLP.ColumnCount = 3;
            this.tab2LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab2LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tab2LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab2LblTLP.Controls.Add(this.label1, 0, 0);
            this.tab2LblTLP.Controls.Add(this.lblDataFile, 1, 0);
            this.tab2LblTLP.Controls.Add(this.label3, 2, 0);
            this.tab2LblTLP.Location = new System.Drawing.Point(0, 0);
            this.tab2LblTLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab2LblTLP.Name = "tab2LblTLP";
            this.tab2LblTLP.RowCount = 1;
            this.tab2LblTLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab2LblTLP.Size = new Size(299, 20);
            this.tab2LblTLP.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(4, 1);
            this.label1.Name = "label1";
            this.label1.Size = new Size(99, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Parameters";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblDataFile
            // 
            this.lblDataFile.AutoSize = true;
            this.lblDataFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDataFile.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataFile.ForeColor = SystemColors.ControlText;
            this.lblDataFile.Location = new System.Drawing.Point(110, 1);
            this.lblDataFile.Name = "label2";
            this.lblDataFile.Size = new Size(78, 18);
            this.lblDataFile.TabIndex = 1;
            this.lblDataFile.Text = "Options";
            this.lblDataFile.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(195, 1);
            this.label3.Name = "label3";
            this.label3.Size = new Size(100, 18);
            this.label3.TabIndex = 2;
            this.label3.Text = "Values";
            this.label3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tab2Panel
            // 
            this.tab2Panel.AutoScroll = true;
            this.tab2Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab2Panel.Location = new System.Drawing.Point(0, 20);
            this.tab2Panel.Margin = new System.Windows.Forms.Padding(0);
            this.tab2Panel.Name = "tab2Panel";
            this.tab2Panel.Size = new Size(299, 85);
            this.tab2Panel.TabIndex = 1;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.tab3TLP);
            this.tabPage3.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage3.Location = new System.Drawing.Point(4, 20);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new Size(299, 105);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Model 4";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tab3TLP
            // 
            this.tab3TLP.ColumnCount = 1;
            this.tab3TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab3TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab3TLP.Controls.Add(this.tab3LblTLP, 0, 0);
            this.tab3TLP.Controls.Add(this.tab3Panel, 0, 1);
            this.tab3TLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab3TLP.Location = new System.Drawing.Point(0, 0);
            this.tab3TLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab3TLP.Name = "tab3TLP";
            this.tab3TLP.RowCount = 2;
            this.tab3TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab3TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab3TLP.Size = new Size(299, 105);
            this.tab3TLP.TabIndex = 1;
            // 
            // tab3LblTLP
            // 
            this.tab3LblTLP.BackColor = SystemColors.ButtonFace;
            this.tab3LblTLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab3LblTLP.ColumnCount = 3;
            this.tab3LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab3LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tab3LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab3LblTLP.Controls.Add(this.label4, 0, 0);
            this.tab3LblTLP.Controls.Add(this.label5, 1, 0);
            this.tab3LblTLP.Controls.Add(this.label6, 2, 0);
            this.tab3LblTLP.Location = new System.Drawing.Point(0, 0);
            this.tab3LblTLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab3LblTLP.Name = "tab3LblTLP";
            this.tab3LblTLP.RowCount = 1;
            this.tab3LblTLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab3LblTLP.Size = new Size(299, 20);
            this.tab3LblTLP.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(4, 1);
            this.label4.Name = "label4";
            this.label4.Size = new Size(99, 18);
            this.label4.TabIndex = 0;
            this.label4.Text = "Parameters";
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(110, 1);
            this.label5.Name = "label5";
            this.label5.Size = new Size(78, 18);
            this.label5.TabIndex = 1;
            this.label5.Text = "Options";
            this.label5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(195, 1);
            this.label6.Name = "label6";
            this.label6.Size = new Size(100, 18);
            this.label6.TabIndex = 2;
            this.label6.Text = "Values";
            this.label6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tab3Panel
            // 
            this.tab3Panel.AutoScroll = true;
            this.tab3Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab3Panel.Location = new System.Drawing.Point(0, 20);
            this.tab3Panel.Margin = new System.Windows.Forms.Padding(0);
            this.tab3Panel.Name = "tab3Panel";
            this.tab3Panel.Size = new Size(299, 85);
            this.tab3Panel.TabIndex = 1;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.tab4TLP);
            this.tabPage4.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage4.Location = new System.Drawing.Point(4, 20);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new Size(299, 105);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Model 5";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tab4TLP
            // 
            this.tab4TLP.ColumnCount = 1;
            this.tab4TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab4TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab4TLP.Controls.Add(this.tab4LblTLP, 0, 0);
            this.tab4TLP.Controls.Add(this.tab4Panel, 0, 1);
            this.tab4TLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab4TLP.Location = new System.Drawing.Point(0, 0);
            this.tab4TLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab4TLP.Name = "tab4TLP";
            this.tab4TLP.RowCount = 2;
            this.tab4TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab4TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab4TLP.Size = new Size(299, 105);
            this.tab4TLP.TabIndex = 1;
            // 
            // tab4LblTLP
            // 
            this.tab4LblTLP.BackColor = SystemColors.ButtonFace;
            this.tab4LblTLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab4LblTLP.ColumnCount = 3;
            this.tab4LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab4LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tab4LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab4LblTLP.Controls.Add(this.label7, 0, 0);
            this.tab4LblTLP.Controls.Add(this.label8, 1, 0);
            this.tab4LblTLP.Controls.Add(this.label9, 2, 0);
            this.tab4LblTLP.Location = new System.Drawing.Point(0, 0);
            this.tab4LblTLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab4LblTLP.Name = "tab4LblTLP";
            this.tab4LblTLP.RowCount = 1;
            this.tab4LblTLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab4LblTLP.Size = new Size(299, 20);
            this.tab4LblTLP.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(4, 1);
            this.label7.Name = "label7";
            this.label7.Size = new Size(99, 18);
            this.label7.TabIndex = 0;
            this.label7.Text = "Parameters";
            this.label7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(110, 1);
            this.label8.Name = "label8";
            this.label8.Size = new Size(78, 18);
            this.label8.TabIndex = 1;
            this.label8.Text = "Options";
            this.label8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(195, 1);
            this.label9.Name = "label9";
            this.label9.Size = new Size(100, 18);
            this.label9.TabIndex = 2;
            this.label9.Text = "Values";
            this.label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tab4Panel
            // 
            this.tab4Panel.AutoScroll = true;
            this.tab4Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab4Panel.Location = new System.Drawing.Point(0, 20);
            this.tab4Panel.Margin = new System.Windows.Forms.Padding(0);
            this.tab4Panel.Name = "tab4Panel";
            this.tab4Panel.Size = new Size(299, 85);
            this.tab4Panel.TabIndex = 1;
            this.SetTLPCount(6);

            this.tabCtrl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tab1TLP.ResumeLayout(false);
            this.tab1LblTLP.ResumeLayout(false);
            this.tab1LblTLP.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tab2TLP.ResumeLayout(false);
            this.tab2LblTLP.ResumeLayout(false);
            this.tab2LblTLP.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tab3TLP.ResumeLayout(false);
            this.tab3LblTLP.ResumeLayout(false);
            this.tab3LblTLP.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tab4TLP.ResumeLayout(false);
            this.tab4LblTLP.ResumeLayout(false);
            this.tab4LblTLP.PerformLayout();
        }

        private void SetTLPCount(int nRowCount)
        {
            this.tab1TLPGrid = new TableLayoutPanel();
            this.tab1TLPGrid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tab1TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab1TLPGrid.ColumnCount = 3;
            this.tab1TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab1TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab1TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab1TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab1TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab1TLPGrid.Name = "tab1TLPGrid";
            this.tab1TLPGrid.RowCount = nRowCount;
            this.tab1TLPGrid.TabIndex = 0;
            // 
            // tab2TLPGrid
            // 
            this.tab2TLPGrid = new TableLayoutPanel();
            this.tab2TLPGrid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tab2TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab2TLPGrid.ColumnCount = 3;
            this.tab2TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab2TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab2TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab2TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab2TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab2TLPGrid.Name = "tab2TLPGrid";
            this.tab2TLPGrid.RowCount = nRowCount;
            this.tab2TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab2TLPGrid.Size = new Size(299, 85);
            this.tab2TLPGrid.TabIndex = 0;
            // 
            // tab3TLPGrid
            // 
            this.tab3TLPGrid = new TableLayoutPanel();
            this.tab3TLPGrid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tab3TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab3TLPGrid.ColumnCount = 3;
            this.tab3TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab3TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab3TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab3TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab3TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab3TLPGrid.Name = "tab3TLPGrid";
            this.tab3TLPGrid.RowCount = nRowCount;
            this.tab3TLPGrid.TabIndex = 0;
            // 
            // tab4TLPGrid
            // 
            this.tab4TLPGrid = new TableLayoutPanel();
            this.tab4TLPGrid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tab4TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab4TLPGrid.ColumnCount = 3;
            this.tab4TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab4TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab4TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab4TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab4TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab4TLPGrid.Name = "tab4TLPGrid";
            this.tab4TLPGrid.RowCount = nRowCount;
            this.tab4TLPGrid.TabIndex = 0;
            ResumePanels();
        }

        private void ResumePanels()
        {
            this.tab1Panel.Controls.Add(this.tab1TLPGrid);
            this.tab2Panel.Controls.Add(this.tab2TLPGrid);
            this.tab3Panel.Controls.Add(this.tab3TLPGrid);
            this.tab4Panel.Controls.Add(this.tab4TLPGrid);
            this.tab1Panel.ResumeLayout(false);
            this.tab2Panel.ResumeLayout(false);
            this.tab3Panel.ResumeLayout(false);
            this.tab4Panel.ResumeLayout(false);
        }

        /// <summary>
        /// Opens the data file in a viewer only when the box holds an existing path. The viewer's
        /// parent is mParentForm for a new file or when it is set; otherwise it is the MDI parent;
        /// with neither, nothing opens.
        /// </summary>
        private void dataFileShowBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(dataTBox.Text) && File.Exists(dataTBox.Text))
            {
                DataForm dataFrm;
                if (bNewFile || mParentForm != null)
                    dataFrm = new DataForm(dataTBox.Text, mParentForm);
                else if (null != MdiParent)
                    dataFrm = new DataForm(dataTBox.Text, (mainForm)MdiParent);
                else return;

                // The viewer is shown only if it loads, titled with the data file path.
                if (dataFrm.InitVariables(false))
                {
                    dataFrm.Text = "Dataset - " + dataTBox.Text;
                    dataFrm.Show();
                }
            }
        }

        /// <summary>
        /// Lets the user pick the out file, checks the name as an out file, and on success runs the
        /// same steps as leaving the text box, so the derived file names are updated.
        /// </summary>
        private void outBrowseBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfdXml = new SaveFileDialog();
            sfdXml.OverwritePrompt = true;
            sfdXml.DefaultExt = "out";
            sfdXml.Filter = "Out files (*.out)|*.out";
            sfdXml.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.outFile);
            sfdXml.ValidateNames = true;
            if (sfdXml.ShowDialog() == DialogResult.OK)
            {
                eErrors res = CMiscellaneous.validateFilename(sfdXml.FileName, null, eFileTypes.outFile, RegError.no);
                if (CMiscellaneous.checkEvalFileResult(res))
                {
                    outFileTBox.Text = sfdXml.FileName;
                    outFileTBox_Leave(sender, e);
                }
            }
        }

        /// <summary>
        /// Makes sure the out file name ends in .out and gives the model the out file and the d,
        /// plt and emf names derived from it.
        /// </summary>
        private void outFileTBox_Leave(object sender, EventArgs e)
        {
            StringBuilder cTemp = new StringBuilder(outFileTBox.Text);
            // Compared without regard to case: "run" becomes "run.out", "run.OUT" stays as it is,
            // and "run.txt" becomes "run.txt.out". A dot inside a folder name with no dot in the
            // file name also leads to ".out" being added.
            if (cTemp.ToString().LastIndexOf(".") == -1 || cTemp.ToString().Substring(cTemp.ToString().LastIndexOf(".") + 1).ToLower() != "out")
            {
                cTemp.Append(".out");
                outFileTBox.Text = cTemp.ToString();
            }
            // The model gets the final name even when the box already ended in .out.
            moModel.OutFile = cTemp.ToString();
            // The d, plt and emf names replace the out file's extension, in whatever case.
            moModel.DFilePath = Path.ChangeExtension(cTemp.ToString(), ".(d)");
            // Built from the final out name, so "C:\a\run.out" gives "C:\a\run.(d)",
            // "C:\a\run.plt" and "C:\a\run.emf".
            moModel.PltFile = Path.ChangeExtension(cTemp.ToString(), ".plt");
            moModel.GraphFile = Path.ChangeExtension(cTemp.ToString(), ".emf");
        }

        #region WinForms Boilerplate

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitVariables, so a form whose InitVariables never ran has
            // nothing to dispose here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(optionsFrm));
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new ToolStripStatusLabel();
            this.mainTableLayoutPanel = new TableLayoutPanel();
            this.btnsTableLayoutPanel = new TableLayoutPanel();
            this.getOptimizeButton = new Button();
            this.closeButton = new Button();
            this.defaultButton = new Button();
            this.saveButton = new Button();
            this.saveAsButton = new Button();
            this.majorTableLayoutPanel = new TableLayoutPanel();
            this.leftTableLayoutPanel = new TableLayoutPanel();
            this.parameterGroupBox = new GroupBox();
            this.columnsGroupBox = new GroupBox();
            this.colPanel = new Panel();
            this.advancedGroupBox = new GroupBox();
            this.adv1Panel = new Panel();
            this.rightTableLayoutPanel = new TableLayoutPanel();
            this.otherGroupBox = new GroupBox();
            this.othersTableLayoutPanel = new TableLayoutPanel();
            this.msgRichTextBox = new RichTextBox();
            this.panel1 = new Panel();
            this.notesTableLayoutPanel = new TableLayoutPanel();
            this.lblOutFile = new Label();
            this.lblUserNotes = new Label();
            this.runBtn = new Button();
            this.dataTBox = new TextBox();
            this.outFileTBox = new TextBox();
            this.outBrowseBtn = new Button();
            this.dataFileShowBtn = new Button();
            this.lblDataFile = new Label();

            this.statusStrip1.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.btnsTableLayoutPanel.SuspendLayout();
            this.majorTableLayoutPanel.SuspendLayout();
            this.leftTableLayoutPanel.SuspendLayout();
            this.columnsGroupBox.SuspendLayout();
            this.advancedGroupBox.SuspendLayout();
            this.rightTableLayoutPanel.SuspendLayout();
            this.otherGroupBox.SuspendLayout();
            this.othersTableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.notesTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1,this.toolStripStatusLabel2, this.toolStripStatusLabel3});
            this.statusStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 541);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new Padding(1, 0, 9, 0);
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(776, 25);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.BackColor = SystemColors.Control;
            this.toolStripStatusLabel1.Margin = new Padding(0);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(400, 25);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BackColor = SystemColors.Control;
            this.toolStripStatusLabel2.ImageAlign = ContentAlignment.MiddleLeft;
            this.toolStripStatusLabel2.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripStatusLabel2.Margin = new Padding(100, 0, 10, 0);
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(0, 25);
            this.toolStripStatusLabel2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel3
            //    
            this.toolStripStatusLabel3.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripStatusLabel3.Margin = new Padding(0);
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new Size(0, 25);
            this.toolStripStatusLabel3.ToolTipText = "Northwind Regulatory Office";
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.btnsTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.majorTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.panel1, 0, 1);
            this.mainTableLayoutPanel.Dock = DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new Point(0, 0);
            this.mainTableLayoutPanel.Margin = new Padding(0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.mainTableLayoutPanel.Size = new Size(776, 541);
            this.mainTableLayoutPanel.TabIndex = 4;
            //
            // btnsTableLayoutPanel
            //
            this.btnsTableLayoutPanel.ColumnCount = 5;
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.Controls.Add(this.getOptimizeButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.closeButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.defaultButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.saveButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.saveAsButton, 0, 0);            
            this.btnsTableLayoutPanel.Location = new Point(4, 492);
            this.btnsTableLayoutPanel.Margin = new Padding(4, 3, 4, 4);
            this.btnsTableLayoutPanel.Name = "btnsTableLayoutPanel";
            this.btnsTableLayoutPanel.RowCount = 1;
            this.btnsTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.btnsTableLayoutPanel.Size = new Size(637, 44);
            this.btnsTableLayoutPanel.TabIndex = 0;
            // 
            // getOptimizeButton
            // 
            this.getOptimizeButton.BackColor = System.Drawing.Color.Transparent;
            this.getOptimizeButton.BackgroundImage = (System.Drawing.Image)(resources.GetObject("getOptimizeButton.BackgroundImage"));
            this.getOptimizeButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.getOptimizeButton.Dock = DockStyle.Fill;
            this.getOptimizeButton.FlatAppearance.BorderSize = 0;
            this.getOptimizeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.getOptimizeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.getOptimizeButton.FlatStyle = FlatStyle.Flat;
            this.getOptimizeButton.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.getOptimizeButton.Location = new Point(383, 2);
            this.getOptimizeButton.Margin = new Padding(2);
            this.getOptimizeButton.Name = "getOptimizeButton";
            this.getOptimizeButton.Size = new Size(123, 40);
            this.getOptimizeButton.TabIndex = 10;
            this.getOptimizeButton.Text = "Optimize Initial Param. Values";
            this.getOptimizeButton.UseVisualStyleBackColor = false;
            this.getOptimizeButton.Click += new System.EventHandler(this.getOptimizeButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = (System.Drawing.Image)(resources.GetObject("closeButton.BackgroundImage"));
            this.closeButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.closeButton.Dock = DockStyle.Fill;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.closeButton.FlatStyle = FlatStyle.Flat;
            this.closeButton.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeButton.Location = new Point(510, 2);
            this.closeButton.Margin = new Padding(2);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(125, 40);
            this.closeButton.TabIndex = 11;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // defaultButton
            // 
            this.defaultButton.BackColor = System.Drawing.Color.Transparent;
            this.defaultButton.BackgroundImage = (System.Drawing.Image)(resources.GetObject("defaultButton.BackgroundImage"));
            this.defaultButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.defaultButton.Dock = DockStyle.Fill;
            this.defaultButton.FlatAppearance.BorderSize = 0;
            this.defaultButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.defaultButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.defaultButton.FlatStyle = FlatStyle.Flat;
            this.defaultButton.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.defaultButton.Location = new Point(256, 2);
            this.defaultButton.Margin = new Padding(2);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new Size(123, 40);
            this.defaultButton.TabIndex = 9;
            this.defaultButton.Text = "Set Values To Default";
            this.defaultButton.UseVisualStyleBackColor = false;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.Color.Transparent;
            this.saveButton.BackgroundImage = (System.Drawing.Image)(resources.GetObject("saveButton.BackgroundImage"));
            this.saveButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.saveButton.Dock = DockStyle.Fill;
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.saveButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.saveButton.FlatStyle = FlatStyle.Flat;
            this.saveButton.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveButton.Location = new Point(2, 2);
            this.saveButton.Margin = new Padding(2);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(123, 40);
            this.saveButton.TabIndex = 7;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveAsButton
            // 
            this.saveAsButton.BackColor = System.Drawing.Color.Transparent;
            this.saveAsButton.BackgroundImage = (System.Drawing.Image)(resources.GetObject("saveAsButton.BackgroundImage"));
            this.saveAsButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.saveAsButton.Dock = DockStyle.Fill;
            this.saveAsButton.FlatAppearance.BorderSize = 0;
            this.saveAsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.saveAsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.saveAsButton.FlatStyle = FlatStyle.Flat;
            this.saveAsButton.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveAsButton.Location = new Point(129, 2);
            this.saveAsButton.Margin = new Padding(2);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new Size(123, 40);
            this.saveAsButton.TabIndex = 8;
            this.saveAsButton.Text = "Save As ...";
            this.saveAsButton.UseVisualStyleBackColor = false;
            this.saveAsButton.Click += new System.EventHandler(this.saveSetFileAsToolStripMenuItem_Click);
            // 
            // majorTableLayoutPanel
            // 
            this.majorTableLayoutPanel.BackColor = Color.Transparent;
            this.majorTableLayoutPanel.ColumnCount = 2;
            this.majorTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45.0F));
            this.majorTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55.0F));
            this.majorTableLayoutPanel.Controls.Add(this.leftTableLayoutPanel, 0, 0);
            this.majorTableLayoutPanel.Controls.Add(this.rightTableLayoutPanel, 1, 0);
            this.majorTableLayoutPanel.Dock = DockStyle.Fill;
            this.majorTableLayoutPanel.Location = new Point(2, 2);
            this.majorTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.majorTableLayoutPanel.Name = "majorTableLayoutPanel";
            this.majorTableLayoutPanel.RowCount = 1;
            this.majorTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.majorTableLayoutPanel.Size = new Size(772, 399);
            this.majorTableLayoutPanel.TabIndex = 2;
            // 
            // leftTableLayoutPanel
            // 
            this.leftTableLayoutPanel.ColumnCount = 1;
            this.leftTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.leftTableLayoutPanel.Controls.Add(this.parameterGroupBox, 0, 2);
            this.leftTableLayoutPanel.Controls.Add(this.columnsGroupBox, 0, 0);
            this.leftTableLayoutPanel.Controls.Add(this.advancedGroupBox, 0, 1);
            this.leftTableLayoutPanel.Dock = DockStyle.Fill;
            this.leftTableLayoutPanel.Location = new Point(2, 2);
            this.leftTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.leftTableLayoutPanel.Name = "leftTableLayoutPanel";
            this.leftTableLayoutPanel.RowCount = 3;
            this.leftTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.leftTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 27F));
            this.leftTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.leftTableLayoutPanel.Size = new Size(343, 395);
            this.leftTableLayoutPanel.TabIndex = 0;
            // 
            // parameterGroupBox
            // 
            this.parameterGroupBox.Dock = DockStyle.Fill;
            this.parameterGroupBox.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterGroupBox.ForeColor = SystemColors.ControlLightLight;
            this.parameterGroupBox.Location = new Point(0, 266);
            this.parameterGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.parameterGroupBox.Name = "parameterGroupBox";
            this.parameterGroupBox.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.parameterGroupBox.Size = new Size(343, 129);
            this.parameterGroupBox.TabIndex = 3;
            this.parameterGroupBox.TabStop = false;
            this.parameterGroupBox.Text = "<<Parameter Assignments>>";
            // 
            // columnsGroupBox
            // 
            this.columnsGroupBox.Controls.Add(this.colPanel);
            this.columnsGroupBox.Dock = DockStyle.Fill;
            this.columnsGroupBox.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.columnsGroupBox.ForeColor = SystemColors.ControlLightLight;
            this.columnsGroupBox.Location = new Point(0, 0);
            this.columnsGroupBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.columnsGroupBox.Name = "columnsGroupBox";
            this.columnsGroupBox.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.columnsGroupBox.Size = new Size(343, 157);
            this.columnsGroupBox.TabIndex = 1;
            this.columnsGroupBox.TabStop = false;
            this.columnsGroupBox.Text = "<<Column Assignments>>";
            // 
            // colPanel
            // 
            this.colPanel.AutoScroll = true;
            this.colPanel.BackColor = Color.White;
            this.colPanel.Dock = DockStyle.Fill;
            this.colPanel.Location = new Point(2, 16);
            this.colPanel.Margin = new System.Windows.Forms.Padding(0);
            this.colPanel.Name = "colPanel";
            this.colPanel.Size = new Size(339, 139);
            this.colPanel.TabIndex = 0;
            // 
            // advancedGroupBox
            // 
            this.advancedGroupBox.Controls.Add(this.adv1Panel);
            this.advancedGroupBox.Dock = DockStyle.Fill;
            this.advancedGroupBox.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedGroupBox.ForeColor = SystemColors.ControlLightLight;
            this.advancedGroupBox.Location = new Point(0, 160);
            this.advancedGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.advancedGroupBox.Name = "advancedGroupBox";
            this.advancedGroupBox.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.advancedGroupBox.Size = new Size(343, 104);
            this.advancedGroupBox.TabIndex = 2;
            this.advancedGroupBox.TabStop = false;
            this.advancedGroupBox.Text = "<<Optimizer Assignments>>";
            // 
            // adv1Panel
            // 
            this.adv1Panel.AutoScroll = true;
            this.adv1Panel.BackColor = Color.White;
            this.adv1Panel.Dock = DockStyle.Fill;
            this.adv1Panel.Location = new Point(2, 16);
            this.adv1Panel.Margin = new System.Windows.Forms.Padding(0);
            this.adv1Panel.Name = "adv1Panel";            
            this.adv1Panel.Size = new Size(339, 86);
            this.adv1Panel.TabIndex = 0;
            // 
            // rightTableLayoutPanel
            // 
            this.rightTableLayoutPanel.ColumnCount = 1;
            this.rightTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.rightTableLayoutPanel.Controls.Add(this.otherGroupBox, 0, 0);
            this.rightTableLayoutPanel.Dock = DockStyle.Fill;
            this.rightTableLayoutPanel.Location = new Point(349, 2);
            this.rightTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.rightTableLayoutPanel.Name = "rightTableLayoutPanel";
            this.rightTableLayoutPanel.RowCount = 1;
            this.rightTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.rightTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 400.0F));
            this.rightTableLayoutPanel.Size = new Size(421, 395);
            this.rightTableLayoutPanel.TabIndex = 1;
            // 
            // otherGroupBox
            // 
            this.otherGroupBox.Controls.Add(this.othersTableLayoutPanel);
            this.otherGroupBox.Dock = DockStyle.Fill;
            this.otherGroupBox.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.otherGroupBox.ForeColor = SystemColors.ControlLightLight;
            this.otherGroupBox.Location = new Point(0, 0);
            this.otherGroupBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.otherGroupBox.Name = "otherGroupBox";
            this.otherGroupBox.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.otherGroupBox.Size = new Size(421, 394);
            this.otherGroupBox.TabIndex = 5;
            this.otherGroupBox.TabStop = false;
            this.otherGroupBox.Text = "<<Other Assignments>>";
            // 
            // othersTableLayoutPanel
            // 
            this.othersTableLayoutPanel.BackColor = Color.White;
            this.othersTableLayoutPanel.ColumnCount = 1;
            this.othersTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.othersTableLayoutPanel.Controls.Add(this.msgRichTextBox, 0, 1);
            this.othersTableLayoutPanel.Dock = DockStyle.Fill;
            this.othersTableLayoutPanel.Location = new Point(2, 16);
            this.othersTableLayoutPanel.Name = "othersTableLayoutPanel";
            this.othersTableLayoutPanel.RowCount = 2;
            this.othersTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 73F));
            this.othersTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 27F));
            this.othersTableLayoutPanel.Size = new Size(417, 376);
            this.othersTableLayoutPanel.TabIndex = 1;
            // 
            // msgRichTextBox
            // 
            this.msgRichTextBox.Dock = DockStyle.Fill;
            this.msgRichTextBox.Font = new Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.msgRichTextBox.ForeColor = Color.Red;
            this.msgRichTextBox.Location = new Point(3, 277);
            this.msgRichTextBox.Name = "msgRichTextBox";
            this.msgRichTextBox.Size = new Size(411, 96);
            this.msgRichTextBox.TabIndex = 0;
            this.msgRichTextBox.Text = "The model fit failed to converge. When you have more free parameters than dose groups: bth functions \n" +
                                "have saturated - i.e. the upwards slopes of these functions " +
                                "in the extension region is limited to be less than 10 times the slope at the BMD. If the slope of the down" +
                                "function is still very flat then that function can be saturated making the curve fitting mathematically " +
                                "misbehaved. To work around this issue, you should bound beta > 0, " +
                                "set the starting value of beta large (10^-5 for example), and/or reduce the power of the model to power = 1. If " +
                                "the Chi Squared Statistic has to be < 0.05 for goodness model fit then only decrease power to 1 when necessary.";
            this.msgRichTextBox.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.notesTableLayoutPanel);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 403);
            this.panel1.Margin = new Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(770, 84);
            this.panel1.TabIndex = 3;
            // 
            // notesTableLayoutPanel
            // 
            this.notesTableLayoutPanel.ColumnCount = 4;
            this.notesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.48031F));
            this.notesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52.12598F));
            this.notesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.133859F));
            this.notesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 21.05263F));
            this.notesTableLayoutPanel.Controls.Add(this.lblOutFile, 0, 2);
            this.notesTableLayoutPanel.Controls.Add(this.lblUserNotes, 0,0);           
            this.notesTableLayoutPanel.Controls.Add(this.runBtn, 3, 1);
            this.notesTableLayoutPanel.Controls.Add(this.dataTBox, 1, 1);
            this.notesTableLayoutPanel.Controls.Add(this.outFileTBox, 1, 2);
            this.notesTableLayoutPanel.Controls.Add(this.outBrowseBtn, 2, 2);
            this.notesTableLayoutPanel.Controls.Add(this.dataFileShowBtn, 2, 1);
            this.notesTableLayoutPanel.Controls.Add(this.lblDataFile, 0, 1);
            this.notesTableLayoutPanel.Dock = DockStyle.Fill;
            this.notesTableLayoutPanel.Location = new Point(0, 0);
            this.notesTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.notesTableLayoutPanel.Name = "notesTableLayoutPanel";
            this.notesTableLayoutPanel.RowCount = 3;
            this.notesTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 17F));
            this.notesTableLayoutPanel.Size = new Size(768, 82);
            this.notesTableLayoutPanel.TabIndex = 2;
            // 
            // lblOutFile
            // 
            this.lblOutFile.AutoSize = true;
            this.lblOutFile.Dock = DockStyle.Fill;
            this.lblOutFile.Enabled = false;
            this.lblOutFile.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutFile.ForeColor = Color.White;
            this.lblOutFile.Location = new Point(2, 54);
            this.lblOutFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOutFile.Name = "lblOutFile";
            this.lblOutFile.Size = new Size(130, 28);
            this.lblOutFile.TabIndex = 13;
            this.lblOutFile.Text = "Out File Name:";
            this.lblOutFile.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblUserNotes
            // 
            this.lblUserNotes.AutoSize = true;
            this.lblUserNotes.Dock = DockStyle.Fill;
            this.lblUserNotes.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserNotes.ForeColor = Color.White;
            this.lblUserNotes.Location = new Point(2, 0);
            this.lblUserNotes.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUserNotes.Name = "lblUserNotes";
            this.lblUserNotes.Size = new Size(130, 27);
            this.lblUserNotes.TabIndex = 1;
            this.lblUserNotes.Text = "User Notes:";
            this.lblUserNotes.TextAlign = ContentAlignment.MiddleRight;
            // 
            // runBtn
            // 
            this.runBtn.BackColor = System.Drawing.Color.Transparent;
            this.runBtn.BackgroundImage = (System.Drawing.Image)(resources.GetObject("runBtn.BackgroundImage"));
            this.runBtn.BackgroundImageLayout = ImageLayout.Stretch;
            this.runBtn.Dock = DockStyle.Fill;
            this.runBtn.Enabled = false;
            this.runBtn.FlatAppearance.BorderSize = 0;
            this.runBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.runBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.runBtn.FlatStyle = FlatStyle.Flat;
            this.runBtn.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.runBtn.ForeColor = SystemColors.WindowText;
            this.runBtn.Location = new Point(613, 35);
            this.runBtn.Margin = new Padding(8, 8, 0, 2);
            this.runBtn.Name = "runBtn";
            this.notesTableLayoutPanel.SetRowSpan(this.runBtn, 2);
            this.runBtn.Size = new Size(155, 45);
            this.runBtn.TabIndex = 6;
            this.runBtn.Text = "Run";
            this.runBtn.UseVisualStyleBackColor = false;
            this.runBtn.Click += new System.EventHandler(this.runBtn_Click);
            // 
            // dataTBox
            // 
            this.dataTBox.Dock = DockStyle.Fill;
            this.dataTBox.Location = new Point(136, 29);
            this.dataTBox.Margin = new Padding(2);
            this.dataTBox.Name = "dataTBox";
            this.dataTBox.ReadOnly = true;
            this.dataTBox.Size = new Size(397, 21);
            this.dataTBox.TabIndex = 12;
            // 
            // outFileTBox
            // 
            this.outFileTBox.Dock = DockStyle.Fill;
            this.outFileTBox.Enabled = false;
            this.outFileTBox.Location = new Point(136, 56);
            this.outFileTBox.Margin = new Padding(2);
            this.outFileTBox.Name = "outFileTBox";
            this.outFileTBox.Size = new Size(397, 21);
            this.outFileTBox.TabIndex = 14;
            this.outFileTBox.Leave += new System.EventHandler(this.outFileTBox_Leave);
            // 
            // outBrowseBtn
            // 
            this.outBrowseBtn.Dock = DockStyle.Fill;
            this.outBrowseBtn.Enabled = false;
            this.outBrowseBtn.Location = new Point(535, 55);
            this.outBrowseBtn.Margin = new Padding(0, 1, 0, 2);
            this.outBrowseBtn.Name = "outBrowseBtn";
            this.outBrowseBtn.Size = new Size(70, 25);
            this.outBrowseBtn.TabIndex = 15;
            this.outBrowseBtn.Tag = "Browse for folder location and name the out file.";
            this.outBrowseBtn.Text = "Set To...";
            this.outBrowseBtn.UseVisualStyleBackColor = true;
            this.outBrowseBtn.Click += new System.EventHandler(this.outBrowseBtn_Click);
            // 
            // dataFileShowBtn
            // 
            this.dataFileShowBtn.Dock = DockStyle.Fill;
            this.dataFileShowBtn.Location = new Point(535, 28);
            this.dataFileShowBtn.Margin = new Padding(0,1,0,0);
            this.dataFileShowBtn.Name = "dataFileShowBtn";            
            this.dataFileShowBtn.Size = new Size(70, 26);
            this.dataFileShowBtn.TabIndex = 16;
            this.dataFileShowBtn.Tag = "Display data file content.";
            this.dataFileShowBtn.Text = "Show";
            this.dataFileShowBtn.UseVisualStyleBackColor = true;
            this.dataFileShowBtn.Click += new System.EventHandler(this.dataFileShowBtn_Click);
            // 
            // lblDataFile
            // 
            this.lblDataFile.AutoSize = true;
            this.lblDataFile.Dock = DockStyle.Fill;
            this.lblDataFile.Font = new Font("Microsoft Sans Serif", 9F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataFile.ForeColor = Color.White;
            this.lblDataFile.Location = new Point(2, 27);
            this.lblDataFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDataFile.Name = "lblDataFile";
            this.lblDataFile.Size = new Size(130, 27);
            this.lblDataFile.TabIndex = 17;
            this.lblDataFile.Text = "Data File:";
            this.lblDataFile.TextAlign = ContentAlignment.MiddleRight;
            // 
            // optionsFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new Size(776, 566);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Controls.Add(this.statusStrip1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "optionsFrm";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.btnsTableLayoutPanel.ResumeLayout(false);
            this.majorTableLayoutPanel.ResumeLayout(false);
            this.leftTableLayoutPanel.ResumeLayout(false);
            this.columnsGroupBox.ResumeLayout(false);
            this.advancedGroupBox.ResumeLayout(false);
            this.rightTableLayoutPanel.ResumeLayout(false);
            this.otherGroupBox.ResumeLayout(false);
            this.othersTableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.notesTableLayoutPanel.ResumeLayout(false);
            this.notesTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion        

        /// <summary>
        /// Starts as null; InitVariables gives it a container that owns errorProvider1.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitVariables and not in InitializeComponent; it holds the header table in
        /// row 0 and adv2panel in row 1.
        /// </summary>
        private TableLayoutPanel adv2TableLayoutPanel;
        /// <summary>
        /// Scrolling panel, also created in InitVariables, that holds the parameter grid.
        /// </summary>
        private Panel adv2panel;
        private TabControl tabCtrl;
        private TabPage tabPage1;
        private TableLayoutPanel tab1TLP;
        private TableLayoutPanel tab1LblTLP;
        private Label tabLblParam;
        private Label tabLblOptions;
        private Label tabLblValues;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TableLayoutPanel tab2TLP;
        private TableLayoutPanel tab3TLP;
        private TableLayoutPanel tab4TLP;
        private TableLayoutPanel tab2LblTLP;
        private Label label1;
        private Label label3;
        private TableLayoutPanel tab3LblTLP;
        private Label label4;
        private Label label5;
        private Label label6;
        private TableLayoutPanel tab4LblTLP;
        private Label label7;
        private Label label8;
        private Label label9;
        public Panel tab2Panel;
        public Panel tab3Panel;
        public Panel tab4Panel;
        public Panel tab1Panel;
        private TableLayoutPanel tab1TLPGrid;
        private TableLayoutPanel tab2TLPGrid;
        private TableLayoutPanel tab3TLPGrid;
        private TableLayoutPanel tab4TLPGrid;
        /// <summary>
        /// Form's own status strip: the first label shows the model, the second and third hold
        /// images set in InitVariables.
        /// </summary>
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private TableLayoutPanel mainTableLayoutPanel;
        private TableLayoutPanel btnsTableLayoutPanel;
        private Button getOptimizeButton;
        private Button closeButton;
        private Button defaultButton;
        private Button saveButton;
        private Button saveAsButton;
        private TableLayoutPanel majorTableLayoutPanel;
        private TableLayoutPanel leftTableLayoutPanel;
        private GroupBox parameterGroupBox;
        private GroupBox columnsGroupBox;
        private Panel colPanel;
        private GroupBox advancedGroupBox;
        private Panel adv1Panel;
        private TableLayoutPanel rightTableLayoutPanel;
        private GroupBox otherGroupBox;
        private Panel panel1;
        private TableLayoutPanel notesTableLayoutPanel;
        private Label lblOutFile;
        private Label lblUserNotes;
        private Button runBtn;
        private TextBox dataTBox;
        /// <summary>
        /// Public so other code can read or set the out file name; its Leave handler keeps the
        /// model's file names in step with it.
        /// </summary>
        public TextBox outFileTBox;
        private Button outBrowseBtn;
        private Button dataFileShowBtn;
        private TableLayoutPanel adv2LblTableLayoutPanel;
        private Label lblParam;
        private Label lblOpt;
        private Label lblValues;
        private Label lblDataFile;
        /// <summary>
        /// Public label that InitVariables fills with the model's text description.
        /// </summary>
        public ToolStripStatusLabel toolStripStatusLabel1;
        private TableLayoutPanel othersTableLayoutPanel;
        /// <summary>
        /// Public warning box; it starts hidden with designer text, and InitVariables may replace
        /// that text and decide whether it is shown.
        /// </summary>
        public RichTextBox msgRichTextBox;

        #endregion
    }
}

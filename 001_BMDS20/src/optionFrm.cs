/*
 * Builds and drives an options editor for one model run. The constructor creates the model from
 * the run parameters. InitVariables must be called before the form is used: it turns each visible
 * entry of the model's optionVars into a checkbox, combo or textbox, files it into a dictionary by
 * its Location and key, and lays each dictionary out in its own grid. New and run sessions then
 * get default values, while opened files only have default-state controls disabled. Saving and Run
 * both pass through saveAll2Xml, which checks the rules held in optionVars; Run then works on a
 * BackgroundWorker whose completion handler shows the results, and closing asks to save pending
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing; 
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;

namespace BMDS20
{
    public partial class optionFrm
        : optionBaseFrm
    {
        // contains the defaults retrived from defaultModelsParams.dat
        private Dictionary<string, CDatInfo> aDefaultValues = new Dictionary<string, CDatInfo>();
        // contains the single specific column variable that will be displayed in column layout panel
        public Dictionary<string, Control> aAdv1Ctrl = new Dictionary<string, Control>();
        // contains the adj. variables that will be displayed in adv. layout panel
        public Dictionary<string, Control> aAdv2Ctrl = new Dictionary<string, Control>();
        // contains the adj. variables that will be displayed in adv. layout panel (cboAdv variables)
        public Dictionary<string, Control> aAdv2CboCtrl = new Dictionary<string, Control>();
        // contains other variables
        public Dictionary<string, Control> aDescCtrl = new Dictionary<string, Control>();
        /// <summary>
        /// Used by defaultButton_Click to turn the '.' of stored Float and Double defaults into
        /// this culture's separator; in a culture whose separator is a comma, a stored default of
        /// 0.95 is shown as 0,95.
        /// </summary>
        private char sep = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator); // Used when displaying Float/Double values
        /// <summary>
        /// This routine is for form designer to reuse - NEVER USES BY REGULAR CODE
        /// </summary>
        public optionFrm()
        {
            // Leaves runParms, moModel and backgroundWorker1 unset, while InitVariables, the Run
            // button and every save path read those members.
            InitializeComponent();

            // The default setting path is the home directory from getBMDS_HOME with
            // Data\Untitled.opt appended directly; no separator is inserted between the two parts.
            StringBuilder sb = new StringBuilder("");
            sb.Append("Data\\Untitled.opt");
            msSettingFile = CMiscellaneous.getBMDS_HOME() + sb.ToString();
            // Hooked here and at the end of the main constructor, so a close from the Close button
            // or the window's control box goes through the unsaved-changes prompt.
            this.Closing += new CancelEventHandler(optionForm_Closing);
            // Stays false until InitVariables has built all controls and set it to true.
            bInitialized = false;
        }
        /// <summary>
        /// This routine will know what to do based on eToDo
        /// </summary>
        public optionFrm(mainForm mForm, ref CRunParams rPar)
        {
            // The order of steps matters: createModel needs runParms, and the setting and data
            // files can be pushed into the model only after it exists.
            InitializeComponent();
            mParentForm = mForm;

            runParms = rPar;
            // LastAct records the outcome of the last save or close prompt; optionForm_Closing
            // reads it to decide whether the close goes ahead and whether column choices are
            // remembered.
            LastAct = eLastAct.none;
            bInitialized = false;
            // Create and run both start from an unsaved, untitled option set, so both count as new
            // files; edit and view open an existing option file.
            bNewFile = (runParms.doWhat == eToDo.create || runParms.doWhat == eToDo.run);

            if (runParms.doWhat == eToDo.run && mParentForm != null)
                MdiParent = mParentForm; // make sure it's child of main Form and not Options container when Editing options

            msSsnCaption = runParms.Caption;
            // createModel picks the model class from runParms; on null the constructor returns
            // before the worker is built or the Closing handler is hooked, and InitVariables later
            // tries again from the model name and dax file.
            moModel = CMiscellaneous.createModel(runParms);

            if (moModel == null) return;
            if (!bNewFile) // NOT a new file i.e. Open - uses dax and options
            {
                // An opened option file becomes both the form's and the model's setting file, so a
                // later plain Save overwrites the file that was opened.
                msSettingFile = runParms.OptionFile;
                moModel.SettingFile = runParms.OptionFile;
            }

            // Run - branches from open with fixed "Untitled.opt" passed in
            moModel.DataFile = rPar.DaxFile;
            if (!string.IsNullOrEmpty(rPar.DaxFile) && File.Exists(rPar.DaxFile) && runParms.doWhat == eToDo.run)
                moModel.doUseData(rPar.DaxFile);

            // Reached only for modes that are neither new nor edit, such as view.
            if (!bNewFile && !(runParms.doWhat == eToDo.edit))
                MdiParent = this.mParentForm; // add here b/c open opion grandkid need MdiParent

            // The worker is built only after a model exists, since both of its handlers read
            // moModel.
            InitializeBackgroundWorker();
            this.Closing += new CancelEventHandler(optionForm_Closing);
        }

        private void InitializeBackgroundWorker()
        {
            // Cancellation support is switched on in runBtn_Click just before each start, not
            // here.
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }

        /// <summary>
        /// Acts as both Run and Cancel, with the button text serving as the state flag. A run needs
        /// an option set that passes saveAll2Xml, an acceptable output file name and the errSWLog
        /// created by InitVariables; the UI stays locked until RunWorkerCompleted restores it.
        /// </summary>
        private void runBtn_Click(object sender, EventArgs e)
        {
            if (runBtn.Text == "Cancel")
            {
                // CancelAsync only raises CancellationPending; execute_Cmd checks it once before
                // starting any work, so a request made after the model has started does not stop
                // that run, and the completed handler still resets the button.
                backgroundWorker1.CancelAsync();
                return;
            }

            // saveAll2Xml only validates the option values held in the model and shows its own
            // error boxes; a false result leaves the form idle with nothing started.
            if (saveAll2Xml())
            {
                // validateFilename returns a set of flag bits and writes any message to errSWLog;
                // RegError.no is passed here, while the file dialog paths pass RegError.yes with
                // no log.
                eErrors fileCheck = CMiscellaneous.validateFilename(moModel.OutFile, errSWLog, eFileTypes.outFile, RegError.no);
                if (CMiscellaneous.checkEvalFileResult(fileCheck))
                {
                    // A name flagged as too long can still be accepted; the model then switches to
                    // short file names, and the completed handler checks isShortName to decide how
                    // the result files are copied.
                    if ((fileCheck & eErrors.bmdsLenOver_Err) == eErrors.bmdsLenOver_Err)
                    {
                        moModel.doShortName();
                    }
                }
                else
                {
                    // A box is shown only when validation wrote something to the log; either way
                    // the run is abandoned.
                    if (!string.IsNullOrEmpty(errSWLog.StrWriter.ToString()))
                        MessageBox.Show(errSWLog.StrWriter.ToString(), "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }
                // From here the form is in its running state: the close button, the control box
                // and the Run caption are swapped out so the usual ways of closing are unavailable
                // while the worker runs; RunWorkerCompleted undoes all three.
                Cursor.Current = Cursors.WaitCursor;
                // The log is emptied before starting so any errors found after the run belong to
                // this run only.
                errSWLog.clearFields();
                closeButton.Enabled = false;

                ControlBox = false;
                runBtn.Text = "Cancel";

                // Set on every start because InitializeBackgroundWorker leaves it at its false
                // default, and CancelAsync throws InvalidOperationException when cancellation is
                // not supported.
                backgroundWorker1.WorkerSupportsCancellation = true;
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the UI thread after execute_Cmd returns. An exception escaping DoWork shows a
        /// model-specific message. Otherwise, unless cancelled, ToxicoDiffusion models show their
        /// error text or their files, and Exponential models gather the per-model graph files, open
        /// a summary graph window and open the output text.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // One wait budget shared by all four model images: each poll adds one, so once waitMax
            // polls have been spent on earlier images, a later missing file is not waited for at
            // all.
            int nMaxSec = 0;
            Cursor.Current = Cursors.Default;

            // e.Error holds an exception thrown inside DoWork; a script that reports failure is
            // caught in execute_Cmd instead and reaches the SError branch below.
            if (e.Error != null) // ex. T.D. AutoInstantiateError Class=Error; Message=Package 'BMD' could not be loaded.
            {
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                    MessageBox.Show("Problem encountered instantiating \"ToxicoDiffusion\".\n\nError connecting to R.\nPlease make sure you have correctly installed R version 2.10.1 or later.");
                else
                    MessageBox.Show(string.Format("Problem encountered processing {0}\n", moModel.ModelName));
            }
            else
            {
                if (!e.Cancelled)
                {
                    // ModelName substrings choose the branch; other models get no follow-up here,
                    // since execute_Cmd already asked the UI thread to show their graph, and the
                    // UI is simply reset.
                    if (moModel.ModelName.Contains("ToxicoDiffusion"))
                    {
                        // SError is filled by execute_Cmd when the script reports failure; an
                        // empty value means success, and the generated files are shown under this
                        // form's MDI parent.
                        if (!string.IsNullOrEmpty(((CToxicoDiffusion)moModel).SError))
                        {
                            MessageBox.Show(((CToxicoDiffusion)moModel).SError, "Problem Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                            ((CToxicoDiffusion)moModel).showFiles(MdiParent);
                    }
                    else if (moModel.ModelName.Contains("Exponential"))
                    {
                        // isShortName reflects the doShortName switch that runBtn_Click makes for
                        // an output name flagged as too long.
                        if (moModel.isShortName())
                        {
                            moModel.copyAllShort();
                            moModel.IsBMDSFiles = true;
                        }
                        else
                        {
                            // Move the content of .out, .d, .pl to .001, .002, .003
                            // copy back to 12345678.out, 12345678.d, 12345678.plt
                            moModel.copyShort2Long(eFileTypes.oo2File);
                        }
                        // Graph images are looked for in the system temp folder unless the
                        // sTemporaryPath setting holds a real path; the literal value "empty" is
                        // treated the same as no value.
                        string szPlotDir = Path.GetTempPath();
                        if (!(Properties.Settings.Default.sTemporaryPath == "empty") && (!string.IsNullOrEmpty(Properties.Settings.Default.sTemporaryPath)))
                            szPlotDir = Properties.Settings.Default.sTemporaryPath;
                        // Separator passed to convBS2Slash, which rewrites the built paths before
                        // they are tested with File.Exists.
                        char[] delim = { '\\' };
                        StringBuilder sbEmfFile = new StringBuilder();
                        StringBuilder sbPlotFile = new StringBuilder();

                        // Four rows, one per model 2 to 5, each holding the tab name, the image
                        // path and the plot file path; rows for unchecked models stay null.
                        string[,] aImageFile = new string[4, 3];                  // for image counts 2,3,4,5;the loop below hence also [4,3]
                        int nImage = 0;
                        // The loop index i is the model number; MOD1 has no checkbox and is never
                        // looked up.
                        for (int i = 2; i < 6; i++)    // Loop thru to compile EMF file array
                        {
                            // aDescCtrl must hold MOD2 to MOD5 as optChkBox controls, which
                            // InitVariables arranges through aSpecialCase; a missing key throws
                            // KeyNotFoundException and a different control type throws
                            // InvalidCastException.
                            if (!((optChkBox)aDescCtrl["MOD" + i.ToString()]).Checked)
                            {  // Not Checked - Note that MOD1 is not displayed as test 
                                continue;
                            }
                            // The image name is the temp folder, then M, the model number and the
                            // output base name with backquotes removed. For output
                            // C:\runs\rat1.out and model 3 this gives M3rat1.emf in the temp
                            // folder, while the plot file below is C:\runs\M3rat1.plt, beside the
                            // output.
                            sbEmfFile.Remove(0, sbEmfFile.Length);
                            sbEmfFile.Append(CMiscellaneous.convBS2Slash(szPlotDir + "\\M"
                                + i.ToString() + Path.GetFileNameWithoutExtension(moModel.OutFile).Replace("`", "") + ".emf", delim));
                            sbPlotFile.Remove(0, sbPlotFile.Length);
                            sbPlotFile.Append(CMiscellaneous.convBS2Slash(Path.GetDirectoryName(moModel.OutFile) + "\\M"
                                + i.ToString() + Path.GetFileNameWithoutExtension(moModel.OutFile) + ".plt", delim));
                            // Polls until the shared budget is spent, sleeping waitInterval
                            // milliseconds each time; the sleep happens on the UI thread, so the
                            // form does not repaint while it waits.
                            if (!File.Exists(sbEmfFile.ToString()))
                            {   // EMF file hasn't finished yet; wait - not likely ... btw sbEmfFile may have "`" in it 30May12
                                while (!File.Exists(sbEmfFile.ToString()) && nMaxSec < Properties.Settings.Default.waitMax)
                                {
                                    Thread.Sleep(Properties.Settings.Default.waitInterval);
                                    nMaxSec++;
                                }
                            }
                            // Both the image and its plot file must exist for the row to be
                            // filled.
                            if (File.Exists(sbEmfFile.ToString()) && File.Exists(sbPlotFile.ToString()))
                            {
                                aImageFile[nImage, 0] = 'M' + i.ToString();     // M2, M3, ...
                                // Any backquote still present, for example from the temp folder
                                // path, is removed before the image path is stored.
                                aImageFile[nImage, 1] = sbEmfFile.ToString().Replace("`", "");  // Enhanced Meta image file
                                aImageFile[nImage, 2] = sbPlotFile.ToString();  // Gnuplot plot file
                            }
                            else // Something Jammd
                            {
                                MessageBox.Show(string.Format("BMDS could not find {0}", sbEmfFile.ToString()));
                            }
                            // The row index moves on even when files were missing, so that model's
                            // row stays null and later checked models keep their own rows.
                            nImage++;
                        }
                        // GetLength(0) is always 4 here, so the test comes down to whether the
                        // first checked model produced its image; if only a later model did, no
                        // summary window opens.
                        if (aImageFile.GetLength(0) > 0 && aImageFile[0, 1] != null)
                        {
                            sumryGraphForm infoFrm = new sumryGraphForm(" Summary Graphs->" + Path.GetFileName(Text)
                                + " [Datafile: " + moModel.DataFile + "]");
                            infoFrm.MdiParent = mParentForm; // moved here to resolve image and scroll issue T.D. 2Nov2010
                            // InitVariables loads the image rows into the summary form; the window
                            // is shown only when that succeeds.
                            if (infoFrm.InitVariables(aImageFile))  // sets emf to Picture Box Control
                                infoFrm.Show();
                        }
                        // for its companion batch file run output

                        if (File.Exists(moModel.OutFile))
                        {
                            // The output text is shown whenever the .out file exists, whatever
                            // became of the graphs.
                            TextIOForm infoFrm = new TextIOForm(moModel.OutFile);
                            infoFrm.MdiParent = mParentForm; // moved here to resolve scroll issue T.D. 2Nov2010
                            infoFrm.Text = moModel.OutFile;
                            if (infoFrm.InitVariables(false))
                                infoFrm.Show();
                        }
                    }
                }
            }
            // Reached on every path, errors and cancellation included, so the form always returns
            // to its idle state.
            closeButton.Enabled = true;
            ControlBox = true;
            runBtn.Text = "Run";
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The returned code goes into e.Result, which the completed handler does not read;
            // outcomes reach it through SError, errSWLog and the files on disk instead.
            BackgroundWorker bw = sender as BackgroundWorker;
            e.Result = execute_Cmd(bw, e);
        }

        /// <summary>
        /// Runs on the worker thread. ToxicoDiffusion models run a script; every other model saves
        /// the option set when no data map is loaded, builds the input file, runs and plots the
        /// model, and asks the UI thread to show the graph. Returns -1 only after a script failure
        /// and 0 otherwise.
        /// </summary>
        private long execute_Cmd(BackgroundWorker w, DoWorkEventArgs e)
        {
            long result = 0;

            // Checked only once, before any work starts.
            if (w.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    try
                    {
                        // When the script reports failure, its standard error goes to SError for
                        // the completed handler, and the throw below routes the same text into the
                        // catch for logging.
                        RScripting executor = new RScripting(moModel);
                        if (!executor.executeScript())
                        {
                            ((CToxicoDiffusion)moModel).SError = executor.StdError;
                            throw new Exception(executor.StdError);
                        }
                    }
                    catch (Exception inE) //23Jun2011
                    {
                        errSWLog.ProcessCount = 1; // to stop RDLL_Class
                        // Message and stack trace are appended to errSWLog; -1 is the only failure
                        // code this method returns.
                        errSWLog.WriteString(string.Format("Error Message:\n{0}\n\nError Trace:\n{1}\n", inE.Message, inE.StackTrace));
                        result = -1;
                    }
                }
                else
                {   // note that Save2Xml may throw an error and the program would stop here
                    // Short-circuit: when the model already has a data map, the option set is not
                    // saved again; otherwise saveAllDGV2Xml validates and writes the options to
                    // FileOpt, and a failed save skips the whole run.
                    if (moModel.dataMap.Count > 0 || saveAllDGV2Xml(moModel.FileOpt))
                    {
                        // After such a save the model's setting file points at FileOpt, so the run
                        // reads the options just written.
                        if (moModel.dataMap.Count == 0) moModel.SettingFile = moModel.FileOpt;
                        // FileOpt for DLL ->  executeModel -> doExecute
                        if (moModel.DoDFile()) // .(d) inpt has been created
                        {
                            ErrorLogStringWriter elSW = null;
                            // The steps chain: execution, then plotting, then the plot file and
                            // the image; each later step runs only when the earlier one returned
                            // true.
                            if (CMiscellaneous.executeModel(moModel, ref elSW))
                                if (CMiscellaneous.plotModel(moModel, null))
                                {
                                    if (CMiscellaneous.createEmfPlotfile(moModel) && File.Exists(moModel.OutFile))  // ExpRun only - Load plot
                                    {
                                        // Invoke hands the window creation to the UI thread and
                                        // waits for it, so the completed handler can only run
                                        // after the graph window has been handled.
                                        if (CMiscellaneous.createEmf(moModel))
                                            if (File.Exists(moModel.GraphFile) && File.Exists(moModel.OutFile))
                                                Invoke((MethodInvoker)delegate { CMiscellaneous.showGraphOutForm(moModel, mParentForm); }); // a window belongs to the window thread
                                    }
                                    else
                                        MessageBox.Show(string.Format("BMDS could not find {0}", moModel.OutFile));
                                }
                                else if (File.Exists(moModel.OutFile))
                                {
                                    // Fallback when plotting fails: the plain output opens in a
                                    // text window when the .out file exists.
                                    TextIOForm tForm = new TextIOForm(moModel.OutFile);
                                    if (tForm.InitVariables(false))
                                    {
                                        tForm.MdiParent = MdiParent;
                                        tForm.Show();
                                    }
                                }
                        }
                    }
                }
            }
            // 0 stands for success, cancellation and most failures alike; only the script branch
            // sets -1.
            return result;
        }

        /// <summary>
        /// Turns Enter into a move to the next control while no AcceptButton is set, so Enter in a
        /// single-line box moves focus; multiline boxes keep Enter for new lines.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) // 15Nov2011 intercept Return Key
        {
            if (keyData == Keys.Return && AcceptButton == null)
            {
                TextBoxBase t = ActiveControl as TextBoxBase;
                if (t == null || !t.Multiline)
                {
                    // Forward, tab-stop controls only, descending into nested containers, and
                    // wrapping from the last control back to the first.
                    SelectNextControl(ActiveControl, true, true, true, true);
                    // Returning true marks the key as handled, so the focused control never
                    // receives it.
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Initialize all variables and controls;
        /// should always call this routine when opening the form
        /// </summary>
        /// <returns></returns>
        public override bool InitVariables(bool bOpen)
        {
            // assign tooltips 
            ToolTip toolTip = new ToolTip();
            // One ToolTip instance serves every control built below; grid labels copy their tips
            // from the control they describe, and each tip stays up for two seconds.
            toolTip.AutoPopDelay = 2000;
            // The browse and show buttons keep their tooltip text in Tag, so those Tags must be
            // set before this runs or ToString throws on null.
            toolTip.SetToolTip(outBrowseBtn, outBrowseBtn.Tag.ToString());
            toolTip.SetToolTip(dataFileShowBtn, dataFileShowBtn.Tag.ToString());

            // errSWLog is created here, which is why Run depends on InitVariables having been
            // called; the error provider is rebuilt over a new component container on each call.
            errSWLog = new ErrorLogStringWriter();
            components = new System.ComponentModel.Container();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
            errorProvider1.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
            errorProvider1.ContainerControl = this;
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();

            // Status items are fetched by name from the main form; the progress bar runs as a
            // marquee while controls are built and is hidden again at the end or when no model can
            // be made.
            mMainTStripStatusLabel = (ToolStripStatusLabel)mParentForm.statusStrip1.Items["leftToolStripStatusLabel"];
            ToolStripProgressBar tspb = (ToolStripProgressBar)mParentForm.statusStrip1.Items["toolStripProgressBar"];
            tspb.Style = ProgressBarStyle.Marquee;
            tspb.Enabled = tspb.Visible = true;
            // Counted up here and counted down in optionForm_Closing once a close is not
            // cancelled.
            mainForm.miMdiKidCount++;
            bool bOK = false;
            toolStripStatusLabel1.Text = "";
            // Caption by mode: create gives Session->New for caption Session, or just New without
            // a caption; edit and view put the option file name in place of New when one is set;
            // run is always New, which the Save button later replaces with the file path.
            switch (runParms.doWhat)
            {
                case eToDo.create:
                    this.Text = msSsnCaption + ((string.IsNullOrEmpty(msSsnCaption)) ? "" : "->") + "New";
                    break;
                case eToDo.edit:
                case eToDo.view:
                    this.Text = runParms.Caption + ((string.IsNullOrEmpty(runParms.Caption)) ? "" : "->") + ((!string.IsNullOrEmpty(runParms.OptionFile)) ? runParms.OptionFile : "New");
                    break;
                case eToDo.run:
                    this.Text = "New"; //May 17, 2011
                    break;
            }

            int i, nRow;
            StringBuilder sbCol = new StringBuilder();
            StringBuilder sb = new StringBuilder();

            if (runParms.daxExist())
            {
                sbCol.Append(DataFile);
                sbCol.Replace(".dax", ".out");
            }
            // Second attempt at creating the model when the constructor could not; a new session
            // without an option file starts from SysData\Setting.xml under the home directory.
            if (moModel == null && !string.IsNullOrEmpty(runParms.ModelName) && !string.IsNullOrEmpty(runParms.DaxFile))
            {
                if (bNewFile && string.IsNullOrEmpty(runParms.OptionFile))
                    runParms.OptionFile = CMiscellaneous.getBMDS_HOME() + "SysData\\Setting.xml";
                moModel = CMiscellaneous.createModel(runParms.ModelName, runParms.DaxFile, runParms.OptionFile);
            }

            if (moModel == null)
            {
                tspb.Visible = false;
                tspb.Enabled = false;
                return false;
            }
            // GroupName must be set before the model's own InitVariables, and a false result from
            // that call ends this method with no controls built.
            moModel.GroupName = runParms.ModelGroup;
            bOK = moModel.InitVariables(null);
            if (!bOK) return bOK;
            if (moModel.ModelName.Contains("ToxicoDiffusion"))  //June 1, 2011
            {
                lblUserNotes.Text = "Study Name";
            }

            // Exponential models get a hidden tab control with pages for models 2 to 5 instead of
            // the single adv2 table; it is added to the parameter group here and filled after the
            // variable loop.
            if (moModel.ModelName.Contains("Exponential"))
            {
                studyDescGroupBox.Text = "<<Model Selection>>";
                InitializeOtherComponent();
                tabCtrl.Visible = false;
                parameterGroupBox.Controls.Add(tabCtrl);
            }
            else
            {  // Execute only for Non-Alumni i.e. Ten1, Dich2, Cnt3, NstD4
                // Every other model gets one adv2 table: a 20-pixel header row above a scrolling
                // panel that fills the rest; the grid inside it is built after the variable loop.
                adv2panel = new System.Windows.Forms.Panel();
                adv2panel.AutoScroll = true;
                adv2panel.BackColor = System.Drawing.Color.White;
                adv2panel.Dock = System.Windows.Forms.DockStyle.Fill;
                adv2panel.Location = new System.Drawing.Point(0, 20);
                adv2panel.Margin = new System.Windows.Forms.Padding(0);
                adv2panel.Name = "adv2panel";
                adv2panel.Size = new System.Drawing.Size(296, 105);
                adv2panel.TabIndex = 0;
                adv2TableLayoutPanel = new TableLayoutPanel();
                adv2TableLayoutPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
                adv2TableLayoutPanel.ColumnCount = 1;
                adv2TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                adv2TableLayoutPanel.Controls.Add(adv2panel, 0, 1);
                adv2TableLayoutPanel.Dock = DockStyle.Fill;
                adv2TableLayoutPanel.Location = new System.Drawing.Point(3, 17);
                adv2TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                adv2TableLayoutPanel.Name = "adv2TableLayoutPanel";
                adv2TableLayoutPanel.RowCount = 2;
                adv2TableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
                adv2TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                adv2TableLayoutPanel.Size = new System.Drawing.Size(296, 125);
                adv2TableLayoutPanel.TabIndex = 0;
                parameterGroupBox.Controls.Add(adv2TableLayoutPanel);
            }
            if (bOK)
            {
                // bOK is already true at this point, since a failed model init returned above.
                toolStripStatusLabel1.Text = moModel.ToString(); //T.D.

                // Dose group count from the data; it becomes DGRPS's value and its default, and
                // may be lowered again near the end of this method.
                nDoseGroups = moModel.calculateDoseGroups();
                int nHillOffset = 0;

                #region GUI NstD4
                if (moModel.GroupName == "Nested_Dichotomous")
                {
                    // For example, 4 dose groups give an offset of 9.
                    nHillOffset = nDoseGroups + 5; // session has 5 more variables including N_GROUP - see CNestedDicho.cs
                }
                #endregion

                // Overwrites any stored DGRPS value with the count taken from the data.
                if (moModel.optionVars.ContainsKey("DGRPS"))  // 4Jan12 "May be not set correctly"
                    moModel.optionVars["DGRPS"].Value = nDoseGroups.ToString();

                string[] optSelections = null;
                string[] optSelections2 = null;
                optCboBox tmpOptCbo = null;
                optChkBox tmpOptChk = null;
                optTxtBox tmpOptTxtBox = null;
                // Keys listed here are routed to aDescCtrl instead of their usual dictionary;
                // slots not filled stay empty, and only ToxicoDiffusion and Exponential models
                // fill any.
                string[] aSpecialCase = new string[5];  // Now that foreach routine is exhausted, prune here.

                for (i = 0; i < aSpecialCase.Length; i++)
                { aSpecialCase[i] = ""; }
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    aSpecialCase[0] = "CHNA";
                    aSpecialCase[1] = "EXTY";
                    aSpecialCase[2] = "SPEC";
                    aSpecialCase[3] = "GEND";
                }
                if (moModel.ModelName.Contains("Exponential"))
                {
                    aSpecialCase[0] = "MOD2";
                    aSpecialCase[1] = "MOD3";
                    aSpecialCase[2] = "MOD4";
                    aSpecialCase[3] = "MOD5";
                    aSpecialCase[4] = "GRPD";
                }
                foreach (string skey in moModel.optionVars.Keys)
                {
                    // Invisible variables get no control, so no dictionary and no grid ever holds
                    // them.
                    if (moModel.optionVars[skey].State.Contains("Invisible")) continue;
                    tmpOptCbo = null;
                    tmpOptChk = null;
                    tmpOptTxtBox = null;
                    // Location decides the dictionary: Col goes to aColCtrl, Std to aOtherCtrl,
                    // Adv to aAdv1Ctrl or the adv2 pair, each unless the key is special; any other
                    // Location gets no control.
                    switch (moModel.optionVars[skey].Location) // controls will be placed according to the layout
                    {
                        case "Col":
                            // The constructor receives the stored value only when it names one of
                            // the data's column headers, else an empty string; with headers Dose
                            // and N, a value of Dose passes and Conc becomes empty. Text is then
                            // set from the stored value after the headers are loaded as items.
                            string val_Col = (System.Array.IndexOf(moModel.m_aColHeaders, moModel.optionVars[skey].Value) > -1) ? moModel.optionVars[skey].Value : "";
                            tmpOptCbo = new optCboBox(moModel.optionVars[skey].Name, val_Col, moModel.optionVars[skey].Selected,
                                moModel.optionVars[skey].Caption, moModel.optionVars[skey].DataType, moModel.optionVars[skey].State, this);
                            for (int j = 0; j < moModel.m_aColHeaders.GetLength(0); j++)
                            {
                                tmpOptCbo.Items.Add(moModel.m_aColHeaders[j]);
                            }
                            tmpOptCbo.Text = moModel.optionVars[skey].Value;
                            // Controls are keyed by the variable's Name while the loop runs over
                            // optionVars keys; later code indexes optionVars and the adv2 pair
                            // with those same names, so Name is expected to equal its key. A
                            // repeated Name makes Add throw ArgumentException.
                            if (System.Array.IndexOf(aSpecialCase, skey) > -1)
                            {
                                aDescCtrl.Add(moModel.optionVars[skey].Name, tmpOptCbo);
                                Control tmpCtrl;
                                // TryGetValue fetches the control just added, only to attach its
                                // tooltip.
                                aDescCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                            }
                            else
                            {
                                aColCtrl.Add(moModel.optionVars[skey].Name, tmpOptCbo);
                                Control tmpCtrl;
                                aColCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                            }
                            break;
                        case "Std":
                            // Std variables: Boolean types become checkboxes, String types with a
                            // SelectOpt list become combos, and the remaining strings and every
                            // other type become textboxes.
                            if (moModel.optionVars[skey].DataType.Contains("Boolean"))
                            {   // for TD
                                tmpOptChk = new optChkBox(moModel.optionVars[skey].Name, moModel.optionVars[skey].Value,
                                    moModel.optionVars[skey].Selected, moModel.optionVars[skey].Caption, moModel.optionVars[skey].DataType,
                                    moModel.optionVars[skey].State, this);

                                if (System.Array.IndexOf(aSpecialCase, skey) > -1)
                                {
                                    aDescCtrl.Add(moModel.optionVars[skey].Name, tmpOptChk);
                                    Control tmpCtrl;
                                    aDescCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                    toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                }
                                else
                                {
                                    aOtherCtrl.Add(moModel.optionVars[skey].Name, tmpOptChk);
                                    Control tmpCtrl;
                                    aOtherCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                    toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                }
                            }
                            else
                            {   // for TD
                                if (moModel.optionVars[skey].DataType.Contains("String"))
                                {
                                    // sbCol is reused here only to test whether SelectOpt is
                                    // empty.
                                    sbCol.Remove(0, sbCol.Length);
                                    sbCol.Append(moModel.optionVars[skey].SelectOpt);
                                    if (!string.IsNullOrEmpty(sbCol.ToString()))
                                    {
                                        // createOptSelections supplies the combo entries.
                                        optSelections2 = moModel.optionVars[skey].createOptSelections(); // generate combo box
                                        tmpOptCbo = new optCboBox(moModel.optionVars[skey].Name, moModel.optionVars[skey].Value,
                                            moModel.optionVars[skey].Selected, moModel.optionVars[skey].Caption, moModel.optionVars[skey].DataType,
                                            moModel.optionVars[skey].State, this);
                                        for (int j = 0; j < optSelections2.GetLength(0); j++)
                                        {
                                            // BMRT not display "Extra" for dicho, 3 ,4 and logistic slope 2
                                            if (skey == "BMRT" && optSelections2[j] == "Extra" && (moModel.GroupName == "Continuous" && moModel.ModelName != "Hill"))
                                                continue;
                                            else
                                                tmpOptCbo.Items.Add(optSelections2[j]);
                                        }
                                        tmpOptCbo.Text = moModel.optionVars[skey].Value;
                                        if (System.Array.IndexOf(aSpecialCase, skey) > -1)
                                        {
                                            aDescCtrl.Add(moModel.optionVars[skey].Name, tmpOptCbo);
                                            Control tmpCtrl;
                                            aDescCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                            toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                        }
                                        else
                                        {
                                            aOtherCtrl.Add(moModel.optionVars[skey].Name, tmpOptCbo);
                                            Control tmpCtrl;
                                            aOtherCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                            toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                        }
                                    }
                                    else
                                    {	// assume textbox
                                        tmpOptTxtBox = new optTxtBox(moModel.optionVars[skey].Name, moModel.optionVars[skey].Value,
                                            moModel.optionVars[skey].Selected, moModel.optionVars[skey].Caption, moModel.optionVars[skey].DataType,
                                            moModel.optionVars[skey].State, this);
                                        if (System.Array.IndexOf(aSpecialCase, skey) > -1)
                                        {
                                            aDescCtrl.Add(moModel.optionVars[skey].Name, tmpOptTxtBox);
                                            Control tmpCtrl;
                                            aDescCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                            toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                        }
                                        else
                                        {
                                            aOtherCtrl.Add(moModel.optionVars[skey].Name, tmpOptTxtBox);
                                            Control tmpCtrl;
                                            aOtherCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                            toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                        }
                                    }
                                }
                                else
                                {	// "state" is empty then
                                    tmpOptTxtBox = new optTxtBox(moModel.optionVars[skey].Name, moModel.optionVars[skey].Value,
                                        moModel.optionVars[skey].Selected, moModel.optionVars[skey].Caption, moModel.optionVars[skey].DataType,
                                        moModel.optionVars[skey].State, this);
                                    if (System.Array.IndexOf(aSpecialCase, skey) > -1)
                                    {
                                        aDescCtrl.Add(moModel.optionVars[skey].Name, tmpOptTxtBox);
                                        Control tmpCtrl;
                                        aDescCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                        toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                    }
                                    else
                                    {
                                        aOtherCtrl.Add(moModel.optionVars[skey].Name, tmpOptTxtBox);
                                        Control tmpCtrl;
                                        aOtherCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                        toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                    }
                                }
                            }
                            break;
                        case "Adv":
                            // Decides the Adv layout: no Selected value, or a String type, gives a
                            // single control in aAdv1Ctrl; a Selected value on any other type
                            // gives a combo and textbox pair. For example, Selected Specified on a
                            // Double variable goes to the pair.
                            bool bIsCboAdv = (!string.IsNullOrEmpty(moModel.optionVars[skey].Selected)) ? (moModel.optionVars[skey].DataType == "String") : true;

                            if (bIsCboAdv)
                            {
                                if (string.IsNullOrEmpty(moModel.optionVars[skey].Selected))
                                {   //only textbox
                                    optTxtBox tmpOptTB = new optTxtBox(moModel.optionVars[skey].Name, moModel.optionVars[skey].Value,
                                        moModel.optionVars[skey].Selected, moModel.optionVars[skey].Caption, moModel.optionVars[skey].DataType,
                                        moModel.optionVars[skey].State, this);
                                    aAdv1Ctrl.Add(moModel.optionVars[skey].Name, tmpOptTB);
                                    Control tmpCtrl;
                                    aAdv1Ctrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                    toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                }
                                else
                                {
                                    optSelections2 = moModel.optionVars[skey].createOptSelections();
                                    tmpOptCbo = new optCboBox(moModel.optionVars[skey].Name, moModel.optionVars[skey].Value,
                                        moModel.optionVars[skey].Selected, moModel.optionVars[skey].Caption, moModel.optionVars[skey].DataType,
                                        moModel.optionVars[skey].State, this);
                                    for (int j = 0; j < optSelections2.GetLength(0); j++)
                                    {
                                        tmpOptCbo.Items.Add(optSelections2[j]);
                                    }
                                    tmpOptCbo.Text = moModel.optionVars[skey].Value;
                                    aAdv1Ctrl.Add(moModel.optionVars[skey].Name, tmpOptCbo);
                                    Control tmpCtrl;
                                    aAdv1Ctrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                    toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                                }
                            }
                            else
                            {   //  textbox and options on option (valued) which belongs to Exponential since the AdvVars of Exp. has Combo(s)
                                // The option list is taken from the first paired variable and
                                // reused for every later one, so all pair combos offer the same
                                // entries.
                                if (optSelections == null || optSelections.GetLength(0) == 0)
                                    optSelections = moModel.optionVars[skey].createOptSelections();

                                // Value is copied before the combo is built and written back
                                // afterwards, so the textbox starts from the value as it was
                                // before the combo's construction.
                                sbCol.Remove(0, sbCol.Length);
                                sbCol.Append(moModel.optionVars[skey].Value);

                                // The combo takes Selected as both its value and its selection and
                                // shows it as its text, while the textbox below holds Value.
                                tmpOptCbo = new optCboBox(moModel.optionVars[skey].Name, moModel.optionVars[skey].Selected,
                                    moModel.optionVars[skey].Selected, moModel.optionVars[skey].Caption, moModel.optionVars[skey].DataType,
                                    moModel.optionVars[skey].State, this);
                                for (int j = 0; j < optSelections.GetLength(0); j++)
                                {
                                    tmpOptCbo.Items.Add(optSelections[j]);
                                }
                                tmpOptCbo.Text = moModel.optionVars[skey].Selected;
                                aAdv2CboCtrl.Add(moModel.optionVars[skey].Name, tmpOptCbo);

                                Control tmpCtrl;
                                aAdv2CboCtrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);

                                moModel.optionVars[skey].Value = sbCol.ToString();
                                tmpOptTxtBox = new optTxtBox(moModel.optionVars[skey].Name, moModel.optionVars[skey].Value,
                                    moModel.optionVars[skey].Selected, moModel.optionVars[skey].Caption, moModel.optionVars[skey].DataType,
                                    moModel.optionVars[skey].State, this);
                                // Added under the same Name as the combo, completing the pair that
                                // the layout code expects.
                                aAdv2Ctrl.Add(moModel.optionVars[skey].Name, tmpOptTxtBox);
                                aAdv2Ctrl.TryGetValue(moModel.optionVars[skey].Name, out tmpCtrl);
                                toolTip.SetToolTip(tmpCtrl, moModel.optionVars[skey].ToolTip);
                            }
                            break;
                    }
                } // End foreach(skeys)

                /// Set Columns GroupBox layout
                colGridTableLayoutPanel = new TableLayoutPanel();
                // Column grid: label in a 65% column, control in a 35% column, each row 26 pixels
                // high. The height is rows times 26 plus one pixel per border line, so 3 rows give
                // 78 + 4 = 82 pixels.
                columnsGroupBox.SuspendLayout();
                colPanel.SuspendLayout();
                colGridTableLayoutPanel.SuspendLayout();
                colGridTableLayoutPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right);
                colGridTableLayoutPanel.BackColor = Color.White;
                colGridTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                colGridTableLayoutPanel.ColumnCount = 2;
                colGridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65F));
                colGridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
                colGridTableLayoutPanel.Location = new Point(0, 0);
                colGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                colGridTableLayoutPanel.Name = "colGridTableLayoutPanel";
                colGridTableLayoutPanel.RowCount = aColCtrl.Count;
                for (i = 0; i < aColCtrl.Count; i++) colGridTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
                colGridTableLayoutPanel.Size = new Size(colPanel.Size.Width, colGridTableLayoutPanel.RowCount * 26 + (colGridTableLayoutPanel.RowCount + 1));

                // colAss exists only when there are column controls; the loop that writes to it
                // runs only in that case.
                if (aColCtrl.Count > 0)
                    colAss = new CcolAssignment();

                i = 0;
                foreach (string skey in aColCtrl.Keys)
                {   // Not AdvGroupBox yet - No categorization for adjustables
                    Label tmp = new Label();
                    tmp.Margin = new Padding(1, 3, 1, 1);
                    tmp.ForeColor = System.Drawing.Color.Black;
                    tmp.Dock = DockStyle.Fill;
                    tmp.TextAlign = ContentAlignment.MiddleRight;
                    // The label text comes from the control's AccessibleDescription, and the label
                    // reuses the control's tooltip.
                    tmp.Text = aColCtrl[skey].AccessibleDescription;

                    Control tmpCtrl;
                    aColCtrl.TryGetValue(skey, out tmpCtrl);
                    toolTip.SetToolTip(tmp, toolTip.GetToolTip(tmpCtrl));

                    colGridTableLayoutPanel.Controls.Add(tmp, 0, i);
                    colGridTableLayoutPanel.Controls.Add(aColCtrl[skey], 1, i);
                    // Read-only forms still show every control, only disabled.
                    aColCtrl[skey].Enabled = !bReadOnly;
                    // Records each column's starting choice under its key.
                    colAss.addColAss(skey, aColCtrl[skey].Text);
                    i++;
                }
                colGridTableLayoutPanel.TabIndex = 0;
                colPanel.Controls.Add(colGridTableLayoutPanel);
                // Layout stays suspended while rows are added and is resumed from the innermost
                // container outward.
                colGridTableLayoutPanel.ResumeLayout(false);
                colGridTableLayoutPanel.PerformLayout();
                colPanel.ResumeLayout(false);
                colPanel.PerformLayout();
                columnsGroupBox.ResumeLayout(false);
                columnsGroupBox.PerformLayout();

                /// end of col layout setup

                /// Advanced Group Box Layout - adv1 - specific adv controls go here
                adv1GridTableLayoutPanel = new TableLayoutPanel();
                // The adv1 grid repeats the column grid's 65/35, 26-pixel-row layout for the
                // controls in aAdv1Ctrl.
                adv1Panel.SuspendLayout();
                adv1GridTableLayoutPanel.SuspendLayout();
                adv1GridTableLayoutPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right);
                adv1GridTableLayoutPanel.BackColor = Color.White;
                adv1GridTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                adv1GridTableLayoutPanel.ColumnCount = 2;
                adv1GridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65F));
                adv1GridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
                adv1GridTableLayoutPanel.Location = new Point(0, 0);
                adv1GridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                adv1GridTableLayoutPanel.Name = "adv1GridTableLayoutPanel";
                adv1GridTableLayoutPanel.RowCount = aAdv1Ctrl.Count;
                for (i = 0; i < aAdv1Ctrl.Count; i++) adv1GridTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
                adv1GridTableLayoutPanel.Size = new Size(adv1Panel.Size.Width, adv1GridTableLayoutPanel.RowCount * 26 + (adv1GridTableLayoutPanel.RowCount + 1));
                i = 0;
                foreach (string skey in aAdv1Ctrl.Keys)
                {
                    Label tmp = new Label();
                    tmp.Margin = new Padding(1, 3, 1, 1);
                    tmp.ForeColor = Color.Black;
                    tmp.Dock = DockStyle.Fill;
                    tmp.TextAlign = ContentAlignment.MiddleRight;
                    tmp.Text = aAdv1Ctrl[skey].AccessibleDescription;

                    Control tmpCtrl;
                    aAdv1Ctrl.TryGetValue(skey, out tmpCtrl);
                    toolTip.SetToolTip(tmp, toolTip.GetToolTip(tmpCtrl));

                    adv1GridTableLayoutPanel.Controls.Add(tmp, 0, i);
                    adv1GridTableLayoutPanel.Controls.Add(aAdv1Ctrl[skey], 1, i);
                    aAdv1Ctrl[skey].Enabled = !bReadOnly;
                    i++;
                }
                adv1GridTableLayoutPanel.TabIndex = 1;
                adv1Panel.Controls.Add(adv1GridTableLayoutPanel);
                adv1GridTableLayoutPanel.ResumeLayout(false);
                adv1GridTableLayoutPanel.PerformLayout();
                adv1Panel.ResumeLayout(false);

                /// end of advanced layout setting - adv1
                /// start signature param switcher if Exponential
                parameterGroupBox.SuspendLayout();
                // Exponential pairs go to a tab chosen by the key's last character: 2 to the Model
                // 2 page, and 3, 4 and 5 to the next three pages. Any other last character places
                // nothing but still enables the pair below.
                if (moModel.ModelName.Contains("Exponential"))
                {
                    string lastSig = "";
                    i = 0;
                    foreach (string skey in aAdv2Ctrl.Keys)
                    {
                        Label tmp = new Label();
                        tmp.Margin = new Padding(1);
                        tmp.ForeColor = Color.Black;
                        tmp.Dock = DockStyle.Fill;
                        tmp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
                        Control tmpCtrl;
                        aAdv2Ctrl.TryGetValue(skey, out tmpCtrl);
                        toolTip.SetToolTip(tmp, toolTip.GetToolTip(tmpCtrl));
                        tmp.TextAlign = ContentAlignment.MiddleRight;
                        tmp.Text = aAdv2Ctrl[skey].AccessibleDescription;
                        // The row index restarts whenever the suffix changes, so each tab fills
                        // from its top; keys sharing a suffix are expected to come one after
                        // another.
                        if (lastSig != skey.Substring(skey.Length - 1, 1))
                        {
                            i = 0;
                            lastSig = skey.Substring(skey.Length - 1, 1);
                        }
                        switch (lastSig)
                        {
                            case "2":
                                // Row styles for models 2 and 3 are added when the LALP key is
                                // reached, and for models 4 and 5 on each key. With SetTLPCount(6)
                                // each pass adds six 26-pixel rows and sets the height to 6 * 26 +
                                // 7 = 163 pixels, taller than the 85-pixel tab panel, which then
                                // scrolls.
                                if (skey.Contains("LALP"))
                                {
                                    for (nRow = 0; nRow < tab1TLPGrid.RowCount; nRow++)
                                        tab1TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));

                                    tab1TLPGrid.Size = new Size(tab1Panel.Size.Width, tab1TLPGrid.RowCount * 26 + (tab1TLPGrid.RowCount + 1));
                                }
                                tab1TLPGrid.Controls.Add(tmp, 0, i);
                                // Options combo in the middle column and value textbox on the
                                // right, under the Parameters, Options and Values headers.
                                tab1TLPGrid.Controls.Add(aAdv2CboCtrl[skey], 1, i);
                                tab1TLPGrid.Controls.Add(aAdv2Ctrl[skey], 2, i);
                                break;
                            case "3":
                                if (skey.Contains("LALP"))
                                {
                                    for (nRow = 0; nRow < tab2TLPGrid.RowCount; nRow++)
                                        tab2TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));

                                    tab2TLPGrid.Size = new Size(tab1Panel.Size.Width, tab2TLPGrid.RowCount * 26 + (tab2TLPGrid.RowCount + 1));
                                }
                                tab2TLPGrid.Controls.Add(tmp, 0, i);
                                tab2TLPGrid.Controls.Add(aAdv2CboCtrl[skey], 1, i);
                                tab2TLPGrid.Controls.Add(aAdv2Ctrl[skey], 2, i);
                                break;
                            case "4":
                                for (nRow = 0; nRow < tab3TLPGrid.RowCount; nRow++)
                                    tab3TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));

                                tab3TLPGrid.Size = new Size(tab1Panel.Size.Width, tab3TLPGrid.RowCount * 26 + (tab3TLPGrid.RowCount + 1));
                                tab3TLPGrid.Controls.Add(tmp, 0, i);
                                tab3TLPGrid.Controls.Add(aAdv2CboCtrl[skey], 1, i);
                                tab3TLPGrid.Controls.Add(aAdv2Ctrl[skey], 2, i);
                                break;
                            case "5":
                                for (nRow = 0; nRow < tab4TLPGrid.RowCount; nRow++)
                                    tab4TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));

                                tab4TLPGrid.Size = new Size(tab1Panel.Size.Width, tab4TLPGrid.RowCount * 26 + (tab4TLPGrid.RowCount + 1));
                                tab4TLPGrid.Controls.Add(tmp, 0, i);
                                tab4TLPGrid.Controls.Add(aAdv2CboCtrl[skey], 1, i);
                                tab4TLPGrid.Controls.Add(aAdv2Ctrl[skey], 2, i);
                                break;
                        }
                        // Both halves of the pair follow the read-only flag together.
                        aAdv2CboCtrl[skey].Enabled = !bReadOnly;
                        aAdv2Ctrl[skey].Enabled = !bReadOnly;
                        i++;
                    }
                }
                else
                {
                    // Other models build the adv2 header and grid in code, both with an 84-pixel
                    // middle column; the grid gets one 26-pixel row per pair.
                    adv2TableLayoutPanel.SuspendLayout(); adv2panel.SuspendLayout();
                    #region General A2controls
                    adv2LblTableLayoutPanel = new TableLayoutPanel();
                    adv2LblTableLayoutPanel.SuspendLayout();
                    adv2GridTableLayoutPanel = new TableLayoutPanel();
                    adv2GridTableLayoutPanel.SuspendLayout();
                    lblParam = new System.Windows.Forms.Label();
                    lblOpt = new System.Windows.Forms.Label();
                    lblValues = new System.Windows.Forms.Label();
                    lblParam.AutoSize = true;
                    lblParam.Dock = DockStyle.Fill;
                    lblParam.ForeColor = System.Drawing.SystemColors.ControlText;
                    lblParam.Location = new System.Drawing.Point(4, 1);
                    lblParam.Name = "lblParam";
                    lblParam.Size = new Size(110, 18);
                    lblParam.TabIndex = 0;
                    lblParam.Text = "Parameters";
                    lblParam.TextAlign = ContentAlignment.MiddleCenter;
                    lblOpt.AutoSize = true;
                    lblOpt.Dock = DockStyle.Fill;
                    lblOpt.ForeColor = System.Drawing.SystemColors.ControlText;
                    lblOpt.Location = new System.Drawing.Point(121, 1);
                    lblOpt.Name = "lblOpt";
                    lblOpt.Size = new Size(81, 18);
                    lblOpt.TabIndex = 1;
                    lblOpt.Text = "Options";
                    lblOpt.TextAlign = ContentAlignment.MiddleCenter;
                    lblValues.AutoSize = true;
                    lblValues.Dock = DockStyle.Fill;
                    lblValues.ForeColor = System.Drawing.SystemColors.ControlText;
                    lblValues.Location = new System.Drawing.Point(209, 1);
                    lblValues.Name = "lblValues";
                    lblValues.Size = new Size(83, 18);
                    lblValues.TabIndex = 2;
                    lblValues.Text = "Values";
                    lblValues.TextAlign = ContentAlignment.MiddleCenter;
                    adv2LblTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                    adv2LblTableLayoutPanel.ColumnCount = 3;

                    adv2LblTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
                    adv2LblTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 84F));
                    adv2LblTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
                    adv2LblTableLayoutPanel.Controls.Add(lblParam, 0, 0);
                    adv2LblTableLayoutPanel.Controls.Add(lblOpt, 1, 0);
                    adv2LblTableLayoutPanel.Controls.Add(lblValues, 2, 0);
                    adv2LblTableLayoutPanel.Dock = DockStyle.Fill;
                    adv2LblTableLayoutPanel.Location = new Point(0, 0);
                    adv2LblTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                    adv2LblTableLayoutPanel.Name = "adv2LblTableLayoutPanel";
                    adv2LblTableLayoutPanel.RowCount = 1;

                    adv2LblTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                    adv2LblTableLayoutPanel.Size = new Size(296, 20);
                    adv2LblTableLayoutPanel.TabIndex = 0;
                    adv2LblTableLayoutPanel.TabStop = false;

                    adv2GridTableLayoutPanel = new TableLayoutPanel();
                    adv2GridTableLayoutPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right);
                    adv2GridTableLayoutPanel.BackColor = Color.White;
                    adv2GridTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                    adv2GridTableLayoutPanel.ColumnCount = 3;
                    adv2GridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49F));
                    adv2GridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 84F));
                    adv2GridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
                    adv2GridTableLayoutPanel.Location = new Point(0, 0);
                    adv2GridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                    adv2GridTableLayoutPanel.Name = "adv2GridTableLayoutPanel";
                    adv2GridTableLayoutPanel.RowCount = aAdv2Ctrl.Count;
                    // Same height rule as the other grids: rows times 26 plus one border pixel per
                    // line.
                    for (i = 0; i < aAdv2Ctrl.Count; i++) adv2GridTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
                    adv2GridTableLayoutPanel.Size = new Size(adv2panel.Size.Width, adv2GridTableLayoutPanel.RowCount * 26 + (adv2GridTableLayoutPanel.RowCount + 1));
                    i = 0;
                    foreach (string skey in aAdv2Ctrl.Keys)
                    {
                        Label tmp = new Label();
                        tmp.Margin = new Padding(1);
                        tmp.ForeColor = Color.Black;
                        tmp.Dock = DockStyle.Fill;

                        Control tmpCtrl;
                        aAdv2Ctrl.TryGetValue(skey, out tmpCtrl);
                        toolTip.SetToolTip(tmp, toolTip.GetToolTip(tmpCtrl));
                        tmp.TextAlign = ContentAlignment.MiddleRight;
                        tmp.Text = aAdv2Ctrl[skey].AccessibleDescription;
                        adv2GridTableLayoutPanel.Controls.Add(tmp, 0, i);
                        // Both halves of the pair are fetched with the same key.
                        adv2GridTableLayoutPanel.Controls.Add(aAdv2CboCtrl[skey], 1, i);
                        aAdv2CboCtrl[skey].Enabled = !bReadOnly;
                        adv2GridTableLayoutPanel.Controls.Add(aAdv2Ctrl[skey], 2, i);
                        aAdv2Ctrl[skey].Enabled = !bReadOnly;
                        i++;
                    }
                    adv2GridTableLayoutPanel.TabIndex = 2;
                    adv2panel.Controls.Add(adv2GridTableLayoutPanel);
                    adv2TableLayoutPanel.Controls.Add(adv2LblTableLayoutPanel, 0, 0);
                    adv2TableLayoutPanel.Controls.Add(adv2panel, 0, 1);
                    adv2GridTableLayoutPanel.ResumeLayout(false);
                    adv2GridTableLayoutPanel.PerformLayout();
                    adv2LblTableLayoutPanel.ResumeLayout(false);
                    adv2LblTableLayoutPanel.PerformLayout();
                    adv2panel.ResumeLayout(false);
                    adv2TableLayoutPanel.ResumeLayout(false);
                    adv2TableLayoutPanel.PerformLayout();
                    #endregion
                }
                // The adv1 panel is hidden for Exponential, Multistage and Cancer models, whatever
                // it holds.
                if ((moModel.ModelName.Contains("Exponential") || moModel.ModelName.Contains("Multistage")) ||
                    moModel.ModelName.Contains("Cancer"))
                    adv1Panel.Visible = false;

                parameterGroupBox.ResumeLayout(false);

                otherGroupBox.SuspendLayout();
                otherPanel.SuspendLayout();
                if (moModel.ModelName.Contains("ToxicoDiffusion")) // T.D.
                    advancedGroupBox.Text = "<<Plotting Assignments>>";  //p.7 naming change
                // The other-variables grid splits 63/37 with 26-pixel rows, sized by the same rule
                // as the column grid.
                otherGridTableLayoutPanel = new TableLayoutPanel();
                otherGridTableLayoutPanel.SuspendLayout();
                otherGridTableLayoutPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right);
                otherGridTableLayoutPanel.BackColor = Color.White;
                otherGridTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                otherGridTableLayoutPanel.ColumnCount = 2;
                otherGridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 63F));
                otherGridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37F));
                otherGridTableLayoutPanel.Location = new Point(0, 0);
                otherGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                otherGridTableLayoutPanel.Name = "otherGridTableLayoutPanel";
                otherGridTableLayoutPanel.RowCount = aOtherCtrl.Count;
                for (i = 0; i < aOtherCtrl.Count; i++) otherGridTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                otherGridTableLayoutPanel.Size = new Size(otherPanel.Size.Width, otherGridTableLayoutPanel.RowCount * 26 + (otherGridTableLayoutPanel.RowCount + 1));
                // this list of skeys are for gathering the other variables to varAss
                List<string> lstVar = new List<string>();
                lstVar.Add("COLEV");
                lstVar.Add("BMRT");
                lstVar.Add("RISK"); // BMR, BMRF, BMD, BMDL
                lstVar.Add("BMR");
                lstVar.Add("BMDC");
                lstVar.Add("BMDLC");
                i = 0;
                foreach (string skey in aOtherCtrl.Keys)
                {
                    // User notes go to the notes panel, spanning three columns, and take no grid
                    // row, so i is not advanced for them.
                    if (skey.Contains("USERNOTES"))
                    {
                        ((optTxtBox)aOtherCtrl[skey]).Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                           | AnchorStyles.Left | AnchorStyles.Right);
                        ((optTxtBox)aOtherCtrl[skey]).BorderStyle = BorderStyle.FixedSingle;
                        notesTableLayoutPanel.SetColumnSpan(aOtherCtrl[skey], 3);
                        ((optTxtBox)aOtherCtrl[skey]).TabIndex = 4;
                        notesTableLayoutPanel.Controls.Add(aOtherCtrl[skey], 1, 0);
                    }
                    else
                    {
                        Label tmp = new Label();
                        tmp.Margin = new Padding(1);
                        tmp.ForeColor = Color.Black;
                        tmp.Dock = DockStyle.Fill;
                        tmp.TextAlign = ContentAlignment.MiddleRight;
                        // For Continuous groups the BMR label reads BMRF; for ToxicoDiffusion
                        // models the RISK label gains a BMR prefix.
                        tmp.Text = (skey == "BMR" && moModel.GroupName.Contains("Continuous")) ? "BMRF" : aOtherCtrl[skey].AccessibleDescription;
                        if (skey == "RISK" && moModel.ModelName.Contains("ToxicoDiffusion"))
                            tmp.Text = "BMR " + aOtherCtrl[skey].AccessibleDescription;  // May18/2012 T.D.

                        Control tmpCtrl;
                        aOtherCtrl.TryGetValue(skey, out tmpCtrl);
                        toolTip.SetToolTip(tmp, toolTip.GetToolTip(tmpCtrl));

                        otherGridTableLayoutPanel.Controls.Add(tmp, 0, i);
                        otherGridTableLayoutPanel.Controls.Add(aOtherCtrl[skey], 1, i);

                        sbCol.Clear();
                        if (lstVar.IndexOf(skey) > -1)   // BMR default has changed to BMRF, BMDC
                        {
                            if (aOtherCtrl[skey] is CheckBox)
                                sbCol.Append(((CheckBox)aOtherCtrl[skey]).Checked ? 1 : 0);
                            else if (aOtherCtrl[skey] is ComboBox)
                                sbCol.Append(((ComboBox)aOtherCtrl[skey]).Text);
                            else if (aOtherCtrl[skey] is TextBox)
                                sbCol.Append(((TextBox)aOtherCtrl[skey]).Text);
                            // varAss is created on first use, so it stays null when none of the
                            // listed keys is present.
                            if (varAss == null) varAss = new CcolAssignment();
                            varAss.addColAss(skey, sbCol.ToString());
                        }
                        i++;
                    }
                    // Applies to USERNOTES as well as to the grid controls.
                    aOtherCtrl[skey].Enabled = !bReadOnly;
                }
                if (runParms.daxExist()) dataTBox.Text = runParms.DaxFile; // Display .dax name - "Untitled.dax" from Dax Frm asynch.
                // Run mode turns on the Run button and the output file fields, prefilled with the
                // model's output path, and turns off the data view button.
                if (runParms.doWhat == eToDo.run)
                {
                    runBtn.Enabled = true;
                    lblOutFile.Enabled = true;
                    dataFileShowBtn.Enabled = false;
                    outFileTBox.Text = moModel.OutFile;
                    outFileTBox.Enabled = true;
                    outBrowseBtn.Enabled = true;
                }
                runBtn.TabIndex = 7;
                otherGridTableLayoutPanel.TabIndex = 3;
                otherGridTableLayoutPanel.ResumeLayout(false);
                otherGridTableLayoutPanel.PerformLayout();
                otherPanel.Controls.Add(otherGridTableLayoutPanel);
                otherGroupBox.Controls.Add(otherPanel);
                otherPanel.ResumeLayout(false);
                otherPanel.PerformLayout();
                otherGroupBox.ResumeLayout(false);
                otherGroupBox.PerformLayout();
                // final setting  - June 
                if (moModel.ModelName.Contains("ToxicoDiffusion")) // T.D.
                {
                    // ToxicoDiffusion enabling rules: with an additive background rate only SPRL
                    // is on; otherwise SPRL is off, a Lowertail choice turns UPTL off and an
                    // Uppertail choice turns THOL off. Read-only turns all three off. SPRL, THOL,
                    // UPTL, ADDE and BMDM must exist in aOtherCtrl or the indexer throws.
                    aOtherCtrl["SPRL"].Enabled = true;                      // SPRL enabled
                    aOtherCtrl["THOL"].Enabled = true;                      // THOL enabled
                    aOtherCtrl["UPTL"].Enabled = true;                      // UPTL enabled
                    if (aOtherCtrl["ADDE"].Text.Contains("Background Rate"))// Additive Bkgd Rate
                    {
                        aOtherCtrl["THOL"].Enabled = false;                 // THOL disabled
                        aOtherCtrl["UPTL"].Enabled = false;                 // UPTL disabled
                    }
                    else  // No Additive Background Rate
                    {     // Also No Additive Background Rate for one-sided
                        aOtherCtrl["SPRL"].Enabled = false;  // SPRL disabled
                        if (aOtherCtrl["BMDM"].Text.Contains("Lowertail"))
                            aOtherCtrl["UPTL"].Enabled = false;             // UPTL disabled
                        if (aOtherCtrl["BMDM"].Text.Contains("Uppertail"))
                            aOtherCtrl["THOL"].Enabled = false;             // THOL disabled
                    }
                    if (bReadOnly)
                    {   // SPRL, THOL, UPTL is not READONLY - let the value run through so they can see all the selections
                        aOtherCtrl["SPRL"].Enabled = false;  // SPRL disabled
                        aOtherCtrl["THOL"].Enabled = false;  // THOL disabled
                        aOtherCtrl["UPTL"].Enabled = false;  // UPTL disabled
                    }
                }

                // SOLUTION is enabled only when a response column is chosen and LOGNORM reads
                // Lognormal, so LOGNORM must exist in aOtherCtrl once RESP has text; read-only
                // disables it regardless.
                if (aColCtrl.ContainsKey("RESP") && aOtherCtrl.ContainsKey("SOLUTION") && moModel.GroupName.Contains("Continuous"))
                {     // If RESP has no value, disable self (Entire response type is LogNormal so disable)
                    if (String.IsNullOrEmpty(aColCtrl["RESP"].Text)) ((optCboBox)aOtherCtrl["SOLUTION"]).Enabled = false;
                    else if (aOtherCtrl["LOGNORM"].Text == "Lognormal") ((optCboBox)aOtherCtrl["SOLUTION"]).Enabled = true;
                    else ((optCboBox)aOtherCtrl["SOLUTION"]).Enabled = false;
                    if (bReadOnly) ((optCboBox)aOtherCtrl["SOLUTION"]).Enabled = false;
                }

                studyDescGroupBox.SuspendLayout();
                studyDescPanel.SuspendLayout();
                descGridTableLayoutPanel = new TableLayoutPanel();
                descGridTableLayoutPanel.SuspendLayout();
                // The description grid is configured only when special-case controls exist; the
                // empty panel is still added, and the group box is disabled in that case.
                if (aDescCtrl.Count > 0)
                {
                    descGridTableLayoutPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right);
                    descGridTableLayoutPanel.BackColor = Color.White;
                    descGridTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                    descGridTableLayoutPanel.ColumnCount = 2;
                    descGridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 63F));
                    descGridTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37F));
                    descGridTableLayoutPanel.Location = new Point(0, 0);
                    descGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                    descGridTableLayoutPanel.Name = "descGridTableLayoutPanel";
                    descGridTableLayoutPanel.RowCount = aDescCtrl.Count;
                    for (i = 0; i < aDescCtrl.Count; i++) descGridTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                    descGridTableLayoutPanel.Size = new Size(studyDescPanel.Size.Width, descGridTableLayoutPanel.RowCount * 26 + (descGridTableLayoutPanel.RowCount + 1));
                    i = 0;
                    foreach (string skey in aDescCtrl.Keys)
                    {
                        Label tmp = new Label();
                        tmp.Margin = new Padding(1);
                        tmp.ForeColor = Color.Black;
                        tmp.Dock = DockStyle.Fill;
                        tmp.TextAlign = ContentAlignment.MiddleRight;
                        tmp.Text = aDescCtrl[skey].AccessibleDescription;
                        descGridTableLayoutPanel.Controls.Add(tmp, 0, i);
                        descGridTableLayoutPanel.Controls.Add(aDescCtrl[skey], 1, i);

                        /// Set defaults and enable on start-up for unique preset default fields
                        if (runParms.doWhat == eToDo.run && skey.Contains("GRPD"))
                            aDescCtrl[skey].Enabled = false; // Should not be initially Enabled for Run
                        if (bReadOnly) aDescCtrl[skey].Enabled = false;
                        i++;
                    }
                }
                descGridTableLayoutPanel.ResumeLayout(false);
                descGridTableLayoutPanel.PerformLayout();
                studyDescPanel.Controls.Add(descGridTableLayoutPanel);
                studyDescGroupBox.Controls.Add(studyDescPanel);
                studyDescPanel.ResumeLayout(false);
                studyDescPanel.PerformLayout();
                studyDescGroupBox.ResumeLayout(false);
                studyDescGroupBox.PerformLayout();
                studyDescGroupBox.Enabled = (aDescCtrl.Count > 0) ? true : false;
                /// check, set defaut dataset file
                int nColAssCount = 0;
                // Counts column combos that already show a value; any non-zero count keeps the
                // current assignments.
                foreach (string skey in aColCtrl.Keys)
                {
                    if (!string.IsNullOrEmpty(skey))
                        if (!string.IsNullOrEmpty(((ComboBox)aColCtrl[skey]).Text))
                            nColAssCount++;
                }

                // Remembered column choices are restored only for a new option set with a data
                // file other than Untitled.dax and no column chosen yet, and only when
                // doRemember(read) returns more than zero.
                if (nColAssCount == 0 && !string.IsNullOrEmpty(moModel.DataFile) && (!moModel.DataFile.Contains("Untitled.dax"))) // T.D. May18
                {
                    if (runParms.doWhat == eToDo.create)
                    {
                        mItsMe = new CRemember(moModel.DataFile, aColCtrl); // 'Customization Memory' class
                        if (mItsMe.doRemember(CRemember.remind.read) > 0)
                        {
                            foreach (string skey in aColCtrl.Keys)
                            {
                                sb.Remove(0, sb.Length);
                                // Each column combo is set to the value remembered under its key.
                                sb.Append(mItsMe.getColumnValue(skey));
                                ((ComboBox)aColCtrl[skey]).Text = sb.ToString();
                            }
                        }
                    }
                }
                // Recounts dose groups and keeps the smaller of the two counts when both are
                // positive: 5 and 4 give 4, while a zero on either side leaves nDoseGroups as it
                // was.
                i = moModel.calculateDoseGroups();

                if (i > 0 && nDoseGroups > 0)
                    nDoseGroups = Math.Min(i, nDoseGroups);
                // Reset after building so the form opens with no pending changes;
                // optionForm_Closing prompts only when this flag is set.
                bDataChanged = false;
            }

            // The progress bar started above is hidden once building is done.
            tspb.Visible = false;
            tspb.Enabled = false;
            bInitialized = true;

            // New and run sessions get the default values; opened files keep their loaded values
            // and only have default-state controls disabled. Both run after bInitialized is set.
            if (runParms.doWhat == eToDo.create || runParms.doWhat == eToDo.run)
                defaultButton_Click(this, new EventArgs()); // set
            else
                establishState();

            // Changes to status strip
            if (runParms.ModelName.Contains("Exponential"))
            {
                // Exponential models get a taller status strip with an image in the second slot;
                // all other models pad that slot with spaces.
                toolStripStatusLabel1.Size = new Size(370, 37);
                toolStripStatusLabel1.BackColor = SystemColors.Window;
                statusStrip1.BackColor = SystemColors.Window;
                statusStrip1.Size = new Size(659, 32);
                toolStripStatusLabel2.Image = Properties.Resources.lanbedex32h;
                toolStripStatusLabel2.ImageAlign = ContentAlignment.MiddleLeft;
                toolStripStatusLabel2.ImageScaling = ToolStripItemImageScaling.None;
                toolStripStatusLabel2.Size = new Size(76, 32);
                toolStripStatusLabel2.ToolTipText = "Partner Research Bureau";
            }
            else toolStripStatusLabel2.Text = "               ";
            toolStripStatusLabel3.Image = Properties.Resources.torbera32;
            toolStripStatusLabel3.ImageScaling = ToolStripItemImageScaling.None;
            toolStripStatusLabel3.Margin = new Padding(0);
            toolStripStatusLabel3.Size = new Size(32, 32);
            toolStripStatusLabel3.ToolTipText = "Federal Review Office";
            // The field-dump button is always off after init.
            getOptimizeButton.Enabled = false;

            if (bReadOnly)
            {   // T.D. 
                // Inside this branch each of these evaluates to false, so read-only forms cannot
                // save, save as or reset to defaults.
                saveButton.Enabled = !bReadOnly;
                saveAsButton.Enabled = !bReadOnly;
                defaultButton.Enabled = !bReadOnly;
            }

            return bOK;
        }
        /// <summary>
        /// Close sequence: prompt only for unsaved changes, save on Yes (asking for a name first
        /// for a new file), and keep the form open when the user cancels or the save does not
        /// succeed. Once the close goes ahead after any save in this session, column choices are
        /// remembered for the data file.
        /// </summary>
        private void optionForm_Closing(object sender, CancelEventArgs e)
        {
            // Skipped when nothing changed or when another handler already cancelled the close.
            if (bDataChanged && !e.Cancel)
            {
                DialogResult drChoice = MessageBox.Show("Save changes to option file?", "Option Changed", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Cancel keeps the form open and marks the close as cancelled.
                if (drChoice == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    LastAct = eLastAct.cancelled;
                }
                else
                {
                    if (drChoice == DialogResult.Yes)
                    {
                        // Stays cancelled unless the save below succeeds.
                        LastAct = eLastAct.cancelled;
                        if (bNewFile)
                        {
                            // New option sets need a file name first; dismissing the dialog keeps
                            // the form open.
                            SaveFileDialog sfDlg = saveFilePrompt();
                            if (sfDlg.ShowDialog() == DialogResult.OK)
                            {
                                if (saveAllDGV2Xml(sfDlg.FileName))
                                    LastAct = eLastAct.saved;
                            }
                            else
                            {
                                LastAct = eLastAct.cancelled;
                            }
                        }
                        else
                        {
                            // An opened file is overwritten in place.
                            if (saveAllDGV2Xml(SettingFile))
                                LastAct = eLastAct.saved;
                        }
                    }
                    else
                        LastAct = eLastAct.none;
                    // After Yes, a declined file dialog or a refused save keeps the form open.
                    e.Cancel = (LastAct == eLastAct.cancelled);
                    if (e.Cancel)
                        return;
                    // Changes count as dealt with after a successful save or a No answer.
                    bDataChanged = false;
                    if (!bNewFile)
                    {
                        // Only opened files report the finished edit on the main status bar.
                        mMainTStripStatusLabel.ForeColor = Color.Black;
                        mMainTStripStatusLabel.Text = "Done option file edit";
                    }
                }
            }
            // Balances the increment made in InitVariables.
            if (!e.Cancel)
                mainForm.miMdiKidCount--;
            // LastAct can also be saved from an earlier Save, Save As or Run in this session, so
            // this block can run even when no prompt was shown.
            if (!e.Cancel && LastAct == eLastAct.saved)
            {
                // In this class mItsMe is set only when InitVariables looked up remembered columns
                // for a new option set; each column's current text, or an empty string for null,
                // is stored under its key.
                if (mItsMe != null)
                {
                    optCboBox tmp;
                    foreach (string skey in aColCtrl.Keys)
                    {
                        tmp = (optCboBox)aColCtrl[skey];
                        if (tmp.Text == null)
                            mItsMe.setColumnValue(skey, "");
                        else
                            mItsMe.setColumnValue(skey, tmp.Text);
                    }
                    // The file name is compared in lower case, so untitled.dax in any letter case
                    // is never written to memory.
                    if ((Path.GetFileName(moModel.DataFile.ToLower()) != "untitled.dax"))
                        mItsMe.doRemember(CRemember.remind.save);
                }

                // Run sessions skip the column change check.
                if (!(runParms.doWhat == eToDo.run))
                    chk4ColumnChanges();
            }
        }

        /// <summary>
        /// Copies each column combo's text back into optionVars under the same key, so every
        /// aColCtrl key must also exist in optionVars or the indexer throws.
        /// </summary>
        private void save2OptionVars()
        {
            foreach (string skey in aColCtrl.Keys)
                moModel.optionVars[skey].Value = aColCtrl[skey].Text;
        }

        /// <summary>
        /// New or run sessions ask for a file name, validate it and save, and success turns the
        /// session into an opened file; opened files are saved straight over SettingFile.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            if (bNewFile || runParms.doWhat == eToDo.run)
            {
                SaveFileDialog sfDlg = saveFilePrompt();

                if (sfDlg.ShowDialog() == DialogResult.OK)
                {   // 'Untitled' [Save Btn click, _0001, Editing_3] error is ignored after return Validated
                    eErrors fileCheck = CMiscellaneous.validateFilename(sfDlg.FileName, null, eFileTypes.optFile, RegError.yes);
                    if (CMiscellaneous.checkEvalFileResult(fileCheck))
                    {
                        if (saveAllDGV2Xml(sfDlg.FileName))
                        { // true - 'Untitled' or sfDlg.FileName has been reset by Operator...
                            SettingFile = sfDlg.FileName;
                            // Swaps the New in the caption for the path: caption Session->New with
                            // file C:\opt\a.opt becomes Session->C:\opt\a.opt.
                            this.Text = this.Text.Replace("New", SettingFile);
                            bNewFile = false;
                            bDataChanged = false;
                        }
                        else
                        {
                            // A failed save clears SettingFile and leaves the session new.
                            SettingFile = "";
                        }
                    }
                }
            }
            else
            {
                // A failed save leaves the changed flag set, so closing will still prompt.
                bDataChanged = (!saveAllDGV2Xml(SettingFile)); // The open file, or the last Save As, is overwritten
            }
        }
        /// <summary>
        /// Since this is a dev feature available only on Debug mode,
        /// no feature subsitute will be added to Release mode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getOptimizeButton_Click(object sender, EventArgs e)
        {
            // Writes a listing of the form's non-public instance fields to optFields.lst in the
            // current working directory; InitVariables disables the button that calls this.
            FieldInfo[] aFields;
            Type t = typeof(optionFrm);
            aFields = t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);

            using (StreamWriter sw = new StreamWriter("optFields.lst"))
            {
                for (int i = 0; i < aFields.Length; i++)
                {
                    sw.WriteLine("Name          : {0}", aFields[i].Name);
                    sw.WriteLine("Declaring Type: {0}", aFields[i].DeclaringType);
                    sw.WriteLine("IsPublic      : {0}", aFields[i].IsPublic);
                    sw.WriteLine("MemberType    : {0}", aFields[i].MemberType);
                    sw.WriteLine("FieldType     : {0}", aFields[i].FieldType);
                    // ComboBox-typed fields get a Value line, every other field an IsFamily line.
                    if (aFields[i].FieldType.ToString().Contains("ComboBox"))
                    {
                        sw.WriteLine("Value         : {0}\n",
                            (aFields[i].GetValue(aFields[i].Name) == null) ? "null" : aFields[i].GetValue(aFields[i].Name));
                    }
                    else
                        sw.WriteLine("IsFamily      : {0}\n", aFields[i].IsFamily);
                }
            }
        }

        /// <summary>
        /// Used for opened files instead of defaultButton_Click: values stay as loaded, and each
        /// other-group control whose default entry carries a state is disabled.
        /// </summary>
        private void establishState()
        {
            StringBuilder sbDefaultStates = new StringBuilder();

            // With no default tables for this model, nothing is disabled.
            if (areDefaultValuesToArray())
            {
                foreach (string skey in aOtherCtrl.Keys) // June 1 'Selection' col empty
                {
                    sbDefaultStates.Remove(0, sbDefaultStates.Length);
                    sbDefaultStates.Append(getDefaultState(skey));
                    if (!string.IsNullOrEmpty(sbDefaultStates.ToString()))
                    {
                        aOtherCtrl[skey].Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Puts default values into every control of the other, adv1, adv2 and description groups,
        /// then disables any whose default carries a state. Keys with no default get an empty
        /// string, which clears textboxes and combos and unchecks Boolean checkboxes. It never
        /// re-enables a control.
        /// </summary>
        private void defaultButton_Click(object sender, EventArgs e)
        {   // Q; 1 set default state (Enabled False) 2 set default value
            // 1. Lst of states   2. Force to Change Other Vars' Values
            StringBuilder sbDefaultValues = new StringBuilder("");  // A bit sucky! temporarily used for Value and T/F

            foreach (string skey in aOtherCtrl.Keys)
            {
                sbDefaultValues.Remove(0, sbDefaultValues.Length);
                sbDefaultValues.Append(getDefaultValue(skey));
                // Boolean checkboxes are checked only for a default of exactly 1; Tag must be
                // non-null on every control, since Equals is called on it.
                if (aOtherCtrl[skey].Tag.Equals("Boolean") && (aOtherCtrl[skey] is optChkBox))
                    ((optChkBox)aOtherCtrl[skey]).Checked = (sbDefaultValues.ToString().Equals("1"));
                else if (skey == "DGRPS")
                {   // invalidate dbl click on dgrps can't be changed
                    ((optTxtBox)aOtherCtrl[skey]).Text = Convert.ToString(nDoseGroups);
                }
                else
                {
                    // DGRPS, handled just above, takes the dose group count in place of its stored
                    // default. Float and Double textboxes get the locale separator; other
                    // textboxes, checkboxes and combos get the text as stored.
                    if (aOtherCtrl[skey] is optTxtBox)
                        if (aOtherCtrl[skey].Tag.Equals("Float") || aOtherCtrl[skey].Tag.Equals("Double"))
                            ((optTxtBox)aOtherCtrl[skey]).Text = sbDefaultValues.ToString().Replace(".", sep.ToString());     // default is "." -> sep for this locale
                        else ((optTxtBox)aOtherCtrl[skey]).Text = sbDefaultValues.ToString();
                    else if ((aOtherCtrl[skey] is optChkBox)) ((optChkBox)aOtherCtrl[skey]).Text = sbDefaultValues.ToString();
                    else if ((aOtherCtrl[skey] is optCboBox)) ((optCboBox)aOtherCtrl[skey]).Text = sbDefaultValues.ToString(); // June 1
                }
                // Only whether the state entry is empty matters; any non-empty value disables the
                // control.
                if (!string.IsNullOrEmpty(getDefaultState(skey))) // DEST from RESP issue
                    aOtherCtrl[skey].Enabled = false;
            }
            // Adv group
            foreach (string skey in aAdv1Ctrl.Keys)
            {
                // Same rules for the adv1 group, without the DGRPS case.
                sbDefaultValues.Remove(0, sbDefaultValues.Length);
                sbDefaultValues.Append(getDefaultValue(skey));
                if (aAdv1Ctrl[skey].Tag.Equals("Boolean") && (aAdv1Ctrl[skey] is optChkBox))
                    ((optChkBox)aAdv1Ctrl[skey]).Checked = (sbDefaultValues.ToString().Equals("1"));
                else
                {
                    if (aAdv1Ctrl[skey] is optTxtBox)
                        if (aAdv1Ctrl[skey].Tag.Equals("Float") || aAdv1Ctrl[skey].Tag.Equals("Double"))
                            ((optTxtBox)aAdv1Ctrl[skey]).Text = sbDefaultValues.ToString().Replace(".", sep.ToString());
                        else ((optTxtBox)aAdv1Ctrl[skey]).Text = sbDefaultValues.ToString();
                    else if ((aAdv1Ctrl[skey] is optChkBox)) ((optChkBox)aAdv1Ctrl[skey]).Text = sbDefaultValues.ToString();
                    else if ((aAdv1Ctrl[skey] is optCboBox)) ((optCboBox)aAdv1Ctrl[skey]).Text = sbDefaultValues.ToString();
                }
                if (!string.IsNullOrEmpty(getDefaultState(skey))) // DEST from RESP issue
                    aAdv1Ctrl[skey].Enabled = false;
            }
            foreach (string skey in aAdv2Ctrl.Keys)
            {
                // Same again for the value textboxes of the adv2 pairs; their combos are not reset
                // here.
                sbDefaultValues.Remove(0, sbDefaultValues.Length);
                sbDefaultValues.Append(getDefaultValue(skey));
                if (aAdv2Ctrl[skey].Tag.Equals("Boolean") && (aAdv2Ctrl[skey] is optChkBox))
                    ((optChkBox)aAdv2Ctrl[skey]).Checked = (sbDefaultValues.ToString().Equals("1"));
                else
                {
                    if (aAdv2Ctrl[skey] is optTxtBox)           // Float, Double
                        if (aAdv2Ctrl[skey].Tag.Equals("Float") || aAdv2Ctrl[skey].Tag.Equals("Double"))
                            ((optTxtBox)aAdv2Ctrl[skey]).Text = sbDefaultValues.ToString().Replace(".", sep.ToString());
                        else ((optTxtBox)aAdv2Ctrl[skey]).Text = sbDefaultValues.ToString();
                    else if ((aAdv2Ctrl[skey] is optChkBox)) ((optChkBox)aAdv2Ctrl[skey]).Text = sbDefaultValues.ToString();
                    else if ((aAdv2Ctrl[skey] is optCboBox)) ((optCboBox)aAdv2Ctrl[skey]).Text = sbDefaultValues.ToString();
                }
                if (!string.IsNullOrEmpty(getDefaultState(skey))) // DEST from RESP issue
                    aAdv2Ctrl[skey].Enabled = false;
            }
            foreach (string skey in aDescCtrl.Keys)
            {
                // Description group: textboxes take the stored default without separator
                // conversion.
                sbDefaultValues.Remove(0, sbDefaultValues.Length);
                sbDefaultValues.Append(getDefaultValue(skey));
                if (aDescCtrl[skey].Tag.Equals("Boolean") && (aDescCtrl[skey] is optChkBox))
                {
                    ((optChkBox)aDescCtrl[skey]).Checked = (sbDefaultValues.ToString().Equals("1"));
                    // For Exponential run sessions GRPD is forced on after its default is applied,
                    // while InitVariables has already disabled it.
                    if (runParms.ModelName.Contains("Exponential") && runParms.doWhat == eToDo.run && skey.Contains("GRPD"))
                        ((optChkBox)aDescCtrl[skey]).Checked = true; // set to true here to auto-live-update BMDS Task Ent Process not eToDo == Run Start
                }
                else
                {
                    if (aDescCtrl[skey] is optTxtBox)
                        ((optTxtBox)aDescCtrl[skey]).Text = sbDefaultValues.ToString();
                    else if ((aDescCtrl[skey] is optChkBox)) ((optChkBox)aDescCtrl[skey]).Text = sbDefaultValues.ToString();
                    else if ((aDescCtrl[skey] is optCboBox)) ((optCboBox)aDescCtrl[skey]).Text = sbDefaultValues.ToString();
                }
                if (!string.IsNullOrEmpty(getDefaultState(skey))) // DEST from RESP issue
                    aDescCtrl[skey].Enabled = false;
            }
        }

        /// <summary>
        /// Loads the defaults on first call and reports whether any exist. Each row's first column
        /// is the key, and columns 3, 2 and 4 are passed to CDatInfo in that order. The advanced
        /// table is read only when its first key is non-null; if both tables are empty, the
        /// dictionary stays empty and the tables are read again on the next call.
        /// </summary>
        private bool areDefaultValuesToArray()
        {
            if (aDefaultValues.Count == 0)
            {
                string[,] aStdDefaults = CMiscellaneous.popStrArrayFromDefaults(moModel.ModelName, "Standard");
                string[,] aAdvDefaults = CMiscellaneous.popStrArrayFromDefaults(moModel.ModelName, "Advanced");

                for (int i = 0; i < aStdDefaults.GetLength(0); i++)
                {
                    aDefaultValues.Add(aStdDefaults[i, 0], new CDatInfo(aStdDefaults[i, 3], aStdDefaults[i, 2], aStdDefaults[i, 4]));
                }
                if (aAdvDefaults.GetLength(0) > 0 && aAdvDefaults[0, 0] != null)
                {
                    for (int i = 0; i < aAdvDefaults.GetLength(0); i++)
                    {
                        aDefaultValues.Add(aAdvDefaults[i, 0], new CDatInfo(aAdvDefaults[i, 3], aAdvDefaults[i, 2], aAdvDefaults[i, 4]));
                    }
                }
            }
            return aDefaultValues.Count > 0;
        }

        /// <summary>
        /// Returns the default value for a code name, or an empty string when there are no defaults
        /// at all or the name has none.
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
        /// Same lookup for the state entry; a non-empty result is what disables a control in the
        /// callers.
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
        /// Builds a .opt save dialog starting in the last option folder. New and run sessions
        /// suggest Untitled in that folder, adding a backslash when needed, so C:\opts gives
        /// C:\opts\Untitled. Other sessions suggest the setting file's base name only when it
        /// differs from runParms' option file, exists, and its path does not contain sysdata in any
        /// letter case.
        /// </summary>
        private SaveFileDialog saveFilePrompt()
        {
            System.Windows.Forms.SaveFileDialog saveOptDlg = new System.Windows.Forms.SaveFileDialog();
            saveOptDlg.OverwritePrompt = true;
            saveOptDlg.DefaultExt = "opt";
            saveOptDlg.Filter = "Option files (*.opt)|*.opt";
            saveOptDlg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.optFile);

            if (bNewFile || runParms.doWhat == eToDo.run) // new opt file with default 'Untitled' T.D. save does NOT return to run.
            {
                if (!saveOptDlg.InitialDirectory.EndsWith("\\")) saveOptDlg.FileName = saveOptDlg.InitialDirectory + "\\" + "Untitled";
                else saveOptDlg.FileName = saveOptDlg.InitialDirectory + "Untitled";
            }
            else
            { //  i.e. READONLY) // Must use runParms.OptionFile, not Setting.File
                if (runParms.optionExist()) // re-use opt file name            
                    if ((SettingFile != runParms.OptionFile) && // runParms set here originally i.e. runParms is set by Cntl.Grp.
                        (File.Exists(SettingFile) && !SettingFile.ToLower().Contains("sysdata")))
                        saveOptDlg.FileName = Path.GetFileNameWithoutExtension(SettingFile);
            }

            return saveOptDlg;
        }

        /// <summary>
        /// Save As always asks for a name and, on success, rebuilds the caption from the session
        /// caption and the new path instead of replacing New.
        /// </summary>
        private void saveSetFileAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfDlg = saveFilePrompt();
            if (sfDlg.ShowDialog() == DialogResult.OK)
            {
                eErrors fileCheck = CMiscellaneous.validateFilename(sfDlg.FileName, null, eFileTypes.optFile, RegError.yes);
                if (CMiscellaneous.checkEvalFileResult(fileCheck))
                {
                    if (saveAllDGV2Xml(sfDlg.FileName))
                    {
                        SettingFile = sfDlg.FileName;
                        this.Text = msSsnCaption + ((string.IsNullOrEmpty(msSsnCaption)) ? "" : "->") + SettingFile;
                        bNewFile = false;
                        bDataChanged = false;
                    }
                }
            }
        }

        /// <summary>
        /// Goes through optionForm_Closing like any other close.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        // Saves Data with the rules defined for each of the controls:
        // * Required
        // * Either
        // T.6.1.7 Save File 
        private bool saveAll2Xml()
        {
            // Validation only; no file is written. It reads the values held in moModel.optionVars,
            // not the controls, so edits must have been written back to optionVars first. True
            // means every rule passed and the model's data map validated; otherwise one message
            // box explains the first failing group.
            bool bRslt = false;
            int nEith = 0, nEithGrp = 0;
            int nAdv2 = 0;
            int nInit = 0, nSpec = 0;
            string sLocation = "";
            string state = "";
            StringBuilder sbMsg = new StringBuilder("");
            StringBuilder sbVar = new StringBuilder("");
            sbMsg.Remove(0, sbMsg.Length);
            // Each array starts with one null slot; the first caption fills it and each later
            // caption grows the array by one.
            string[] aEith = new string[1];
            string[] aEithGrp = new string[1];

            foreach (string skey in moModel.optionVars.Keys)
            {
                sLocation = moModel.optionVars[skey].Location;
                switch (sLocation)
                {
                    case "Col":  // By the time control sets, Required fields are captured rather than Value=="" check                  
                        // A required column with no value adds a line to the message and skips the
                        // other checks for that variable.
                        if ((moModel.optionVars[skey].Selected.Contains("Required")) && (string.IsNullOrEmpty(moModel.optionVars[skey].Value)))
                        {
                            sbMsg.Append(moModel.optionVars[skey].Caption + " should not be empty.\n");
                            continue;
                        }
                        // as multi "eith" control
                        if (moModel.optionVars[skey].Selected == "Either")
                        {
                            // Either columns count how many are left empty, and more than one
                            // empty fails. With three Either columns and one left empty the check
                            // passes, provided no EitherGroup column is empty; with two left empty
                            // it fails.
                            if (string.IsNullOrEmpty(moModel.optionVars[skey].Value)) nEith++;
                            if (aEith.Length == 1 && aEith[0] == null) aEith[0] = moModel.optionVars[skey].Caption;
                            else { Array.Resize(ref aEith, aEith.Length + 1); aEith[aEith.Length - 1] = moModel.optionVars[skey].Caption; }
                            continue;
                        }
                        // as multi "eithergroup" control
                        if (moModel.optionVars[skey].Selected == "EitherGroup")
                        {
                            // EitherGroup columns count their empties as well; an empty Either
                            // column together with an empty EitherGroup column fails.
                            if (string.IsNullOrEmpty(moModel.optionVars[skey].Value)) nEithGrp++;
                            if (aEithGrp.Length == 1 && aEithGrp[0] == null) aEithGrp[0] = moModel.optionVars[skey].Caption;
                            else { Array.Resize(ref aEithGrp, aEithGrp.Length + 1); aEithGrp[aEithGrp.Length - 1] = moModel.optionVars[skey].Caption; }
                            continue;
                        }
                        break;
                    case "Adv":
                        // Adv variables with a non-empty State are not checked at all.
                        if (!string.IsNullOrEmpty(moModel.optionVars[skey].State)) break;
                        state = moModel.optionVars[skey].Selected; // entire case "" is new
                        switch (state)
                        {
                            // Initialized and Specified both need a value; Initialized is also
                            // counted, so the mixed check below can see it.
                            case "Initialized": // This means Required for Options Adv panel
                                nInit++;
                                if (string.IsNullOrEmpty(moModel.optionVars[skey].Value)) nSpec++;
                                break;
                            case "Specified":
                                if (string.IsNullOrEmpty(moModel.optionVars[skey].Value)) nSpec++;
                                break;
                            default:
                                // Any other non-empty choice on a paired variable counts toward
                                // nAdv2, such as the Default choice named in the message below.
                                if (!string.IsNullOrEmpty(state) && aAdv2CboCtrl.ContainsKey(skey)) nAdv2++;
                                break;
                        }
                        break; // Done Adv
                }
            }
            // Column problems are reported first; the Adv checks are acted on only when no column
            // problem was found.
            if ((sbMsg.Length > 0) || (nEith > 1) || (nEith > 0 && nEithGrp > 0))
            {
                StringBuilder sbEith = new StringBuilder("");
                StringBuilder sbEithGrp = new StringBuilder("");

                if (nEith > 1)
                {
                    for (int i = 0; i < aEith.Length; i++) { sbEith.Append(aEith[i] + "\n"); }
                    // Inside this branch nEith is above one, so the message always begins with
                    // Only one.
                    state = string.Format("{0} of the following should have value:\n\n{1}", (nEith > 1) ? "Only one" : "One", sbEith.ToString());
                    if (sbMsg.Length > 0)
                    {
                        MessageBox.Show(string.Format("Current process stopped due to the following:\n\n{0}\n{1}",
                            sbMsg.ToString(), state), "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else MessageBox.Show(state, "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (nEith > 0 && nEithGrp > 0)
                {
                    for (int i = 0; i < aEith.Length; i++) { sbEith.Append(aEith[i] + "\n"); }
                    for (int i = 0; i < aEithGrp.Length; i++) { sbEithGrp.Append(aEithGrp[i] + "\n"); }
                    state = string.Format("{0}:\n\n{1}\nshould have values, and\n\n{2}\nmust be empty\n\nor vice versa.",
                        "All in this group ", sbEithGrp.ToString(), sbEith.ToString());
                    if (sbMsg.Length > 0)
                    {
                        MessageBox.Show(string.Format("Current process stopped due to the following:\n\n{0}\n{1}",
                            sbMsg.ToString(), state), "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else MessageBox.Show(state, "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else MessageBox.Show(string.Format("Current process stopped due to the following problem: \n\n{0}", sbMsg.ToString()),
                                "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if ((nInit > 0 && nAdv2 > 0) || nSpec > 0)
            {
                // A missing Adv value takes priority over the mixed Initialized and Default case.
                if (nSpec > 0) MessageBox.Show("All parameters designated as \"Initialized\" or \"Specified\" must have a value.",
                     "Invalid Parameter Option", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else MessageBox.Show("Initialized option was selected but some parameters were set to \"Default\".",
                    "Invalid Parameter Option", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {   // T.D. for DGV Truncation Penalty aModel.validateDGV() sequence
                // Last, the model checks its own data map; any text it returns is shown and blocks
                // the save or run.
                StringBuilder sbTP = moModel.validateDMap();
                if (sbTP != null && sbTP.Length > 0)
                {
                    MessageBox.Show("Please close the \"Options Screen\" and fix the following issue(s)"
                        + " before continuing:\n\n" + sbTP.ToString(), "Issue(s) Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else bRslt = true;
            }
            return bRslt;
        }

        /// <summary>
        /// Validates, saves through moModel.SaveSetFile and reports on the main status bar. When
        /// the model returns a different path, that path becomes SettingFile and its folder becomes
        /// the starting folder of later option dialogs. Success also sets LastAct to saved, which
        /// optionForm_Closing reads.
        /// </summary>
        private bool saveAllDGV2Xml(string strFile2Save)
        {
            bool bRslt = false;
            mMainTStripStatusLabel.ForeColor = Color.Black;

            if (saveAll2Xml())
            {   // CommUtil save
                string strSetFile = moModel.SaveSetFile(strFile2Save);  // T.D. Calls CFrm.SaveSetFile(strOptFile) -> CModel.aFrm.SaveSetFile ->Cmodel.SaveSetFile(TDOpts.cs)
                if (!string.IsNullOrEmpty(strSetFile) && SettingFile != strSetFile)
                {  //  T.D. Calls Savefile(dax) After saveopt calls ExecModel in moModel.SaveSetFile
                    SettingFile = strSetFile;
                    CMiscellaneous.setPath4Type(eFileTypes.optFile, Path.GetDirectoryName(SettingFile));
                }
                // The message names the requested path, even when the model returned a different
                // one.
                mMainTStripStatusLabel.Text = string.Format("Data successfully saved to {0}", strFile2Save);
                bRslt = true;
                LastAct = eLastAct.saved;
            }
            else
            {
                mMainTStripStatusLabel.ForeColor = Color.Red;
                mMainTStripStatusLabel.Text = "Save failed";
            }
            return bRslt;
        }

        private void userNotesTextBox_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke marks the form changed and goes straight into USERNOTES in
            // optionVars.
            bDataChanged = true;

            moModel.optionVars["USERNOTES"].Value = ((TextBox)sender).Text;
        }

        private void dataFileTBox_TextChanged(object sender, EventArgs e)
        {
            // Any edit marks the form changed; only ToxicoDiffusion models also copy the text into
            // CTIT.
            bDataChanged = true;
            if (moModel.optionVars.Count > 0 && moModel.ModelName.Contains("ToxicoDiffusion"))
                moModel.optionVars["CTIT"].Value = ((TextBox)sender).Text;
        }

        private void dataFileTBox_Validated(object sender, EventArgs e)
        {
            // On leaving the box, a non-empty text is written to optionVars under the box's own
            // Name, which must exist as a key there.
            if (((TextBox)sender).Text != null && !string.IsNullOrEmpty(((TextBox)sender).Text))
                moModel.optionVars[((TextBox)sender).Name].Value = ((TextBox)sender).Text;
        }

        /// <summary>
        /// Exponential Button Contorl (i.e. tab control) Initialization
        /// </summary>
        private void InitializeOtherComponent()
        {
            // Creates the Exponential tab set: four pages named Model 2 to Model 5, each a two-row
            // table with a 20-pixel header of three captions above an auto-scrolling panel.
            // Everything stays suspended until SetTLPCount has built and attached the grids.
            tabCtrl = new TabControl();
            tabPage1 = new TabPage();
            tab1TLP = new TableLayoutPanel();
            tab1LblTLP = new TableLayoutPanel();
            tabLblParam = new Label();
            tabLblOptions = new Label();
            tabLblValues = new Label();
            tab1Panel = new Panel();
            tabPage2 = new TabPage();
            tab2TLP = new TableLayoutPanel();
            tab2LblTLP = new TableLayoutPanel();
            label1 = new Label();
            lblDataFile = new Label();
            label3 = new Label();
            tab2Panel = new Panel();
            tabPage3 = new TabPage();
            tab3TLP = new TableLayoutPanel();
            tab3LblTLP = new TableLayoutPanel();
            label4 = new Label();
            label5 = new Label();
            label6 = new Label();
            tab3Panel = new Panel();
            tabPage4 = new TabPage();
            tab4TLP = new TableLayoutPanel();
            tab4LblTLP = new TableLayoutPanel();
            label7 = new Label();
            label8 = new Label();
            label9 = new Label();
            tab4Panel = new Panel();
            // Layout is suspended on every new container; the matching resumes are at the end of
            // this method and in ResumePanels.
            tabCtrl.SuspendLayout();
            tabPage1.SuspendLayout();
            tab1TLP.SuspendLayout();
            tab1LblTLP.SuspendLayout();
            tab1Panel.SuspendLayout();
            tabPage2.SuspendLayout();
            tab2TLP.SuspendLayout();
            tab2LblTLP.SuspendLayout();
            tab2Panel.SuspendLayout();
            tabPage3.SuspendLayout();
            tab3TLP.SuspendLayout();
            tab3LblTLP.SuspendLayout();
            tab3Panel.SuspendLayout();
            tabPage4.SuspendLayout();
            tab4TLP.SuspendLayout();
            tab4LblTLP.SuspendLayout();
            tab4Panel.SuspendLayout();
            // 
            // tabCtrl
            // 
            tabCtrl.Controls.Add(tabPage1);
            // Page order matches the key suffixes 2 to 5 used when InitVariables fills the grids.
            tabCtrl.Controls.Add(tabPage2);
            tabCtrl.Controls.Add(tabPage3);
            tabCtrl.Controls.Add(tabPage4);
            tabCtrl.ItemSize = new Size(50, 16);
            tabCtrl.Location = new Point(0, 0);
            tabCtrl.Margin = new Padding(0);
            tabCtrl.Name = "tabCtrl";
            tabCtrl.Padding = new Point(6, 2);
            tabCtrl.SelectedIndex = 0;
            tabCtrl.Size = new Size(307, 129);
            tabCtrl.TabIndex = 1;
            // Fills the parameter group box once InitVariables adds the tab control to it.
            tabCtrl.Dock = DockStyle.Fill;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(tab1TLP);
            tabPage1.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabPage1.Location = new Point(4, 20);
            tabPage1.Margin = new Padding(0);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new Size(299, 105);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Model 2";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // tab1TLP
            // 
            tab1TLP.ColumnCount = 1;
            tab1TLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tab1TLP.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tab1TLP.Controls.Add(tab1LblTLP, 0, 0);
            tab1TLP.Controls.Add(tab1Panel, 0, 1);
            tab1TLP.Dock = DockStyle.Fill;
            tab1TLP.Location = new Point(0, 0);
            tab1TLP.Margin = new Padding(0);
            tab1TLP.Name = "tab1TLP";
            tab1TLP.RowCount = 2;
            tab1TLP.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tab1TLP.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tab1TLP.Size = new Size(299, 105);
            tab1TLP.TabIndex = 0;
            // 
            // tab1LblTLP
            // 
            tab1LblTLP.BackColor = SystemColors.ButtonFace;
            tab1LblTLP.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tab1LblTLP.ColumnCount = 3;
            tab1LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tab1LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 84F));
            tab1LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tab1LblTLP.Controls.Add(tabLblParam, 0, 0);
            tab1LblTLP.Controls.Add(tabLblOptions, 1, 0);
            tab1LblTLP.Controls.Add(tabLblValues, 2, 0);
            tab1LblTLP.Location = new Point(0, 0);
            tab1LblTLP.Margin = new Padding(0);
            tab1LblTLP.Name = "tab1LblTLP";
            tab1LblTLP.RowCount = 1;
            tab1LblTLP.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tab1LblTLP.Size = new Size(299, 20);
            tab1LblTLP.TabIndex = 0;
            // 
            // tabLblParam
            // 
            tabLblParam.AutoSize = true;
            tabLblParam.Dock = DockStyle.Fill;
            tabLblParam.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabLblParam.ForeColor = SystemColors.ControlText;
            tabLblParam.Location = new Point(4, 1);
            tabLblParam.Name = "tabLblParam";
            tabLblParam.Size = new Size(99, 18);
            tabLblParam.TabIndex = 0;
            tabLblParam.Text = "Parameters";
            tabLblParam.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tabLblOptions
            // 
            tabLblOptions.AutoSize = true;
            tabLblOptions.Dock = DockStyle.Fill;
            tabLblOptions.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabLblOptions.ForeColor = SystemColors.ControlText;
            tabLblOptions.Location = new Point(110, 1);
            tabLblOptions.Name = "tabLblOptions";
            tabLblOptions.Size = new Size(78, 18);
            tabLblOptions.TabIndex = 1;
            tabLblOptions.Text = "Options";
            tabLblOptions.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tabLblValues
            // 
            tabLblValues.AutoSize = true;
            tabLblValues.Dock = DockStyle.Fill;
            tabLblValues.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabLblValues.ForeColor = SystemColors.ControlText;
            tabLblValues.Location = new Point(195, 1);
            tabLblValues.Name = "tabLblValues";
            tabLblValues.Size = new Size(100, 18);
            tabLblValues.TabIndex = 2;
            tabLblValues.Text = "Values";
            tabLblValues.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tab1Panel
            // 
            tab1Panel.AutoScroll = true;
            tab1Panel.Dock = DockStyle.Fill;
            tab1Panel.Location = new Point(0, 20);
            tab1Panel.Margin = new Padding(0);
            tab1Panel.Name = "tab1Panel";
            tab1Panel.Size = new Size(299, 85);
            tab1Panel.TabIndex = 1;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(tab2TLP);
            tabPage2.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabPage2.Location = new Point(4, 20);
            tabPage2.Margin = new Padding(0);
            tabPage2.Name = "tabPage2";
            tabPage2.Size = new Size(299, 105);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Model 3";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // tab2TLP
            // 
            tab2TLP.ColumnCount = 1;
            tab2TLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tab2TLP.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tab2TLP.Controls.Add(tab2LblTLP, 0, 0);
            tab2TLP.Controls.Add(tab2Panel, 0, 1);
            tab2TLP.Dock = DockStyle.Fill;
            tab2TLP.Location = new Point(0, 0);
            tab2TLP.Margin = new Padding(0);
            tab2TLP.Name = "tab2TLP";
            tab2TLP.RowCount = 2;
            tab2TLP.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tab2TLP.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tab2TLP.Size = new Size(299, 105);
            tab2TLP.TabIndex = 1;
            // 
            // tab2LblTLP
            // 
            tab2LblTLP.BackColor = SystemColors.ButtonFace;
            tab2LblTLP.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tab2LblTLP.ColumnCount = 3;
            tab2LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tab2LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 84F));
            tab2LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tab2LblTLP.Controls.Add(label1, 0, 0);
            tab2LblTLP.Controls.Add(lblDataFile, 1, 0);
            tab2LblTLP.Controls.Add(label3, 2, 0);
            tab2LblTLP.Location = new Point(0, 0);
            tab2LblTLP.Margin = new Padding(0);
            tab2LblTLP.Name = "tab2LblTLP";
            tab2LblTLP.RowCount = 1;
            tab2LblTLP.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tab2LblTLP.Size = new Size(299, 20);
            tab2LblTLP.TabIndex = 2;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = DockStyle.Fill;
            label1.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.ForeColor = SystemColors.ControlText;
            label1.Location = new Point(4, 1);
            label1.Name = "label1";
            label1.Size = new Size(99, 18);
            label1.TabIndex = 0;
            label1.Text = "Parameters";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblDataFile
            // 
            lblDataFile.AutoSize = true;
            lblDataFile.Dock = DockStyle.Fill;
            lblDataFile.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblDataFile.ForeColor = SystemColors.ControlText;
            lblDataFile.Location = new Point(110, 1);
            lblDataFile.Name = "label2";
            lblDataFile.Size = new Size(78, 18);
            lblDataFile.TabIndex = 1;
            lblDataFile.Text = "Options";
            lblDataFile.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label3.ForeColor = SystemColors.ControlText;
            label3.Location = new Point(195, 1);
            label3.Name = "label3";
            label3.Size = new Size(100, 18);
            label3.TabIndex = 2;
            label3.Text = "Values";
            label3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tab2Panel
            // 
            tab2Panel.AutoScroll = true;
            tab2Panel.Dock = DockStyle.Fill;
            tab2Panel.Location = new Point(0, 20);
            tab2Panel.Margin = new Padding(0);
            tab2Panel.Name = "tab2Panel";
            tab2Panel.Size = new Size(299, 85);
            tab2Panel.TabIndex = 1;
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(tab3TLP);
            tabPage3.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabPage3.Location = new Point(4, 20);
            tabPage3.Margin = new Padding(0);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(299, 105);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Model 4";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // tab3TLP
            // 
            tab3TLP.ColumnCount = 1;
            tab3TLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tab3TLP.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tab3TLP.Controls.Add(tab3LblTLP, 0, 0);
            tab3TLP.Controls.Add(tab3Panel, 0, 1);
            tab3TLP.Dock = DockStyle.Fill;
            tab3TLP.Location = new Point(0, 0);
            tab3TLP.Margin = new Padding(0);
            tab3TLP.Name = "tab3TLP";
            tab3TLP.RowCount = 2;
            tab3TLP.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tab3TLP.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tab3TLP.Size = new Size(299, 105);
            tab3TLP.TabIndex = 1;
            // 
            // tab3LblTLP
            // 
            tab3LblTLP.BackColor = SystemColors.ButtonFace;
            tab3LblTLP.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tab3LblTLP.ColumnCount = 3;
            tab3LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tab3LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 84F));
            tab3LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tab3LblTLP.Controls.Add(label4, 0, 0);
            tab3LblTLP.Controls.Add(label5, 1, 0);
            tab3LblTLP.Controls.Add(label6, 2, 0);
            tab3LblTLP.Location = new Point(0, 0);
            tab3LblTLP.Margin = new Padding(0);
            tab3LblTLP.Name = "tab3LblTLP";
            tab3LblTLP.RowCount = 1;
            tab3LblTLP.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tab3LblTLP.Size = new Size(299, 20);
            tab3LblTLP.TabIndex = 2;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Fill;
            label4.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label4.ForeColor = SystemColors.ControlText;
            label4.Location = new Point(4, 1);
            label4.Name = "label4";
            label4.Size = new Size(99, 18);
            label4.TabIndex = 0;
            label4.Text = "Parameters";
            label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = DockStyle.Fill;
            label5.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label5.ForeColor = SystemColors.ControlText;
            label5.Location = new Point(110, 1);
            label5.Name = "label5";
            label5.Size = new Size(78, 18);
            label5.TabIndex = 1;
            label5.Text = "Options";
            label5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = DockStyle.Fill;
            label6.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label6.ForeColor = SystemColors.ControlText;
            label6.Location = new Point(195, 1);
            label6.Name = "label6";
            label6.Size = new Size(100, 18);
            label6.TabIndex = 2;
            label6.Text = "Values";
            label6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tab3Panel
            // 
            tab3Panel.AutoScroll = true;
            tab3Panel.Dock = DockStyle.Fill;
            tab3Panel.Location = new Point(0, 20);
            tab3Panel.Margin = new Padding(0);
            tab3Panel.Name = "tab3Panel";
            tab3Panel.Size = new Size(299, 85);
            tab3Panel.TabIndex = 1;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(tab4TLP);
            tabPage4.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabPage4.Location = new Point(4, 20);
            tabPage4.Margin = new Padding(0);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new Size(299, 105);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "Model 5";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // tab4TLP
            // 
            tab4TLP.ColumnCount = 1;
            tab4TLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tab4TLP.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tab4TLP.Controls.Add(tab4LblTLP, 0, 0);
            tab4TLP.Controls.Add(tab4Panel, 0, 1);
            tab4TLP.Dock = DockStyle.Fill;
            tab4TLP.Location = new Point(0, 0);
            tab4TLP.Margin = new Padding(0);
            tab4TLP.Name = "tab4TLP";
            tab4TLP.RowCount = 2;
            tab4TLP.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tab4TLP.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tab4TLP.Size = new Size(299, 105);
            tab4TLP.TabIndex = 1;
            // 
            // tab4LblTLP
            // 
            tab4LblTLP.BackColor = SystemColors.ButtonFace;
            tab4LblTLP.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tab4LblTLP.ColumnCount = 3;
            tab4LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tab4LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 84F));
            tab4LblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tab4LblTLP.Controls.Add(label7, 0, 0);
            tab4LblTLP.Controls.Add(label8, 1, 0);
            tab4LblTLP.Controls.Add(label9, 2, 0);
            tab4LblTLP.Location = new Point(0, 0);
            tab4LblTLP.Margin = new Padding(0);
            tab4LblTLP.Name = "tab4LblTLP";
            tab4LblTLP.RowCount = 1;
            tab4LblTLP.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tab4LblTLP.Size = new Size(299, 20);
            tab4LblTLP.TabIndex = 2;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Dock = DockStyle.Fill;
            label7.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label7.ForeColor = SystemColors.ControlText;
            label7.Location = new Point(4, 1);
            label7.Name = "label7";
            label7.Size = new Size(99, 18);
            label7.TabIndex = 0;
            label7.Text = "Parameters";
            label7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Dock = DockStyle.Fill;
            label8.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label8.ForeColor = SystemColors.ControlText;
            label8.Location = new Point(110, 1);
            label8.Name = "label8";
            label8.Size = new Size(78, 18);
            label8.TabIndex = 1;
            label8.Text = "Options";
            label8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Dock = DockStyle.Fill;
            label9.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label9.ForeColor = SystemColors.ControlText;
            label9.Location = new Point(195, 1);
            label9.Name = "label9";
            label9.Size = new Size(100, 18);
            label9.TabIndex = 2;
            label9.Text = "Values";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tab4Panel
            // 
            tab4Panel.AutoScroll = true;
            tab4Panel.Dock = DockStyle.Fill;
            tab4Panel.Location = new Point(0, 20);
            tab4Panel.Margin = new Padding(0);
            tab4Panel.Name = "tab4Panel";
            tab4Panel.Size = new Size(299, 85);
            tab4Panel.TabIndex = 1;
            /// moved until tb setting is processed
            SetTLPCount(6);
            // Resumes the outer containers; the tab panels themselves were already resumed in
            // ResumePanels.
            tabCtrl.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tab1TLP.ResumeLayout(false);
            tab1LblTLP.ResumeLayout(false);
            tab1LblTLP.PerformLayout();
            tabPage2.ResumeLayout(false);
            tab2TLP.ResumeLayout(false);
            tab2LblTLP.ResumeLayout(false);
            tab2LblTLP.PerformLayout();
            tabPage3.ResumeLayout(false);
            tab3TLP.ResumeLayout(false);
            tab3LblTLP.ResumeLayout(false);
            tab3LblTLP.PerformLayout();
            tabPage4.ResumeLayout(false);
            tab4TLP.ResumeLayout(false);
            tab4LblTLP.ResumeLayout(false);
            tab4LblTLP.PerformLayout();
        }

        /// <summary>
        /// Creates the four tab grids with the given row count and the same three columns of 38%,
        /// 30.5% and 31.5%, which total 100%. Row styles and heights are added while InitVariables
        /// places the controls, except for the second grid, which starts with one percent row and a
        /// fixed size.
        /// </summary>
        private void SetTLPCount(int nRowCount)
        {
            tab1TLPGrid = new TableLayoutPanel();
            tab1TLPGrid.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            tab1TLPGrid.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tab1TLPGrid.ColumnCount = 3;
            tab1TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 38F));
            tab1TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30.5F));
            tab1TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 31.5F));
            tab1TLPGrid.Location = new Point(0, 0);
            tab1TLPGrid.Margin = new Padding(0);
            tab1TLPGrid.Name = "tab1TLPGrid";
            tab1TLPGrid.RowCount = nRowCount;
            tab1TLPGrid.TabIndex = 0;

            tab2TLPGrid = new TableLayoutPanel();
            tab2TLPGrid.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            tab2TLPGrid.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tab2TLPGrid.ColumnCount = 3;
            tab2TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 38F));
            tab2TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30.5F));
            tab2TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 31.5F));
            tab2TLPGrid.Location = new Point(0, 0);
            tab2TLPGrid.Margin = new Padding(0);
            tab2TLPGrid.Name = "tab2TLPGrid";
            tab2TLPGrid.RowCount = nRowCount;
            tab2TLPGrid.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tab2TLPGrid.Size = new Size(299, 85);
            tab2TLPGrid.TabIndex = 0;

            tab3TLPGrid = new TableLayoutPanel();
            tab3TLPGrid.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            tab3TLPGrid.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tab3TLPGrid.ColumnCount = 3;
            tab3TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 38F));
            tab3TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30.5F));
            tab3TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 31.5F));
            tab3TLPGrid.Location = new Point(0, 0);
            tab3TLPGrid.Margin = new Padding(0);
            tab3TLPGrid.Name = "tab3TLPGrid";
            tab3TLPGrid.RowCount = nRowCount;
            tab3TLPGrid.TabIndex = 0;

            tab4TLPGrid = new TableLayoutPanel();
            tab4TLPGrid.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            tab4TLPGrid.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tab4TLPGrid.ColumnCount = 3;
            tab4TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 38F));
            tab4TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30.5F));
            tab4TLPGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 31.5F));
            tab4TLPGrid.Location = new Point(0, 0);
            tab4TLPGrid.Margin = new Padding(0);
            tab4TLPGrid.Name = "tab4TLPGrid";
            tab4TLPGrid.RowCount = nRowCount;
            tab4TLPGrid.TabIndex = 0;
            ResumePanels();
        }

        /// <summary>
        /// Attaches each grid to its panel and resumes the panels suspended in
        /// InitializeOtherComponent, so it works only after that method has created the panels.
        /// </summary>
        private void ResumePanels()
        {
            tab1Panel.Controls.Add(tab1TLPGrid);
            tab2Panel.Controls.Add(tab2TLPGrid);
            tab3Panel.Controls.Add(tab3TLPGrid);
            tab4Panel.Controls.Add(tab4TLPGrid);
            tab1Panel.ResumeLayout(false);
            tab2Panel.ResumeLayout(false);
            tab3Panel.ResumeLayout(false);
            tab4Panel.ResumeLayout(false);
        }

        /// <summary>
        /// Creates a dataset form and renders to screen if the dataset loads successfully;
        /// Displays an error when the dataset fails to load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataFileShowBtn_Click(object sender, EventArgs e)
        {
            // Needs an existing file. The viewer is parented to mParentForm for new sessions or
            // whenever that is set, otherwise to this form's MDI parent cast to mainForm; with
            // neither available, nothing opens.
            if (!string.IsNullOrEmpty(dataTBox.Text) && File.Exists(dataTBox.Text))
            {
                DataForm dataForm;
                if (bNewFile || mParentForm != null)
                    dataForm = new DataForm(dataTBox.Text, mParentForm);
                else if (MdiParent != null)
                    dataForm = new DataForm(dataTBox.Text, (mainForm)MdiParent);
                else return;

                // The dataset window is shown only when the file loads.
                if (dataForm.InitVariables(false))
                {
                    dataForm.Text = "Dataset - " + dataTBox.Text;
                    dataForm.Show();
                }
            }
        }

        private void outBrowseBtn_Click(object sender, EventArgs e)
        {
            // Starts in the folder of the current output path when it exists, else in the
            // sOutputPath setting; an accepted name goes through outFileTBox_Leave so that the
            // model's file paths follow it.
            SaveFileDialog saveOutDlg = new SaveFileDialog();
            saveOutDlg.OverwritePrompt = true;
            saveOutDlg.DefaultExt = "out";
            saveOutDlg.Filter = "Out files (*.out)|*.out";
            if (!string.IsNullOrEmpty(outFileTBox.Text) && Directory.Exists(Path.GetDirectoryName(outFileTBox.Text)))
                saveOutDlg.InitialDirectory = Path.GetDirectoryName(outFileTBox.Text);
            else if (!string.IsNullOrEmpty(Properties.Settings.Default.sOutputPath) && Directory.Exists(Properties.Settings.Default.sOutputPath))
                saveOutDlg.InitialDirectory = Properties.Settings.Default.sOutputPath;
            saveOutDlg.ValidateNames = true;

            if (saveOutDlg.ShowDialog() == DialogResult.OK)
            {
                eErrors fileCheck = CMiscellaneous.validateFilename(saveOutDlg.FileName, null, eFileTypes.outFile, RegError.yes);
                if (CMiscellaneous.checkEvalFileResult(fileCheck))
                {
                    outFileTBox.Text = saveOutDlg.FileName;
                    outFileTBox_Leave(sender, e);
                }
            }
        }

        private void outFileTBox_Leave(object sender, EventArgs e)
        {
            // Forces a .out extension, compared without regard to case, then derives the model's
            // input, plot and graph paths from it. C:\runs\rat1 becomes C:\runs\rat1.out, giving
            // C:\runs\rat1.(d), rat1.plt and rat1.emf; run.txt becomes run.txt.out.
            StringBuilder sbFile = new StringBuilder(outFileTBox.Text);
            // apply correct output extension here.
            if (sbFile.ToString().LastIndexOf(".") == -1 || (sbFile.ToString().Substring(sbFile.ToString().LastIndexOf(".") + 1)).ToLower() != "out")
            {
                sbFile.Append(".out");
                outFileTBox.Text = sbFile.ToString();
            }
            moModel.OutFile = sbFile.ToString();
            // Replace acts on every .out in the path and respects letter case.
            moModel.DFilePath = sbFile.ToString().Replace(".out", ".(d)");
            moModel.PltFile = sbFile.ToString().Replace(".out", ".plt");
            moModel.GraphFile = sbFile.ToString().Replace(".out", ".emf");
        }
    }
}

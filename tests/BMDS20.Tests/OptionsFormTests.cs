/*
 * Drives the model options screen through the main window. openOptions writes a dataset, shows the
 * main window and keeps the screen that openModel returns in optsFrm; each test then edits
 * controls through the screen's control tables, or reaches private members through member. Modal
 * boxes are answered by answerDialog's timer while the call that opened them is blocked.
 * runToOutput presses Run under PumpContext, then runs the queued completion work on the test
 * thread until the run button reads Run again. Dispose clears the changed flag before disposing
 * the main window, so teardown needs no answer to a prompt.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BMDS20;
using Xunit;

// Mono's Windows Forms is not safe with windows made on several test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BMDS20.Tests
{
    /// <summary>
    /// The options screen as the main window's Model menu opens it, on a Power dataset.
    /// </summary>
    public class OptionsFormTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own main
        /// window, which Dispose releases.
        /// </summary>
        private mainForm oMain = new mainForm();
        /// <summary>
        /// Null until openOptions runs, which is why Dispose checks it before clearing the flag.
        /// </summary>
        private optionsFrm optsFrm;

        /// <summary>
        /// The default rows give three dose groups, 0, 25 and 100, of ten subjects each with a mean
        /// and SD; tests of other model groups pass rows of their own shape.
        /// </summary>
        private void openOptions(string sName, string sModel = "Power", string sGroup = "Continuous",
            string sRows = "<Datarows><Dose>0</Dose><N>10</N><Mean>5.2</Mean><SD>1.1</SD></Datarows>" +
                "<Datarows><Dose>25</Dose><N>10</N><Mean>5.9</Mean><SD>1.2</SD></Datarows>" +
                "<Datarows><Dose>100</Dose><N>10</N><Mean>7.8</Mean><SD>1.3</SD></Datarows>")
        {
            // Set before Show because the test of the Startup setting shows that showing the main
            // window then runs an update check, and that check can open a message box that would
            // wait for an answer.
            UpdateTests.setSetting("updateCheck", "Never");
            oMain.Show();
            // The dataset is written as sName.dax and its path is passed to openModel; calling
            // openOptions again replaces optsFrm with the screen from the new call.
            optsFrm = oMain.openModel(sGroup, sModel, ModelCoreTests.writeDax(sName + ".dax", sRows));
        }

        /// <summary>
        /// Closing the main window must not stop on the screen's save prompt.
        /// </summary>
        public void Dispose()
        {
            if (optsFrm != null)
                optsFrm.bDataChanged = false;
            oMain.Dispose();
        }

        private object member(string sName, params object[] aArgs)
        {
            // Only non-public instance members of optionsFrm are searched, so public members are
            // not found through this helper.
            BindingFlags eFlags = BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo fi = typeof(optionsFrm).GetField(sName, eFlags);
            // A field of that name wins, its value is returned and aArgs are ignored; otherwise
            // the method of that name runs with aArgs, and a void method gives null.
            return fi != null ? fi.GetValue(optsFrm) : typeof(optionsFrm).GetMethod(sName, eFlags).Invoke(optsFrm, aArgs);
        }

        /// <summary>
        /// Runs act while a timer answers the modal boxes that open, in turn; returns the first
        /// one's caption.
        /// </summary>
        internal static string answerDialog(Action act, params DialogResult[] aAnswers)
        {
            // Stays null when no modal form opens during act, which lets tests assert that no box
            // appeared.
            string sCaption = null;
            List<Form> lAnswered = new List<Form>();
            // A Windows Forms timer ticks on this thread's message loop, and a modal box runs its
            // own loop while act is blocked inside it, so the ticks still arrive.
            System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
            tmr.Interval = 300;
            tmr.Tick += delegate
            {
                // OpenForms is copied to an array first because answering a box closes it and
                // changes the collection.
                foreach (Form oForm in Application.OpenForms.Cast<Form>().ToArray())
                    if (oForm.Modal && !lAnswered.Contains(oForm) && lAnswered.Count < aAnswers.Length)
                    {
                        if (sCaption == null)
                            sCaption = oForm.Text;
                        // Boxes are answered in the order they appear: with Yes and Cancel, the
                        // first box gets Yes and the next new box gets Cancel. Setting
                        // DialogResult ends a modal form's dialog, and boxes beyond the answers
                        // given stay open.
                        oForm.DialogResult = aAnswers[lAnswered.Count];
                        // Recording the form keeps a box that is still closing from being answered
                        // again on a later tick.
                        lAnswered.Add(oForm);
                    }
            };
            tmr.Start();
            // act has to return before the test can go on, so every box it opens must be covered
            // by aAnswers.
            act();
            tmr.Stop();
            return sCaption;
        }

        /// <summary>
        /// Holds the run's completion for this test's thread to run (WinForms' own context posts
        /// to whichever test thread made it first).
        /// </summary>
        private class PumpContext : SynchronizationContext
        {
            /// <summary>
            /// Filled on whatever thread posts and drained by runToOutput on the test thread.
            /// </summary>
            public ConcurrentQueue<Action> qWork = new ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                // Post only queues the callback; nothing runs until the test drains the queue.
                qWork.Enqueue(delegate { d(state); });
            }
        }

        [Fact]
        public void ModelMenuOpensOptionsBuiltFromModelTables()
        {
            // The first entry of the third top-level menu is the Continuous model group, whose
            // submenu lists the models in this order.
            ToolStripMenuItem groupMenu = (ToolStripMenuItem)((ToolStripMenuItem)oMain.MainMenuStrip.Items[2]).DropDownItems[0];
            Assert.Equal("Continuous", groupMenu.Text);
            Assert.Equal(new[] { "Exponential", "Polynomial", "Power" }, groupMenu.DropDownItems.Cast<ToolStripItem>().Select(t => t.Text).ToArray());
            openOptions("optsmenu");
            Assert.Same(oMain, optsFrm.MdiParent);
            // aColCtrl, aOtherCtrl and aAdv2CboCtrl map upper-case keys to the screen's controls,
            // and the Power screen has no DEGP entry.
            Assert.Equal("Dose", optsFrm.aColCtrl["DOSE"].Text);
            Assert.Equal("SD", optsFrm.aColCtrl["SDEV"].Text);
            Assert.Equal("1", optsFrm.aOtherCtrl["BMR"].Text);
            Assert.False(optsFrm.aOtherCtrl.ContainsKey("DEGP"));
            Assert.Equal("Default", optsFrm.aAdv2CboCtrl["POWER"].Text);
            Assert.False(((Button)member("dataFileShowBtn")).Enabled);
            // A second open on the same data with Polynomial; from here optsFrm refers to that
            // screen.
            openOptions("optsmenu", "Polynomial");
            Assert.Equal("3", optsFrm.aOtherCtrl["DGRPS"].Text);
        }

        [Fact]
        public void DefaultButtonResetsChangedValue()
        {
            openOptions("optsdefault");
            // 0.95 is the value the default button writes back, so the edit to 0.9 must be undone.
            optsFrm.aOtherCtrl["COLEV"].Text = "0.9";
            ((Button)member("defaultButton")).PerformClick();
            Assert.Equal("0.95", optsFrm.aOtherCtrl["COLEV"].Text);
        }

        [Fact]
        public void SaveAsWritesChangedBmrToOptFile()
        {
            openOptions("optssave");
            optsFrm.aOtherCtrl["BMR"].Text = "1.5";
            string sOpt = CMiscellaneous.getBMDS_HOME() + "Data\\optssave.opt";
            // saveAllDGV2Xml is private and takes the target path, so member calls it directly; it
            // returns true when the file was written.
            Assert.True((bool)member("saveAllDGV2Xml", sOpt));
            Assert.Contains(">1.5</BMR>", File.ReadAllText(sOpt));
            Assert.StartsWith("Data successfully saved", oMain.statusStrip1.Items["leftToolStripStatusLabel"].Text);
        }

        /// <summary>
        /// Presses Run and waits for the output window.
        /// </summary>
        private graphOutForm runToOutput()
        {
            // Fetched through member because runBtn is a private field of the screen.
            Button runBtn = (Button)member("runBtn");
            // The pump context is current only while the click starts the run. Work the run posts
            // back therefore lands in pumpContext.qWork rather than in a context WinForms set up
            // on another test thread, and the old context is restored right after.
            SynchronizationContext oldContext = SynchronizationContext.Current;
            PumpContext pumpContext = new PumpContext();
            SynchronizationContext.SetSynchronizationContext(pumpContext);
            runBtn.PerformClick();
            SynchronizationContext.SetSynchronizationContext(oldContext);
            Action aWork;
            // Up to 600 rounds of 50 ms, about 30 seconds, ending early once the button text is
            // Run again; each round sleeps, then runs every queued callback on this thread.
            for (int i = 0; i < 600 && runBtn.Text != "Run"; i++)
            {
                Thread.Sleep(50);
                while (pumpContext.qWork.TryDequeue(out aWork))
                    aWork();
            }
            // Null when the run opened no output window; SingleOrDefault throws if there is more
            // than one.
            return oMain.MdiChildren.OfType<graphOutForm>().SingleOrDefault();
        }

        [Fact]
        public void RunShowsGraphTextAndParsedBmd()
        {
            openOptions("optsrun");
            optsFrm.aOtherCtrl["BMR"].Text = "1.5";
            graphOutForm graphFrm = runToOutput();
            string sOut = File.ReadAllText(optsFrm.moModel.OutFile);
            Assert.Contains("Specified effect = 1.5", sOut);
            // The out file's BMDL line, trimmed, must appear in the text of the first control in
            // the split container's second panel.
            Assert.Contains(sOut.Split('\n').First(s => s.StartsWith(" BMDL =")).Trim(), ((SplitContainer)graphFrm.Controls[0]).Panel2.Controls[0].Text);
            // Each grid row becomes an array of its cell values as strings, so r[0] is the label
            // and r[1] the value matched against the out file.
            string[][] aRows = graphFrm.dataGridView1.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).ToArray();
            Assert.Contains(aRows, r => r[0] == "BMD" && sOut.Contains(" BMD = " + r[1]));
            Assert.Contains(aRows, r => r[0] == "BMDL" && sOut.Contains(" BMDL = " + r[1]));
            Assert.Contains(aRows, r => r[0] == "Parameters");
            Assert.DoesNotContain(aRows, r => r[0] == "Confidence level");
            Assert.NotNull(graphFrm.pictureBox1.Image);
        }

        /// <summary>
        /// The output window's parse of lines holding several "name = value" pairs: six pairs, and
        /// a value of several words.
        /// </summary>
        [Fact]
        public void OutLinesWithManyPairsAreParsed()
        {
            openOptions("optspairs");
            // The model's path uses backslashes, which are swapped for slashes before this file is
            // written in place of a real run's output.
            File.WriteAllText(optsFrm.moModel.OutFile.Replace('\\', '/'),
                " W1 = 1   W2 = 2   W3 = 3   W4 = 4   W5 = 5   W6 = 6\n" +
                " Specified effect = 1.5   BMD = 12.5  mg  per kg   W7 = 7\n" +
                " BMDL = 10.1\n");
            CoutParser oParser = new CoutParser(optsFrm.moModel);
            // OK is there only to close a box if the parse opens one; a null caption means none
            // opened.
            Assert.Null(answerDialog(delegate { Assert.True(oParser.getOutData2Array()); }, DialogResult.OK));
            // The second line puts a BMD value of several words between Specified effect and W7.
            // The BMR key must still hold the Specified effect value 1.5, and BMDL must come from
            // the third line.
            Assert.Equal("1.5", oParser.adOutVar["BMR"].Value);
            Assert.Equal("10.1", oParser.adOutVar["BMDL"].Value);
        }

        [Fact]
        public void NestedModelRunsWithAddedRisk()
        {
            // Two rows per dose, each with its own LSC, N and Incidence.
            openOptions("optsnested", "Rai_and_Van_Ryzin", "Nested_Dichotomous",
                "<Datarows><Dose>0</Dose><LSC>10</LSC><N>9</N><Incidence>0</Incidence></Datarows>" +
                "<Datarows><Dose>0</Dose><LSC>12</LSC><N>12</N><Incidence>1</Incidence></Datarows>" +
                "<Datarows><Dose>30</Dose><LSC>11</LSC><N>10</N><Incidence>4</Incidence></Datarows>" +
                "<Datarows><Dose>30</Dose><LSC>9</LSC><N>9</N><Incidence>3</Incidence></Datarows>");
            Assert.True(optsFrm.Visible);
            ((ComboBox)optsFrm.aOtherCtrl["BMRT"]).SelectedItem = "Added";
            graphOutForm graphFrm = runToOutput();
            // The Added choice reaches the out file as the Risk Type line.
            Assert.Contains(" Risk Type = Added risk", File.ReadAllText(optsFrm.moModel.OutFile));
            Assert.NotNull(graphFrm.pictureBox1.Image);
        }

        [Fact]
        public void ProbitOpensWithQuantalDefaultsAndClosesQuietly()
        {
            openOptions("optsprobit", "Probit", "Dichotomous",
                "<Datarows><Dose>0</Dose><N>20</N><Incidence>1</Incidence></Datarows><Datarows><Dose>50</Dose><N>20</N><Incidence>9</Incidence></Datarows>");
            ComboBox cboBmrt = (ComboBox)optsFrm.aOtherCtrl["BMRT"];
            // A dichotomous screen starts on Extra with BMR 0.1, and its combo offers Extra before
            // Added.
            Assert.Equal("Extra", cboBmrt.Text);
            Assert.Equal(new[] { "Extra", "Added" }, cboBmrt.Items.Cast<string>().ToArray());
            Assert.Equal("0.1", optsFrm.aOtherCtrl["BMR"].Text);
            // With nothing edited, Close opens no box, so the caption is null and the screen ends
            // up disposed.
            Assert.Null(answerDialog(optsFrm.Close, DialogResult.OK));
            Assert.True(optsFrm.IsDisposed);
        }

        [Fact]
        public void TypedOutFileNameSetsRunFiles()
        {
            openOptions("optsout");
            optsFrm.outFileTBox.Text = CMiscellaneous.getBMDS_HOME() + "Data\\optsnamed";
            // Control.OnLeave is protected, so it is invoked by reflection to raise Leave as if
            // focus had moved away from the box.
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(optsFrm.outFileTBox, new object[] { EventArgs.Empty });
            // A typed name without an extension gets .out for the output file and .(d) for the
            // data file.
            Assert.Equal(CMiscellaneous.getBMDS_HOME() + "Data\\optsnamed.out", optsFrm.moModel.OutFile);
            Assert.Equal(CMiscellaneous.getBMDS_HOME() + "Data\\optsnamed.(d)", optsFrm.moModel.DFilePath);
            // An upper-case .OUT is taken as the extension too, so the data file path stays
            // optsnamed.(d).
            optsFrm.outFileTBox.Text = CMiscellaneous.getBMDS_HOME() + "Data\\optsnamed.OUT";
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(optsFrm.outFileTBox, new object[] { EventArgs.Empty });
            Assert.Equal(CMiscellaneous.getBMDS_HOME() + "Data\\optsnamed.(d)", optsFrm.moModel.DFilePath);
        }

        /// <summary>
        /// The model program writes its output under the name with underscores for spaces, so a
        /// name with a space gets none.
        /// </summary>
        [Fact]
        public void FailedModelRunIsReported()
        {
            openOptions("optsfail");
            optsFrm.outFileTBox.Text = CMiscellaneous.getBMDS_HOME() + "Data\\opts fail.out";
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(optsFrm.outFileTBox, new object[] { EventArgs.Empty });
            // The failed run opens a box titled Process Aborted and leaves no output window, so
            // runToOutput returns null inside the act that answerDialog waits on.
            Assert.Equal("Process Aborted", answerDialog(delegate { Assert.Null(runToOutput()); }, DialogResult.OK));
        }

        [Fact]
        public void CloseWithUnsavedChangesPromptsAndCancelKeepsForm()
        {
            openOptions("optsclose");
            // Any edit sets bDataChanged, which makes Close ask before closing.
            optsFrm.aOtherCtrl["BMR"].Text = "2";
            // Cancel on the prompt stops the close and leaves the flag set.
            Assert.Equal("Option Changed", answerDialog(optsFrm.Close, DialogResult.Cancel));
            Assert.False(optsFrm.IsDisposed);
            Assert.True(optsFrm.bDataChanged);
            // Yes, then no file chosen
            Assert.Equal("Option Changed", answerDialog(optsFrm.Close, DialogResult.Yes, DialogResult.Cancel));
            // After Yes, a second modal box follows; cancelling it also keeps the screen open and
            // the flag set.
            Assert.False(optsFrm.IsDisposed);
            Assert.True(optsFrm.bDataChanged);
        }

        [Fact]
        public void EmptyBmrGetsScreensValidationMessage()
        {
            openOptions("optsvalid");
            optsFrm.aOtherCtrl["BMR"].Text = "";
            // Created here so the test can read Cancel after the handler has run.
            CancelEventArgs e = new CancelEventArgs();
            Assert.Equal("Invalid Value", answerDialog(delegate
            {
                // OnValidating is invoked on the BMR box itself; the empty text opens an Invalid
                // Value box and cancels the event.
                typeof(optsTxtBox).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(optsFrm.aOtherCtrl["BMR"], new object[] { e });
            }, DialogResult.OK));
            Assert.True(e.Cancel);
            // errorProvider1 keeps the message against the BMR box after the box has been
            // dismissed.
            Assert.StartsWith("BMRF must be a positive number.", optsFrm.errorProvider1.GetError(optsFrm.aOtherCtrl["BMR"]));
        }
    }
}

/*
 * Drives the option form through a real mainForm in several ways: creating, editing, viewing and
 * saving option files, opening the dataset, refusing a non-number, and running two Exponential
 * models through to the summary graph and output windows. openOptionFrm writes a shared four-row
 * continuous dataset, sets the update check to Never, shows the main form and opens the option
 * form for the requested action. Whenever a click opens a modal file dialog, answerFileDialog must
 * be armed first, because PerformClick does not return until that dialog closes. Saved option
 * files are read back as XML or as plain text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BMDS20;
using Xunit;

namespace BMDS20.Tests
{
    public class OptionFileTests
    {
        /// <summary>
        /// Columns are Dose, N, Mean and SD; ShowOpensDataset expects 7.8, the Mean of the Dose 100
        /// row, at row 3, cell 2.
        /// </summary>
        private static string msData = "<Datarows><Dose>0</Dose><N>10</N><Mean>5.2</Mean><SD>1.1</SD></Datarows>" +
            "<Datarows><Dose>25</Dose><N>10</N><Mean>5.9</Mean><SD>1.2</SD></Datarows>" +
            "<Datarows><Dose>50</Dose><N>10</N><Mean>6.4</Mean><SD>1</SD></Datarows>" +
            "<Datarows><Dose>100</Dose><N>10</N><Mean>7.8</Mean><SD>1.3</SD></Datarows>";

        /// <summary>
        /// The group is always Continuous, whatever sModel is; sOpt is empty for the create and run
        /// actions.
        /// </summary>
        private static optionFrm openOptionFrm(mainForm mForm, eToDo eWhat, string sModel, string sDax, string sOpt)
        {
            CRunParams runParms = new CRunParams();
            runParms.doWhat = eWhat;
            runParms.ModelGroup = "Continuous";
            runParms.ModelName = sModel;
            runParms.DaxFile = ModelCoreTests.writeDax(sDax, msData);
            runParms.OptionFile = sOpt;
            // The setting is written before mForm.Show, so it is already in place when the main
            // form appears.
            UpdateTests.setSetting("updateCheck", "Never");
            mForm.Show();
            return mForm.showOptionFrm(runParms);
        }

        private static Control find(Form oForm, string sName)
        {
            // Searches all nested children; indexing [0] throws if no control has that name.
            return oForm.Controls.Find(sName, true)[0];
        }

        private static IEnumerable<Control> allControls(Control cParent)
        {
            // Walks depth first, yielding each control before its descendants, so controls nested
            // inside containers of a dialog are reached.
            foreach (Control cKid in cParent.Controls)
            {
                yield return cKid;
                foreach (Control cGrandKid in allControls(cKid))
                    yield return cGrandKid;
            }
        }

        /// <summary>
        /// Types the file name into the next file dialog and presses its Save button.
        /// </summary>
        private static void answerFileDialog(string sFile)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, which the modal dialog
            // keeps pumping, so the handler runs while PerformClick is still blocked.
            System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
            tmr.Interval = 200;
            tmr.Tick += delegate
            {
                // The dialog is taken to be the first open modal form with an AcceptButton; until
                // one appears, the handler returns and tries again 200 ms later.
                Form fDlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.AcceptButton != null);
                if (fDlg == null)
                    return;
                // Stopping first means the handler answers one dialog only.
                tmr.Stop();
                // Every editable (DropDown) combo box gets the file name, which reaches the
                // dialog's file name box.
                foreach (ComboBox cbo in allControls(fDlg).OfType<ComboBox>())
                    if (cbo.DropDownStyle == ComboBoxStyle.DropDown)
                        cbo.Text = sFile;
                // Accepting closes the dialog, and the blocked PerformClick in the test then
                // returns.
                fDlg.AcceptButton.PerformClick();
            };
            tmr.Start();
        }

        [Fact]
        public void NewPowerOptionFileIsSavedAs()
        {
            string sOpt = CMiscellaneous.getBMDS_HOME() + "Data\\newpower.opt";
            File.Delete(sOpt);
            using (mainForm mForm = new mainForm())
            {
                optionFrm oForm = openOptionFrm(mForm, eToDo.create, "Power", "optnew.dax", "");
                oForm.aOtherCtrl["BMR"].Text = "2.5";
                ((CheckBox)oForm.aOtherCtrl["CVAR"]).Checked = false;
                answerFileDialog(sOpt.Replace('\\', '/'));
                ((Button)find(oForm, "saveAsButton")).PerformClick();
                // A successful Save As clears the unsaved-changes flag.
                Assert.False(oForm.bDataChanged);
                oForm.Close();
                Assert.True(oForm.IsDisposed);
                // of the options it keeps an eye on, only BMR changed
                Assert.Contains(": BMR;", mForm.statusStrip1.Items["leftToolStripStatusLabel"].Text);
            }
            XmlDocument xOpt = new XmlDocument();
            xOpt.Load(sOpt);
            // The unchecked CVAR box is saved as "0".
            Assert.Equal("2.5", xOpt.SelectSingleNode("//BMR").InnerText);
            Assert.Equal("0", xOpt.SelectSingleNode("//CVAR").InnerText);
        }

        /// <summary>
        /// An option file written by Save As, with two values changed from the defaults.
        /// </summary>
        private static string writeOpt(string sName)
        {
            // Starts from SysData\Setting.xml, so every option except BMR and CVAR keeps its
            // default value.
            XmlDocument xOpt = new XmlDocument();
            xOpt.Load(CMiscellaneous.getBMDS_HOME() + "SysData\\Setting.xml");
            xOpt.SelectSingleNode("//BMR").InnerText = "2.5";
            xOpt.SelectSingleNode("//CVAR").InnerText = "0";
            string sOpt = CMiscellaneous.getBMDS_HOME() + "Data\\" + sName;
            xOpt.Save(sOpt);
            return sOpt;
        }

        [Fact]
        public void EditShowsSavedValues()
        {
            using (mainForm mForm = new mainForm())
            {
                optionFrm oForm = openOptionFrm(mForm, eToDo.edit, "Power", "optedit.dax", writeOpt("editpower.opt"));
                Assert.Equal("2.5", oForm.aOtherCtrl["BMR"].Text);
                Assert.False(((CheckBox)oForm.aOtherCtrl["CVAR"]).Checked);
                // In edit mode the loaded value stays editable.
                Assert.True(oForm.aOtherCtrl["BMR"].Enabled);
            }
        }

        [Fact]
        public void SaveAfterSaveAsWritesTheNewFile()
        {
            string sOpt = writeOpt("saveaspower.opt");
            string sNew = CMiscellaneous.getBMDS_HOME() + "Data\\saveasnew.opt";
            // Deleting first means the final check cannot pass on a file left over from an earlier
            // run.
            File.Delete(sNew);
            using (mainForm mForm = new mainForm())
            {
                optionFrm oForm = openOptionFrm(mForm, eToDo.edit, "Power", "optsaveas.dax", sOpt);
                answerFileDialog(sNew.Replace('\\', '/'));
                ((Button)find(oForm, "saveAsButton")).PerformClick();
                // After Save As the form works on sNew, so this change and the plain Save go to
                // sNew, while sOpt keeps 2.5.
                oForm.aOtherCtrl["BMR"].Text = "3.5";
                ((Button)find(oForm, "saveButton")).PerformClick();
                Assert.False(oForm.bDataChanged);
            }
            Assert.Contains(">3.5</BMR>", File.ReadAllText(sNew));
            Assert.Contains(">2.5</BMR>", File.ReadAllText(sOpt));
        }

        [Fact]
        public void ViewChangesNothing()
        {
            using (mainForm mForm = new mainForm())
            {
                optionFrm oForm = openOptionFrm(mForm, eToDo.view, "Power", "optview.dax", writeOpt("viewpower.opt"));
                Assert.Equal("2.5", oForm.aOtherCtrl["BMR"].Text);
                // Every option control in all five control maps must be disabled; the control's
                // name is the failure message.
                foreach (Control cOpt in oForm.aColCtrl.Values.Concat(oForm.aOtherCtrl.Values).Concat(oForm.aAdv1Ctrl.Values)
                    .Concat(oForm.aAdv2Ctrl.Values).Concat(oForm.aAdv2CboCtrl.Values))
                    Assert.False(cOpt.Enabled, cOpt.Name);
                foreach (string sButton in new string[] { "saveButton", "saveAsButton", "defaultButton" })
                    Assert.False(find(oForm, sButton).Enabled, sButton);
            }
        }

        [Fact]
        public void ShowOpensDataset()
        {
            using (mainForm mForm = new mainForm())
            {
                optionFrm oForm = openOptionFrm(mForm, eToDo.edit, "Power", "optshow.dax", writeOpt("showpower.opt"));
                ((Button)find(oForm, "dataFileShowBtn")).PerformClick();
                // Single fails unless exactly one DataForm child is open.
                DataForm dataFrm = mForm.MdiChildren.OfType<DataForm>().Single();
                Assert.Equal(4, dataFrm.dataGridView1.Rows.Count);
                Assert.Equal("7.8", dataFrm.dataGridView1.Rows[3].Cells[2].Value);
            }
        }

        [Fact]
        public void NonNumberIsRefused()
        {
            using (mainForm mForm = new mainForm())
            {
                optionFrm oForm = openOptionFrm(mForm, eToDo.create, "Power", "optnum.dax", "");
                oForm.aOtherCtrl["BMR"].Text = "two";
                // ValidateChildren returns false, and the error provider holds the message for the
                // BMR box.
                Assert.False(oForm.ValidateChildren());
                Assert.Equal("Value should be a number.", oForm.errorProvider1.GetError(oForm.aOtherCtrl["BMR"]));
            }
        }

        [Fact]
        public void ExponentialRunShowsSummaryGraphsAndOut()
        {
            using (mainForm mForm = new mainForm())
            {
                optionFrm oForm = openOptionFrm(mForm, eToDo.run, "Exponential", "optexp.dax", "");
                // For n from 2 to 5, only MOD2 and MOD4 end up checked.
                for (int n = 2; n < 6; n++)
                    ((CheckBox)oForm.aDescCtrl["MOD" + n]).Checked = (n == 2 || n == 4);
                Button runBtn = (Button)find(oForm, "runBtn");
                runBtn.PerformClick();
                // Pumps messages for up to 600 rounds of 100 ms until the button caption is back
                // to "Run", which the test treats as the run having finished; if it never is, the
                // Single calls below fail.
                for (int i = 0; i < 600 && runBtn.Text != "Run"; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                sumryGraphForm sgForm = mForm.MdiChildren.OfType<sumryGraphForm>().Single();
                // One group box per checked model, titled M2 and M4, in that order.
                Assert.Equal(new[] { "M2", "M4" }, allControls(sgForm).OfType<GroupBox>().Select(g => g.Text));
                // The exact type comparison leaves out any form derived from TextIOForm.
                TextIOForm tForm = (TextIOForm)mForm.MdiChildren.Single(f => f.GetType() == typeof(TextIOForm));
                Assert.Contains("BMD", tForm.Controls.OfType<TextBox>().Single().Text);
            }
        }
    }
}

/*
 * Covers the program's parts outside the options screen: console batch runs of session files, the
 * bare main window and its startup update check, the dataset viewer, and the rewrite of session
 * file paths to a new home folder. Session and dataset files are written into the Data folder
 * under the program's home before each call.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BMDS20;
using Xunit;

namespace BMDS20.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Wraps the given model elements in a BMDSDataSession root, writes it under Data and
        /// returns the full path that doConsoleRun takes.
        /// </summary>
        private static string writeSession(string sName, string sModels)
        {
            string sFile = CMiscellaneous.getBMDS_HOME() + "Data\\" + sName;
            File.WriteAllText(sFile, "<BMDSDataSession>" + sModels + "</BMDSDataSession>");
            return sFile;
        }

        [Fact]
        public void BatchRunWritesOutAndGraph()
        {
            string sDax = ModelCoreTests.writeDax("batchtest.dax",
                "<Datarows><Dose>0</Dose><N>10</N><Mean>5</Mean><SD>1</SD></Datarows>" +
                "<Datarows><Dose>50</Dose><N>10</N><Mean>6</Mean><SD>1</SD></Datarows>" +
                "<Datarows><Dose>100</Dose><N>10</N><Mean>8</Mean><SD>1</SD></Datarows>");
            string sSession = writeSession("batchtest.ssn",
                "<BMDSDataModel><ModelGroup>Continuous</ModelGroup><ModelName>Power</ModelName><DataPath>" + sDax + "</DataPath></BMDSDataModel>");
            // doConsoleRun returns 0 when the batch run succeeds; the out file in Data and the
            // graph in Temp must then carry the names checked below.
            Assert.Equal(0, CMiscellaneous.doConsoleRun(sSession));
            Assert.Contains("BMD = ", File.ReadAllText(CMiscellaneous.getBMDS_HOME() + "Data\\pow_batchtest_Setting.out"));
            Assert.True(File.Exists(CMiscellaneous.getBMDS_HOME() + "Temp\\pow_batchtest_Setting.emf"));
        }

        [Fact]
        public void BatchRunFailsOnMissingDataOrSession()
        {
            string sSession = writeSession("missingtest.ssn",
                "<BMDSDataModel><ModelGroup>Continuous</ModelGroup><ModelName>Power</ModelName><DataPath>" +
                CMiscellaneous.getBMDS_HOME() + "Data\\nosuch.dax</DataPath></BMDSDataModel>");
            // A session whose DataPath names a missing dataset, and a session file that does not
            // exist, must both give a nonzero result.
            Assert.NotEqual(0, CMiscellaneous.doConsoleRun(sSession));
            Assert.NotEqual(0, CMiscellaneous.doConsoleRun(CMiscellaneous.getBMDS_HOME() + "Data\\nosuch.ssn"));
        }

        [Fact]
        public void MainWindowIsMdiParentWithStatusStrip()
        {
            using (mainForm oForm = new mainForm())
            {
                Assert.True(oForm.IsMdiContainer);
                Assert.NotNull(oForm.statusStrip1.Items["leftToolStripStatusLabel"]);
                Assert.IsType<ToolStripProgressBar>(oForm.statusStrip1.Items["toolStripProgressBar"]);
            }
        }

        [Fact]
        public void StartCheckWithServerDownSaysSoAndGoesOn()
        {
            List<string> lTexts = new List<string>();
            // The address is one the test expects to be unreachable, so the Startup check must
            // report failure and still let the window open.
            UpdateTests.setSetting("sUpdateURL", "http://127.0.0.1:1/version.txt");
            UpdateTests.setSetting("updateCheck", "Startup");
            // The timer closes the failure message as it opens. It is disposed after the window,
            // so boxes shown while the window closes are caught as well.
            using (System.Windows.Forms.Timer oTimer = UpdateTests.closeMessageBoxes(lTexts))
            using (mainForm oMain = new mainForm())
            {
                oMain.Show();
                Assert.True(oMain.Visible);
            }
            // Exactly one box is expected, with this text.
            Assert.Equal(new[] { "BMDS could not check for the latest version.\nCheck your Internet connection and try again later." }, lTexts);
        }

        [Fact]
        public void DataFormShowsDatasetInGrid()
        {
            string sDax = ModelCoreTests.writeDax("viewtest.dax",
                "<Datarows><Dose>0</Dose><Response>3</Response></Datarows><Datarows><Dose>10</Dose><Response>4.5</Response></Datarows>");
            using (DataForm oForm = new DataForm(sDax, null))
            {
                // InitVariables(false) must succeed and fill dataGridView1; column 1 holds
                // Response, with cell values compared as the strings written in the file.
                Assert.True(oForm.InitVariables(false));
                Assert.Equal("Response", oForm.dataGridView1.Columns[1].HeaderText);
                Assert.Equal("4.5", oForm.dataGridView1.Rows[1].Cells[1].Value);
            }
        }

        [Fact]
        public void SetTemplateDirPointsSessionPathsAtHome()
        {
            // The trailing slash matters because the expected paths join the home folder and Data
            // with nothing between them.
            string sHome = Path.Combine(Path.GetTempPath(), "tdirtest") + "/";
            Directory.CreateDirectory(sHome + "Data/SessionFiles");
            File.WriteAllText(sHome + "Data/SessionFiles/a.ssn", "<BMDSDataSession><BMDSDataModel><DataPath>C:\\x\\d.dax</DataPath>" +
                "<Setting>C:\\x\\s.opt</Setting></BMDSDataModel></BMDSDataSession>");
            // doIt's result must be empty. In the rewritten file both old folders are dropped and
            // only the file names kept: the dataset moves to the home's Data folder and the option
            // file to Data\OptionFiles.
            Assert.Empty(new setTemplateDir.chgDir(sHome).doIt());
            string sText = File.ReadAllText(sHome + "Data/SessionFiles/a.ssn");
            Assert.Contains("<DataPath>" + sHome + "Data\\d.dax</DataPath>", sText);
            Assert.Contains("<Setting>" + sHome + "Data\\OptionFiles\\s.opt</Setting>", sText);
        }
    }
}

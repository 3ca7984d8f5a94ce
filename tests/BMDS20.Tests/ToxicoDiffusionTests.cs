/*
 * Runs the ToxicoDiffusion model through RScripting, which finds R through its registry key.
 * newModel builds and prepares the model, and executeScript returns whether R succeeded, leaving
 * its error text in StdError. The tests then check the report and graph files, or the error text.
 */
using System.IO;
using System.Windows.Forms;
using BMDS20;
using Microsoft.Win32;
using Xunit;

namespace BMDS20.Tests
{
    public class ToxicoDiffusionTests
    {
        /// <summary>
        /// ToxicoDiffusion on the example dataset, prepared as optionFrm prepares a run.
        /// </summary>
        private static CBMDSModel newModel(string sDax = null)
        {
            sDax = sDax ?? CMiscellaneous.getBMDS_HOME() + "Data\\rptd_measures.dax";
            CBMDSModel oModel = CMiscellaneous.createModel("ToxicoDiffusion", sDax, "");
            oModel.doUseData(sDax);
            // The test stops here unless InitVariables accepts the dataset.
            Assert.True(oModel.InitVariables(null));
            return oModel;
        }

        [Fact]
        public void RunWritesReportAndFiveGraphs()
        {
            CBMDSModel oModel = newModel();
            RScripting executor = new RScripting(oModel);
            // StdError is passed as the assertion message, so a failure shows R's error output.
            Assert.True(executor.executeScript(), executor.StdError);
            string sOut = oModel.OutFile.Replace('\\', '/');
            string sReport = File.ReadAllText(sOut);
            Assert.Contains("6 animals, 3 doses, 4 times", sReport);
            Assert.Contains("15.505", sReport);
            foreach (string sGraph in new string[] { "OT", "FT", "Res", "ResGBD", "BStrap" })
                Assert.Equal(0x89, File.ReadAllBytes(sOut + sGraph)[0]);
            using (mainForm oMain = new mainForm())
            {
                // showFiles is found by name on the model's runtime type and given the main window
                // as parent; it must open two MDI windows.
                oModel.GetType().GetMethod("showFiles").Invoke(oModel, new object[] { oMain });
                Assert.Equal(2, oMain.MdiChildren.Length);
            }
        }

        /// <summary>
        /// R stops on a dataset with a single dose (no dose effect to draw).
        /// </summary>
        [Fact]
        public void FailingRIsReported()
        {
            string sRows = "";
            // Four rows: animals 1, 1, 2, 2 from i / 2 + 1; times 0, 7, 0, 7 from i % 2 * 7;
            // responses 9 to 12; every dose 0.
            for (int i = 0; i < 4; i++)
                sRows += string.Format("<Datarows><Animal>{0}</Animal><Dose>0</Dose><Time>{1}</Time><Response>{2}</Response></Datarows>", i / 2 + 1, i % 2 * 7, 9 + i);
            RScripting executor = new RScripting(newModel(ModelCoreTests.writeDax("tdonedose.dax", sRows)));
            Assert.False(executor.executeScript());
            Assert.Contains("exit code", executor.StdError);
        }

        [Fact]
        public void MissingRegistryKeyGivesConnectingToRMessage()
        {
            // The key must exist before the test, since its InstallPath is read here so the
            // finally block can write it back.
            RegistryKey rKey = Registry.LocalMachine.OpenSubKey(@"Software\R-core\R");
            string sPath = (string)rKey.GetValue("InstallPath");
            rKey.Close();
            // Deleting the whole R key makes the lookup of R fail; the finally block recreates the
            // key holding InstallPath alone.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\R-core\R");
            try
            {
                RScripting executor = new RScripting(newModel());
                Assert.False(executor.executeScript());
                Assert.Contains("connecting to R", executor.StdError);
            }
            finally
            {
                rKey = Registry.LocalMachine.CreateSubKey(@"Software\R-core\R");
                rKey.SetValue("InstallPath", sPath);
                rKey.Close();
            }
        }
    }
}

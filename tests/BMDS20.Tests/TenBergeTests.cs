/*
 * Exercises the ten Berge screen on a copy of its SysData settings file. openForm copies the file,
 * points it at a dataset, shows the screen and picks the columns. Tests then press its buttons by
 * name and read the files the run writes, through the screen's tenBerge object; a notice given in
 * place of a run is read from SbNotice.
 */
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using BMDS20;
using Xunit;

namespace BMDS20.Tests
{
    public class TenBergeTests
    {
        /// <summary>
        /// Shows the screen on a copy of SysData/tenBerge.xml set to the example dataset, with
        /// subjects, incidence, concentration and time and both main effects chosen.
        /// </summary>
        private static TenBergeFrm openForm(string sName, string sDax = "Data/tenberge_conc_time.dax")
        {
            // The home path's backslashes are swapped for slashes before XmlDocument loads and
            // saves through it.
            string sHome = CMiscellaneous.getBMDS_HOME().Replace('\\', '/');
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(sHome + "SysData/tenBerge.xml");
            // Only the first DATASET element is set. The copy is saved under Data as sName and the
            // screen is opened on it, so SysData/tenBerge.xml itself is left unchanged.
            xDoc.SelectSingleNode("//DATASET").InnerText = sHome + sDax;
            xDoc.Save(sHome + "Data/" + sName);
            TenBergeFrm oForm = new TenBergeFrm(sHome + "Data/" + sName);
            oForm.Show();
            string[,] aChoices = { { "NSUB", "N" }, { "INCD", "Dead" }, { "VAR1", "Conc" }, { "VAR2", "Time" } };
            for (int i = 0; i < aChoices.GetLength(0); i++)
                ((ComboBox)oForm.aColCtrl[aChoices[i, 0]]).SelectedItem = aChoices[i, 1];
            ((CheckBox)oForm.aColCtrl["EFFECT1"]).Checked = true;
            ((CheckBox)oForm.aColCtrl["EFFECT2"]).Checked = true;
            return oForm;
        }

        /// <summary>
        /// Controls.Find searches nested containers too; the first control with that name is
        /// clicked, and a missing name throws on the index.
        /// </summary>
        private static void click(TenBergeFrm oForm, string sButton)
        {
            ((Button)oForm.Controls.Find(sButton, true)[0]).PerformClick();
        }

        [Fact]
        public void SaveAndRunWriteSettingsBValuesAndTemplateCells()
        {
            using (TenBergeFrm oForm = openForm("tbtest.xml"))
            {
                click(oForm, "SaveButton");
                // Save writes the chosen VAR2 column into the copied settings file.
                Assert.Contains(">Time</VAR2>", File.ReadAllText(oForm.tenBerge.TenBergeFile));
                click(oForm, "RunButton");
                // Run writes B1 into the out file, and the same value to four decimals into C4 of
                // the plot template's cells file under SysData.
                Assert.Contains("B1 =   1.9623E+00", File.ReadAllText(oForm.tenBerge.OutFile));
                Assert.Contains("C4 = 1.9623", File.ReadAllText(CMiscellaneous.getBMDS_HOME() + "SysData\\tenBergePlotTemplate.xls.cells.txt"));
                click(oForm, "CloseButton");
                Assert.True(oForm.IsDisposed);
            }
        }

        /// <summary>
        /// Its empty value boxes must not keep the screen, or the main window, from closing.
        /// </summary>
        /// <summary>
        /// A third variable, Temp, is chosen without its main effect, and the products sit in
        /// slots 1 and 3.
        /// </summary>
        [Fact]
        public void RunWritesWholeLinesWhenEffectsOrProductsAreLeftOut()
        {
            string sDax = CMiscellaneous.getBMDS_HOME() + "Data\\tenberge_conc_time.dax";
            // Builds tenberge_temp.dax from the example dataset by putting a Temp element of 20
            // before every N element, so each row gets a Temp column with that one value.
            File.WriteAllText(sDax.Replace("conc_time", "temp"), File.ReadAllText(sDax.Replace('\\', '/')).Replace("<N>", "<Temp>20</Temp><N>"));
            using (TenBergeFrm oForm = openForm("tbskip.xml", "Data/tenberge_temp.dax"))
            {
                // Controls are found by name and set through Text, which works for text boxes as
                // well as combo boxes. Product slot 2 and Temp's main effect are left unset.
                string[,] aChoices = { { "VAR3", "Temp" }, { "PRODUCT1", "Conc" }, { "TERM1", "Time" }, { "PRODUCT3", "Time" }, { "TERM3", "Conc" },
                    { "CORRVALDOSE", "Conc" }, { "WDOSE1", "Time" }, { "VDOSE1", "10" }, { "WRESP1", "Conc" }, { "VRESP1", "300" }, { "WRESP2", "Time" }, { "VRESP2", "10" } };
                for (int i = 0; i < aChoices.GetLength(0); i++)
                    oForm.Controls.Find(aChoices[i, 0], true)[0].Text = aChoices[i, 1];
                ((CheckBox)oForm.Controls.Find("DOSERUN", true)[0]).Checked = true;
                ((CheckBox)oForm.Controls.Find("RESPRUN", true)[0]).Checked = true;
                click(oForm, "RunButton");
                // An empty SbNotice means the run gave no notice.
                Assert.Equal("", oForm.tenBerge.SbNotice);
                string[] aLines = File.ReadAllLines(oForm.tenBerge.DFile);
                // The checked lines are found relative to the line that is exactly dose; if there
                // is none, IndexOf gives -1 and the negative index below throws.
                int nDose = System.Array.IndexOf(aLines, "dose");
                // Pins the two lines just before the dose block and the four after it; whitespace
                // is trimmed only from the value lines.
                Assert.Equal(new[] { "2", "1 2 2 1" }, new[] { aLines[nDose - 3], aLines[nDose - 2] });
                Assert.Equal(new[] { "0.95 1 50 1 10", "response", "0.95 1 300 10", "graph/response" },
                    new[] { aLines[nDose + 1].Trim(), aLines[nDose + 2], aLines[nDose + 3].Trim(), aLines[nDose + 4] });
            }
        }

        [Fact]
        public void ColumnAfterAnUnsetOneIsAccepted()
        {
            using (TenBergeFrm oForm = openForm("tbgap.xml"))
            {
                ((ComboBox)oForm.aColCtrl["VAR2"]).SelectedIndex = -1;
                Control cVar3 = oForm.aColCtrl["VAR3"];
                ((ComboBox)cVar3).SelectedItem = "Time";
                CancelEventArgs e = new CancelEventArgs();
                // Reflection raises Validating on VAR3 as focus leaving would, and Cancel must
                // stay false.
                cVar3.GetType().GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cVar3, new object[] { e });
                Assert.False(e.Cancel);
            }
        }

        [Fact]
        public void MainWindowExitClosesScreen()
        {
            // No update check, so showing the window opens no message box.
            UpdateTests.setSetting("updateCheck", "Never");
            using (mainForm oMain = new mainForm())
            {
                oMain.Show();
                TenBergeFrm oForm = new TenBergeFrm(CMiscellaneous.getBMDS_HOME() + "SysData\\tenBerge.xml");
                oForm.MdiParent = oMain;
                oForm.Show();
                // As an MDI child, the screen is asked to close along with the main window;
                // IsDisposed is true only if no closing handler cancelled.
                oMain.Close();
                Assert.True(oMain.IsDisposed);
            }
        }

        [Fact]
        public void RunWithoutSubjectsColumnGivesNotice()
        {
            using (TenBergeFrm oForm = openForm("tbnosub.xml"))
            {
                ((ComboBox)oForm.aColCtrl["NSUB"]).SelectedItem = "";
                click(oForm, "RunButton");
                Assert.Equal("# of Subject and Incidence should not be empty.", oForm.tenBerge.SbNotice);
                Assert.False(File.Exists(oForm.tenBerge.DFile));
            }
        }
    }
}

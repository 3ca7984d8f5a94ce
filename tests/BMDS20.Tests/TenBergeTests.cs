using System.IO;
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
        private static TenBergeFrm openForm(string sName)
        {
            string sHome = CMiscellaneous.getBMDS_HOME().Replace('\\', '/');
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(sHome + "SysData/tenBerge.xml");
            xDoc.SelectSingleNode("//DATASET").InnerText = sHome + "Data/tenberge_conc_time.dax";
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
                Assert.Contains(">Time</VAR2>", File.ReadAllText(oForm.tenBerge.TenBergeFile));
                click(oForm, "RunButton");
                Assert.Contains("B1 =   1.9623E+00", File.ReadAllText(oForm.tenBerge.OutFile));
                Assert.Contains("C4 = 1.9623", File.ReadAllText(CMiscellaneous.getBMDS_HOME() + "SysData\\tenBergePlotTemplate.xls.cells.txt"));
                click(oForm, "CloseButton");
                Assert.True(oForm.IsDisposed);
            }
        }

        /// <summary>
        /// Its empty value boxes must not keep the screen, or the main window, from closing.
        /// </summary>
        [Fact]
        public void MainWindowExitClosesScreen()
        {
            UpdateTests.setSetting("updateCheck", "Never");
            using (mainForm oMain = new mainForm())
            {
                oMain.Show();
                TenBergeFrm oForm = new TenBergeFrm(CMiscellaneous.getBMDS_HOME() + "SysData\\tenBerge.xml");
                oForm.MdiParent = oMain;
                oForm.Show();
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

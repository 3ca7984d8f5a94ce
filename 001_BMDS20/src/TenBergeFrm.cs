using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace BMDS20
{
    /// <summary>
    /// The ten Berge analysis screen: a TB control for each option of the settings file, grouped
    /// by section, the columns offered from the chosen dataset; Save, Run and Close.
    /// </summary>
    public class TenBergeFrm : Form
    {
        private const string msAllSections = "Columns:Model:CalculatedDose:CalculatedResponse:RatioParameters";

        public CTenBerge tenBerge;
        public bool bInitialized = false, bDataChanged = false, bNewFile = false;
        public ErrorProvider errorProvider1 = new ErrorProvider();
        public Dictionary<string, Control> aColCtrl = new Dictionary<string, Control>();
        public Dictionary<string, Control> aProductCtrl = new Dictionary<string, Control>();
        public Dictionary<string, Control> aCalcDoseCtrl = new Dictionary<string, Control>();
        public Dictionary<string, Control> aCalcRespCtrl = new Dictionary<string, Control>();
        public Dictionary<string, Control> aMiscCtrl = new Dictionary<string, Control>();
        private TextBox noticeBox;

        public TenBergeFrm(string sTenBergeFile)
        {
            tenBerge = new CTenBerge(sTenBergeFile);
            bNewFile = !tenBerge.isDataFile();
            InitializeComponent();
            if (!bNewFile)
                loadData(tenBerge.DataFile);
            foreach (string sRun in new string[] { "DOSERUN", "RESPRUN", "RATIORUN" })
                enDisableGroups(sRun, tenBerge.optionVars[sRun].Value == "1");
            bInitialized = true;
            enDisableControls(true);
        }

        private void InitializeComponent()
        {
            // Misc and PRatios share aMiscCtrl, Columns and Transformations aColCtrl.
            Dictionary<string, Dictionary<string, Control>> aMaps = new Dictionary<string, Dictionary<string, Control>>
            {
                { "Misc", aMiscCtrl }, { "Columns", aColCtrl }, { "Transformations", aColCtrl }, { "Products", aProductCtrl },
                { "CalcDoses", aCalcDoseCtrl }, { "CalcResponses", aCalcRespCtrl }, { "PRatios", aMiscCtrl }
            };
            Dictionary<string, TableLayoutPanel> aTables = new Dictionary<string, TableLayoutPanel>();
            FlowLayoutPanel sectionPanel = new FlowLayoutPanel();
            sectionPanel.Dock = DockStyle.Fill;
            sectionPanel.AutoScroll = true;

            foreach (varInfo oVar in tenBerge.optionVars.Values)
            {
                if (!aTables.ContainsKey(oVar.Location))
                {
                    GroupBox sectionGroupBox = new GroupBox();
                    sectionGroupBox.Text = oVar.Location;
                    sectionGroupBox.Width = 270;
                    aTables[oVar.Location] = new TableLayoutPanel();
                    aTables[oVar.Location].ColumnCount = 2;
                    aTables[oVar.Location].ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
                    aTables[oVar.Location].ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
                    aTables[oVar.Location].RowCount = 0;
                    aTables[oVar.Location].Dock = DockStyle.Fill;
                    sectionGroupBox.Controls.Add(aTables[oVar.Location]);
                    sectionPanel.Controls.Add(sectionGroupBox);
                }

                Control oCtrl;
                if (oVar.DataType == "Boolean")
                    oCtrl = new TBchkBox(oVar.Name, oVar.Value, oVar.Caption, oVar.ToolTip, oVar.DataType, oVar.State, this);
                else if (oVar.DataType == "Column" || oVar.SelectOpt != "")
                {
                    // Column lists get the dataset's columns when it is loaded.
                    TBcboBox cbo_Temp = new TBcboBox(oVar.Name, oVar.Value, oVar.Caption, oVar.ToolTip, oVar.DataType, oVar.State, this);
                    cbo_Temp.Items.AddRange(oVar.createOptSelections());
                    cbo_Temp.SelectedItem = oVar.Value;
                    oCtrl = cbo_Temp;
                }
                else
                    oCtrl = new TBTxtBox(oVar.Name, oVar.Value, oVar.Caption, oVar.ToolTip, oVar.DataType, oVar.State, this);

                Label captionLabel = new Label();
                captionLabel.Text = oVar.Caption;
                captionLabel.Dock = DockStyle.Fill;
                TableLayoutPanel oTable = aTables[oVar.Location];
                oTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
                oTable.Controls.Add(captionLabel, 0, oTable.RowCount);
                oTable.Controls.Add(oCtrl, 1, oTable.RowCount++);
                oTable.Parent.Height = 26 * oTable.RowCount + 26;
                aMaps[oVar.Location].Add(oVar.Name, oCtrl);
            }

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 32;
            string[] aButtons = { "Data...", "Save", "Run", "Close" };
            EventHandler[] aHandlers = { dataButton_Click, saveButton_Click, runButton_Click, closeButton_Click };
            for (int i = 0; i < aButtons.Length; i++)
            {
                Button oButton = new Button();
                oButton.Name = aButtons[i].Trim('.') + "Button";
                oButton.Text = aButtons[i];
                oButton.Click += aHandlers[i];
                buttonPanel.Controls.Add(oButton);
            }

            noticeBox = new TextBox();
            noticeBox.Multiline = true;
            noticeBox.ReadOnly = true;
            noticeBox.ScrollBars = ScrollBars.Vertical;
            noticeBox.Dock = DockStyle.Bottom;
            noticeBox.Height = 110;

            Controls.Add(sectionPanel);
            Controls.Add(noticeBox);
            Controls.Add(buttonPanel);
            Text = "ten Berge - " + tenBerge.TenBergeFile;
            Size = new System.Drawing.Size(870, 540);
            FormClosing += new FormClosingEventHandler(TenBergeFrm_FormClosing);
        }

        /// <summary>
        /// Checks the named sections with tenBerge.isRunnable; the notice shows its SbNotice, which
        /// is empty unless bValidateAll.
        /// </summary>
        public bool validateTB(bool bValidateAll, string sValidateWhat)
        {
            bool bRV = tenBerge.isRunnable(bValidateAll, sValidateWhat);
            noticeBox.Text = tenBerge.SbNotice;
            return bRV;
        }

        /// <summary>
        /// Enables the transformation and main effect of each explanatory variable that is set,
        /// then validates the whole analysis.
        /// </summary>
        public void enDisableControls(bool bValidateAll)
        {
            for (int i = 1; i < 6; i++)
            {
                aColCtrl["TRANS" + i].Enabled = !String.IsNullOrEmpty(tenBerge.optionVars["VAR" + i].Value);
                aColCtrl["EFFECT" + i].Enabled = aColCtrl["TRANS" + i].Enabled;
            }
            validateTB(bValidateAll, msAllSections);
        }

        /// <summary>
        /// Enables or disables the section of a RUN check box; enabled, a control whose State holds
        /// it back waits for its chain (or its own value).
        /// </summary>
        public void enDisableGroups(string runName, bool bEnable)
        {
            foreach (Control oCtrl in aCalcDoseCtrl.Values.Concat(aCalcRespCtrl.Values).Concat(aMiscCtrl.Values))
            {
                varInfo oVar = tenBerge.optionVars[oCtrl.Name];
                if (oVar.Name != runName && oVar.Location == tenBerge.optionVars[runName].Location)
                    oCtrl.Enabled = bEnable && (oVar.State == "" || oVar.Value != "");
            }
        }

        /// <summary>
        /// The explanatory variables and product terms offer the columns that subjects and
        /// incidence did not take.
        /// </summary>
        public void updateCboSelections()
        {
            List<string> lstCols = tenBerge.getHeaderList().Where(s => s != tenBerge.optionVars["NSUB"].Value && s != tenBerge.optionVars["INCD"].Value).ToList();
            foreach (string sName in aColCtrl.Keys.Where(s => s.StartsWith("VAR")).Concat(aProductCtrl.Keys).ToList())
                fillCbo(sName, lstCols);
        }

        /// <summary>
        /// The dose, response and ratio column lists offer the variables whose main effect is
        /// checked.
        /// </summary>
        public void rePopCalcSelections()
        {
            List<string> lstVars = new List<string>();
            for (int i = 1; i < 6; i++)
                if (tenBerge.optionVars["EFFECT" + i].Value == "1" && tenBerge.optionVars["VAR" + i].Value != "")
                    lstVars.Add(tenBerge.optionVars["VAR" + i].Value);
            foreach (varInfo oVar in tenBerge.optionVars.Values.Where(v => v.DataType == "Column" && "CalcDoses:CalcResponses:PRatios".Contains(v.Location)).ToList())
                fillCbo(oVar.Name, lstVars);
        }

        /// <summary>
        /// A product term is built from the explanatory columns: says so in the notice when sVar
        /// is none of VAR1..VAR5.
        /// </summary>
        public bool findProductVarInCols(string sVar)
        {
            for (int i = 1; i < 6; i++)
                if (tenBerge.optionVars["VAR" + i].Value == sVar)
                    return true;
            if (sVar != "")
                noticeBox.Text = sVar + " is not an explanatory variable.";
            return false;
        }

        private void fillCbo(string sName, List<string> lstItems)
        {
            TBcboBox cbo_Temp = (TBcboBox)Controls.Find(sName, true)[0];
            cbo_Temp.Items.Clear();
            cbo_Temp.Items.Add("");
            cbo_Temp.Items.AddRange(lstItems.ToArray());
            cbo_Temp.SelectedItem = tenBerge.optionVars[sName].Value;
        }

        /// <summary>
        /// Reads the dataset into tenBerge.dataMap ("Header", then one entry per row) and offers
        /// its columns.
        /// </summary>
        private void loadData(string sDaxFile)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(sDaxFile);
            XmlNodeList xRows = xDoc.SelectNodes("/BMDSdata/Datarows");
            tenBerge.dataMap.Clear();
            tenBerge.dataMap["Header"] = xRows[0].ChildNodes.Cast<XmlNode>().Select(x => x.Name).ToList();
            for (int i = 0; i < xRows.Count; i++)
                tenBerge.dataMap[i.ToString()] = xRows[i].ChildNodes.Cast<XmlNode>().Select(x => x.InnerText).ToList();
            tenBerge.DataFile = sDaxFile;
            aMiscCtrl["DATASET"].Text = sDaxFile;
            fillCbo("NSUB", tenBerge.getHeaderList());
            fillCbo("INCD", tenBerge.getHeaderList());
            updateCboSelections();
            rePopCalcSelections();
        }

        private void dataButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Dataset (*.dax)|*.dax";
            openFileDialog.InitialDirectory = CMiscellaneous.convBS2Slash(CMiscellaneous.getPath4Type(eFileTypes.daxFile), new char[] { '\\' });
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                loadData(openFileDialog.FileName);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            try
            {
                tenBerge.saveTenBerge();
                bDataChanged = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Saving " + tenBerge.TenBergeFile);
            }
        }

        /// <summary>
        /// Writes the .(d), runs the engine on it and, when it wrote the .out, fills the plot
        /// template; the notice shows the .out.
        /// </summary>
        private void runButton_Click(object sender, EventArgs e)
        {
            if (!validateTB(true, msAllSections) || !tenBerge.DoDFile())
                return;
            try
            {
                File.Delete(tenBerge.OutFile);
                // runProgram quotes its file argument, so this passes two: the .(d) and the .out.
                CMiscellaneous.runProgram("TenBergeEngine.exe", tenBerge.DFile + "\" \"" + tenBerge.OutFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Running ten Berge");
                return;
            }
            noticeBox.Text = (File.Exists(tenBerge.OutFile) && tenBerge.doExcelTemplate()) ? File.ReadAllText(tenBerge.OutFile) : "No output: " + tenBerge.OutFile;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Mono validates every box of the screen when it or the main window closes, so a box its
        /// check refuses, such as an empty value, would keep both open. The screen closes anyway,
        /// and before the main window's own check when that one closes.
        /// </summary>
        private void TenBergeFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;
            if (e.CloseReason == CloseReason.MdiFormClosing)
                Dispose();
        }
    }
}

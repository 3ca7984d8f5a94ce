using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// The output window of a model run: the graph, the output values CoutParser reads from the
    /// .out that SysData\&lt;group&gt;.xml selects for export, and the .out text the base shows.
    /// </summary>
    public class graphOutForm : TextIOForm
    {
        private CBMDSModel moModel;
        public PictureBox pictureBox1;
        public DataGridView dataGridView1;

        public graphOutForm(CBMDSModel oModel, mainForm mForm) : base(oModel.OutFile)
        {
            moModel = oModel;
            SplitContainer splitContainer1 = new SplitContainer();
            splitContainer1.Dock = DockStyle.Fill;
            pictureBox1 = new PictureBox();
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.BackColor = Color.White;
            splitContainer1.Panel1.Controls.Add(pictureBox1);
            dataGridView1 = new DataGridView();
            dataGridView1.ReadOnly = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.ColumnHeadersVisible = false;
            dataGridView1.Dock = DockStyle.Top;
            dataGridView1.Height = 200;
            // The base's text box moves below the grid: the grid, added last, docks first.
            splitContainer1.Panel2.Controls.Add(Controls[0]);
            splitContainer1.Panel2.Controls.Add(dataGridView1);
            Controls.Add(splitContainer1);
            MdiParent = mForm;
            Text = "Output - " + oModel.OutFile;
        }

        /// <summary>
        /// Fills the window; false when the .out or the group's export list cannot be read. Each
        /// selected value is a row [description, value]; each selected table is a row with its
        /// sheet name followed by its rows.
        /// </summary>
        public bool InitVariables()
        {
            CoutParser oParser = new CoutParser(moModel);
            CSumryLookUp oLookUp = new CSumryLookUp();
            if (!oParser.getOutData2Array() || !oLookUp.initVars(moModel.GroupName) || !InitVariables(false))
                return false;
            dataGridView1.ColumnCount = 2;
            foreach (COutVars<string> oVar in oParser.adOutVar.Values)
            {
                locateRow locRow = oLookUp.getLocRow(oVar.CodeName);
                if (locRow == null || !locRow.Selected || string.IsNullOrEmpty(oVar.Value))
                    continue;
                if (oVar.DataType != "Array")
                    dataGridView1.Rows.Add(oVar.Desc, oVar.Value);
                else if (oParser.getArrVars(oVar.Desc) != null)
                {
                    dataGridView1.Rows.Add(oLookUp.SheetName(oVar.Desc));
                    foreach (List<string> lstRow in oParser.getArrVars(oVar.Desc))
                    {
                        dataGridView1.ColumnCount = Math.Max(dataGridView1.ColumnCount, lstRow.Count);
                        dataGridView1.Rows.Add(lstRow.ToArray());
                    }
                }
            }
            // Read into memory: the file stays free for the next run, and the path needs no mapping.
            if (File.Exists(moModel.GraphFile))
                pictureBox1.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(moModel.GraphFile)));
            return true;
        }
    }
}

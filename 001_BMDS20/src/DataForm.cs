using System;
using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Shows a dataset (.dax) in a read-only grid inside the main window.
    /// </summary>
    public class DataForm : Form
    {
        private string msDaxFile;
        public DataGridView dataGridView1;

        public DataForm(string sDaxFile, mainForm mForm)
        {
            msDaxFile = sDaxFile;
            dataGridView1 = new DataGridView();
            dataGridView1.ReadOnly = true;
            dataGridView1.Dock = DockStyle.Fill;
            Controls.Add(dataGridView1);
            MdiParent = mForm;
            Text = "Dataset - " + sDaxFile;
            Size = new Size(600, 400);
        }

        /// <summary>
        /// Loads the dataset; false when it has no rows or cannot be read.
        /// </summary>
        public bool InitVariables(bool bFlag)
        {
            try
            {
                return CMiscellaneous.fillGridFromDataset(msDaxFile, dataGridView1) > 0;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, string.Format("Error Opening {0}", msDaxFile));
                return false;
            }
        }
    }
}

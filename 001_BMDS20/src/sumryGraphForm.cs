using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Graphs in one scrolling window, each under its label.
    /// </summary>
    public class sumryGraphForm : Form
    {
        public sumryGraphForm(string sCaption)
        {
            Text = sCaption;
            Size = new Size(900, 700);
        }

        /// <summary>
        /// Rows are [label, image file, plot file or ""]; rows without an image are skipped.
        /// False when no image was shown.
        /// </summary>
        public bool InitVariables(string[,] aRows)
        {
            FlowLayoutPanel flPanel = new FlowLayoutPanel();
            flPanel.Dock = DockStyle.Fill;
            flPanel.AutoScroll = true;
            for (int i = 0; i < aRows.GetLength(0); i++)
            {
                if (string.IsNullOrEmpty(aRows[i, 1]))
                    continue;
                GroupBox groupBox = new GroupBox();
                groupBox.Text = aRows[i, 0];
                PictureBox pictureBox = new PictureBox();
                // An EMF is drawn into a half-size bitmap: Mono shows a metafile only that way
                using (Image oImage = Image.FromFile(aRows[i, 1]))
                    pictureBox.Image = new Bitmap(oImage, oImage.Width / 2, oImage.Height / 2);
                pictureBox.Size = pictureBox.Image.Size;
                pictureBox.Location = new Point(5, 18);
                groupBox.Size = new Size(pictureBox.Width + 10, pictureBox.Height + 25);
                groupBox.Controls.Add(pictureBox);
                flPanel.Controls.Add(groupBox);
            }
            Controls.Add(flPanel);
            return flPanel.Controls.Count > 0;
        }
    }
}

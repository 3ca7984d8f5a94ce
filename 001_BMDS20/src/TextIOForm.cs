using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// A text file shown in a window.
    /// </summary>
    public class TextIOForm : Form
    {
        private string msFile;

        public TextIOForm(string sFile)
        {
            msFile = sFile;
            Text = sFile;
            Size = new Size(700, 500);
        }

        /// <summary>
        /// Loads the file; bEdit lets the text be changed. False when the file cannot be read.
        /// </summary>
        public bool InitVariables(bool bEdit)
        {
            if (!File.Exists(msFile))
                return false;
            TextBox textBox = new TextBox();
            textBox.Multiline = true;
            textBox.ReadOnly = !bEdit;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.Dock = DockStyle.Fill;
            textBox.Font = new Font(FontFamily.GenericMonospace, 9F);
            textBox.Text = File.ReadAllText(msFile).Replace("\r\n", "\n").Replace("\n", "\r\n");
            Controls.Add(textBox);
            return true;
        }
    }
}

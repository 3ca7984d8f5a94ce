/*
 * Builds a read-only, monospaced, unwrapped text view of a file in the constructor, but reads the
 * file only when InitVariables is called. This lets a caller test the returned bool before showing
 * the window. The flag passed to InitVariables is not used.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Shows a text file, such as a model's .out, read-only.
    /// </summary>
    public class TextIOForm : Form
    {
        private string msFile;
        private TextBox textBox1;

        public TextIOForm(string sFile)
        {
            msFile = sFile;
            textBox1 = new TextBox();
            textBox1.Multiline = true;
            textBox1.ReadOnly = true;
            textBox1.ScrollBars = ScrollBars.Both;
            textBox1.WordWrap = false;
            textBox1.Font = new Font(FontFamily.GenericMonospace, 9F);
            textBox1.Dock = DockStyle.Fill;
            Controls.Add(textBox1);
            Text = sFile;
            Size = new Size(700, 500);
        }

        /// <summary>
        /// Loads the file; false when it cannot be read.
        /// </summary>
        public bool InitVariables(bool bFlag)
        {
            try
            {
                // Line endings are first folded to \n and then expanded to \r\n, because a
                // multiline TextBox breaks lines only at \r\n. For example, "a\nb\r\nc" becomes
                // "a\r\nb\r\nc" without doubling the existing pair.
                textBox1.Text = File.ReadAllText(msFile).Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
            catch (Exception e)
            {
                // A read error is shown with the file in the title and gives false instead of an
                // exception.
                MessageBox.Show(e.Message, string.Format("Error Opening {0}", msFile));
                return false;
            }
            return true;
        }
    }
}

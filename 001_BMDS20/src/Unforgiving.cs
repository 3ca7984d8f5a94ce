using System;
using System.Threading;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Last handler for exceptions no screen caught: shows the exception and lets the program go
    /// on.
    /// </summary>
    public class Unforgiving
    {
        public static void unexpectedExceptionMethod(object sender, ThreadExceptionEventArgs t)
        {
            MessageBox.Show(t.Exception.ToString(), "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

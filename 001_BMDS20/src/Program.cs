/*
 * Chooses between a console run and the Windows Forms interface. With at least one argument, only
 * the first is passed to CMiscellaneous.doConsoleRun and its result becomes the exit code; with
 * none, mainForm runs and the code is 0. ConsoleRun is true only while the console run is in
 * progress.
 */
using System;

using System.Windows.Forms;


namespace BMDS20
{
    static class Program
    {
        static private bool consoleRun = false;
        static public bool ConsoleRun
        {
            get { return consoleRun; }
            set { consoleRun = value; }
        }
        /// <summary>
        /// STAThread is required by Windows Forms, because the UI and its dialogs expect a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        static int Main(String[] args)
        {
            // add exception handler
             Application.ThreadException +=  new System.Threading.ThreadExceptionEventHandler(Unforgiving.unexpectedExceptionMethod);
             int nRet = 0;
            if (args.Length > 0)
            {
                
                // Set only for the duration of the console run, so other code can check it in the
                // meantime; it is cleared again before returning.
                ConsoleRun = true;
                nRet =  CMiscellaneous.doConsoleRun(args[0]);
                ConsoleRun = false;
            }
            else
            {
                ConsoleRun = false;
                // These visual settings must be applied before the first form is created and run.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new mainForm());
            }
            return (nRet);
        }
       
    }
}

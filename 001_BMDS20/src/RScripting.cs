/*
 * Finds R's Rscript executable through the registry, builds a hidden process start with redirected
 * output, and runs a BMDS model's R script, reporting failure through StdError. RScripting fills
 * its start info once, in the constructor through InitClass, which calls getRScriptExePath to set
 * exeFilename. executeScript then checks that setup, lets a toxicodiffusion model write its files,
 * starts Rscript and waits for it. WorkDir, Args and BUseShellExecute set after construction never
 * reach the start info. CsessionItem just holds four strings.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace BMDS20
{
    public class RScripting
    {
        #region Variables

        private ProcessStartInfo startInfo = new ProcessStartInfo();
        private Process rProc = new Process();

        private string stdError = "";
        private string exeFilename = "";
        private string workDir = "";
        private string args = "";

        private bool bRedirectStdOutput = true;
        private bool bUseShellExecute = false;

        private CBMDSModel bmdsModel = null;

        
        #endregion
        #region Constructor(s)

        /// <summary>
        /// A null model leaves bmdsModel null, so the script argument stays empty. A non-null model
        /// must be a CToxicoDiffusion, or the cast in InitClass throws InvalidCastException.
        /// </summary>
        public RScripting(CBMDSModel bModel)
        {
            if(bModel != null)
                bmdsModel = bModel;
            InitClass();
        }

        /// <summary>
        /// With no model the arguments stay empty, so executeScript stops at its first check.
        /// </summary>
        public RScripting()
        {
            InitClass();
        }
        #endregion
        #region Properties

        public string StdError
        {
            get { return stdError; }
            set { stdError = value; }
        }
        public bool BUseShellExecute1
        {
            get { return bUseShellExecute; }
            set { bUseShellExecute = value; }
        }

        public bool BUseShellExecute
        {
            get { return bUseShellExecute; }
            set { bUseShellExecute = value; }
        }

        public string ExeFilename
        {
            get { return exeFilename; }
            set { exeFilename = value; }
        }

        public string WorkDir
        {
            get { return workDir; }
            set { workDir = value; }
        }

        public string Args
        {
            get { return args; }
            set { args = value; }
        }
        

        private void InitClass()
        {
            char[] cBslash = { '\\' };

            // Starts stdError as null, so a run that ends with exit code 0 leaves it empty and
            // executeScript returns true.
            stdError = null;
         
            getRScriptExePath();

            startInfo.FileName = exeFilename;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The working directory is the BMDS home path plus "Data", passed through
            // CMiscellaneous.convBS2Slash like the R path.
            startInfo.WorkingDirectory = CMiscellaneous.convBS2Slash(CMiscellaneous.getBMDS_HOME() + @"Data",cBslash);

            // Quotes the script path so a path with spaces reaches Rscript as one argument.
            if (bmdsModel != null)
                startInfo.Arguments = "\"" + ((CToxicoDiffusion)bmdsModel).SRscript + "\"";
            else
                startInfo.Arguments = "";

            // bUseShellExecute is false here, which .NET requires for redirecting standard output;
            // with true, Start would throw.
            startInfo.UseShellExecute = bUseShellExecute;
            startInfo.RedirectStandardOutput = bRedirectStdOutput;
            startInfo.CreateNoWindow = true; // If true, create no window.  This removes window for r, specified windows style as hidden.
        }

        /// <summary>
        ///     getRScriptExePath
        /// </summary>
        /// <returns>string</returns>
        private string getRScriptExePath()
        {
            string sRPath;
            char[] cBslash = { '\\' };    

            // The machine-wide R key is tried first and the current user's key only when it is
            // missing.
            RegistryKey rKey = Registry.LocalMachine.OpenSubKey(@"Software\R-core\R", false);
            if (rKey != null)
            {
                sRPath = CMiscellaneous.convBS2Slash(Convert.ToString(rKey.GetValue("InstallPath")),cBslash);
 
            }
            else
            {
                rKey = Registry.CurrentUser.OpenSubKey(@"Software\R-core\R", false);
                // If neither key exists, rKey is null, GetValue is skipped, and
                // Convert.ToString(null) yields an empty string.
                sRPath = CMiscellaneous.convBS2Slash(Convert.ToString(rKey?.GetValue("InstallPath")),cBslash);   
            }           
            if (rKey != null) rKey.Close();

            // Prefers the i386 build, then x64. For example, InstallPath "C:/R" gives
            // "C:/R/bin/i386/Rscript.exe" when that file exists. The last fallback is not checked
            // here; executeScript's File.Exists test catches it.
            if (File.Exists(sRPath + @"/bin/i386/Rscript.exe"))
                exeFilename = sRPath + @"/bin/i386/Rscript.exe";
            else if (File.Exists(sRPath + @"/bin/x64/Rscript.exe"))
                exeFilename = sRPath + @"/bin/x64/Rscript.exe";
            else
                exeFilename = sRPath + @"/bin/Rscript.exe";

            // InitClass ignores this return value and uses only exeFilename.
            return sRPath;
        }
    
        /// <summary>
        /// Executes a program that reads a file and makes calls to fit the BMDS models
        /// </summary>
        public bool executeScript()
        {
            bool bReturn;

            // Each failed check sets stdError and returns false before any process starts.
            if (String.IsNullOrEmpty(startInfo.Arguments))
            {
                stdError = "R Script argument is empty";
                return false;
            }
            else if (String.IsNullOrEmpty(startInfo.FileName))
            {
                stdError = "Start Information for executable file is empty";
                return false;
            }
            else if (!File.Exists(exeFilename))
            {
                stdError = "Problem encountered connecting to R.\nPlease make sure you have correctly installed the latest version of R.";
                return false;
            }
	

		    // create model information
		    if( bmdsModel != null )
            {
			    // Matches the model name case-insensitively. DoDFile writes the model's files
			    // before executeModel runs; the log writer's contents are not read here.
			    if( bmdsModel.ModelName.ToLower().Contains("toxicodiffusion") )
                {
                    ErrorLogStringWriter logWriter = new ErrorLogStringWriter();
     				
				    // create all of the necessary files
				    ((CToxicoDiffusion)bmdsModel).DoDFile();
                    ((CToxicoDiffusion)bmdsModel).executeModel(ref logWriter);

			    }
		    }

		    bReturn = true;


            // Start the process
            rProc.StartInfo = startInfo;
            // Runs Rscript with the start info built in InitClass.
            rProc.Start();
            // The redirected output is read to its end, so R never blocks on a full pipe.
            if (startInfo.RedirectStandardOutput)
                rProc.StandardOutput.ReadToEnd();
	        // Waits only after standard output has been drained, so the exit code is ready to
	        // read.
	        rProc.WaitForExit();
            // A nonzero exit code is R's failure.
            if (rProc.ExitCode != 0)
                stdError = string.Format("R ended with exit code {0}.", rProc.ExitCode);

            // Returns false when stdError holds text, such as the exit-code message set above. R's
            // standard error stream itself is not read.
            if (!String.IsNullOrEmpty(stdError))
            {
                bReturn = false;
            }


            return bReturn;


        }
        
        #endregion
    }  // End class RScripting

    /// <summary>
    /// Holds the names of a session entry's group, model, dataset and option file, all set by the
    /// constructor.
    /// </summary>
    public class CsessionItem
    {
        #region Variables  
            private string group = "";
            private string model = "";
            private string dataset = "";
            private string optionfile = "";
        #endregion

        #region Properties
            public string Group
            {
                get { return group; }
                set { group = value; }
            }

            public string Model
            {
                get { return model; }
                set { model = value; }
            }

            public string Dataset
            {
                get { return dataset; }
                set { dataset = value; }
            }

            public string Optionfile
            {
                get { return optionfile; }
                set { optionfile = value; }
            }
        #endregion

        #region Constructor(s)
            public CsessionItem(string sGrp, string sMod, string sData, string sOpt)
            {
                group = sGrp;
                model = sMod;
                dataset = sData;
                optionfile = sOpt;
            }
        #endregion 

    }

}

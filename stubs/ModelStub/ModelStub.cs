// Stand-in for the numerical model programs (Power, Polynomial, Exponential, Probit,
// Rai_and_Van_Ryzin) and for their plotter.
//   ModelStub <file>.(d)  reads the model input file written by the group's DoDFile, fits
//                         response = intercept + slope * dose^power by weighted least squares,
//                         writes the .out (path on line 4) and <file>.002 (plot data); for
//                         Exponential also M<n><out name> and M<n><file>.002 per chosen MODn.
//   ModelStub <file>.002  writes <file>.plt, a gnuplot script of the data points and the fit.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace ModelStub
{
    public class CModelStub
    {
        static CultureInfo ci = CultureInfo.InvariantCulture;
        static string[] maRiskText = { "Absolute deviation from the control mean",
            "Estimated standard deviations from the control mean", "Relative deviation from the control mean",
            "Point value", "Relative deviation from the control mean" };
        static string msModel, msNotes, msDataFile;
        static bool mbQuantal;
        static int mnBmrt;
        static double mdBmr, mdConf, mdWithin, mdSd0;
        static double[] maDose, maResp, maWt;

        static int Main(string[] args)
        {
            // Paths from the project may hold backslashes.
            string sFile = args[0].Replace('\\', '/');
            if (sFile.EndsWith(".002", StringComparison.OrdinalIgnoreCase))
                doPlot(sFile);
            else
                doModel(sFile);
            return 0;
        }

        static string[] split(string sLine)
        {
            return sLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static double parse(string s)
        {
            return double.Parse(s, NumberStyles.Float, ci);
        }

        static string f(double d)
        {
            return d.ToString("G6", ci);
        }

        static bool isNumeric(string sLine)
        {
            double dDum;
            string[] aTok = split(sLine);
            foreach (string s in aTok)
                if (!double.TryParse(s, NumberStyles.Float, ci, out dDum))
                    return false;
            return aTok.Length > 0;
        }

        /// <summary>
        /// Lines 1-4: model name, user notes, data file, out file. Then option lines, the column
        /// names line and the numeric data rows at the end. The BMR line is the first later line
        /// "BMRT BMR CVAR COLEV" (BMRT 0..4, for quantal data 0 added and 1 extra risk; 0 &lt;
        /// COLEV &lt; 1); defaults are used without one.
        /// </summary>
        static void doModel(string sDFile)
        {
            string[] aLines = File.ReadAllLines(sDFile);
            msModel = aLines[0].Trim();
            msNotes = aLines[1].Trim().Replace(':', ' ').Replace('=', ' '); // keeps the parser off it
            msDataFile = aLines[2].Trim();
            string sOut = aLines[3].Trim().Replace('\\', '/');
            mbQuantal = Array.IndexOf(new string[] { "Power", "Polynomial", "Linear", "Hill" }, msModel) < 0
                && !msModel.Contains("Exponential");

            // The data block: numeric rows after the last line that is not numeric.
            int nHead = aLines.Length - 1;
            while (nHead > 4 && isNumeric(aLines[nHead]))
                nHead--;

            mnBmrt = 1;
            mdBmr = mbQuantal ? 0.1 : 1.0;
            mdConf = 0.95;
            for (int i = 4; i < nHead; i++)
            {
                string[] aTok = split(aLines[i]);
                int nType;
                double dConf;
                if (aTok.Length == 4 && int.TryParse(aTok[0], out nType) && nType >= 0 && nType <= 4
                    && double.TryParse(aTok[3], NumberStyles.Float, ci, out dConf) && dConf > 0 && dConf < 1)
                {
                    mnBmrt = nType;
                    mdBmr = parse(aTok[1]);
                    mdConf = dConf;
                    break;
                }
            }

            // Continuous: dose, N, mean, SD (summarized) or dose, response. Dichotomous and nested:
            // dose first, N second-last, incidence last.
            int nRows = aLines.Length - 1 - nHead;
            maDose = new double[nRows];
            maResp = new double[nRows];
            maWt = new double[nRows];
            mdWithin = 0;
            mdSd0 = double.NaN;
            for (int i = 0; i < nRows; i++)
            {
                string[] aTok = split(aLines[nHead + 1 + i]);
                int nCols = aTok.Length;
                maDose[i] = parse(aTok[0]);
                maWt[i] = 1;
                maResp[i] = parse(aTok[1]);
                if (mbQuantal)
                {
                    maWt[i] = parse(aTok[nCols - 2]);
                    maResp[i] = parse(aTok[nCols - 1]) / maWt[i];
                }
                else if (nCols == 4)
                {
                    maWt[i] = parse(aTok[1]);
                    maResp[i] = parse(aTok[2]);
                    double dSd = parse(aTok[3]);
                    mdWithin += (maWt[i] - 1) * dSd * dSd;
                    if (i == 0)
                        mdSd0 = dSd;
                }
            }

            string s002 = Path.ChangeExtension(sDFile, ".002");
            if (msModel.Contains("Exponential"))
            {
                // Line 5: "R N A MMMM range LOG EXACT", MMMM = the MOD2..MOD5 flags. M3 and M5 get a
                // free power, M2 and M4 a straight line.
                string sFlags = split(aLines[4])[3];
                for (int n = 2; n < 6; n++)
                    if (sFlags[n - 2] == '1')
                        fitAndWrite("Exponential M" + n, n == 3 || n == 5, variant(sOut, n), variant(s002, n));
            }
            fitAndWrite(msModel, msModel == "Power", sOut, s002);
        }

        static string variant(string sPath, int n)
        {
            return Path.Combine(Path.GetDirectoryName(sPath), "M" + n + Path.GetFileName(sPath));
        }

        /// <summary>
        /// Weighted least squares of response on dose^dK; returns intercept, slope, residual sum
        /// of squares, power, Sxx, sum of weights and the weighted mean response.
        /// </summary>
        static double[] fitLine(double dK)
        {
            double dW = 0, dX = 0, dY = 0, dSxx = 0, dSxy = 0, dRss = 0, dDx;
            for (int i = 0; i < maDose.Length; i++)
            {
                dW += maWt[i];
                dX += maWt[i] * Math.Pow(maDose[i], dK);
                dY += maWt[i] * maResp[i];
            }
            dX /= dW;
            dY /= dW;
            for (int i = 0; i < maDose.Length; i++)
            {
                dDx = Math.Pow(maDose[i], dK) - dX;
                dSxx += maWt[i] * dDx * dDx;
                dSxy += maWt[i] * dDx * (maResp[i] - dY);
            }
            double dB = dSxy / dSxx, dA = dY - dB * dX;
            for (int i = 0; i < maDose.Length; i++)
            {
                dDx = maResp[i] - dA - dB * Math.Pow(maDose[i], dK);
                dRss += maWt[i] * dDx * dDx;
            }
            return new double[] { dA, dB, dRss, dK, dSxx, dW, dY, dX };
        }

        /// <summary>
        /// Fits one model (bFreePower: the power giving the least residual sum of squares in 1..4,
        /// else 1), derives BMD and BMDL and writes the .out and the .002.
        /// </summary>
        static void fitAndWrite(string sName, bool bFreePower, string sOut, string s002)
        {
            double[] aFit = fitLine(1);
            for (double dTry = 1.05; bFreePower && dTry < 4.001; dTry += 0.05)
            {
                double[] aTry = fitLine(dTry);
                if (aTry[2] < aFit[2])
                    aFit = aTry;
            }
            double dA = aFit[0], dB = aFit[1], dK = aFit[3];
            // Residual variance: binomial for quantal data, else pooled within-group plus lack of fit.
            double dS2 = mbQuantal ? aFit[6] * (1 - aFit[6]) : (mdWithin + aFit[2]) / (aFit[5] - (bFreePower ? 3 : 2));
            double dSeB = Math.Sqrt(dS2 / aFit[4]);
            double dSeA = Math.Sqrt(dS2 * (1 / aFit[5] + aFit[7] * aFit[7] / aFit[4]));
            double dSd0 = double.IsNaN(mdSd0) ? Math.Sqrt(dS2) : mdSd0;

            // One-sided normal quantile of the confidence level (rational approximation).
            double dT = Math.Sqrt(-2 * Math.Log(1 - mdConf));
            double dZ = dT - (2.515517 + 0.802853 * dT + 0.010328 * dT * dT) / (1 + 1.432788 * dT + 0.189269 * dT * dT + 0.001308 * dT * dT * dT);

            // Change from the control response the BMR asks for; quantal data use added risk
            // (BMRT 0) or extra risk.
            double dDelta = mbQuantal ? (mnBmrt == 0 ? mdBmr : mdBmr * (1 - dA)) : mnBmrt == 0 ? mdBmr : mnBmrt == 1 ? mdBmr * dSd0 : mnBmrt == 3 ? mdBmr - dA : mdBmr * dA;
            dDelta = Math.Abs(dDelta);
            double dBmd = Math.Pow(dDelta / Math.Abs(dB), 1 / dK);
            double dBmdl = Math.Pow(dDelta / (Math.Abs(dB) + dZ * dSeB), 1 / dK);

            using (StreamWriter sw = new StreamWriter(sOut))
            {
                sw.WriteLine(" {0} Model (stand-in), weighted least squares fit of response on dose^power", sName);
                sw.WriteLine();
                sw.WriteLine(" User notes  {0}", msNotes);
                sw.WriteLine(" Data File: {0}", msDataFile);
                sw.WriteLine(" Plotting File: {0}", Path.ChangeExtension(s002, ".plt"));
                sw.WriteLine();
                sw.WriteLine("                 Parameter Estimates");
                sw.WriteLine();
                sw.WriteLine("   Variable        Estimate        Std. Err.");
                sw.WriteLine("   intercept       {0,-14}  {1}", f(dA), f(dSeA));
                sw.WriteLine("   slope           {0,-14}  {1}", f(dB), f(dSeB));
                sw.WriteLine("   power           {0,-14}  NA", f(dK));
                sw.WriteLine();
                sw.WriteLine(" Specified effect = {0}", f(mdBmr));
                sw.WriteLine(" Risk Type = {0}", mbQuantal ? (mnBmrt == 0 ? "Added risk" : "Extra risk") : maRiskText[mnBmrt]);
                sw.WriteLine(" Confidence level = {0}", f(mdConf));
                sw.WriteLine(" BMD = {0}", f(dBmd));
                sw.WriteLine(" BMDL = {0}", f(dBmdl));
            }

            // Plot data: tagged lines the plotter reads (D = data point, F = fitted curve).
            double dMax = 0;
            using (StreamWriter sw = new StreamWriter(s002))
            {
                sw.WriteLine("TITLE {0} Model (stand-in fit)", sName);
                sw.WriteLine("YLABEL {0}", mbQuantal ? "Fraction Affected" : "Response");
                for (int i = 0; i < maDose.Length; i++)
                {
                    sw.WriteLine("D {0} {1}", f(maDose[i]), f(maResp[i]));
                    dMax = Math.Max(dMax, maDose[i]);
                }
                for (int i = 0; i <= 50; i++)
                    sw.WriteLine("F {0} {1}", f(dMax * i / 50), f(dA + dB * Math.Pow(dMax * i / 50, dK)));
                if (dBmd <= dMax)
                    sw.WriteLine("BMD {0}", f(dBmd));
                if (dBmdl <= dMax)
                    sw.WriteLine("BMDL {0}", f(dBmdl));
            }
        }

        /// <summary>
        /// Turns a .002 into a gnuplot script beside it (.plt) with the data inline. It sets no
        /// terminal or output; the caller adds them.
        /// </summary>
        static void doPlot(string s002)
        {
            StringBuilder sbSet = new StringBuilder("set xlabel \"Dose\"\nset key left top\n");
            StringBuilder sbData = new StringBuilder("$data << EOD\n");
            StringBuilder sbFit = new StringBuilder("$fit << EOD\n");
            foreach (string sLine in File.ReadAllLines(s002))
            {
                int nPos = sLine.IndexOf(' ');
                string sTag = sLine.Substring(0, nPos), sRest = sLine.Substring(nPos + 1);
                if (sTag == "TITLE")
                    sbSet.AppendFormat("set title \"{0}\" noenhanced\n", sRest);
                else if (sTag == "YLABEL")
                    sbSet.AppendFormat("set ylabel \"{0}\"\n", sRest);
                else if (sTag == "D")
                    sbData.AppendLine(sRest);
                else if (sTag == "F")
                    sbFit.AppendLine(sRest);
                else // BMD, BMDL: dashed vertical line, its name at two heights so both show
                    sbSet.AppendFormat("set arrow from {0},graph 0 to {0},graph 1 nohead dt 2\nset label \"{1}\" at {0},graph {2} offset 0.5,0\n",
                        sRest, sTag, sTag == "BMD" ? "0.1" : "0.04");
            }
            File.WriteAllText(Path.ChangeExtension(s002, ".plt"), sbSet.ToString() + sbData + "EOD\n" + sbFit + "EOD\n"
                + "plot $data using 1:2 title \"Data\" with points pt 7, $fit using 1:2 title \"Fit\" with lines lw 2\n");
        }
    }
}

// Stands in for the ten Berge engine, an outside program that is not part of this project.
// Use: TenBergeEngine.exe <DFile> [OutFile]
// Reads the ".(d)" that CTenBerge.DoDFile writes and writes OutFile (by default DFile with ".(d)"
// replaced by ".out", as CTenBerge.OutFile derives it; pass it when the OUTFILE option names
// another file) with the lines "Bn = <12 chars>" that CTenBerge.doExcelTemplate reads.
// The fit: the observed fraction incidence / subjects of each row, made probit (model 1) or logit
// (model 2), regressed by weighted least squares on the checked main effects and the product terms,
// each variable transformed as the file says (1 ln, 2 reciprocal, 3 none). B0 is the intercept,
// B1..B5 belong to VAR1..VAR5 and B6..B8 to product terms 1..3; unused terms stay 0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TenBergeEngine
{
    class Program
    {
        static void Main(string[] args)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            string sOutFile = (args.Length > 1) ? args[1] : args[0].Replace(".(d)", ".out");
            string[] arrLines = File.ReadAllLines(args[0]);
            int n = int.Parse(arrLines[0].Trim());
            int nModeling = Array.IndexOf(arrLines, "modeling");

            // After n, the row count, the n VAR names and the NSUB and INCD names come the data
            // rows (VAR columns, then subjects, then incidence), up to the empty line before
            // "modeling".
            List<double[]> lRows = new List<double[]>();
            for (int i = n + 4; i < nModeling; i++)
            {
                if (arrLines[i].Trim().Length > 0)
                    lRows.Add(arrLines[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, ci)).ToArray());
            }

            // The modeling section is read as one stream of numbers: model, background, n
            // transformation codes, number of effects and their columns, number of products and
            // their column pairs. Its line breaks vary with the counts, so they are ignored.
            string[] arrTok = String.Join(" ", arrLines.Skip(nModeling + 1)).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int k = 0;
            int nModel = int.Parse(arrTok[k++]);
            double dBack;
            // The background, when a fraction, is taken off by Abbott's formula.
            if (!Double.TryParse(arrTok[k++], NumberStyles.Float, ci, out dBack) || dBack < 0 || dBack >= 1)
                dBack = 0;
            int[] arrTrans = new int[n];
            for (int i = 0; i < n; i++)
                arrTrans[i] = int.Parse(arrTok[k++]);
            int[] arrEff = new int[int.Parse(arrTok[k++])];
            for (int i = 0; i < arrEff.Length; i++)
                arrEff[i] = int.Parse(arrTok[k++]);
            int[] arrProd = new int[2 * int.Parse(arrTok[k++])];
            for (int i = 0; i < arrProd.Length; i++)
                arrProd[i] = int.Parse(arrTok[k++]);

            // Effects and products name 1-based columns of the data set, which the file does not
            // list. Effects are written in VAR order, so when every VAR is checked the i-th effect
            // is data column i; any other column number is taken as the data column itself.
            Dictionary<int, int> mapCol = new Dictionary<int, int>();
            if (arrEff.Length == n)
            {
                for (int i = 0; i < n; i++)
                    mapCol[arrEff[i]] = i;
            }
            Func<int, int> colOf = c => mapCol.ContainsKey(c) ? mapCol[c] : c - 1;
            Func<double[], int, double> valOf = (r, c) => (c >= n || arrTrans[c] == 3) ? r[c] : (arrTrans[c] == 2) ? 1 / r[c] : Math.Log(r[c]);

            // One regressor per term, with the B it fills.
            List<int> lB = new List<int> { 0 };
            List<Func<double[], double>> lX = new List<Func<double[], double>> { r => 1 };
            foreach (int e in arrEff)
            {
                int c = colOf(e);
                lB.Add(c + 1);
                lX.Add(r => valOf(r, c));
            }
            for (int i = 0; i < arrProd.Length; i += 2)
            {
                int c1 = colOf(arrProd[i]), c2 = colOf(arrProd[i + 1]);
                lB.Add(6 + i / 2);
                lX.Add(r => valOf(r, c1) * valOf(r, c2));
            }

            // Normal equations of the weighted fit (minimum chi-square weights). Rows whose terms
            // cannot be computed (ln 0 of a control group) are left out; fractions 0 and 1 are
            // moved half a subject inwards.
            int m = lX.Count, nUsed = 0;
            double[,] a = new double[m, m + 1];
            foreach (double[] r in lRows)
            {
                double dSub = r[r.Length - 2];
                double[] x = lX.Select(f => f(r)).ToArray();
                if (dSub <= 0 || x.Any(v => Double.IsNaN(v) || Double.IsInfinity(v)))
                    continue;
                double p = (r[r.Length - 1] / dSub - dBack) / (1 - dBack);
                p = Math.Min(Math.Max(p, 0.5 / dSub), 1 - 0.5 / dSub);
                double y, w;
                if (nModel == 1)
                {
                    y = probit(p);
                    w = dSub * Math.Exp(-y * y) / (2 * Math.PI * p * (1 - p));
                }
                else
                {
                    y = Math.Log(p / (1 - p));
                    w = dSub * p * (1 - p);
                }
                for (int i = 0; i < m; i++)
                {
                    for (int j = 0; j < m; j++)
                        a[i, j] += w * x[i] * x[j];
                    a[i, m] += w * x[i] * y;
                }
                nUsed++;
            }

            // Gauss-Jordan elimination with partial pivoting.
            for (int c = 0; c < m; c++)
            {
                int piv = c;
                for (int i = c + 1; i < m; i++)
                {
                    if (Math.Abs(a[i, c]) > Math.Abs(a[piv, c]))
                        piv = i;
                }
                for (int j = 0; j <= m; j++)
                {
                    double t = a[c, j];
                    a[c, j] = a[piv, j];
                    a[piv, j] = t;
                }
                for (int i = 0; i < m; i++)
                {
                    if (i == c)
                        continue;
                    double f = a[i, c] / a[c, c];
                    for (int j = c; j <= m; j++)
                        a[i, j] -= f * a[c, j];
                }
            }

            double[] arrB = new double[9];
            for (int i = 0; i < m; i++)
                arrB[lB[i]] = a[i, m] / a[i, i];

            // doExcelTemplate takes the 12 characters after "Bn = " from the trimmed line, so each
            // value is right-aligned in 12 characters (4 decimals keep 3-digit exponents within 12).
            using (StreamWriter sw = new StreamWriter(sOutFile))
            {
                sw.WriteLine("ten Berge fit, {0} model, {1} of {2} rows used", (nModel == 1) ? "probit" : "logit", nUsed, lRows.Count);
                for (int i = 0; i < 9; i++)
                    sw.WriteLine(String.Format(ci, "B{0} = {1,12:0.0000E+00}", i, arrB[i]));
            }
        }

        // Normal deviate of a fraction (Abramowitz and Stegun 26.2.23, error below 4.5e-4).
        static double probit(double p)
        {
            double t = Math.Sqrt(-2 * Math.Log(Math.Min(p, 1 - p)));
            double z = t - (2.515517 + 0.802853 * t + 0.010328 * t * t) / (1 + 1.432788 * t + 0.189269 * t * t + 0.001308 * t * t * t);
            return (p < 0.5) ? -z : z;
        }
    }
}

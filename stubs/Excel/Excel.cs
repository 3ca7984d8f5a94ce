// Stands in for Microsoft.Office.Interop.Excel, the COM interop assembly of Microsoft Excel, which
// cannot run here. Only the members CTenBerge.doExcelTemplate calls. Nothing is read from the
// workbook; every cell written and every axis scale set is appended as a line ("C3 = -6.0354",
// "Chart1 xlValue ScaleType = xlScaleLogarithmic") to "<workbook>.cells.txt" beside the opened
// workbook, started afresh at each Open.
using System;
using System.Globalization;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlWindows = 2 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2 }
    public enum XlAxisGroup { xlPrimary = 1 }
    public enum XlScaleType { xlScaleLogarithmic = -4133 }

    public class Application
    {
        public bool DisplayAlerts { get; set; }
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks
    {
        // Arguments after the file name (links, read-only, format, passwords, origin, ...) do not
        // matter to a list of cells.
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            string sCellFile = Filename + ".cells.txt";
            File.WriteAllText(sCellFile, "");
            return new Workbook(new Worksheet(sCellFile));
        }
    }

    public class Workbook
    {
        public Workbook(Worksheet oSheet)
        {
            ActiveSheet = oSheet;
        }

        public object ActiveSheet { get; }
    }

    public class Worksheet
    {
        private string msCellFile;

        public Worksheet(string sCellFile)
        {
            msCellFile = sCellFile;
            Range = new Range(this, "");
        }

        // worksheet.Range[Cell1, Cell2] goes through the indexer of this sheet-wide Range.
        public Range Range { get; }

        public ChartObjects ChartObjects(object Index)
        {
            return new ChartObjects(this);
        }

        // Each line is written at once, as nothing saves or closes the workbook.
        public void writeLine(string sLine)
        {
            File.AppendAllText(msCellFile, sLine + Environment.NewLine);
        }
    }

    public class Range
    {
        private Worksheet mSheet;
        private string msAddress;

        public Range(Worksheet oSheet, string sAddress)
        {
            mSheet = oSheet;
            msAddress = sAddress;
        }

        public Range this[object Cell1, object Cell2]
        {
            get { return new Range(mSheet, Cell1.ToString()); }
        }

        public object Value2
        {
            set { mSheet.writeLine(msAddress + " = " + Convert.ToString(value, CultureInfo.InvariantCulture)); }
        }
    }

    public class ChartObjects
    {
        private Worksheet mSheet;

        public ChartObjects(Worksheet oSheet)
        {
            mSheet = oSheet;
        }

        public ChartObject Item(object Index)
        {
            return new ChartObject(new Chart(mSheet, "Chart" + Index));
        }
    }

    public class ChartObject
    {
        public ChartObject(Chart oChart)
        {
            Chart = oChart;
        }

        public Chart Chart { get; }
    }

    public class Chart
    {
        private Worksheet mSheet;
        private string msName;

        public Chart(Worksheet oSheet, string sName)
        {
            mSheet = oSheet;
            msName = sName;
        }

        public object Axes(XlAxisType Type, XlAxisGroup AxisGroup)
        {
            return new Axis(mSheet, msName + " " + Type);
        }
    }

    public class Axis
    {
        private Worksheet mSheet;
        private string msName;

        public Axis(Worksheet oSheet, string sName)
        {
            mSheet = oSheet;
            msName = sName;
        }

        public XlScaleType ScaleType
        {
            set { mSheet.writeLine(msName + " ScaleType = " + value); }
        }
    }
}

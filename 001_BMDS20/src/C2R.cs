using System.Globalization;
using System.IO;
using System.Text;

namespace BMDS20
{
    /// <summary>
    /// Writes a settings file as one R expression, list(name = value, ...), that R's dget reads
    /// back as a named list; an info list opens a nested list.
    /// </summary>
    public class C2R
    {
        private StreamWriter mSw = null;
        private string msIndent = "";
        private string msSep = "";

        /// <summary>
        /// nIndent is the number of blanks before each item; the other two numbers are not used.
        /// </summary>
        public void open_r_file(string sFile, int nA, int nB, int nIndent)
        {
            mSw = new StreamWriter(sFile, false, Encoding.ASCII);
            msIndent = new string(' ', nIndent);
            mSw.Write("list(");
        }

        public void open_r_info_list(string sName)
        {
            mSw.Write("{0}\n{1}{2} = list(", msSep, msIndent, sName);
            msSep = "";
        }

        public void wrt_r_info_item(string sName, string sValue, string sType)
        {
            mSw.Write("{0}\n{1}{1}{2} = {3}", msSep, msIndent, sName, rValue(sValue, sType));
            msSep = ",";
        }

        /// <summary>
        /// Closes the info list and writes one more item after it.
        /// </summary>
        public void close_r_info_list(string sName, string sValue, string sType)
        {
            mSw.Write("),\n{0}{1} = {2}", msIndent, sName, rValue(sValue, sType));
        }

        public void close_r_file()
        {
            mSw.WriteLine(")");
            mSw.Close();
        }

        /// <summary>
        /// Booleans as TRUE/FALSE, numbers with '.', "Command" as a bare R expression, anything
        /// else as a quoted string.
        /// </summary>
        private string rValue(string sValue, string sType)
        {
            switch (sType)
            {
                case "Command":
                    return sValue;
                case "Boolean":
                    return (sValue == "1" || sValue == "TRUE") ? "TRUE" : "FALSE";
                case "Double":
                case "Float":
                case "Integer":
                    return sValue.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
                default:
                    return "\"" + sValue.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }
        }
    }
}

using System;
using System.IO;

namespace BMDS20
{
    /// <summary>
    /// Collects error messages of a run so they can be shown, or printed in a batch run, at once.
    /// </summary>
    public class ErrorLogStringWriter
    {
        private StringWriter mStrWriter = new StringWriter();
        private int mnProcessCount = 0;

        public ErrorLogStringWriter()
        {
        }

        public StringWriter StrWriter
        {
            get { return mStrWriter; }
        }

        public int ProcessCount
        {
            set { mnProcessCount = value; }
        }

        public void clearFields()
        {
            mStrWriter = new StringWriter();
            mnProcessCount = 0;
        }

        public void WriteString(string sMessage)
        {
            mStrWriter.WriteLine(sMessage);
        }
    }
}

/*
 * Exercises the model core through CMiscellaneous. It checks Power and Polynomial .(d) files
 * written from summarized and individual data, the validateDMap reports for a blank cell and a
 * repeated header, the output file name when the output folder setting ends in a backslash, the
 * null result for an unknown model name, and massageLine's handling of whitespace. writeDax is
 * public and static because the other test classes build their datasets through it too.
 */
using System.IO;
using BMDS20;
using Xunit;

namespace BMDS20.Tests
{
    public class ModelCoreTests
    {
        /// <summary>
        /// Writes a dataset into the program's Data folder and returns its path.
        /// </summary>
        public static string writeDax(string sName, string sRows)
        {
            // File.WriteAllText creates no folders, so the Data folder under the home folder must
            // already exist.
            string sFile = CMiscellaneous.getBMDS_HOME() + "Data\\" + sName;
            // Each Datarows element is one data row, and its child element names are the column
            // headers.
            File.WriteAllText(sFile, "<BMDSdata>" + sRows + "</BMDSdata>");
            return sFile;
        }

        /// <summary>
        /// Same steps as GroupTests.initModel, but it takes a dataset path already written and
        /// returns the .(d) file's lines.
        /// </summary>
        private static string[] runDFile(string sModel, string sDax)
        {
            CBMDSModel oModel = CMiscellaneous.createModel(sModel, sDax, "");
            ErrorLogStringWriter errLog = new ErrorLogStringWriter();
            Assert.True(oModel.InitVariables(errLog), errLog.StrWriter.ToString());
            Assert.True(oModel.DoDFile());
            return File.ReadAllLines(oModel.DFilePath);
        }

        [Fact]
        public void PowerWritesSummarizedDFile()
        {
            string sDax = writeDax("powtest.dax",
                "<Datarows><Dose>0</Dose><N>8</N><Mean>4.5</Mean><SD>0.9</SD></Datarows>" +
                "<Datarows><Dose>20</Dose><N>8</N><Mean>5.5</Mean><SD>1.1</SD></Datarows>" +
                "<Datarows><Dose>60</Dose><N>9</N><Mean>7.25</Mean><SD>1.3</SD></Datarows>");
            string[] aLines = runDFile("Power", sDax);
            Assert.Equal("Power", aLines[0]);
            Assert.EndsWith("pow_powtest_Setting.out", aLines[3]);
            Assert.Equal("1 3 0", aLines[4]);
            Assert.Equal("500 1e-08 1e-08 1 1 1 0 0", aLines[5]);
            Assert.Equal("1 1 1 0.95", aLines[6]);
            Assert.Equal("-9999 0 -9999 -9999 -9999", aLines[7]);
            Assert.Equal("Dose N Mean SD", aLines[10]);
            Assert.Equal(new[] { "0 8 4.5 0.9", "20 8 5.5 1.1", "60 9 7.25 1.3" }, new[] { aLines[11], aLines[12], aLines[13] });
            // Fourteen lines means the three data rows, at indices 11 to 13, end the file.
            Assert.Equal(14, aLines.Length);
        }

        [Fact]
        public void PolynomialWritesDegreeAndIndividualData()
        {
            string sDax = writeDax("plytest.dax",
                "<Datarows><Dose>0</Dose><Response>3</Response></Datarows>" +
                "<Datarows><Dose>10</Dose><Response>4.5</Response></Datarows>");
            string[] aLines = runDFile("Polynomial", sDax);
            Assert.Equal("2", aLines[4]);
            Assert.Equal("0 2 0", aLines[5]);
            // The header and the last row are located from the end, so the test does not depend on
            // how many lines come before the data.
            Assert.Equal("Dose Response", aLines[aLines.Length - 3]);
            Assert.Equal("10 4.5", aLines[aLines.Length - 1]);
        }

        [Fact]
        public void BlankCellOrRepeatedHeaderInMappedColumnsIsReported()
        {
            string sDax = writeDax("blanktest.dax",
                "<Datarows><Dose>0</Dose><Response>3</Response></Datarows>" +
                "<Datarows><Dose>10</Dose><Response></Response></Datarows>");
            CBMDSModel oModel = CMiscellaneous.createModel("Power", sDax, "");
            // InitVariables accepts the blank Response cell; the problem is reported only by
            // validateDMap.
            Assert.True(oModel.InitVariables(new ErrorLogStringWriter()));
            Assert.Contains("missing values", oModel.validateDMap().ToString());
            // a header repeated three times
            sDax = writeDax("repeattest.dax",
                "<Datarows><Dose>0</Dose><Dose>0</Dose><Dose>0</Dose><Response>3</Response></Datarows>" +
                "<Datarows><Dose>10</Dose><Dose>10</Dose><Dose>10</Dose><Response>4.5</Response></Datarows>");
            oModel = CMiscellaneous.createModel("Power", sDax, "");
            Assert.True(oModel.InitVariables(new ErrorLogStringWriter()));
            Assert.Contains("duplicate column name [Dose]", oModel.validateDMap().ToString());
        }

        [Fact]
        public void OutputFolderEndingInBackslashNamesOutAfterDFile()
        {
            // The setting ends in a backslash here, and the finally block restores the form
            // without one, so later tests see the usual value even if the assertion fails.
            UpdateTests.setSetting("sOutputPath", CMiscellaneous.getBMDS_HOME() + "Data\\");
            try
            {
                CBMDSModel oModel = CMiscellaneous.createModel("Power", writeDax("outpath.dax", "<Datarows><Dose>0</Dose><Response>3</Response></Datarows>"), "");
                // The pattern requires the .out file to sit directly in Data after a single
                // backslash, named pow_outpath_ followed by word characters.
                Assert.Matches(@"net48\\Data\\pow_outpath_\w+\.out$", oModel.OutFile);
            }
            finally
            {
                UpdateTests.setSetting("sOutputPath", CMiscellaneous.getBMDS_HOME() + "Data");
            }
        }

        [Fact]
        public void UnknownModelGivesNoModel()
        {
            Assert.Null(CMiscellaneous.createModel("NoSuchModel", "", ""));
        }

        [Fact]
        public void MassageLineJoinsColumnsWithTilde()
        {
            // The trimmed input "a b   c\td" keeps its first gap as one space, while the later run
            // of spaces and the tab each become one tilde, giving "a b~c~d".
            Assert.Equal("a b~c~d", CMiscellaneous.massageLine("  a b   c\td  "));
        }
    }
}

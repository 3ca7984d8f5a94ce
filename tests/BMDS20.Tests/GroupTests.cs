/*
 * Builds small dichotomous and nested dichotomous datasets on disk, initialises a model from each,
 * and checks three things: the group name the model reports, the layout of the .(d) file it
 * writes, and the incomplete-column message from validateDMap when a required column is absent.
 * Every test goes through initModel, so InitVariables has already succeeded before DoDFile or
 * validateDMap is called.
 */
using System.IO;
using BMDS20;
using Xunit;

namespace BMDS20.Tests
{
    public class GroupTests
    {
        /// <summary>
        /// Writes the rows with ModelCoreTests.writeDax and creates the model with an empty third
        /// argument; a failed InitVariables stops the test at once.
        /// </summary>
        private static CBMDSModel initModel(string sModel, string sDax, string sRows)
        {
            CBMDSModel oModel = CMiscellaneous.createModel(sModel, ModelCoreTests.writeDax(sDax, sRows), "");
            ErrorLogStringWriter errLog = new ErrorLogStringWriter();
            // The error log's text becomes the assertion message, so a failed initialisation shows
            // its reason.
            Assert.True(oModel.InitVariables(errLog), errLog.StrWriter.ToString());
            return oModel;
        }

        [Fact]
        public void ProbitWritesDichotomousDFile()
        {
            CBMDSModel oModel = initModel("Probit", "protest.dax",
                "<Datarows><Dose>0</Dose><N>20</N><Incidence>1</Incidence></Datarows>" +
                "<Datarows><Dose>50</Dose><N>20</N><Incidence>9</Incidence></Datarows>");
            Assert.Equal("Dichotomous", oModel.GroupName);
            Assert.True(oModel.DoDFile());
            string[] aLines = File.ReadAllLines(oModel.DFilePath);
            Assert.Equal("Probit", aLines[0]);
            Assert.EndsWith("pro_protest_ProbitSetting.out", aLines[3]);
            Assert.Equal(new[] { "2", "500 1e-08 1e-08 1 1", "1 0.1 0 0.95", "-9999 -9999", "0", "-9999 -9999" },
                new[] { aLines[4], aLines[5], aLines[6], aLines[7], aLines[8], aLines[9] });
            Assert.Equal(new[] { "Dose N Incidence", "0 20 1", "50 20 9" }, new[] { aLines[10], aLines[11], aLines[12] });
            // Thirteen lines means nothing follows the header at index 10 and the two data rows.
            Assert.Equal(13, aLines.Length);
        }

        [Fact]
        public void ProbitWithoutIncidenceOrPercentIsIncomplete()
        {
            // The count column is named Affected, so neither an Incidence nor a percent column is
            // mapped.
            CBMDSModel oModel = initModel("Probit", "pronoinc.dax", "<Datarows><Dose>0</Dose><N>20</N><Affected>1</Affected></Datarows>");
            Assert.Contains("Incomplete column assignment", oModel.validateDMap().ToString());
        }

        [Fact]
        public void RaiVRWritesNestedDFile()
        {
            CBMDSModel oModel = initModel("Rai_and_Van_Ryzin", "rvrtest.dax",
                "<Datarows><Dose>0</Dose><LSC>10</LSC><N>9</N><Incidence>0</Incidence></Datarows>" +
                "<Datarows><Dose>0</Dose><LSC>12</LSC><N>12</N><Incidence>1</Incidence></Datarows>" +
                "<Datarows><Dose>30</Dose><LSC>11</LSC><N>10</N><Incidence>4</Incidence></Datarows>");
            Assert.Equal("Nested_Dichotomous", oModel.GroupName);
            Assert.True(oModel.DoDFile());
            string[] aLines = File.ReadAllLines(oModel.DFilePath);
            Assert.Equal("Rai_and_Van_Ryzin", aLines[0]);
            Assert.Equal(new[] { "3 2 0", "500 1e-08 1e-08 1 1", "1 0.1 1 0.95", "-9999 -9999 -9999 -9999 -9999 -9999 -9999" },
                new[] { aLines[4], aLines[5], aLines[6], aLines[7] });
            Assert.Equal(new[] { "Dose LSC N Incidence", "0 10 9 0", "0 12 12 1", "30 11 10 4" },
                new[] { aLines[10], aLines[11], aLines[12], aLines[13] });
            // Fourteen lines means the header at index 10 and the three data rows end the file.
            Assert.Equal(14, aLines.Length);
        }

        [Fact]
        public void RaiVRWithoutLitterCovariateIsIncomplete()
        {
            // The rows lack the LSC column that the nested test above provides.
            CBMDSModel oModel = initModel("Rai_and_Van_Ryzin", "rvrnolsc.dax", "<Datarows><Dose>0</Dose><N>9</N><Incidence>0</Incidence></Datarows>");
            Assert.Contains("Incomplete column assignment", oModel.validateDMap().ToString());
        }
    }
}

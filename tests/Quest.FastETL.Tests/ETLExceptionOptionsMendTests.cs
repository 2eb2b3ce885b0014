/*
 * Two xUnit tests on ETLExceptionOptions: a new instance's OutputFolder is the Personal special
 * folder, and a decimal NumberErrorDefault survives ToXml then FromXml under de-DE, where 1.5 is
 * written "1,5". The thread's culture is saved first and restored in finally.
 */
using System.Globalization;
using System.Threading;
using Quest.FastETL;
using Xunit;

namespace Quest.FastETL.Tests
{
    public class ETLExceptionOptionsMendTests
    {
        [Fact]
        public void NewOptions_ExportToTheDocumentsFolder()
        {
            Assert.Equal(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), new ETLExceptionOptions().OutputFolder);
        }

        [Fact]
        public void NumberErrorDefault_SurvivesSaveAndLoadUnderCommaDecimalCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var options = new ETLExceptionOptions { NumberErrorDefault = 1.5M };

                // Both the write and the read run under the comma culture.
                ETLExceptionOptions back = ETLExceptionOptions.FromXml(ETLExceptionOptions.ToXml(options));

                Assert.Equal(1.5M, back.NumberErrorDefault);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}

/*
 * Round-trips migration options through an XML file. Each test changes a value on a default-filled
 * options object, saves it to a fresh temporary path, and loads the file into a second
 * default-filled object of the same mode. It then checks that the changed value was read back.
 */
using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class OptionsFileTests
    {
        private static string NewFile()
        {
            // A new GUID-named directory per call keeps each test's options file apart from files
            // of other runs.
            return Path.Combine(Path.GetTempPath(), "opts-" + Guid.NewGuid().ToString("N"), "options.xml");
        }

        private static CNS2OptionsMigration NewOptions(ManageModeInd mode)
        {
            var options = new CNS2OptionsMigration { InstanceType = new WhoUseIt(ApplicationInd.TOAD, mode, DBTypeInd.DB2) };
            // Defaults are loaded into the object's own PLSettings, so both the saved and the
            // loaded objects start from the same values.
            options.LoadDefaults(options.PLSettings);
            return options;
        }

        /// <summary>"Include special registers" turned off is still off once the options file is read back.</summary>
        [Fact]
        public void IncludeSpecialRegistersOff_ReadBackOff()
        {
            string file = NewFile();
            var saved = NewOptions(ManageModeInd.COMPARE);
            saved.PLSettings.SetOption(PlOptionIdx.IncludeSpecialRegisters, false);
            saved.SaveAs(file);

            // A new object, not the saved one, is checked, so the asserted values can only come
            // from the file.
            var loaded = NewOptions(ManageModeInd.COMPARE);
            loaded.LoadFrom(file);

            Assert.False(loaded.PLSettings.GetBoolean(PlOptionIdx.IncludeSpecialRegisters));
        }

        /// <summary>The publishing settings (report, script path, save script) are read back from the options file.</summary>
        [Fact]
        public void PublishSettings_ReadBack()
        {
            string file = NewFile();
            var saved = NewOptions(ManageModeInd.Publish);
            saved.GeneralPageOptions.MigrateExecutionOptions.GenerateReport = false;
            saved.GeneralPageOptions.MigrateExecutionOptions.SaveScript = false;
            // Both flags are set to false and the path to a relative name, so the test can tell
            // them from what was read back.
            saved.GeneralPageOptions.MigrateExecutionOptions.ScriptPath = "publish.sql";
            saved.SaveAs(file);

            var loaded = NewOptions(ManageModeInd.Publish);
            loaded.LoadFrom(file);

            MigrationExecutionOptions opts = loaded.GeneralPageOptions.MigrateExecutionOptions;
            Assert.False(opts.GenerateReport);
            Assert.False(opts.SaveScript);
            Assert.Equal("publish.sql", opts.ScriptPath);
        }
    }
}

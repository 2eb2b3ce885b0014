using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Tests;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class SavedFileTypesMendTests
    {
        private const string Ddl = "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);";

        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "saved-" + Guid.NewGuid().ToString("N") + extension);
        }

        private static string SaveProject(CNS2RootManager rm)
        {
            string project = TempFile(".prj");
            rm.SaveProject(project, new CNSProjectOptions { NoSnapshots = true, IncludeFilter = true, IncludeMapping = true, IncludePLSettings = true });
            return project;
        }

        /// <summary>
        /// A project keeps the wizard's options (its defaults and the objects it migrates) when it is opened again;
        /// a project whose options hold an object of a type outside the engine's values (a URI) is refused.
        /// </summary>
        [Fact]
        public void Project_SavedOptionsLoad_OtherTypeRefused()
        {
            var rm = DdlCompareTests.Load(Ddl, Ddl);
            new CNS2OptionsMigration().LoadDefaults(rm.PLSettings);
            rm.PLSettings.SetOption(PlOptionIdx.Migration_MigratedIDCollection, rm.SyncIdList.Cast<NodeId>().ToList());
            var loaded = new CNS2RootManager();
            loaded.LoadProject(SaveProject(rm), null);
            Assert.Equal(rm.SyncIdList.Cast<NodeId>().Count(), ((System.Collections.IList)loaded.PLSettings.GetOption(PlOptionIdx.Migration_MigratedIDCollection)).Count);

            rm.PLSettings.SetOption(PlOptionIdx.DB2TestPath, new Uri("http://example.com/db2test"));
            string other = SaveProject(rm);
            var e = Assert.Throws<FileLoadException>(() => new CNS2RootManager().LoadProject(other, null));
            Assert.IsType<SerializationException>(e.InnerException);
        }

        /// <summary>A mapping saved from the mapping page (its grid's list) loads again with its rows.</summary>
        [Fact]
        public void Mapping_SavedRowsLoadAgain()
        {
            var rm = DdlCompareTests.Load(Ddl, Ddl);
            NodeId schema = rm.SyncIdList.Cast<NodeId>().First().Parent;
            var rows = new BindingList<MappingItem> { new MappingItem { Source = schema, Target = schema, ObjType = SQLObject.Schema, Expanded = true } };
            rows[0].Owners.Add(schema);
            string file = TempFile(".mbin");
            using (var mapping = new MigrationMappingCtrl { RootManager = rm })
            {
                mapping.SaveProject(file, rows);
                var loaded = mapping.LoadProject(file);

                Assert.Equal(schema.Name, loaded.Single().Source.Name);
                Assert.Equal(schema.Name, loaded.Single().Owners.Single().Name);
                Assert.True(loaded.Single().Expanded);
            }
        }

        /// <summary>A mapping file that holds an object of another type (a URI) in place of its rows is refused (nothing loaded).</summary>
        [Fact]
        public void Mapping_OtherTypeInPlaceOfRows_Refused()
        {
            var rm = DdlCompareTests.Load(Ddl, Ddl);
            string file = TempFile(".mbin");
            using (var fs = File.Create(file))
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(fs, 55); // the mapping file format version the page writes
                formatter.Serialize(fs, rm.DBType);
                formatter.Serialize(fs, new Uri("http://example.com/mapping"));
            }
            using (var mapping = new MigrationMappingCtrl { RootManager = rm })
                Assert.Null(mapping.LoadProject(file));
        }
    }
}

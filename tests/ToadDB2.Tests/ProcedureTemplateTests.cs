/*
 * Round-trips procedure editor properties through a template file. Call reaches DB2BaseDoeForm
 * members by reflection. The test stores an external Java procedure with SetObjectProperties,
 * writes it with SerializeProperties, reads it back with DeserializeProperties, and fetches the
 * result with GetObjectProperties, so these calls must run in this order. The file is created in
 * the temp folder under a GUID name and deleted in the finally block.
 */
using System;
using System.IO;
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Doe.Procedure;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Procedure editor: a template saved and loaded again keeps its settings.</summary>
    public class ProcedureTemplateTests
    {
        /// <summary>
        /// The method is looked up on DB2BaseDoeForm with both public and non-public flags, so
        /// protected members can be called by name too.
        /// </summary>
        private static object Call(object form, string method, params object[] args)
        {
            return typeof(Quest.Toad.DB2.Doe.DB2BaseDoeForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(form, args);
        }

        [Fact]
        public void JavaProcedureTemplate_LoadedAgain_KeepsTheJavaParameterStyle()
        {
            var conn = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "SAMPLE", UserName = "db2inst1" });
            // The connection never reaches a server, so its version is written straight into
            // Connection's private _version field.
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("11.5.0"));
            // The "N" format gives 32 hex digits without dashes, so each run gets its own file
            // name.
            string file = Path.Combine(Path.GetTempPath(), "ProcedureTemplateTests_" + Guid.NewGuid().ToString("N") + ".xml");
            using (var form = new ProcedureForm { Connection = conn })
            {
                try
                {
                    // An external Java procedure, as the editor shows it, saved as a template ("Save template").
                    var properties = new ProcedureProperties(form) { ProcType = ProcedureProperties.ProcedureTypeEnum.EXTERNAL, Name = "PAYROLL" };
                    properties.ProcLanguage = ProcedureProperties.Language.JAVA;
                    properties.ParamStyleType = ProcedureProperties.ParamStyle.JAVA;
                    Call(form, "SetObjectProperties", properties);
                    Call(form, "SerializeProperties", file);

                    // "Load template" reads it back into the editor.
                    Call(form, "DeserializeProperties", file);
                    var loaded = (ProcedureProperties)Call(form, "GetObjectProperties");

                    // NotSame shows that the loaded object was rebuilt from the file and is not
                    // the instance passed in.
                    Assert.NotSame(properties, loaded);
                    Assert.Equal(ProcedureProperties.Language.JAVA, loaded.ProcLanguage);
                    Assert.Equal(ProcedureProperties.ParamStyle.JAVA, loaded.ParamStyleType);
                }
                finally { File.Delete(file); }
            }
        }
    }
}

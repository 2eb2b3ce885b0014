/*
 * Sends NativeOdbc diagnostics to DebugLogging under the "NativeOdbc" category, and can dump a
 * DataTable as DataSet XML.
 */
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Quest.Toad.SupportBundle;

namespace Quest.Toad.NativeOdbc {
    public static class Debug {
        public static void WriteLine(string msg) {
            DebugLogging.Debug("NativeOdbc", "{0}", msg);
        }

        public static void WriteDataTable(DataTable table) {
            DataSet ds = new DataSet();
            // DataTable.Add throws if the table already belongs to another DataSet. After a
            // successful add, the table stays attached to this new set.
            ds.Tables.Add(table);

            string xml = string.Empty;
            using (MemoryStream ms = new MemoryStream()) {
                using (TextWriter writer = new StreamWriter(ms)) {
                    XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
                    serializer.Serialize(writer, ds);
                    xml = Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            // An empty result is logged as a marker line, so a dump is never silently missing from
            // the log.
            if (string.IsNullOrEmpty(xml)) {
                WriteLine("xml is empty");
            } else {
                WriteLine(xml);
            }
        }

        public static  bool EnabledLogging {
            get { return DebugLogging.Logging; }
        }
    }
}

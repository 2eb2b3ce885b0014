/*
 * Checks DB2 object editors on z/OS against connections whose queries return an empty NAME table.
 * One test catches the modal warning an editor shows from its constructor: a WinForms timer ticks
 * inside the modal message loop, reads the box's private text and closes the box so construction
 * returns. Another test calls a property grid object's private PropertyFilter to see which
 * properties are shown.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Doe.AuxTable;
using Quest.Toad.DB2.Doe.TableZOS;
using Quest.Toad.DB2.Doe.TablespaceZOS;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The object editors' captions and property grids.</summary>
    public class DB2DoeMendTests
    {
        [Fact]
        public void HistogramAndServiceClassGroups_CarryTheirOwnCaptions()
        {
            Assert.Equal("Histogram Types", SQLObject.HistogramTemplate.GetGroupDisplayText());
            Assert.Equal("ServiceClass Types", SQLObject.ServiceClass.GetGroupDisplayText());
        }

        [Fact]
        public void OpeningANonAuxiliaryTable_WarnsWithItsName()
        {
            DB2AnsweringConnection.Start();
            // Every query gets a table with a NAME column and no rows.
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => DB2AnsweringConnection.Rows(new[] { "NAME" }));
            var table = new CNS2Table_ZOS();
            table.SetFullID(NodeId.Create("S1", SQLObject.Schema, "T1", SQLObject.Table));
            string warning = null;
            // The timer starts before the constructor, so it is already running when the modal box
            // opens.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a copy, so closing a form does not change the collection being
                    // walked.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        timer.Stop();
                        // msgbox_text is the box's private field holding its message.
                        warning = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        f.Close();
                    }
                };
                timer.Start();
                // This blocks while the box is modal and returns once the tick above closes it,
                // leaving warning set.
                new AuxTableProperties(table, conn);
            }

            Assert.Contains("S1.T1", warning);
        }

        [Fact]
        public void DatabaseTrlOfTheNamedDatabase_IsKept()
        {
            DB2AnsweringConnection.Start();
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => DB2AnsweringConnection.Rows(new[] { "NAME" }));
            var properties = new TablePropertiesZOS(conn) { Database = "DB1" };

            // Asked for its own database name, the object must keep a database locator named DB1
            // even though the queries return no rows.
            properties.SetDatabaseTrl(properties.Database);

            Assert.NotNull(properties.TrlDatabase);
            Assert.Equal("DB1", properties.TrlDatabase.Name);
        }

        [Fact]
        public void RangePartitionedTablespace_ShowsNumberOfPartitions()
        {
            DB2AnsweringConnection.Start();
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => DB2AnsweringConnection.Rows(new[] { "NAME" }));
            // The grid object is internal to the plug-in.
            var type = typeof(TablePropertiesZOS).Assembly.GetType("Quest.Toad.DB2.Doe.TablespaceZOS.TablespaceZOSProperties");
            // Created by reflection because the type is not public; the two false arguments are
            // passed as given.
            object properties = System.Activator.CreateInstance(type, conn, false, false);
            type.GetProperty("IsUniversalTS").SetValue(properties, true);
            type.GetProperty("UniversalTSType").SetValue(properties, UniversalTSTypeEnum.RangePart);

            // NumParts is shown for a range-partitioned universal tablespace and hidden once the
            // same object switches to partition by growth.
            Assert.True(Shown(properties, "NumParts"));
            type.GetProperty("UniversalTSType").SetValue(properties, UniversalTSTypeEnum.PartByGrowth);
            Assert.False(Shown(properties, "NumParts"));
        }

        private static bool Shown(object properties, string name)
        {
            // A name not among the properties gives a null descriptor, which is passed on as it
            // is.
            PropertyDescriptor property = TypeDescriptor.GetProperties(properties)[name];
            // Returns the private filter's answer for that descriptor; the tests read true as
            // shown.
            return (bool)properties.GetType().GetMethod("PropertyFilter", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(PropertyDescriptor) }, null).Invoke(properties, new object[] { property });
        }
    }
}

using System;
using Quest.Toad.Db;
using Quest.Toad.Images;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata.Trl.Database {
    /// <summary>
    /// Trl for Teradata Database.
    /// </summary>
    public sealed class DatabaseTrl : ObjectTrl, ITrlList {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseTrl"/> class.
        /// </summary>
        /// <param name="trl">Trl.</param>
        /// <param name="conn">Database connection.</param>
        public DatabaseTrl(string trl, IConnection conn)
            : base(trl, conn) {
            // The description is built from a new parser over the location string.
            TrlParser parser = new TrlParser(trl);
            Description = Global.GetString("Database {0}", parser.Schema);
        }

        /// <summary>
        /// Provide all its children trl.
        /// </summary>
        public override TrlCollection GetTrls() {
            // The info node is always first; then come tables, views, macros, procedures and
            // functions, in display order.
            TrlCollection trls = new TrlCollection(
                new DatabaseInfoTrl(Location + "/DATABASEINFO", Connection)
                );
            // Each list reuses the same location with only the object type changed, and each trl
            // takes its string at once, so setting Type in sequence is enough.
            TrlParser subTrlParser = new TrlParser(Location);

            //trl of tables
            subTrlParser.Type = "TABLE";
            trls.Add(new Quest.Toad.Teradata.Trl.Tables.TableListTrl(subTrlParser.ToString(), Connection));

            //trl of views
            subTrlParser.Type = "VIEW";
            trls.Add(new Quest.Toad.Teradata.Trl.Views.ViewListTrl(subTrlParser.ToString(), Connection));

            //trl of macros
            subTrlParser.Type = "MACRO";
            trls.Add(new Quest.Toad.Teradata.Trl.Macros.MacroListTrl(subTrlParser.ToString(), Connection));

            //trl of procedures
            subTrlParser.Type = "PROCEDURE";
            trls.Add(new Quest.Toad.Teradata.Trl.Procedures.ProcedureListTrl(subTrlParser.ToString(), Connection));

            //trl of functions
            subTrlParser.Type = "FUNCTION";
            trls.Add(new Quest.Toad.Teradata.Trl.Functions.FunctionListTrl(subTrlParser.ToString(), Connection));

            return trls;
        }

        /// <summary>
        /// The position in the image table used by Toad.
        /// </summary>
        public override int ImageIndex {
            get {
                int index = (int)CommonSchemaImages.Schema;
                return index;
            }
        }
    }
}

/*
 * Lists the server's built-in data types (rows with Metatype 'S', leaving out BINARY, VARBINARY
 * and BOOLEAN) from SysCat.Datatypes, and turns each result row into a BuiltinTypeTrl child node.
 * Init must run before any instance is built, because the constructor takes its query from the
 * static field that Init fills. The node uses image 323 for both the normal and the selected
 * state, and has no state image.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Gui.Resources;
using Quest.Toad.Dialogs.ComponentTypeInfoDialogs;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.BuiltinType
{
    public sealed class BuiltinTypeListTrl : SqlTrl, ITrlImages
    {
        readonly int imageIndex;

        /// <summary>
        /// Shared by all instances and null until Init runs; every constructor call copies it into
        /// Sql.
        /// </summary>
        private static Sql sqlBuiltinTypes;

        public static void Init()
        {
            sqlBuiltinTypes = new Sql(typeof(BuiltinTypeListTrl), "ShowBuiltinTypes", "Built-in types", strBuiltinTypes, "DB2", "8.1");
        }

        public BuiltinTypeListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlBuiltinTypes;
            // The query has no ? markers, so it takes an empty parameter array.
            Parameters = new object[0];
            imageIndex = 323;
        }
        public BuiltinTypeListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {}
        public override string Name
        {
            get { return Global.GetString("Built-in Types"); }
        }

        /// <summary>
        /// The catalog filter and ordering here match the single-type query in
        /// BuiltinTypePropertyTrl, which adds only a TypeName = ? test.
        /// </summary>
        static string strBuiltinTypes = @"select dt.TypeName, dt.TypeSchema, dt.Length, dt.Remarks, dt.SourceTypeID from SysCat.Datatypes dt where Metatype = 'S' and dt.typename not in ('BINARY', 'VARBINARY', 'BOOLEAN')order by TypeName " + 
				" for fetch only with UR";

        protected override ITrl CreateTrl(FastRow row)
        {
            // Column 0 is TypeName; trailing blanks are trimmed before encoding, so the child
            // location is, e.g., this.Location + "/" + the encoded "INTEGER".
            return new BuiltinTypeTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), this.Connection);
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }

        public int StateImageIndex
        {
            // -1 means this node shows no state image.
            get { return -1; }
        }

        #endregion
    }
}

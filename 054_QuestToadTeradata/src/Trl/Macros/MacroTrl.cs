using System;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Db;


namespace Quest.Toad.Teradata.Trl.Macros {
    /// <summary>
    /// define a macro trl.
    /// </summary>
    public sealed class MacroTrl : ObjectTrl, ITrlSource, ITrlDrop, ITrlColumnList {

        /// <summary>
        /// construct a macro trl.
        /// </summary>
        public MacroTrl(string location, IConnection conn) : base(location, conn) {
            // The macro's schema and object name both come from the parsed location, so a location
            // without them yields an empty description and name.
            Description = Quest.Toad.Util.Global.GetString("View {0}.{1}", Parser.Schema, Parser.DatabaseObject);
            Name = Parser.DatabaseObject;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Init() { }

        /// <summary>
        /// the position in the image table used by Toad.
        /// </summary>
        public override int ImageIndex {
            get {
                int index = (int)Quest.Toad.Images.MacroImages.Macro;
                return index;
            }
        }

        /// <summary>
        /// all trl of the current trl.
        /// </summary>
        public override TrlCollection GetTrls() {
            // Parameters are listed before the script, and that order is the order of the child
            // nodes under the macro.
            TrlCollection trls = new TrlCollection(
                new MacroParamListTrl(Location + "/PARAMS", Connection),
                new MacroScriptTrl(Location + "/SCRIPT", Connection)
                );
            return trls;
        }

        /// <summary>
        ///  Source of the macro.
        /// </summary>
        /// <see>ITrlSource Interface</see>
        public string Source {
            get {
                // A fresh script trl is built on every read, so each access runs the script query
                // again rather than reusing a cached result.
                MacroScriptTrl trl = new MacroScriptTrl(Location + "/SCRIPT", Connection);
                return trl.Source;
            }
        }
		
		/// <summary>
		/// The recreate source.
		/// </summary>
		/// <see>ITrlSource Interface</see>
		public string RecreateSource {
			get { return Source; }
		}

		/// <summary>
		/// Comment of the macro.
		/// </summary>
		/// <see>ITrlSource Interface</see>
		public string Comment {
			get { return Description; }
		}

        /// <summary>
        /// Generate drop sql.
        /// </summary>
        public string GetDropSql(object options) {
            // Embedded double quotes are doubled so a name such as a"b becomes "a""b" and stays
            // one quoted identifier.
            string sql = string.Format("DROP MACRO \"{0}\".\"{1}\";",
                Parser.Schema.Replace("\"", "\"\""), Parser.DatabaseObject.Replace("\"", "\"\""));
            return sql;
        }

        /// <summary>
        /// Get the children of this item that need to be deleted prior to deleting this
        /// item.
        /// </summary>
        /// <param name="options">Drop options.</param>
        public ITrl[] GetDropExtraTrls(object options) {
            // Null means no child objects have to be dropped before the macro itself.
            return null;
        }

        /// <summary>
        /// Get all column trls.
        /// </summary>
        public TrlCollection GetColumnTrls() {
            // Macro parameters stand in as the column list, read through a new parameter list trl
            // each time.
            MacroParamListTrl trl = new MacroParamListTrl(Location + "/PARAMS", Connection);
            return trl.GetTrls();
        }
    }
}

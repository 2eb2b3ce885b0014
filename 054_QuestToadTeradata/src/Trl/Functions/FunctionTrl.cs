using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Teradata.Trl.Utils;

namespace Quest.Toad.Teradata.Trl.Functions {
    /// <summary>
    /// define a function trl.
    /// </summary>
    public sealed class FunctionTrl : ObjectTrl, ITrlSource, ITrlDrop, ITrlColumnList {
        private string functionName;

        private string specificName;

        /// <summary>
        /// construct a function trl.
        /// </summary>
        /// <param name="location">Location.</param>
        /// <param name="conn">conn.</param>
        public FunctionTrl(string location, IConnection conn)
            : base(location, conn) {
            // The parts after the object name hold the function name and then the type, as
            // FunctionListTrl builds them.
            string[] parts = Parser.Extra;
            functionName = string.Empty;
            ConvertUtils.FunctionType type = ConvertUtils.FunctionType.Unknown;
            if (parts != null) {
                if (parts.Length != 0) {
                    functionName = parts[0];
                }

                if (parts.Length > 1) {
                    // The type is parsed without regard to case, and an unknown name throws; type
                    // is assigned but not read later in this constructor.
                    type = (ConvertUtils.FunctionType)Enum.Parse(typeof(ConvertUtils.FunctionType), parts[1], true);
                }
            }

            Description = Global.GetString("Function {0} ({1})", functionName, Parser.DatabaseObject);
            specificName = Parser.DatabaseObject;
            base.Name = Parser.DatabaseObject;
        }

        /// <summary>
        /// the position in the image table used by Toad.
        /// </summary>
        public override int ImageIndex {
            get {
                int index = (int)Common.BaseImages.Functions;
                return index;
            }
        }

        /// <summary>
        /// all trl of the current trl.
        /// </summary>
        public override TrlCollection GetTrls() {
            TrlCollection trls = new TrlCollection(
                new FunctionPropertiesTrl(Location + "/PROPERTIES", Connection),
                new FunctionParamListTrl(Location + "/PARAMS", Connection),
                new FunctionScriptTrl(Location + "/SCRIPT", Connection));
            return trls;
        }

        /// <summary>
        ///  Source of the function.
        /// </summary>
        /// <see>ITrlSource Interface</see>
        public string Source {
            get {
                // The function source is empty; its DDL comes from the script child instead.
                return string.Empty;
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
		/// Comment of the function.
		/// </summary>
		/// <see>ITrlSource Interface</see>
		public string Comment {
			get { return Description; }
		}

        /// <summary>
        /// Generate drop sql.
        /// </summary>
        public string GetDropSql(object options) {
            // Functions are dropped by their specific name, which tells overloads apart, with
            // quotes doubled as for macros.
            string sql = string.Format("DROP SPECIFIC FUNCTION \"{0}\".\"{1}\";",
                Parser.Schema.Replace("\"", "\"\""), Parser.DatabaseObject.Replace("\"", "\"\""));
            return sql;
        }

        /// <summary>
        /// Get the children of this item that need to be deleted prior to deleting this
        /// item.
        /// </summary>
        /// <param name="options">Drop options.</param>
        public ITrl[] GetDropExtraTrls(object options) {
            return null;
        }

        /// <summary>
        /// Get all column trls.
        /// </summary>
        public TrlCollection GetColumnTrls() {
            FunctionParamListTrl trl = new FunctionParamListTrl(Location + "/PARAMS", Connection);
            return trl.GetTrls();
        }

        /// <summary>
        /// Gets the name of this TRL.
        /// </summary>
        /// <value>The methods name.</value>
        public override string Name {
            get {
                // This assumes functionName is not null; the constructor sets it to empty at the
                // least.
                if (string.IsNullOrEmpty(functionName.Trim())) {
                    return base.Name;
                }
                // For example, function ADD1 with specific name ADD1_INT shows as "ADD1
                // (ADD1_INT)".
                string name = string.Format("{0} ({1})", functionName, base.Name);
                return name;
            }
            set {
                // The setter takes the same "name (specific)" form that the getter gives back.
                parseName(value);
            }
        }

        /// <summary>
        /// Parse the function name and the specific name from the value passed in.
        /// </summary>
        /// <param name="value">the full string with both function name and specific name. Same value of the name property</param>
        private void parseName(string value) {
            string str = value.Trim();
            // A value starting with "(" or holding no parenthesis is ignored and changes nothing.
            int indexFirstSemi = str.IndexOf("(");
            if (indexFirstSemi > 0) {
                functionName = str.Substring(0, indexFirstSemi).Trim();
                if (str[str.Length - 1] == ')') {
                    // The length leaves out the closing parenthesis, so "F (S)" gives S; a value
                    // with no trailing ")" changes only functionName.
                    specificName = str.Substring(indexFirstSemi + 1, str.Length - indexFirstSemi - 2);
                    base.Name = specificName;
                    return;
                }
            }
        }
    }
}

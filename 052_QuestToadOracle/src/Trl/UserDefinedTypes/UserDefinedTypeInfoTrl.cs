/*
 * Fetches the properties of one Oracle user-defined type for a property view. Init registers four
 * query texts that cover two version tags and the DBA and non-DBA cases. Every text returns the
 * same fourteen display columns in the same order, so the view gets one shape whichever text runs.
 * The constructor binds the type's owner and name from its URI, Show hands the node to a property
 * view control, and fetched data is wrapped in a live cache.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    public sealed class UserDefinedTypeInfoTrl : SqlTrl, ITrlShowExtended
    {
        /// <summary>
        /// Shared by all instances; it holds no query text until Init adds the four variants.
        /// </summary>
        private static Sql UserDefinedTypeInfoSql = new Sql(typeof(UserDefinedTypeInfoTrl), "UserDefinedTypeInfo", "Get information for an User Defined Type");

        /// <summary>
        /// Reads SYS.DBA_TYPES and includes FINAL, INSTANTIABLE, the SUPERTYPE_ columns and the
        /// LOCAL_ counts next to the basic attribute and method counts.
        /// </summary>
        private static string SelectTextDBA9i = @"SELECT OWNER as ""Schema"", TYPE_NAME as ""Name"", " +
            @"TYPECODE as ""Object/Collection"", " +
            @"ATTRIBUTES as ""# Attribs"", " +
            @"METHODS as ""# Methods"", " +
            @"PREDEFINED as ""Predefined"", " +
            @"INCOMPLETE as ""Incomplete"", " +
            @"FINAL as ""Final"", " +
            @"INSTANTIABLE as ""Instantiable"", " +
            @"SUPERTYPE_OWNER as ""Super Type Owner"", " +
            @"SUPERTYPE_NAME as ""Super Type Name"", " +
            @"LOCAL_ATTRIBUTES as ""# Local Attribs"", " +
            @"LOCAL_METHODS as ""# Local Methods"", " +
            @"RAWTONHEX(TYPE_OID) as ""OID"" " +
            @"FROM SYS.DBA_TYPES " +
            @"WHERE OWNER = :f1 AND TYPE_NAME = :f2";

        /// <summary>
        /// Same columns and aliases as the DBA 9.0 text, but it reads SYS.ALL_TYPES and is
        /// registered for NONDBA.
        /// </summary>
        private static string SelectTextUser9i = @"SELECT OWNER as ""Schema"", TYPE_NAME as ""Name"", " +
            @"TYPECODE as ""Object/Collection"", " +
            @"ATTRIBUTES as ""# Attribs"", " +
            @"METHODS as ""# Methods"", " +
            @"PREDEFINED as ""Predefined"", " +
            @"INCOMPLETE as ""Incomplete"", " +
            @"FINAL as ""Final"", " +
            @"INSTANTIABLE as ""Instantiable"", " +
            @"SUPERTYPE_OWNER as ""Super Type Owner"", " +
            @"SUPERTYPE_NAME as ""Super Type Name"", " +
            @"LOCAL_ATTRIBUTES as ""# Local Attribs"", " +
            @"LOCAL_METHODS as ""# Local Methods"", " +
            @"RAWTONHEX(TYPE_OID) as ""OID"" " +
            @"FROM SYS.ALL_TYPES " +
            @"WHERE OWNER = :f1 AND TYPE_NAME = :f2";

        /// <summary>
        /// Selects NULL literals under the labels from Final through # Local Methods instead of
        /// reading those columns. This keeps the same fourteen columns as the 9.0 texts.
        /// </summary>
        private static string SelectTextDBA8i = @"SELECT OWNER as ""Schema"", TYPE_NAME as ""Name"", " +
            @"TYPECODE as ""Object/Collection"", " +
            @"ATTRIBUTES as ""# Attribs"", " +
            @"METHODS as ""# Methods"", " +
            @"PREDEFINED as ""Predefined"", " +
            @"INCOMPLETE as ""Incomplete"", " +
            @"NULL as ""Final"", " +
            @"NULL as ""Instantiable"", " +
            @"NULL as ""Super Type Owner"", " +
            @"NULL as ""Super Type Name"", " +
            @"NULL as ""# Local Attribs"", " +
            @"NULL as ""# Local Methods"", " +
            @"RAWTOHEX(TYPE_OID) as ""OID"" " +
            @"FROM SYS.DBA_TYPES " +
            @"WHERE OWNER = :f1 AND TYPE_NAME = :f2";

        /// <summary>
        /// Reads SYS.ALL_TYPES for the NONDBA case under the 8.1 tag and selects the real columns
        /// rather than NULL literals.
        /// </summary>
        private static string SelectTextUser8i = @"SELECT OWNER as ""Schema"", TYPE_NAME as ""Name"", " +
            @"TYPECODE as ""Object/Collection"", " +
            @"ATTRIBUTES as ""# Attribs"", " +
            @"METHODS as ""# Methods"", " +
            @"PREDEFINED as ""Predefined"", " +
            @"INCOMPLETE as ""Incomplete"", " +
            @"FINAL as ""Final"", " +
            @"INSTANTIABLE as ""Instantiable"", " +
            @"SUPERTYPE_OWNER as ""Super Type Owner"", " +
            @"SUPERTYPE_NAME as ""Super Type Name"", " +
            @"LOCAL_ATTRIBUTES as ""# Local Attribs"", " +
            @"LOCAL_METHODS as ""# Local Methods"", " +
            @"RAWTONHEX(TYPE_OID) as ""OID"" " +
            @"FROM SYS.ALL_TYPES " +
            @"WHERE OWNER = :f1 AND TYPE_NAME = :f2";

        public UserDefinedTypeInfoTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = UserDefinedTypeInfoSql;
            TrlParser trlParser = new TrlParser(uri);
            // :f1 takes the schema and :f2 the type name, both parsed from the URI.
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            Name = Global.GetString("Properties");
        }

        /// <summary>
        /// Adds two texts per version tag, one per privilege case, passing the product, tag and
        /// privilege strings to Sql.Add as they stand.
        /// </summary>
        public static void Init()
        {
            UserDefinedTypeInfoSql.Add(SelectTextUser9i, "Oracle", "9.0", "NONDBA");
            UserDefinedTypeInfoSql.Add(SelectTextDBA9i, "Oracle", "9.0", "DBA");
            UserDefinedTypeInfoSql.Add(SelectTextUser8i, "Oracle", "8.1", "NONDBA");
            UserDefinedTypeInfoSql.Add(SelectTextDBA8i, "Oracle", "8.1", "DBA");
        }

        /// <summary>
        /// Unlike the grid-based sibling nodes, it gets its control from
        /// BasePropertyViewControl.CheckControl, passing the previous control, and then points that
        /// control at this node.
        /// </summary>
        public Control Show(Control previous)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;
            return control;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        /// <summary>
        /// Wraps fetched data in a DBObjectLiveCache bound to this node.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }

}

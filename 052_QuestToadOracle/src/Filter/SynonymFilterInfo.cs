/*
 * Describes the filter for an Oracle synonym list. It holds the synonym name column plus three
 * string sub-filters for the target owner, the target table and the database link, each bound to a
 * column whose second form is lower-cased. The copy constructor, Clone and Equals cover the same
 * three fields.
 */
using System;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using System.Runtime.Serialization;
using Quest.Toad.Settings;


namespace Quest.Toad.Oracle.Filter
{
    [Serializable,]
    public sealed class SynonymFilterInfo : SqlFilterInfo
    {
        private StringFilterInfo tableOwner = new StringFilterInfo();

        [GlobalizedName("Table Owner"), SqlFilterColumn("TABLE_OWNER", "LOWER(TABLE_OWNER)"),]
        public StringFilterInfo TableOwner
        {
            get { return tableOwner; }
        }

        private StringFilterInfo tableName = new StringFilterInfo();

        [GlobalizedName("Table Name"), SqlFilterColumn("TABLE_NAME", "LOWER(TABLE_NAME)"),]
        public StringFilterInfo TableName
        {
            get { return tableName; }
        }

        private StringFilterInfo dbLink = new StringFilterInfo();

        [GlobalizedName("Db Link"), SqlFilterColumn("DB_LINK", "LOWER(DB_LINK)"),]
        public StringFilterInfo DbLink
        {
            get { return dbLink; }
        }


        #region SqlFilterInfo Members

        /// <summary>
        /// The name is qualified with the alias s; without CaseSensitive it becomes
        /// LOWER(s.synonym_name), so case is ignored.
        /// </summary>
        protected override string GetColumnName()
        {
            if (CaseSensitive) return "s.synonym_name";
            else return "LOWER(s.synonym_name)";
        }

        #endregion

        #region Constructors

        public SynonymFilterInfo()
        {
        }

        /// <summary>
        /// Each sub-filter is replaced by its Clone result, so the copy does not share them with
        /// the source.
        /// </summary>
        public SynonymFilterInfo(SynonymFilterInfo copy)
            : base(copy)
        {
            tableOwner = (StringFilterInfo)copy.tableOwner.Clone();
            tableName = (StringFilterInfo)copy.tableName.Clone();
            dbLink = (StringFilterInfo)copy.dbLink.Clone();
        }

        /// <summary>
        /// The field initializers and the base parameterless constructor run before
        /// CustomDeserializer fills the fields.
        /// </summary>
        public SynonymFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        #endregion

        #region Public Methods

        public override object Clone()
        {
            return new SynonymFilterInfo(this);
        }

        /// <summary>
        /// Base hash only, which stays consistent with Equals because Equals requires base equality
        /// before checking the fields below.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj)) return false;

            var that = obj as SynonymFilterInfo;
            return (that != null)
                   && tableOwner.Equals(that.tableOwner)
                   && tableName.Equals(that.tableName)
                   && dbLink.Equals(that.dbLink);
        }

        #endregion
    }
}

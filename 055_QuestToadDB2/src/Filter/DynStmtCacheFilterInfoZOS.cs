/*
 * Holds criteria for a dynamic statement cache view: four string filters (program name, primary
 * auth id, current SQLID, current schema) and five number filters for cache statistics. It derives
 * from FilterInfo directly rather than from DB2SqlFilterInfo. GetSql, ToString and IncludeTrl
 * return null, an empty string and false, and FromString does nothing. Unfiltered compares the
 * filter with a freshly built instance, so the constructor defaults and Equals together decide
 * that state.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

using Quest.Toad.Settings;

using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter
{
    #region "FilterInfo Classes"

    [Serializable]
    public class DynStmtCacheFilterInfoZOS : FilterInfo
    {
        private readonly StringFilterInfo programName = new StringFilterInfo();
        private readonly StringFilterInfo primaryAuthId = new StringFilterInfo();
        private readonly StringFilterInfo currentSqlId = new StringFilterInfo();
        private readonly StringFilterInfo currentSchema = new StringFilterInfo();
        private readonly NumberFilterInfo users = new NumberFilterInfo();
        private readonly NumberFilterInfo copies = new NumberFilterInfo();
        private readonly NumberFilterInfo executions = new NumberFilterInfo();
        private readonly NumberFilterInfo elapsedTime = new NumberFilterInfo();
        private readonly NumberFilterInfo elapsedCpuTime = new NumberFilterInfo();
        /// <summary>
        /// The connection is shared, not cloned: the copy constructor copies the reference, and
        /// Equals does not compare it.
        /// </summary>
        private IConnection connection;

        /// <summary>
        /// This property is hidden from the property grid and left out of XML serialization.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public IConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        [GlobalizedCategory(@"Statement Cache Fields")]
        [GlobalizedName("Program Name")]
        [PropertyOrder(0)]
        public StringFilterInfo ProgramName => programName;

        [GlobalizedCategory(@"Statement Cache Fields")]
        [GlobalizedName("Primary Auth Id")]
        [PropertyOrder(1)]
        public StringFilterInfo PrimaryAuthId => primaryAuthId;

        [GlobalizedCategory(@"Statement Cache Fields")]
        [GlobalizedName("Current SQLID")]
        [PropertyOrder(2)]
        public StringFilterInfo CurrentSqlId => currentSqlId;

        [GlobalizedCategory(@"Statement Cache Fields")]
        [GlobalizedName("Current SCHEMA")]
        [PropertyOrder(2)]
        public StringFilterInfo CurrentSchema => currentSchema;

        [GlobalizedCategory(@"Statement Cache Fields")]
        [GlobalizedName("Number of Users")]
        [PropertyOrder(4)]
        public NumberFilterInfo Users => users;

        [GlobalizedCategory(@"Statement Cache Fields")]
        [GlobalizedName("Number of Copies")]
        [PropertyOrder(5)]
        public NumberFilterInfo Copies => copies;

        [GlobalizedCategory(@"Statement Cache Fields")]
        [GlobalizedName("Number of Executions")]
        [PropertyOrder(6)]
        public NumberFilterInfo Executions => executions;

        [GlobalizedCategory(@"Statement Cache Fields")]
        [GlobalizedName("Elapsed Time")]
        [PropertyOrder(7)]
        public NumberFilterInfo ElapsedTime => elapsedTime;

        [GlobalizedCategory(@"Statement Cache Fields")]
        [GlobalizedName("Elapsed CPU Time")]
        [PropertyOrder(8)]
        public NumberFilterInfo ElapsedCpuTime => elapsedCpuTime;

        /// <summary>
        /// Unfiltered is true only when this filter equals a new default instance. Because Equals
        /// ignores Connection, the connection never affects the result.
        /// </summary>
        [Browsable(false)]
        public override bool Unfiltered => Equals(new DynStmtCacheFilterInfoZOS());

        public override string GetSql()
        {
            return null;
        }
        public override string ToString()
        {
            return string.Empty;
        }
        public override void FromString(string str)
        {
        }
        /// <summary>
        /// This returns false for every trl, whatever criteria are set.
        /// </summary>
        public override bool IncludeTrl(ITrl trl)
        {
            return false;
        }

        /// <summary>
        /// The four string filters start case-sensitive; the number filters keep their own
        /// defaults.
        /// </summary>
        public DynStmtCacheFilterInfoZOS()
        {
            programName.CaseSensitive = true;
            primaryAuthId.CaseSensitive = true;
            currentSqlId.CaseSensitive = true;
            currentSchema.CaseSensitive = true;
        }
        /// <summary>
        /// This constructor does not chain to the parameterless constructor, so the case-sensitive
        /// defaults are not set here. The string filters' settings come from the cloned source
        /// instead.
        /// </summary>
        public DynStmtCacheFilterInfoZOS(DynStmtCacheFilterInfoZOS copy)
        {
            programName = (StringFilterInfo)copy.programName.Clone();
            primaryAuthId = (StringFilterInfo)copy.primaryAuthId.Clone();
            currentSqlId = (StringFilterInfo)copy.currentSqlId.Clone();
            currentSchema = (StringFilterInfo)copy.currentSchema.Clone();
            users = (NumberFilterInfo)copy.users.Clone();
            copies = (NumberFilterInfo)copy.copies.Clone();
            executions = (NumberFilterInfo)copy.executions.Clone();
            elapsedTime = (NumberFilterInfo)copy.elapsedTime.Clone();
            elapsedCpuTime = (NumberFilterInfo)copy.elapsedCpuTime.Clone();
            Connection = copy.Connection;
        }
        public override object Clone()
        {
            return new DynStmtCacheFilterInfoZOS(this);
        }
        /// <summary>
        /// The parameterless constructor of this class is not chained, so only the field
        /// initializers run before ModuleSettings fills the instance from sinfo.
        /// </summary>
        public DynStmtCacheFilterInfoZOS(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Unlike the DB2 SQL filters, this Equals does not consult base.Equals: equality rests on
        /// the nine sub-filters alone.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DynStmtCacheFilterInfoZOS dynStmtCacheFilterInfo))
                return false;

            return programName.Equals(dynStmtCacheFilterInfo.programName)
                && primaryAuthId.Equals(dynStmtCacheFilterInfo.primaryAuthId)
                && currentSqlId.Equals(dynStmtCacheFilterInfo.currentSqlId)
                && currentSchema.Equals(dynStmtCacheFilterInfo.currentSchema)
                && users.Equals(dynStmtCacheFilterInfo.users)
                && copies.Equals(dynStmtCacheFilterInfo.copies)
                && executions.Equals(dynStmtCacheFilterInfo.executions)
                && elapsedTime.Equals(dynStmtCacheFilterInfo.elapsedTime)
                && elapsedCpuTime.Equals(dynStmtCacheFilterInfo.elapsedCpuTime);
        }

        /// <summary>
        /// This returns true for every descriptor, so this override removes no property.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return true;
        }

        /// <summary>
        /// Forwards an update to OnPropertiesUpdated, with this filter as the sender and null event
        /// args.
        /// </summary>
        protected void DynStmtCacheFilterInfoZOS_PropertiesUpdated(object sender, EventArgs e)
        {
            OnPropertiesUpdated(this, null);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
    #endregion
}

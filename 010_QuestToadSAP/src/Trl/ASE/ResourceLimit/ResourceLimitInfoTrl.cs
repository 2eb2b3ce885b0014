/*
 * Reads one resource limit's details through the Sybase show mechanism and exposes each result
 * column as a typed property. Every property reads a named column of FastTable, the table the base
 * class fills, so the values are there only after the show command has run.
 */
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.ResourceLimit
{
    public sealed class ResourceLimitInfoTrl : SybaseShowTrl
    {
        /// <summary>
        /// Builds from a parent node and tags the show request with the RESOURCELIMITINFO key.
        /// </summary>
        public ResourceLimitInfoTrl(ITrl trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback, "RESOURCELIMITINFO")
        {
        }

        /// <summary>
        /// Builds from a node path given as a string instead of a node.
        /// </summary>
        public ResourceLimitInfoTrl(string trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback)
        {
        }

        #region Properties Column

        public string LoginName
        {
            get { return GetColumnDataAsString(FastTable, "name"); }
        }

        public string ApplicationName
        {
            get { return GetColumnDataAsString(FastTable, "appname"); }
        }

        public string TimeRange
        {
            get { return GetColumnDataAsString(FastTable, "TimeRange"); }
        }
        public string LimitType
        {
            get { return GetColumnDataAsString(FastTable, "LimitType"); }
        }
        
        public int? enforced
        {
            get { return GetColumnDataAsInt(FastTable, "enforcedValue"); }
        }
        public int? action
        {
            get { return GetColumnDataAsInt(FastTable, "actionValue"); }
        }
        public int? scope
        {
            get { return GetColumnDataAsInt(FastTable, "scopeValue"); }
        }

        public int? limitvalue
        {
            get { return GetColumnDataAsInt(FastTable, "limitvalue"); }
        }
        #endregion
        
        /// <summary>
        /// Empty override, so nothing is run on the connection before the show command.
        /// </summary>
        protected override void PreExecuteCommand(IDbConnection connection)
        {
        }
    }
}

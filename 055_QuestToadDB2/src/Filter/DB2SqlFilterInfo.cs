using System;
using Quest.Toad.Settings;
using Quest.Toad.DB2.Common;

using Quest.Toad.Filter;
using Quest.Toad.DatabaseBrowser;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Common base for the DB2 object filters; it sets case handling from the browser settings when
    /// a filter is first made.
    /// </summary>
    [Serializable]
    public abstract class DB2SqlFilterInfo : SqlFilterInfo
    {
        protected DB2SqlFilterInfo() 
        { 
            // The value follows the browser setting, taken once at construction; copies
            // and deserialized filters do not read it here.
            CaseSensitive = BrowserSettings.Instance.UseCaseSensitiveFiltering; 
        }

        protected DB2SqlFilterInfo(SqlFilterInfo copy)
            : base(copy)
        { 
        }

        #region "FilterInfo" Members

        /// <summary>
        /// Deep copy of the whole object graph; subclasses with their own copy constructor replace
        /// it.
        /// </summary>
        public override object Clone()
        {
            return ObjectCloner.Clone(this);
        }

        #endregion
    }
}

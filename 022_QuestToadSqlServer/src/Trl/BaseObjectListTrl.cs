/*
 * Adds filtering and paging on top of the list each subclass returns from GetTrls. A null or
 * unfiltered FilterInfo returns the list without filtering; otherwise a Trl is kept only if
 * info.IncludeTrl accepts it.
 */
using System;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// Summary description for BaseObjectList.
    /// </summary>
    public abstract class BaseObjectListTrl : BaseObjectModelTrl, ITrlList, ITrlFilter
    {
        protected BaseObjectListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public abstract TrlCollection GetTrls();
        #region ITrlFilter Members

        public virtual Type FilterInfoType
        {
            get
            {
                return typeof(SimpleFilterInfo);
            }
        }

        public virtual TrlCollection GetFilteredTrls(FilterInfo info)
        {
            if (info != null && !info.Unfiltered)
            {
                TrlCollection col = new TrlCollection();

                // Create TrlCollection minus the objects filtered out by the filter.
                foreach (ITrl trl in GetTrls())
                {
                    if (info.IncludeTrl(trl))
                    {
                        col.Add(trl);
                    }
                }
                return col;
            }

            return GetTrls();
        }

        /// <summary>
        /// The window from offset to offset + maxCount - 1 is taken from the full list and clipped
        /// at its end; for example, offset 20, maxCount 10 and 25 items visit indexes 20 to 24.
        /// With a filter, items in that window that IncludeTrl rejects are dropped, so a page can
        /// hold fewer than maxCount items.
        /// </summary>
        public TrlCollection GetFilteredTrls(FilterInfo info, int offset, int maxCount)
        {
            if (info != null && !info.Unfiltered)
            {
                TrlCollection col = new TrlCollection();

                TrlCollection objectCol= GetTrls();

                // Create TrlCollection minus the objects filtered out by the filter.
                for (int i = offset; i < maxCount + offset && i < objectCol.Count; i++)
                {
                    ITrl trl = objectCol[i];
                    if (info.IncludeTrl(trl))
                    {
                        col.Add(trl);
                    }
                }
                return col;
            }

            TrlCollection allCol = GetTrls();
            TrlCollection page = new TrlCollection();
            for (int i = offset; i < maxCount + offset && i < allCol.Count; i++)
            {
                page.Add(allCol[i]);
            }
            return page;
        }

        public int GetFilteredTrlCount(Quest.Toad.Filter.FilterInfo info)
        {
            return 0;
        }
        #endregion

    }
}

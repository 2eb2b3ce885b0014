/*
 * Event argument types for changes to datasets and their columns, plus an event wrapper that can
 * be raised later. EVDataSetFactEvent stores a sender and a DataSetFactEventArgs, and Raise hands
 * both to the OnEvent handlers. DataSetFactEventArgs exposes the added, modified and deleted
 * column lists from the dataset's last refresh, and DataSetFactColumnEventArgs adds the column
 * that was affected. The other classes are property bags for changes to domain, calculated,
 * hierarchy and date component columns.
 */
using System;
using System.Linq;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public class EVDataSetFactEvent : IMirandaEvent
    {
        public event DataSetFactEvent OnEvent;

        public DataSetFactEventArgs args;
        public object sender;
        /// <summary>
        /// Calls the handlers with the stored sender and args, so both fields must be assigned
        /// before this call. Nothing happens when no handler is attached.
        /// </summary>
        public void Raise()
        {
            if (OnEvent != null)
                OnEvent(sender, args);
        }
    }

    public class DataSetFactEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves DataSet null. Every LastRefresh property below reads DataSet, so DataSet must be
        /// set before any of them is used.
        /// </summary>
        public DataSetFactEventArgs()
        {
            this.DataSet = null;
        }

        public DataSetFactEventArgs(DataSetFact dsFact)
        {
            this.DataSet = dsFact;
        }

        public DataSetFact DataSet { get;  set; }

        // Need this to search and update the name in all other datasets when the name is updated
        public string OldDataSetName { get; set; }

        /// <summary>
        /// Returns false when the dataset's added list is null or empty, and true when it holds at
        /// least one column. The modified and deleted checks below work the same way.
        /// </summary>
        public bool LastRefreshHasAddedItems
        {
            get
            {
                bool hasValues = false;
                if (DataSet.LastRefreshAddedFactColumns != null)
                {
                    hasValues = (DataSet.LastRefreshAddedFactColumns.Any());
                }
                return hasValues;
            }
        }
        public bool LastRefreshHasModifiedItems
        {
            get
            {
                bool hasValues = false;
                if (DataSet.LastRefreshModifiedFactColumns != null)
                {
                    hasValues = (DataSet.LastRefreshModifiedFactColumns.Any());
                }
                return hasValues;
            }
        }
        public bool LastRefreshHasDeletedItems
        {
            get
            {
                bool hasValues = false;
                if (DataSet.LastRefreshDeletedFactColumns != null)
                {
                    hasValues = (DataSet.LastRefreshDeletedFactColumns.Any());
                }
                return hasValues;
            }
        }

        /// <summary>
        /// Returns the dataset's list as it is, so unlike the Has properties this can be null.
        /// Check LastRefreshHasAddedItems before iterating.
        /// </summary>
        public MirandaList<FactColumn> LastRefreshAddedItems
        {
            get
            {
                return DataSet.LastRefreshAddedFactColumns;
            }
        }
        public MirandaList<FactColumn> LastRefreshDeletedItems
        {
            get
            {
                return DataSet.LastRefreshDeletedFactColumns;
            }
        }
        public MirandaList<FactColumn> LastRefreshModifiedItems
        {
            get
            {
                return DataSet.LastRefreshModifiedFactColumns;
            }
        }
    }


    public class DataSetFactColumnEventArgs : DataSetFactEventArgs
    {
        public DataSetFactColumnEventArgs() { }
        /// <summary>
        /// Only the column is set here. The base parameterless constructor runs, so DataSet stays
        /// null.
        /// </summary>
        public DataSetFactColumnEventArgs(FactColumn fc)
        {
            this.Column = fc;
        }

        /// <summary>
        /// Sets both the dataset and the column, so the LastRefresh properties inherited from the
        /// base class can be read safely.
        /// </summary>
        public DataSetFactColumnEventArgs(FactColumn fc, DataSetFact dsFact) : base(dsFact)
        {
            this.Column = fc;
        }

        public FactColumn Column { get;  set; }
    }

    public class DomainColumnEventArgs : EventArgs
    {
        //if column linked
        public FactColumn FactColumnLinkedDomianColumn { get; set; }
        public DomainColumn DomainColumn { get; set; }
        public DomainColumn OldDomainColumn { get; set; }

        public bool IsUpdatedColumnName { get; set; }
    }

    public class CalculatedColumnsEventArgs : EventArgs
    {
        public int ReplaceWithNewField;

        /// <summary>
        /// RefreshImmedialtely starts as true. The other flags stay false and both columns stay
        /// null until the caller sets them.
        /// </summary>
        public CalculatedColumnsEventArgs(object originatingViewObject)
        {
            this.OriginatingView = originatingViewObject;
            this.NewFactColumn = null;
            this.OldFactcolumn = null;
            this.RefreshImmedialtely = true;
        }

        public object OriginatingView { get; set; }
        public FactColumn NewFactColumn { get; set; }
        public FactColumn OldFactcolumn { get; set; }
        public bool UpdateDB { get; set; }
        public bool HasReferences { get; set; }
        public bool UpdateName { get; set; }
        public bool UpdateDatatype { get; set; }
        public bool RefreshImmedialtely { get; set; }
    }

    public class HierarchyColumnsEventArgs : EventArgs
    {
        public HierarchyFactColumn HierarchyGroupColumn { get; set; }
        public FactColumn RemovedChildColumn { get; set; }

        public bool IsHierarchyNameUpdated { get; set; }

        public string HierarchyNewName { get; set; }

    }

    public class DateComponentEventArgs : EventArgs
    {
        public FactColumn DateComponentColumn { get; set; }
    }


}

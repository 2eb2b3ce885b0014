using Quest.Analytics.Model.Enums;
using System.Data.Odbc;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// This interface defines fill datasource,fill datacolumns, and clear and 
    /// apply methods to be used for value grouping.
    /// </summary>
    public interface IValueGroupManager
    {
        /// <summary>
        /// Fills the list of data sets that can be grouped.
        /// </summary>
        void LoadDatasetList();
        void fillData();
        /// <summary>
        /// Applies the edited groups to the column.
        /// </summary>
        void ApplyOnColumnGroupsList();
        void ClearGroupValues();
        void RefreshGroupValues();
    }
}

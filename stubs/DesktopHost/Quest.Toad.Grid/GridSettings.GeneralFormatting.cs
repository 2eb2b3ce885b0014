// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grid
{
    public partial class GridSettings
    {
        /// <summary>A date and time as the grid shows it (with the given .NET format, or the general one).</summary>
        public string DateTimeToDisplay(object value, string format) { if (value == null || value is System.DBNull) return string.Empty; if (value is System.DateTime) return string.IsNullOrEmpty(format) ? ((System.DateTime)value).ToString() : ((System.DateTime)value).ToString(format); return value.ToString(); }
        public string DateToString(System.DateTime value) { return value.ToShortDateString(); }
        public string NumberToDisplay(object value) { return value == null || value is System.DBNull ? string.Empty : System.Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture); }
        /// <summary>Lets the grid show numbers with the user's number settings (the default look here).</summary>
        public void SetNumberRepository(DevExpress.XtraEditors.Repository.RepositoryItem item) { }
        public System.DateTime StringToDate(string value) { return System.DateTime.Parse(value, System.Globalization.CultureInfo.CurrentCulture); }
    }
}

using DevExpress.XtraEditors.Controls;
using Quest.Toad.NativeOdbc.OdbcTypes;

namespace Quest.Toad.Odbc
{
	public partial class OdbcToadConnection
	{
		/// <summary>
		/// The time editor hands back a DateTime; ODBC time columns take only the time of day, so the
		/// value is stored as an OdbcTime (the counterpart of dateEdit_ParseEditValue).
		/// </summary>
		private void timeEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
		{
			if (e.Value is System.DateTime)
			{
				e.Value = new OdbcTime((System.DateTime) e.Value);
				e.Handled = true;
			}
		}
	}
}

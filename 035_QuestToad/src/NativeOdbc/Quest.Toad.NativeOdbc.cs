/*
 * Declares event-handler signatures for connection loss, info messages and row updating and
 * updated events, plus a three-value delimiter choice for CSV text.
 */
using Quest.FastData;

namespace Quest.Toad.NativeOdbc
{
	public delegate void ConnectionLostHandler(object sender, ConnectionLostArgs args);

  public delegate void NativeOdbcInfoMessageEventHandler(object sender, OdbcInfoMessageEventArgs e);

  public delegate void OdbcRowUpdatedEventHandler(object sender, OdbcRowUpdatedEventArgs e);

  public delegate void OdbcRowUpdatingEventHandler(object sender, OdbcRowUpdatingEventArgs e);
}
namespace Quest.Toad.TextCsv
{
	public enum CsvDelimiter
	{
		Comma,
		Tab,
		Customer
	}
}

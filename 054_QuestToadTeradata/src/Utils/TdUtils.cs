/*
 * Reports whether the Teradata ODBC client is installed, discarding the helper's out string.
 */
namespace Quest.Toad.Teradata.Utils
{
  internal static class TdUtils
  {
    internal static bool IsOdbcInstalled()
    {
      string result;
      return Quest.Toad.Teradata.TDProviderUtils.Utils.IsODBCClientInstalled(out result);
    }
  }
}

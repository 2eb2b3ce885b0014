namespace Quest.Toad.SqlServer.Common
{
    /// <summary>The plug-in's helpers (Quest.Toad.SqlServer.Utils) as the Common namespace names them.</summary>
    public sealed class Utils : Quest.Toad.SqlServer.Utils
    {
        private Utils()
        {
        }
    }
}

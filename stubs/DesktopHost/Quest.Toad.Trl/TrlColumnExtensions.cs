// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>What a column node says about itself (its data type, whether it is in the primary key).</summary>
    public static class TrlColumnExtensions
    {
        public static string Datatype(this ITrl trl)
        {
            var p = trl == null ? null : trl.GetType().GetProperty("Datatype");
            return p == null ? string.Empty : System.Convert.ToString(p.GetValue(trl, null));
        }

        public static bool PrimaryKey(this ITrl trl)
        {
            if (trl == null) return false;
            foreach (string name in new[] { "PrimaryKey", "IsPrimaryKey", "OnPrimaryKey" })
            {
                var p = trl.GetType().GetProperty(name);
                if (p != null && p.PropertyType == typeof(bool)) return (bool)p.GetValue(trl, null);
            }
            return false;
        }
    }
}

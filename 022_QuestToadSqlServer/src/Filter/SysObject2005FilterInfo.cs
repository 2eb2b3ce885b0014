using Quest.Toad.Filter;

namespace Quest.Toad.SqlServer.Filter
{
    /// <summary>Hides the objects shipped with SQL Server (sys.objects.is_ms_shipped, 2005 and later; the lists' alias o).</summary>
    public class SysObject2005FilterInfo : SimpleFilterInfo
    {
        public SysObject2005FilterInfo()
        {
            ShowSystemObjects = true;
        }

        public bool ShowSystemObjects { get; set; }

        public override string Sql
        {
            get { return ShowSystemObjects ? null : "o.is_ms_shipped = 0"; }
            set { }
        }
    }
}

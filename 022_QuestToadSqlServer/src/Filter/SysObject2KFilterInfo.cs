using Quest.Toad.Filter;

namespace Quest.Toad.SqlServer.Filter
{
    /// <summary>Hides the objects shipped with SQL Server 2000 (sysobjects.category bit 2; the lists' alias o).</summary>
    public class SysObject2KFilterInfo : SimpleFilterInfo
    {
        public SysObject2KFilterInfo()
        {
            ShowSystemObjects = true;
        }

        public bool ShowSystemObjects { get; set; }

        public override string Sql
        {
            get { return ShowSystemObjects ? null : "o.category & 2 = 0"; }
            set { }
        }
    }
}

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PackageLUW
{
    /// <summary>Whether a rebind reuses the package's access plans (APREUSE).</summary>
    public enum ReuseType
    {
        [GlobalizedName("No")]
        NO,
        [GlobalizedName("Yes")]
        YES
    }

    /// <summary>What ALTER PACKAGE changes on an LUW package: access plan reuse and the optimization profile.</summary>
    public sealed class AlterPackageProperty : BaseObjectProperties
    {
        [GlobalizedName("Schema"), GlobalizedCategory("General"), PropertyOrder(1)]
        public string Schema { get; set; }

        [GlobalizedName("Name"), GlobalizedCategory("General"), PropertyOrder(2)]
        public string Name { get; set; }

        [GlobalizedName("Version"), GlobalizedCategory("General"), PropertyOrder(3)]
        public string Version { get; set; }

        [GlobalizedName("Access plan reuse"), GlobalizedCategory("Options"), PropertyOrder(4)]
        public ReuseType AccessPlanReuse { get; set; }

        [GlobalizedName("Optimization profile"), GlobalizedCategory("Options"), PropertyOrder(5)]
        public string OptimizationProfileName { get; set; }
    }
}

// Stand-in for DevExpress.Data (not served): whether row values are cached while a row is updated.
namespace DevExpress.Data
{
    public enum CacheRowValuesMode { CacheAll, Disabled }
}

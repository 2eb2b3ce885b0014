// Own code: what the compare has reached (connected, tree built, busy).
namespace DorleRia.General.UI.SchemaCompareBase
{
    public class SchemaState
    {
        public bool ConnectedToServers { get; set; }
        public bool DBObjectsTreeBuilt { get; set; }
        public bool Processing { get; set; }
        /// <summary>Every object of the compare tree is checked.</summary>
        public bool IsCheckedAll { get; set; }
    }
}

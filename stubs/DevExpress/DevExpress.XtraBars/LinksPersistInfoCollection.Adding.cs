// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraBars
{
    public partial class LinksPersistInfoCollection
    {
        public void Add(LinkPersistInfo link) { AddRange(new[] { link }); }
    }
}

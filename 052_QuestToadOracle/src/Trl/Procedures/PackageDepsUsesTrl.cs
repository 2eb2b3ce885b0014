/*
 * Groups a package's "uses" dependencies into a spec child and a body child. Each child's location
 * is this node's location plus a fixed segment, and each shares this node's connection.
 */
namespace Quest.Toad.Oracle.Trl.Procedures
{
    public sealed class PackageDepsUsesTrl : Quest.Toad.Trl.ObjectTrl
    {
        public PackageDepsUsesTrl(string trl, Quest.Toad.Db.IConnection conn) :
            base(trl, conn)
        {
            this.Name = Quest.Toad.Oracle.Common.GlobalString.Uses;
            this.Description =
                Quest.Toad.Util.Global.GetString("Package Dependencies {0}", this.Name);
        }

        public override Quest.Toad.Trl.TrlCollection GetTrls()
        {
            // The spec node comes first, then the body node.
            return new Quest.Toad.Trl.TrlCollection(
                new PackageDepsUsesSpecTrl(this.Location + "/DEPSUSESSPEC", this.Connection),
                new PackageDepsUsesBodyTrl(this.Location + "/DEPSUSESBODY", this.Connection));
        }
    }
}

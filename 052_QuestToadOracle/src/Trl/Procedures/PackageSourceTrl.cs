/*
 * Presents a package's script as a spec child and a body child. Source joins their texts, spec
 * first, with a line break after each.
 */
namespace Quest.Toad.Oracle.Trl.Procedures
{
    using System.Text;
    using Quest.Toad.Trl;
    using Quest.Toad.Db;

    public sealed class PackageSourceTrl : ObjectTrl, ITrlSource
    {
        public PackageSourceTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = Quest.Toad.Util.Global.GetString("Script");
            Description = Quest.Toad.Util.Global.GetString("Package {0}", Name);
        }

        public override TrlCollection GetTrls()
        {
            return new TrlCollection(
                new PackageSpecSourceTrl(Location + "/SCRIPTSPECSOURCE", Connection),
                new PackageBodySourceTrl(Location + "/SCRIPTBODYSOURCE", Connection));
        }

        public string Source
        {
            get
            {
                // Each read calls GetTrls, which creates new child nodes. Every child is cast to
                // ITrlSource in the loop.
                StringBuilder result = new StringBuilder();
                TrlCollection tc = this.GetTrls();
                foreach (ITrlSource ts in tc)
                {
                    result.Append(ts.Source);
                    result.AppendLine();
                }
                return result.ToString();
            }
        }

        public string RecreateSource
        {
            get { return this.Source; }
        }
    }
}

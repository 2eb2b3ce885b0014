using System.Xml.Linq;

namespace Quest.FastETL.Steps
{
    /// <summary>
    /// A source step that runs a query on a connection. The connection element describes it; the
    /// rows come from the provider that registers a reader for it (ReadQuery).
    /// </summary>
    public class QueryOutput : BaseStep
    {
        private readonly BaseOutput output = new BaseOutput("Output");

        public XElement Connection { get; set; }
        public string Sql { get; set; }
        public override IETLOutput[] Outputs { get { return new IETLOutput[] { output }; } }
        public override IETLInput[] Inputs { get { return new IETLInput[0]; } }
        protected override string ElementName { get { return "QueryOutput"; } }

        /// <summary>Set by the connection's provider: reads the query into a table.</summary>
        public static System.Func<XElement, string, Quest.FastData.FastTable> ReadQuery;

        public override void Execute(ETLEngine engine)
        {
            if (ReadQuery == null) throw new System.InvalidOperationException("No provider can read the query's connection.");
            new FastTableInput(ReadQuery(Connection, Sql)) { OutputsTarget = output }.Execute(engine);
        }

        public override XElement ToXml()
        {
            var ret = base.ToXml();
            if (Connection != null) ret.Add(new XElement("Connection", Connection));
            if (Sql != null) ret.Add(new XElement("Sql", Sql));
            return ret;
        }

        public override void FromXml(XElement xml)
        {
            base.FromXml(xml);
            var c = xml.Element("Connection");
            Connection = c == null ? null : c.Elements().FirstOrDefaultElement();
            Sql = (string)xml.Element("Sql");
        }
    }

    internal static class XElementExtensions
    {
        public static XElement FirstOrDefaultElement(this System.Collections.Generic.IEnumerable<XElement> e)
        {
            foreach (var x in e) return x;
            return null;
        }
    }
}

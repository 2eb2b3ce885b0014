using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Common.SchemaModel
{
    /// <summary>Gives the scripts of many objects at once (each object's own source text).</summary>
    public sealed class SchemaModelEngine
    {
        private static readonly SchemaModelEngine _instance = new SchemaModelEngine();

        private SchemaModelEngine()
        {
        }

        public static SchemaModelEngine Instance
        {
            get { return _instance; }
        }

        /// <summary>The script of each object (null for an object without source or whose script failed).</summary>
        public IDictionary<ITrl, string> GetScripts(IList<ITrl> trls)
        {
            Dictionary<ITrl, string> scripts = new Dictionary<ITrl, string>();
            foreach (ITrl trl in trls)
            {
                ITrlSource source = trl as ITrlSource;
                string script = null;
                if (source != null)
                {
                    try
                    {
                        script = source.Source;
                    }
                    catch (System.Exception)
                    {
                        script = null;
                    }
                }
                scripts[trl] = script;
            }
            return scripts;
        }
    }
}

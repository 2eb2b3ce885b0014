// Stand-in for the desktop host's Transform and Cleanse document: what the automation activity calls.
using System;
using Quest.FastETL;
using Quest.Toad.ETL;

namespace Quest.Toad.ETL.ETLTransformCleanse
{
    public partial class ETLForm
    {
        /// <summary>
        /// The engine of a Transform and Cleanse project (.tct) feeding the source; the desktop
        /// program's project reader is not here.
        /// </summary>
        public static ETLEngine GetETLEngine(string projectFileOrTrl, ETLActiveSource output)
        {
            throw new NotSupportedException("The Transform and Cleanse project reader of the desktop program is not available.");
        }

        /// <summary>The engine of a Transform and Cleanse project kept as XML.</summary>
        public static ETLEngine GetETLEngineFromXml(string projectXml, ETLActiveSource output)
        {
            throw new NotSupportedException("The Transform and Cleanse project reader of the desktop program is not available.");
        }
    }
}

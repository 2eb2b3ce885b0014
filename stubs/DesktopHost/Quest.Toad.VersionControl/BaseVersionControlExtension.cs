// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.VersionControl
{
    /// <summary>
    /// A provider's part in keeping objects under version control: which objects it can keep, their
    /// scripts and last change times, and the file format it keeps them in.
    /// </summary>
    public abstract partial class BaseVersionControlExtension : IVersionControlExtension
    {
        protected BaseVersionControlExtension(IConnection connection)
        {
            Connection = (Connection)connection;
        }

        public Connection Connection { get; private set; }

        public virtual IDictionary<ITrl, string> GetScripts(IList<ITrl> trls)
        {
            var result = new Dictionary<ITrl, string>();
            foreach (ITrl trl in trls)
            {
                ITrlSource source = trl as ITrlSource;
                result[trl] = source == null ? null : source.Source;
            }
            return result;
        }

        public virtual IDictionary<ITrl, DateTime?> GetLastModificationStamps(ITrl scopeTrl) { return new Dictionary<ITrl, DateTime?>(); }

        public virtual VersionControlSyncScript GenerateSyncScript(IDictionary<ITrl, string> modifiedObjects) { throw new NotSupportedException(); }

        public virtual XmlDocument GetVCFileFormatXml() { return new XmlDocument(); }

        /// <summary>Objects with source text can be kept.</summary>
        public virtual bool GetVCSupported(ITrl trl) { return trl is ITrlSource; }

        /// <summary>The object types (TRL type names) the provider keeps; none by default.</summary>
        public virtual ArrayList GetVCTypes() { return new ArrayList(); }
    }
}

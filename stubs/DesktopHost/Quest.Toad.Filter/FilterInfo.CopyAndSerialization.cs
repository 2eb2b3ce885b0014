// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.ComponentModel;
using System.Runtime.Serialization;
using Quest.Toad.Trl;

namespace Quest.Toad.Filter
{
    public partial class FilterInfo
    {
        /// <summary>A copy of the filter.</summary>
        public virtual object Clone() { return MemberwiseClone(); }

        /// <summary>Whether a property of the filter is shown in the filter dialog.</summary>
        protected virtual bool PropertyFilter(PropertyDescriptor property) { return true; }

        /// <summary>Saves the filter's settings.</summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }

        /// <summary>Whether the filter can be read back from its text form (FromString).</summary>
        public virtual bool CanFromString { get { return false; } }

        /// <summary>Reads the filter from its text form.</summary>
        public virtual void FromString(string str) { Sql = str; }

        /// <summary>The name of a node the filter compares.</summary>
        protected virtual string GetTrlName(ITrl trl) { return trl == null ? null : trl.Name; }
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.IO;

namespace Quest.FastData
{
    /// <summary>Registered for types that are known but never sent: writes nothing and says so.</summary>
    [Serializable]
    public class FastCantSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            return null;
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            return false;
        }
    }
}

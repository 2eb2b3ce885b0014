using System;

namespace Quest.Toad.SqlServer.Trl.Udfs
{
    /// <summary>What the function list reads of a function: its kind and flags.</summary>
    [Serializable]
    public sealed class UdfTrlData
    {
        public UdfType FunctionType;
        public bool IsCLRType;
        public bool IsSystemObject;
        public bool IsEncrypted;
        public bool SchemaBinding;
    }
}

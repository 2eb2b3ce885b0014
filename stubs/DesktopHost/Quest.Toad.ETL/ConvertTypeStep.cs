// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.ETL
{
    /// <summary>The type conversion transformation of a column.</summary>
    public partial class ConvertTypeStep
    {
        public Type TargetType { get; set; }
        public bool InvalidToNull { get; set; }
        public bool Round { get; set; }
        public static bool IsInt(Type t) { return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte); }
        public static bool IsDouble(Type t) { return t == typeof(double) || t == typeof(float) || t == typeof(decimal); }
    }
}

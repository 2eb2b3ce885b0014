using System;

namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
    /// <summary>How a script is laid out; bit 0 marks a script for the object's Script tab.</summary>
    [Flags]
    public enum EnumScriptFormatTypes
    {
        Default = 0,
        ForScriptPage = 1,
        WithIfExists = 2,
        WithDrop = 4
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>A binary value (bytes, or null) as hexadecimal digits, with a leading 0x when prefix is true.</summary>
        public static string BinaryToHexString(object data, bool prefix)
        {
            return BinaryToHexString(data as byte[], prefix);
        }
    }
}

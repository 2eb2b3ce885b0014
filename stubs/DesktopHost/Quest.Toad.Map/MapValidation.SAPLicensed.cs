// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    public static partial class MapValidation
    {
        /// <summary>Whether the licence key covers SAP IQ. No licence key is present in this build, so it does not.</summary>
        public static bool SAPIQLicensed() { return false; }

        /// <summary>Whether the licence key covers SAP SQL Anywhere. No licence key is present in this build, so it does not.</summary>
        public static bool SAPAnywhereLicensed() { return false; }
    }
}

namespace ConnectorsModel
{
    /// <summary>
    /// The error report of the desktop program's batch runs; its exit code for an invalid licence.
    /// </summary>
    public class BaseTdpErrorJsonModel
    {
        public const int LicenseInvalidExitCode = 555;
    }
}

// ReSharper disable InconsistentNaming

namespace Quest.Toad.SAP.Trl.ASE.Database
{
    /// <summary>
    /// Holds database option flags and settings as plain auto-properties, with no checks, so any
    /// mix of values can be stored.
    /// </summary>
    public sealed class DatabaseData
    {
        public bool SingleUser { get; set; }

        public bool Offline { get; set; }

        public bool Load { get; set; }

        public bool ProxyDatabase { get; set; }

        public bool IsInMemory { get; set; }

        public short Durability { get; set; }

        public string DefaultRemoteLocation { get; set; }

        public bool IsEncrypted { get; set; }
    }
}

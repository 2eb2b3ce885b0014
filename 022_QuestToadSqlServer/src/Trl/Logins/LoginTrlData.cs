using System;
using Quest.Toad.Db;

namespace Quest.Toad.SqlServer.Trl.Logins
{
    /// <summary>What the login list reads of a login: its type code and flags.</summary>
    [Serializable]
    public sealed class LoginTrlData
    {
        [NonSerialized]
        private readonly IConnection _connection;

        public LoginTrlData(IConnection connection)
        {
            _connection = connection;
            HasAccess = true;
            Enabled = true;
        }

        public IConnection Connection
        {
            get { return _connection; }
        }

        /// <summary>S: SQL Server login, U: Windows user, G: Windows group, C: certificate, K: asymmetric key.</summary>
        public string LoginType { get; set; }
        public bool IsSA { get; set; }
        public bool DenyWindowsLogin { get; set; }
        public bool HasAccess { get; set; }
        public bool Enabled { get; set; }
        public bool IsLocked { get; set; }
        public bool IsExpired { get; set; }
    }
}

/*
 * Client-side Oracle proxy connection, created from a connection string together with
 * OracleConnection's assembly-qualified type name. Provider settings are read and written through
 * GetProperty and SetProperty. ChangePassword, Commit, Rollback and Ping each pass their matching
 * Actual* method to Toad64Client.Instance.Invoke. Each Actual* method takes LockObject and then
 * calls the real OracleConnection obtained from GetActualConnection.
 */
using System;
using Devart.Data.Oracle;
using Quest.NamedPipeRPC;
using Quest.Toad.Db.ConnectionProxy;

namespace Quest.Toad.Oracle.Proxy
{
    [Serializable]
    public class OracleProxyConnection : ProxyConnection<OracleProxyConnection, OracleProxyCommand, OracleProxyParameter>
    {
        static OracleProxyConnection()
        {
            // The static constructor runs OracleSerializers.Init once, before the type is first
            // used.
            OracleSerializers.Init();
        }

        /// <summary>
        /// The body is empty: calling Init only forces the static constructor above to run.
        /// </summary>
        public static void Init()
        {
        }

        public OracleProxyConnection(string connectionString) : base(typeof (OracleConnection).AssemblyQualifiedName, connectionString)
        {
        }

        public string Home
        {
            get { return (string)GetProperty(); }
            set { SetProperty(value); }
        }

        public bool Unicode
        {
            get { return (bool)GetProperty(); }
            set { SetProperty(value); }
        }

        public OracleConnectMode ConnectMode
        {
            get { return (OracleConnectMode)GetProperty(); }
            set { SetProperty(value); }
        }

        /// <summary>
        /// Name is stored on this object, unlike the other properties, which go through GetProperty
        /// and SetProperty.
        /// </summary>
        public string Name { get; set; }

        public bool AutoCommit
        {
            get { return (bool)GetProperty(); }
            set { SetProperty(value); }
        }

        /// <summary>
        /// Read-only values, fetched through GetProperty on every read.
        /// </summary>
        public string ClientVersion => (string)GetProperty();

        public string Server => (string)GetProperty();

        public string ServerVersion => (string)GetProperty();

        public bool Direct
        {
            get { return (bool)GetProperty(); }
            set { SetProperty(value); }
        }

        protected override OracleProxyCommand CreateCommandObject(int objectId, OracleProxyConnection proxyConnection)
        {
            return new OracleProxyCommand(objectId, proxyConnection);
        }

        protected new OracleConnection GetActualConnection()
        {
            // Hides the base method with a typed version. The cast throws if the actual connection
            // is not an OracleConnection.
            return (OracleConnection) base.GetActualConnection();
        }

        public void ChangePassword(string newPassword)
        {
            // The outer array holds the single object[] argument that ActualChangePassword
            // receives as parameters, and its first element is the new password.
            Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualChangePassword), new object[]{
                new object[]{ newPassword }
            });
        }

        private object ActualChangePassword(object[] parameters)
        {
            lock (LockObject)
            {
                GetActualConnection().ChangePassword((string) parameters[0]);
                return null;
            }
        }

        public void Rollback()
        {
            // EmptyCallHandler methods take no arguments, so null is passed as the argument list.
            Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualRollback), null);
        }

        private object ActualRollback()
        {
            // Locking LockObject keeps the rollback from interleaving with other locked calls on
            // this connection, such as Commit, Ping or ChangePassword.
            lock (LockObject)
            {
                GetActualConnection().Rollback();
                return null;
            }
        }

        public void Commit()
        {
            Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualCommit), null);
        }

        private object ActualCommit()
        {
            lock (LockObject)
            {
                GetActualConnection().Commit();
                return null;
            }
        }

        public bool Ping()
        {
            var result = Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualPing), null);
            // The unboxing cast expects Invoke to hand back the bool returned by ActualPing.
            return (bool)result;
        }

        private object ActualPing()
        {
            lock (LockObject)
            {
                return GetActualConnection().Ping();
            }
        }
    }
}

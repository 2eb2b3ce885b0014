// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Quest.Toad.ConnectionManager;
using Quest.Toad.ETL;

namespace Quest.Toad.Db
{
    /// <summary>
    /// Base of the connection providers. The host lists every provider, lets the user fill in the provider's
    /// connection panel (a ConnectMediator), and connects through CreateProviderConnection.
    /// </summary>
    public abstract partial class Provider : IProvider
    {
        public const string DatabaseConnectionCategory = "Database";
        public const string FileConnectionCategory = "File";
        public const string NoSQLConnectionCategory = "NoSQL";

        public abstract string Scheme { get; }
        public abstract string Type { get; }
        public virtual string DisplayName { get { return Type; } }
        public virtual int ImageIndex { get { return 0; } }
        public virtual int ImageOverlayIndex { get { return 0; } }
        public virtual string ConnectionIDName { get { return "Database"; } }
        public virtual string ConnectionCategory { get { return DatabaseConnectionCategory; } }
        public virtual string MinVersion { get { return null; } }
        Provider IProvider.BaseProvider { get { return this; } }

        public virtual IEnumerable<IProvider> GetSubProviders()
        {
            yield return this;
        }

        public abstract Type ConnectMediatorType { get; }

        public virtual ConnectMediator CreateMediator()
        {
            var m = (ConnectMediator)Activator.CreateInstance(ConnectMediatorType);
            return m;
        }

        public abstract BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider);
        public abstract ConnectMediator ConnectStringToMediator(string connectString);
        public abstract string ConnectString(ConnectMediator mediator);
        public abstract string Trl(ConnectMediator connOptions);
        protected abstract Connection CreateProviderConnection(ConnectMediator mediator);

        /// <summary>Creates this provider's connection for the mediator and opens it.</summary>
        public virtual Connection OpenConnection(ConnectMediator mediator)
        {
            if (mediator.Provider == null) mediator.Provider = this;
            Connection conn = CreateProviderConnection(mediator);
            conn.Connect();
            return conn;
        }

        private static readonly List<Provider> _providers = new List<Provider>();

        /// <summary>The providers the start program found in the loaded plug-ins.</summary>
        public static IList<Provider> Providers { get { return _providers; } }

        public static void Register(Provider provider)
        {
            lock (_providers)
                if (!_providers.Exists(p => p.GetType() == provider.GetType())) _providers.Add(provider);
        }

        /// <summary>The provider of a mediator: the one it was made by, else the one whose type it names.</summary>
        public static Provider Find(ConnectMediator mediator)
        {
            if (mediator.Provider != null) return mediator.Provider;
            lock (_providers)
            {
                Provider found = _providers.Find(p => p.ConnectMediatorType == mediator.GetType());
                if (found == null) found = _providers.Find(p => string.Equals(p.Type, mediator.ProviderType, StringComparison.OrdinalIgnoreCase));
                return found;
            }
        }

        /// <summary>Connects with a mediator through its provider.</summary>
        public static Connection Connect(ConnectMediator mediator)
        {
            Provider provider = Find(mediator);
            if (provider == null) throw new InvalidOperationException("No provider for " + mediator.ProviderType + " connections is loaded.");
            // the host opens no connection of a kind the edition's licence doesn't cover
            if (!mediator.IsLicensed) throw new Quest.Toad.Exceptions.InformationException("Your licence does not cover " + provider.DisplayName + " connections.");
            return provider.OpenConnection(mediator);
        }

        public virtual void DisableConnectToSampleDatabase() { }
        public virtual ConnectMediator ConnectToHiddenDatabase() { return null; }
        public virtual ConnectMediator ConnectToBundledDatabase(bool sendNotification) { return null; }
        public virtual IETLFactory GetETLFactory() { return null; }

        public override string ToString() { return DisplayName; }
    }
}

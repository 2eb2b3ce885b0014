// Stand-in for the desktop host's connection description: its XML, loading from XML, equality with options.
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.ConnectionManager
{
    public abstract partial class ConnectMediator : IConnectMediator
    {
        /// <summary>Stored passwords are kept as given here (the application's own key is not part of this code base).</summary>
        public void ConvertPassword(string oldKey, string newKey)
        {
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }

        bool IConnectMediator.IsEqual(IConnectMediator mediator)
        {
            return IsEqual(mediator as ConnectMediator);
        }

        /// <summary>Same connection (the provider's own options compared too); ignorePassword leaves passwords out, ignoreName leaves the custom name out.</summary>
        public bool IsEqual(ConnectMediator mediator, bool ignorePassword, bool ignoreName)
        {
            if (mediator == null || mediator.GetType() != GetType())
                return false;
            return string.Equals(Host, mediator.Host) && Port == mediator.Port && string.Equals(UserName, mediator.UserName)
                && string.Equals(Database, mediator.Database) && string.Equals(Schema, mediator.Schema)
                && (ignorePassword || string.Equals(Password, mediator.Password))
                && (ignoreName || string.Equals(Name, mediator.Name)) && IsEqualInternal(mediator);
        }

        /// <summary>A description read from its XML (the element names the provider type).</summary>
        public static ConnectMediator CreateInstance(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            string providerType = null;
            XmlUtil.TryGetElement(doc, "//ProviderType", ref providerType);
            foreach (Provider provider in Provider.Providers)
            {
                if (provider.Type == providerType)
                {
                    ConnectMediator mediator = provider.CreateMediator();
                    mediator.FromXml(doc);
                    return mediator;
                }
            }
            throw new System.InvalidOperationException("No provider for connection type '" + providerType + "'.");
        }
    }
}

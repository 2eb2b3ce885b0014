// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>
    /// The options of one connection (what the connection dialog edits and the connection list saves).
    /// Providers derive their own mediators and add their fields through the Internal/XmlDocument hooks.
    /// </summary>
    public abstract partial class ConnectMediator
    {
        public const string DatabaseDefault = "<default>";

        protected ConnectMediator() { }

        public string UserName { get; set; }
    /// <summary>The name shown in the connection list (a custom one when UseCustomName).</summary>
    public string Name { get { return UseCustomName && !string.IsNullOrEmpty(_name) ? _name : (_name ?? DescriptionShort); } set { _name = value; } }
    private string _name;
    public bool UseCustomName { get; set; }
    public bool Visible { get; set; } = true;
    /// <summary>Whether opening this connection is announced to the rest of the application.</summary>
    public bool Notification { get; set; } = true;
    /// <summary>The database kind chosen in the connection dialog (a sub-provider's Type).</summary>
    public string SubProviderType { get { return SubProvider == null ? ProviderType : SubProvider.Type; } }
    public Dictionary<string, string> ExtraParameters { get; } = new Dictionary<string, string>();
        /// <summary>Empty until set: a panel whose password box was never edited hands an empty password on, not none.</summary>
        public string Password { get; set; } = string.Empty;
        public string Database { get; set; }
        public string Schema { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public bool SavePassword { get; set; }
        public bool AutoConnect { get; set; }
        public bool WindowsAuthentication { get; set; }
        public string GroupPath { get; set; }
        public string Category { get; set; }
        public IProvider SubProvider { get; set; }
        public Provider Provider { get; set; }

        public abstract string ProviderType { get; }
        public virtual string DescriptionShort { get { return UserName; } }
        public virtual string DescriptionLong { get { return DescriptionShort; } }
        public virtual bool UsesPassword { get { return true; } }
        public virtual string TrueUserName { get { return UserName; } }
        public virtual bool Allow64BitODBCDriver() { return true; }
        public virtual string GetDriverName() { return null; }
        public virtual Type GetInternalType() { return GetType(); }

        protected virtual bool CanConnectInternal { get { return true; } }
        public bool CanConnect { get { return CanConnectInternal; } }

        protected virtual bool IsEqualInternal(ConnectMediator mediator) { return true; }
        public bool IsEqual(ConnectMediator mediator)
        {
            return mediator != null && mediator.GetInternalType() == GetInternalType() && mediator.UserName == UserName && IsEqualInternal(mediator);
        }

        protected virtual void CopyInternal(ConnectMediator source) { }
        public void CopyFrom(ConnectMediator source)
        {
            UserName = source.UserName; Password = source.Password; Database = source.Database; Schema = source.Schema;
            Host = source.Host; Port = source.Port; _name = source._name; UseCustomName = source.UseCustomName; Visible = source.Visible; Notification = source.Notification; SavePassword = source.SavePassword; AutoConnect = source.AutoConnect;
            WindowsAuthentication = source.WindowsAuthentication; GroupPath = source.GroupPath; Category = source.Category;
            SubProvider = source.SubProvider; Provider = source.Provider;
            CopyInternal(source);
        }

        /// <summary>A new mediator of the same type with only the provider kind set (for a new connection like this one).</summary>
    public virtual ConnectMediator CopyEmpty()
    {
        var m = (ConnectMediator)Activator.CreateInstance(GetType());
        m.Provider = Provider;
        m.SubProvider = SubProvider;
        m.GroupPath = GroupPath;
        return m;
    }

    /// <summary>A new mediator of the same type holding the same options.</summary>
    public static ConnectMediator CreateInstance(ConnectMediator source)
    {
        return source == null ? null : source.Clone();
    }

    public ConnectMediator Clone()
        {
            var m = (ConnectMediator)Activator.CreateInstance(GetType());
            m.CopyFrom(this);
            return m;
        }

        protected virtual XmlDocument GenerateXmlDocument()
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("Connection"));
            XmlUtil.SetElement(doc.DocumentElement, "ProviderType", ProviderType);
            XmlUtil.SetElement(doc.DocumentElement, "UserName", UserName);
            XmlUtil.SetElement(doc.DocumentElement, "HostName", Host);
            XmlUtil.SetElement(doc.DocumentElement, "Database", Database);
            XmlUtil.SetElement(doc.DocumentElement, "Schema", Schema);
            XmlUtil.SetElement(doc.DocumentElement, "SavePassword", SavePassword.ToString());
            if (SavePassword) XmlUtil.SetElement(doc.DocumentElement, "Password", Password);
            XmlUtil.SetElement(doc.DocumentElement, "GroupPath", GroupPath);
            return doc;
        }

        protected virtual void InitFromXmlDocument(XmlDocument doc)
        {
            string s = null;
            if (XmlUtil.TryGetElement(doc, "//UserName", ref s)) UserName = s;
            if (XmlUtil.TryGetElement(doc, "//HostName", ref s)) Host = s;
            if (XmlUtil.TryGetElement(doc, "//Database", ref s)) Database = s;
            if (XmlUtil.TryGetElement(doc, "//Schema", ref s)) Schema = s;
            if (XmlUtil.TryGetElement(doc, "//SavePassword", ref s)) SavePassword = bool.Parse(s);
            if (XmlUtil.TryGetElement(doc, "//Password", ref s)) Password = s;
            if (XmlUtil.TryGetElement(doc, "//GroupPath", ref s)) GroupPath = s;
        }

        public XmlDocument ToXml() { return GenerateXmlDocument(); }
        public void FromXml(XmlDocument doc) { InitFromXmlDocument(doc); }

        public override string ToString() { return DescriptionShort; }
    }
}

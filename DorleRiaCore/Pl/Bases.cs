// Own code: the engine core's base classes that each DBMS model derives from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>
    /// Base of a model's connection: holds its options and ADO.NET connection; the DBMS model
    /// supplies connecting and catalog reading.
    /// </summary>
    [Serializable]
    public abstract class CNSConnection : ICNSConnection, ICloneable
    {
        protected ConnectionOptions m_ConnectionOptions;
        [NonSerialized] protected IDbConnection m_idbConnection;

        protected CNSConnection() { m_ConnectionOptions = new ConnectionOptions(); }
        protected CNSConnection(ConnectionOptions options) { m_ConnectionOptions = options ?? new ConnectionOptions(); }

        public virtual ConnectionOptions Parameters { get { return m_ConnectionOptions; } set { m_ConnectionOptions = value; } }
        public virtual IDbConnection Connection { get { return m_idbConnection; } set { m_idbConnection = value; } }
        public virtual ICNSVersion ServerVersion { get; set; }
        public virtual ICNSVersion CompatibleVersion { get; set; }
        public abstract void Connect();
        public abstract void Disconnect();
        public virtual bool TestConnection()
        {
            try { Connect(); return true; }
            catch (Exception) { return false; }
            finally { try { Disconnect(); } catch (Exception) { } }
        }
        public virtual DataTable ExecuteQuery(ref string sQuery, SortedList slParameters) { throw new NotSupportedException(); }
        public virtual IDataReader ExecuteReader(ref string sQuery, SortedList slParameters) { throw new NotSupportedException(); }
        public IDataReader ExecuteReader(string sQuery) { return ExecuteReader(ref sQuery, null); }
        public virtual string ExecuteNonQuery(ref string sCommand) { return ExecuteNonQuery(ref sCommand, null); }
        public virtual string ExecuteNonQuery(ref string sCommand, IDbTransaction iTransaction) { throw new NotSupportedException(); }
        int ICNSConnection.ExecuteNonQuery(string sCommand) { ExecuteNonQuery(ref sCommand); return 0; }
        public virtual Dictionary<string, string> GetParams(string alias) { return new Dictionary<string, string>(); }
        public virtual ArrayList GetList(SQLObject type) { return new ArrayList(); }
        public virtual List<NodeId> GetListIDs(SQLObject type, NodeId iParentID) { return new List<NodeId>(); }
        public virtual string ExecuteScript(ICollection<string> icollScript, params object[] execParams) { throw new NotSupportedException(); }
        public virtual void UpdateCompatibleVersion() { }
        public virtual object Clone()
        {
            var c = (CNSConnection)MemberwiseClone();
            c.m_ConnectionOptions = m_ConnectionOptions == null ? null : (ConnectionOptions)m_ConnectionOptions.Clone();
            c.m_idbConnection = null;
            return c;
        }
        public override string ToString() { return m_ConnectionOptions == null ? base.ToString() : m_ConnectionOptions.GetFullDef(); }
    }

    /// <summary>A schema-qualified object name (an optional context, e.g. a module, in between).</summary>
    [Serializable]
    public class CNSFullName : ICNSFullName
    {
        public CNSFullName() { }
        public CNSFullName(string sSchemaName, string sObjectName) { Schema = sSchemaName; Name = sObjectName; }
        public CNSFullName(string sSchemaName, string sObjectName, string sObjectNameContext) : this(sSchemaName, sObjectName) { NameContext = sObjectNameContext; }
        public string Schema { get; set; }
        public string Name { get; set; }
        public string NameContext { get; set; }
        public virtual string ScriptFullName(string sSchemaName, QuotingTypeInd indQuoting)
        {
            var schema = Schema ?? sSchemaName;
            return (string.IsNullOrEmpty(schema) ? string.Empty : schema + ".") + (string.IsNullOrEmpty(NameContext) ? string.Empty : NameContext + ".") + Name;
        }
        public override string ToString() { return ScriptFullName(null, default(QuotingTypeInd)); }
    }

    /// <summary>Mapping of one object to another (the mapped item and who made it).</summary>
    [Serializable]
    public class CNSMapItem
    {
        public CNSMapItem(NodeId item, bool byUser) { Item = item; ByUser = byUser; }
        public NodeId Item { get; private set; }
        public bool ByUser { get; private set; }
    }

    /// <summary>User and automatic mappings of one object type: source id to target id.</summary>
    [Serializable]
    public class CNSTypeMappings
    {
        private readonly Dictionary<NodeId, CNSMapItem> m_map = new Dictionary<NodeId, CNSMapItem>();
        public void Add(NodeId first, NodeId second, bool byUser) { m_map[first] = new CNSMapItem(second, byUser); }
        public IEnumerable<KeyValuePair<NodeId, CNSMapItem>> MapList() { return m_map; }
        public CNSMapItem Get(NodeId id) { CNSMapItem m; return id != null && m_map.TryGetValue(id, out m) ? m : null; }
    }

    /// <summary>Maps source objects to target objects with other names (schemas, renamed tables).</summary>
    [Serializable]
    public class CNSMapper : ICNSMapper
    {
        protected readonly Dictionary<SQLObject, CNSTypeMappings> m_dictMappngsByTypeDistinct = new Dictionary<SQLObject, CNSTypeMappings>();

        public void Add(NodeId first, NodeId second) { Add(first, second, true); }
        public void Add(NodeId first, NodeId second, bool byUser)
        {
            CNSTypeMappings m;
            if (!m_dictMappngsByTypeDistinct.TryGetValue(first.Type, out m)) m_dictMappngsByTypeDistinct[first.Type] = m = new CNSTypeMappings();
            m.Add(first, second, byUser);
        }

        public NodeId GetMapped(NodeId id)
        {
            if (id == null) return null;
            CNSTypeMappings m;
            if (m_dictMappngsByTypeDistinct.TryGetValue(id.Type, out m)) { var item = m.Get(id); if (item != null) return item.Item; }
            // An object under a mapped parent (a table of a mapped schema) maps with its parent.
            if (id.Parent != null) { var p = GetMapped(id.Parent); if (p != null && p != id.Parent) return id.GetWithParent(p); }
            return null;
        }

        public NodeId GetMappedOrEqual(NodeId id) { return GetMapped(id) ?? id; }
        public bool HasMapping(NodeId id) { return GetMapped(id) != null; }
        public bool AreMappedOrEqual(NodeId first, NodeId second) { return GetMappedOrEqual(first) == second; }
        public bool TypeMapped(SQLObject type) { return m_dictMappngsByTypeDistinct.ContainsKey(type); }
        public virtual bool AreNamesEqual(string first, string second) { return string.Equals(first, second, StringComparison.Ordinal); }

        public virtual bool AreTextsEqual(string sTextSource, string sTextTarget, bool bIgnoreTexstsCASE, bool bIgnoreWhiteSpaces, DBInd indDB)
        {
            return CNSTextHelper.AreTexstsEquals(sTextSource, sTextTarget, bIgnoreTexstsCASE, bIgnoreWhiteSpaces, indDB);
        }

        public virtual string MapSchemasInText(string sText) { return sText; }
    }

    /// <summary>Compares object texts (view and routine bodies).</summary>
    public static class CNSTextHelper
    {
        public static bool AreTexstsEquals(string a, string b, bool ignoreCase, bool ignoreWhiteSpaces, DBInd indDB)
        {
            if (a == null || b == null) return a == b;
            if (ignoreWhiteSpaces) { a = Normalize(a); b = Normalize(b); }
            return string.Equals(a, b, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        private static string Normalize(string s)
        {
            var sb = new StringBuilder(s.Length);
            bool space = false;
            foreach (var c in s.Trim())
            {
                if (char.IsWhiteSpace(c)) { space = true; continue; }
                if (space && sb.Length > 0) sb.Append(' ');
                space = false; sb.Append(c);
            }
            return sb.ToString();
        }
    }

    /// <summary>Names of object types for the current DBMS, as shown to the user.</summary>
    public class CNSSwitcher : ICNSSwitcher
    {
        private static readonly CNSSwitcher s_instance = new CNSSwitcher();
        public static CNSSwitcher Instance { get { return s_instance; } }
        public DBInd DBType { get; private set; }
        public virtual void Init(DBInd dbType) { DBType = dbType; }
        public virtual string GetTypeName(SQLObject type) { return type.ToString(); }
    }
}

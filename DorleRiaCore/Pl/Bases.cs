// Own code: the engine core's base classes that each DBMS model derives from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DorleRia.General.Sys;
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
        /// <summary>Takes the options (a copy) the connection connects with from now on.</summary>
        public virtual void SetConnectionOptions(ConnectionOptions options) { m_ConnectionOptions = options == null ? new ConnectionOptions() : (ConnectionOptions)options.Clone(); }
        public virtual IDbConnection Connection { get { return m_idbConnection; } set { m_idbConnection = value; } }
        [NonSerialized] protected ICNSVersion m_icnsServerVersion;
        [NonSerialized] protected ICNSVersion m_CompatibleVersion;
        [NonSerialized] protected StringBuilder m_sbInfoMsg = new StringBuilder();
        public virtual ICNSVersion ServerVersion { get { return m_icnsServerVersion; } set { m_icnsServerVersion = value; } }
        public virtual ICNSVersion CompatibleVersion { get { return m_CompatibleVersion; } set { m_CompatibleVersion = value; } }
        public abstract void Connect();
        public abstract void Disconnect();
        public virtual bool TestConnection()
        {
            try { Connect(); return true; }
            catch (Exception) { return false; }
            finally { try { Disconnect(); } catch (Exception) { } }
        }
        public virtual DataTable ExecuteQuery(ref string sQuery, SortedList slParameters) { throw new NotSupportedException(); }
        public DataTable ExecuteQuery(ref string sQuery) { return ExecuteQuery(ref sQuery, null); }
        public List<NodeId> GetListIDs(SQLObject type) { return GetListIDs(type, null); }
        public virtual string[] GetSchemasList() { return GetListIDs(SQLObject.Schema, null).Select(id => id.Name).ToArray(); }
        /// <summary>Tries to connect; the error text comes back in result when it fails.</summary>
        public virtual bool TestConnection(ref string result)
        {
            try { Connect(); result = null; return true; }
            catch (Exception ex) { result = ex.Message; return false; }
            finally { try { Disconnect(); } catch (Exception) { } }
        }
        public virtual IDataReader ExecuteReader(ref string sQuery, SortedList slParameters) { throw new NotSupportedException(); }
        public IDataReader ExecuteReader(string sQuery) { return ExecuteReader(ref sQuery, null); }
        public IDataReader ExecuteReader(ref string sQuery) { return ExecuteReader(ref sQuery, null); }
        public virtual string ExecuteNonQuery(ref string sCommand) { return ExecuteNonQuery(ref sCommand, null); }
        public virtual string ExecuteNonQuery(ref string sCommand, IDbTransaction iTransaction) { throw new NotSupportedException(); }
        int ICNSConnection.ExecuteNonQuery(string sCommand) { ExecuteNonQuery(ref sCommand); return 0; }
        public virtual Dictionary<string, string> GetParams(string alias) { return new Dictionary<string, string>(); }
        public virtual ArrayList GetList(SQLObject type) { return new ArrayList(); }
        public virtual List<NodeId> GetListIDs(SQLObject type, NodeId iParentID) { return new List<NodeId>(); }
        public virtual string ExecuteScript(ICollection<string> icollScript, params object[] execParams) { throw new NotSupportedException(); }
        public virtual void UpdateCompatibleVersion() { }
        /// <summary>Unqualified names on this connection resolve to <paramref name="schema"/> from now on.</summary>
        public virtual void SetCurrentSchema(string schema)
        {
            if (m_ConnectionOptions == null) m_ConnectionOptions = new ConnectionOptions();
            m_ConnectionOptions.CurrentSchema = schema;
        }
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
        /// <summary>Clears the name (no object named).</summary>
        public virtual void SetNull() { Schema = null; Name = null; NameContext = null; }
        public bool IsNull { get { return string.IsNullOrEmpty(Name); } }
        /// <summary>A name given without a schema takes the schema of the owning object.</summary>
        public virtual void CheckSchema(ICNSNode owner)
        {
            if (!string.IsNullOrEmpty(Name) && string.IsNullOrEmpty(Schema) && owner != null && owner.FullID != null)
                Schema = owner.FullID.SchemaName;
        }
        public override string ToString() { return ScriptFullName(null, default(QuotingTypeInd)); }
    }


    /// <summary>One mapping of a source object to a target object, and how it came about.</summary>
    [Serializable]
    public class CNSMapItem
    {
        public CNSMapItem(NodeId item, bool byUser) : this(item, byUser, MappingItemTypeInd.Regular) { }
        public CNSMapItem(NodeId item, bool byUser, MappingItemTypeInd type) { Item = item; ByUser = byUser; MappingItemType = type; }
        public NodeId Item { get; private set; }
        public bool ByUser { get; private set; }
        public MappingItemTypeInd MappingItemType { get; private set; }
    }

    /// <summary>The mappings of one object type, by source id.</summary>
    [Serializable]
    public class CNSTypeMappings
    {
        private readonly Dictionary<NodeId, CNSMapItem> m_map = new Dictionary<NodeId, CNSMapItem>();
        public void Add(NodeId first, NodeId second, bool byUser) { Add(first, second, byUser, MappingItemTypeInd.Regular); }
        public void Add(NodeId first, NodeId second, bool byUser, MappingItemTypeInd type) { m_map[first] = new CNSMapItem(second, byUser, type); }
        /// <summary>The mappings; a schema's is listed once more in the form a name's owner prefix in a text is looked up in (a table id of the schema's name, without parent).</summary>
        public IEnumerable<KeyValuePair<NodeId, CNSMapItem>> MapList()
        {
            var schemasAsOwners = m_map.Where(m => m.Key.Type == SQLObject.Schema && m.Value.Item != null)
                .Select(m => new KeyValuePair<NodeId, CNSMapItem>(NodeId.Create(m.Key.Name, SQLObject.Table),
                    new CNSMapItem(NodeId.Create(m.Value.Item.Name, SQLObject.Table), m.Value.ByUser, m.Value.MappingItemType)));
            return m_map.Concat(schemasAsOwners);
        }
        public CNSMapItem Get(NodeId id) { CNSMapItem m; return id != null && m_map.TryGetValue(id, out m) ? m : null; }
    }

    /// <summary>A mapping as the UI and reports show it.</summary>
    [Serializable]
    public class CNSMapperItem : ICNSMapperItem
    {
        public NodeId SourceID { get; set; }
        public NodeId TargetID { get; set; }
        public MappingItemTypeInd MappingItemType { get; set; }
        public NodeId Owner { get; set; }
        public NodeId OwnerId { get { return Owner; } }
        public SQLObject ObjType { get; set; }
        public string Source { get; set; }
        public string Target { get; set; }
        public bool TargetValid { get { return !string.IsNullOrEmpty(Target) || TargetID != null; } }
    }

    /// <summary>
    /// Maps objects of the first model to objects of the second: one to one by id (schemas
    /// renamed, objects mapped by the user or found by the auto mapper) and by name patterns
    /// (regular expressions over the names of one type, optionally under one owner).
    /// </summary>
    [Serializable]
    public class CNSMapper : ICNSMapper
    {
        protected readonly Dictionary<SQLObject, CNSTypeMappings> m_dictMappngsByTypeDistinct = new Dictionary<SQLObject, CNSTypeMappings>();
        private readonly List<CNSMapperItem> m_regular = new List<CNSMapperItem>();

        public void Add(NodeId first, NodeId second) { Add(first, second, true); }
        public void Add(NodeId first, NodeId second, bool byUser) { Add(first, second, byUser, MappingItemTypeInd.Regular); }
        public void Add(NodeId first, NodeId second, object extra, MappingItemTypeInd type) { Add(first, second, false, type); }
        private void Add(NodeId first, NodeId second, bool byUser, MappingItemTypeInd type)
        {
            if (first == null) return;
            CNSTypeMappings m;
            if (!m_dictMappngsByTypeDistinct.TryGetValue(first.Type, out m)) m_dictMappngsByTypeDistinct[first.Type] = m = new CNSTypeMappings();
            m.Add(first, second, byUser, type);
        }

        /// <summary>Objects of the type whose names match the pattern (under the owner, when given) map to the target name.</summary>
        public void AddRegular(string sourcePattern, string targetName, SQLObject type, NodeId owner)
        {
            m_regular.Add(new CNSMapperItem { Source = sourcePattern, Target = targetName, ObjType = type, Owner = owner, MappingItemType = MappingItemTypeInd.Regular });
        }

        public void Clear()
        {
            m_dictMappngsByTypeDistinct.Clear();
            m_regular.Clear();
        }

        /// <summary>While set, no object is mapped (the models are compared by their own names).</summary>
        public bool MappingIsDisabled { get; set; }

        /// <summary>Whether the target of the mapping is the same database as its source.</summary>
        public bool IsTargetEqual { get; set; }

        public NodeId GetMapped(NodeId id)
        {
            if (id == null || MappingIsDisabled) return null;
            CNSTypeMappings m;
            if (m_dictMappngsByTypeDistinct.TryGetValue(id.Type, out m)) { var item = m.Get(id); if (item != null) return item.Item; }
            foreach (var r in m_regular)
            {
                if (r.ObjType != id.Type) continue;
                if (r.Owner != null && !r.Owner.Equals(id.Parent)) continue;
                if (System.Text.RegularExpressions.Regex.IsMatch(id.Name ?? string.Empty, r.Source ?? string.Empty))
                    return NodeId.Create(id.Parent, System.Text.RegularExpressions.Regex.Replace(id.Name, r.Source, r.Target), id.Type, id.Extra);
            }
            // An object under a mapped parent (a table of a mapped schema) maps with its parent.
            if (id.Parent != null) { var p = GetMapped(id.Parent); if (p != null && p != id.Parent) return id.GetWithParent(p); }
            return null;
        }

        /// <summary>The target of a one-to-one mapping of that kind (any kind for Source), or null.</summary>
        public NodeId GetDistinctMapped(NodeId id, MappingItemTypeInd kind)
        {
            if (id == null || MappingIsDisabled) return null;
            CNSTypeMappings m;
            if (!m_dictMappngsByTypeDistinct.TryGetValue(id.Type, out m)) return null;
            var item = m.Get(id);
            if (item == null) return null;
            if (kind == MappingItemTypeInd.Source || kind == MappingItemTypeInd.NotMapping || item.MappingItemType == kind) return item.Item;
            return null;
        }

        /// <summary>Every target the id is mapped to one to one (the id itself when it has none).</summary>
        public IEnumerable<NodeId> GetAllDistinctMappings(NodeId id)
        {
            var mapped = GetDistinctMapped(id, MappingItemTypeInd.Source);
            if (mapped != null) yield return mapped;
            else if (id != null) yield return id;
        }

        public MappingItemTypeInd GetMapperType(NodeId id)
        {
            if (id == null) return MappingItemTypeInd.NotMapping;
            CNSTypeMappings m;
            if (m_dictMappngsByTypeDistinct.TryGetValue(id.Type, out m)) { var item = m.Get(id); if (item != null) return item.MappingItemType; }
            return GetMapped(id) != null ? MappingItemTypeInd.Regular : MappingItemTypeInd.NotMapping;
        }

        /// <summary>The one-to-one mappings and the name patterns, as listed to the user.</summary>
        public IList<ICNSMapperItem> GetCurrentMapping()
        {
            var result = new List<ICNSMapperItem>();
            foreach (var kv in m_dictMappngsByTypeDistinct)
                foreach (var map in kv.Value.MapList().Where(m => m.Key.Type == kv.Key))
                    result.Add(new CNSMapperItem { SourceID = map.Key, TargetID = map.Value.Item, MappingItemType = map.Value.MappingItemType, ObjType = kv.Key, Source = map.Key.Name, Target = map.Value.Item == null ? null : map.Value.Item.Name, Owner = map.Key.Parent });
            result.AddRange(m_regular);
            return result;
        }

        public NodeId GetMappedOrEqual(NodeId id) { return GetMapped(id) ?? id; }
        public NodeId GetMappedOrEqual(NodeId id, object context) { return GetMappedOrEqual(id); }
        public bool AreMappedOrEqual(NodeId first, NodeId second, object context) { return AreMappedOrEqual(first, second); }
        public bool HasMapping(NodeId id) { return GetMapped(id) != null; }
        public bool HasMapping(NodeId id, object context) { return HasMapping(id); }
        public bool AreMappedOrEqual(NodeId first, NodeId second) { return GetMappedOrEqual(first) == second; }
        /// <summary>True when the first is mapped to the second (not merely equal).</summary>
        public bool AreMapped(NodeId first, NodeId second, object context) { var m = GetMapped(first); return m != null && m == second; }
        public bool TypeMapped(SQLObject type) { return m_dictMappngsByTypeDistinct.ContainsKey(type) || m_regular.Exists(r => r.ObjType == type); }
        public virtual bool AreNamesEqual(string first, string second) { return string.Equals(first, second, StringComparison.Ordinal); }
        /// <summary>Same name, and the same schema once the first's schema is mapped.</summary>
        public virtual bool AreNamesEqual(ICNSFullName first, ICNSFullName second)
        {
            if (first == null || second == null) return first == null && second == null;
            string schema = first.Schema;
            if (schema != null)
            {
                var mapped = GetMapped(NodeId.Create(schema, SQLObject.Schema));
                if (mapped != null) schema = mapped.Name;
            }
            return AreNamesEqual(first.Name, second.Name) && (schema == null || second.Schema == null || AreNamesEqual(schema, second.Schema));
        }
        public NodeId GetMapped(NodeId id, object context) { return GetMapped(id); }

        public virtual bool AreTextsEqual(string sTextSource, string sTextTarget, bool bIgnoreTexstsCASE, bool bIgnoreWhiteSpaces, DBInd indDB)
        {
            return CNSTextHelper.AreTexstsEquals(sTextSource, sTextTarget, bIgnoreTexstsCASE, bIgnoreWhiteSpaces, indDB);
        }

        public virtual string MapSchemasInText(string sText) { return sText; }
    }

    public static partial class CNSTextHelper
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
        public bool Initialized { get; private set; }
        private ResourceHelper m_resHelper;
        public virtual void Init(DBInd dbType) { DBType = dbType; Initialized = true; }
        /// <summary>The index of a type's picture in the switcher's image list (its place among the types).</summary>
        public virtual int GetIconIndex(SQLObject type) { return (int)type; }
        /// <summary>The index of a progress step's picture in the switcher's image list.</summary>
        public virtual int GetIconIndex(ProgressSteps step) { return (int)step; }
        /// <summary>Sets the DBMS and the resources its type names come from.</summary>
        public virtual void Init(DBInd dbType, ResourceHelper resHelper) { m_resHelper = resHelper; Init(dbType); }
        public virtual string GetTypeName(SQLObject type)
        {
            if (m_resHelper != null)
            {
                string s = m_resHelper.GetResString("SQLObject_" + type);
                if (!string.IsNullOrEmpty(s) && s != "SQLObject_" + type) return s;
            }
            return type.ToString();
        }
    }
}

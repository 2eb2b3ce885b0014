/*
 * Keeps a process-wide registry of DB2 object types keyed by type name, each entry holding two
 * localized names and two factory delegates that build list and single-object Trl instances. A
 * type must be registered through Register before Get or the static Create helpers are called for
 * it, since lookups of unknown names throw. Registration is one-shot per name, and the static
 * dictionary is shared by every caller without locking.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.DB2.Trl;

namespace Quest.Toad.DB2
{
    partial class DB2ObjectTypeInfo
    {
        /// <summary>
        /// Keys use the default string comparer, so type names are matched case-sensitively.
        /// </summary>
        private static readonly Dictionary<string, DB2ObjectTypeInfo> _dictionary = new Dictionary<string, DB2ObjectTypeInfo>();

        private readonly CreateObjectListTrlDelegate _createObjectListTrl;
        private readonly CreateObjectTrlDelegate _createObjectTrl;

		internal delegate DB2BaseObjectListTrl CreateObjectListTrlDelegate(IConnection connection, string schema);
		internal delegate DB2ObjectTrl CreateObjectTrlDelegate(string trl, IConnection connection);

        public string TypeName { get; private set; }
        public string LocalizedName { get; private set; }
        public string LocalizedCollectionName { get; private set; }

        /// <summary>
        /// Every argument is required; a null one throws ArgumentNullException naming it, so a
        /// stored entry never has null names or factories.
        /// </summary>
        private DB2ObjectTypeInfo(string typeName, string localizedName, string localizedCollectionName,
             CreateObjectListTrlDelegate createObjectListTrl, CreateObjectTrlDelegate createObjectTrl)
        {
            if (typeName == null)
                throw new ArgumentNullException("typeName");
            if (localizedName == null)
                throw new ArgumentNullException("localizedName");
            if (localizedCollectionName == null)
                throw new ArgumentNullException("localizedCollectionName");
            if (createObjectListTrl == null)
                throw new ArgumentNullException("createObjectListTrl");
            if (createObjectTrl == null)
                throw new ArgumentNullException("createObjectTrl");

            TypeName = typeName;
            LocalizedName = localizedName;
            LocalizedCollectionName = localizedCollectionName;
            _createObjectListTrl = createObjectListTrl;
            _createObjectTrl = createObjectTrl;
        }

        public DB2BaseObjectListTrl CreateObjectListTrl(IConnection connection, string schema)
        {
            return _createObjectListTrl(connection, schema);
        }

        public DB2ObjectTrl CreateObjectTrl(string trl, IConnection connection)
        {
            return _createObjectTrl(trl, connection);
        }

        public static void Register(string typeName, string localizedName, string localizedCollectionName,
            CreateObjectListTrlDelegate createObjectListTrl, CreateObjectTrlDelegate createObjectTrl)
        {
            DB2ObjectTypeInfo info = new DB2ObjectTypeInfo(typeName, localizedName, localizedCollectionName,
                createObjectListTrl, createObjectTrl);

            Register(info);
        }

        /// <summary>
        /// Registering a name twice throws InvalidOperationException instead of replacing the first
        /// entry.
        /// </summary>
        private static void Register(DB2ObjectTypeInfo info)
        {
            if (IsRegistered(info.TypeName))
                throw new InvalidOperationException(string.Format("Type info {0} already registered.", info.TypeName));

            _dictionary.Add(info.TypeName, info);
        }

        public static bool IsRegistered(string typeName)
        {
            if (typeName == null)
                throw new ArgumentNullException("typeName");

            return _dictionary.ContainsKey(typeName);
        }

        /// <summary>
        /// TryGetValue leaves info null for an unknown name, which is turned into an
        /// InvalidOperationException; a null name throws ArgumentNullException.
        /// </summary>
        public static DB2ObjectTypeInfo Get(string typeName)
        {
            if (typeName == null)
                throw new ArgumentNullException("typeName");

            DB2ObjectTypeInfo info;

            _dictionary.TryGetValue(typeName, out info);

            if (info == null)
                throw new InvalidOperationException(string.Format("Type info {0} is not registered.", typeName));

            return info;
        }

        /// <summary>
        /// Looks up the type and calls its list factory, throwing for unregistered names just as
        /// Get does.
        /// </summary>
        public static DB2BaseObjectListTrl CreateObjectListTrl(string typeName, IConnection connection, string schema)
        {
            return Get(typeName).CreateObjectListTrl(connection, schema);
        }

        public static DB2ObjectTrl CreateObjectTrl(string typeName, string trl, IConnection connection)
        {
            return Get(typeName).CreateObjectTrl(trl, connection);
        }
    }
}

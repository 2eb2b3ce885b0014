/*
 * Resolves the dependency rows of one database object into the tree nodes of the objects they
 * name. The constructor picks a catalog query and its parameters from the kind of object and the
 * direction of the dependency. It builds this node's location by appending the kind, "DEPENDS" and
 * the direction to the source node's location. GetDependences walks the query result and maps each
 * row's type text to a kind with GetObjDependency. It then looks the row up among the list nodes
 * of that kind, which GetObjectTypeTrls loads at most once per kind in each call. Rows of an
 * unknown kind, and rows that match no node, are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.CatalogStoreIndex;
using Quest.Toad.SAP.Trl.SA.IQStoreIndex;
using Quest.Toad.SAP.Trl.SA.SAIndex;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Trl.SA.TextIndex;
using Quest.Toad.SAP.Trl.SA.View;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.SA.Dependency
{
    public class ObjectDependencyTrl : Quest.Toad.Trl.BaseSqlTrl
    {

        /// <summary>
        /// For a source node at location L, a Table and DependUses, the location becomes
        /// "L/Table/DEPENDS/DependUses", using the enum names. The source's first Parser.Extra
        /// entry is the same slot that GetDependences compares with the creator column on candidate
        /// nodes. It is joined to the name as "creator.name", so Extra[0] "DBA" and name "Orders"
        /// give "DBA.Orders".
        /// </summary>
        public ObjectDependencyTrl(ITrl trl,IConnection conn,ObjDependency obj,DependencyType dtype):base(string.Format("{0}/{1}/DEPENDS/{2}", trl.Location, obj,dtype), conn)
        {
            InvalidateCache();
            switch (obj)
            {
                case ObjDependency.Table:
                    if(dtype==DependencyType.DependUses)
                    {
                        Sql = InitSql.TableDepUsesName;
                        // Table dependents take three values: the qualified "creator.name" form
                        // first, then its two parts separately.
                        Parameters = new object[] { string.Format("{0}.{1}", trl.Parser.Extra[0], trl.Name), trl .Parser.Extra[0],trl.Name};
                    }
                    else 
                    {
                        Sql = InitSql.DepUsesByName;
                        // The other direction passes the two parts first and the qualified form
                        // last; the default case below uses the same query with the same order.
                        Parameters = new object[] {trl.Parser.Extra[0],trl.Name, string.Format("{0}.{1}", trl .Parser.Extra[0], trl.Name) };
                    }
                    break;
                case ObjDependency.IQIndex:
                case ObjDependency.CatalogStoreIndex:
                case ObjDependency.TextIndex:
                case ObjDependency.SAIndex:
                    // All four index kinds share one pair of queries. The DependUses query takes
                    // no parameters at all, and the other query takes only the index name, with no
                    // owner.
                    if (dtype == DependencyType.DependUses)
                    {
                        Sql = InitSql.IndexDepUsesName;
                        Parameters = new object[] { };
                    }
                    else
                    {
                        Sql = InitSql.IndexDepUsesByName;
                        Parameters = new object[] { trl.Name };
                    }
                    break;
                default:
                    if (dtype == DependencyType.DependUses)
                    {
                        // Any other kind, such as a view, passes only the qualified "creator.name"
                        // value for DependUses.
                        Sql = InitSql.DepUsesName;
                        Parameters = new object[] { string.Format("{0}.{1}", trl.Parser.Extra[0], trl.Name) };
                    }
                    else
                    {
                        Sql = InitSql.DepUsesByName;
                        Parameters = new object[] { trl.Parser.Extra[0], trl.Name, string.Format("{0}.{1}", trl.Parser.Extra[0], trl.Name) };
                    }
                    break;
            }
        }

        /// <summary>
        /// Get dependences of this trl.
        /// </summary>
        public TrlCollection GetDependences()
        {
            var ret = new TrlCollection();
            // The cache is local to this call, so each call reloads the lists from the server,
            // while rows of one kind reuse a single list within the call.
            var objectTypeTrlsCache = new Dictionary<ObjDependency, TrlCollection>();
            foreach (FastRow row in FastTable.Rows)
            {
                ITrl findTrl = null;
                string objectName = row["name"].ToString();
                string objectCreator = row["creator"].ToString();
                // The type text is trimmed and matched exactly, so a padded value still maps.
                // Lower-case text falls to Unknown, which no case below handles, so the row is
                // left out.
                ObjDependency objDependency = GetObjDependency(row["type"].ToString().Trim());
                switch (objDependency)
                {
                    case ObjDependency.Table:
                        // Tables, views and materialized views match on node name plus a first
                        // Parser.Extra entry equal to the row's creator. SingleOrDefault gives
                        // null when nothing matches and throws InvalidOperationException if two
                        // nodes match.
                        findTrl = GetObjectTypeTrls(objDependency, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(x => x.Name == objectName && x.Parser.Extra[0] == objectCreator);
                        break;
                    case ObjDependency.View:
                        findTrl = GetObjectTypeTrls(objDependency, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(x => x.Name == objectName && x.Parser.Extra[0] == objectCreator);
                        break;
                    case ObjDependency.MaterializedView:
                        findTrl = GetObjectTypeTrls(objDependency, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(x => x.Name == objectName && x.Parser.Extra[0] == objectCreator);
                        break;
                    case ObjDependency.IQIndex:
                        // Index kinds match on the index name, a non-null IndexData, a table name
                        // equal to this node's Parser.DatabaseObject, and an owner equal to the
                        // row's creator. The cast assumes every node in the IQ index list is an
                        // IQStoreIndexTrl.
                        findTrl = GetObjectTypeTrls(objDependency, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(x => x.Name == objectName && ((IQStoreIndexTrl)x).IndexData != null &&
                                                                ((IQStoreIndexTrl)x).IndexData.TableName == Parser.DatabaseObject && ((IQStoreIndexTrl)x).IndexData.Owner == objectCreator);
                        break;
                    case ObjDependency.CatalogStoreIndex:
                        findTrl = GetObjectTypeTrls(objDependency, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(x => x.Name == objectName && ((CatalogStoreIndexTrl)x).IndexData != null &&
                                                                ((CatalogStoreIndexTrl)x).IndexData.TableName == Parser.DatabaseObject && ((CatalogStoreIndexTrl)x).IndexData.Owner == objectCreator);
                        break;
                    case ObjDependency.TextIndex:
                        // Text indexes follow the same rule but read TextIndexData and compare its
                        // TableOwner.
                        findTrl = GetObjectTypeTrls(objDependency, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(x => x.Name == objectName && ((TextIndexTrl)x).TextIndexData != null &&
                                                                ((TextIndexTrl)x).TextIndexData.TableName == Parser.DatabaseObject && ((TextIndexTrl)x).TextIndexData.TableOwner == objectCreator);
                        break;
                    case ObjDependency.SAIndex:
                        findTrl = GetObjectTypeTrls(objDependency, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(x => x.Name == objectName && ((SAIndexTrl)x).IndexData != null &&
                                                                ((SAIndexTrl)x).IndexData.TableName == Parser.DatabaseObject && ((SAIndexTrl)x).IndexData.Owner == objectCreator);
                        break;
                }
                if (findTrl != null)
                    ret.Add(findTrl);
            }

            return ret;
        }

        /// <summary>
        /// On a cache miss, calls GetTrls on the list node for the kind and stores the result. Even
        /// a null result, where no case applies, is stored, so later lookups of that kind hit the
        /// cache.
        /// </summary>
        private TrlCollection GetObjectTypeTrls(ObjDependency objectType, string schemaName, Dictionary<ObjDependency, TrlCollection> objectTypeTrlsCache)
        {
            TrlCollection result;
            if (!objectTypeTrlsCache.TryGetValue(objectType, out result))
            {
                switch (objectType)
                {
                    case ObjDependency.Table:
                        result = new TableListTrl(schemaName,Connection).GetTrls();
                        break;
                    case ObjDependency.View:
                    // Views and materialized views share ViewListTrl but are cached under separate
                    // keys, so a result holding both kinds loads the view list twice.
                    case ObjDependency.MaterializedView:
                        result = new ViewListTrl(schemaName,Connection).GetTrls();
                        break;
                    case ObjDependency.IQIndex:
                        result = new IQStoreIndexListTrl(schemaName,Connection).GetTrls();
                        break;
                    case ObjDependency.CatalogStoreIndex:
                        result = new CatalogStoreIndexListTrl(schemaName,Connection).GetTrls();
                        break;
                    case ObjDependency.TextIndex:
                        result = new TextIndexListTrl(schemaName,Connection).GetTrls();
                        break;
                    case ObjDependency.SAIndex:
                        result = new SAInexListTrl(schemaName,Connection).GetTrls();
                        break;
                }
                objectTypeTrlsCache[objectType] = result;
            }
            return result;
        }

        /// <summary>
        /// "TABLE" and "BASE" both mean a table; any text not listed gives Unknown.
        /// </summary>
        private ObjDependency GetObjDependency(string type)
        {
            switch (type)
            {
                case "TABLE":
                case "BASE":
                    return ObjDependency.Table;
                case "VIEW":
                    return ObjDependency.View;
                case "MAT VIEW":
                    return ObjDependency.MaterializedView;
                case "IQINDEX":
                    return ObjDependency.IQIndex;
                case "CSINDEX":
                    return ObjDependency.CatalogStoreIndex;
                case "TEXTINDEX":
                    return ObjDependency.TextIndex;
                case "SAINDEX":
                    return ObjDependency.SAIndex;
            }
            return ObjDependency.Unknown;
        }
    }
}

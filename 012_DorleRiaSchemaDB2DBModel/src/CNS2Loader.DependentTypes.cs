/*
 * Works out which kinds of DB2 catalog objects can be related to a given set of object kinds, for
 * a platform (UDB or ZOS) and a version. GetDependentObjectsTypes grows the input kinds to a fixed
 * point. It first follows "used by" reference queries, then "uses" reference queries, and keeps
 * only kinds that GetPossibleTypes allows. GetPossibleTypes builds the allowed kinds once per
 * platform and version and caches them in the shared m_PosibleTypes map, so repeat calls with the
 * same key get the same list instance.
 */
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System.Linq;
using System;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed partial class CNS2Loader : CNSLoader
    {

        /// <summary>
        /// Returns the object kinds related to inputTypes. usedBy follows the "References" entries
        /// of Queries, and uses follows the reference entries of QueriesUDB or QueriesZOS. mutual
        /// runs both directions, but only through queries flagged Mutual. inputTypes must accept
        /// Add whenever it contains IsTable, because it is then extended in place.
        /// </summary>
        public static IList<SQLObject> GetDependentObjectsTypes(IList<SQLObject> inputTypes, DBInd dbInd, Version version, bool uses, bool usedBy, bool mutual)
        {
            // A used-by request that includes stored procedures skips all expansion and returns
            // the whole allowed set. That set is the cached list from GetPossibleTypes itself, so
            // every caller with the same platform and version shares it.
            if (usedBy && inputTypes.Contains(SQLObject.StoredProcedure))
            {
                return GetPossibleTypes(dbInd, version);
            }


            var dependentTypes = new List<SQLObject>();

            // With no direction requested there is nothing to follow, so a new empty list is
            // returned.
            if (!uses && !usedBy && !mutual)
                return dependentTypes;

            //Check if the inputTypes array contains the isTable flag.
            //If it does, add it's possible dependents and all the possible types of objects that a table can use
            //This flag indicates that the object type is a table
            if (inputTypes.Contains(SQLObject.IsTable))
            {
                // These kinds are appended to the caller's own list even if already present. The
                // loops below only test membership, so duplicates do not change the result. View
                // and RowMaskActivation are added only for UDB.
                inputTypes.Add(SQLObject.XMLSchema);
                inputTypes.Add(SQLObject.MaterializedViews);
                inputTypes.Add(SQLObject.Mask);
                inputTypes.Add(SQLObject.Column);
                inputTypes.Add(SQLObject.Function);
                inputTypes.Add(SQLObject.Nickname);
                inputTypes.Add(SQLObject.MaterializedQueryTable);
                if (dbInd == DBInd.UDB)
                    inputTypes.Add(SQLObject.View);
                inputTypes.Add(SQLObject.Procedure);
                inputTypes.Add(SQLObject.Permission);
                inputTypes.Add(SQLObject.INSTEADOFTRIGGERS);
                inputTypes.Add(SQLObject.Type);
                inputTypes.Add(SQLObject.Index);
                inputTypes.Add(SQLObject.Alias);
                inputTypes.Add(SQLObject.DistinctType);
                inputTypes.Add(SQLObject.Role);
                inputTypes.Add(SQLObject.Trigger);
                inputTypes.Add(SQLObject.Row_Permission_Bundle);
                inputTypes.Add(SQLObject.Column_Mask_Bundle);
                if (dbInd == DBInd.UDB)
                    inputTypes.Add(SQLObject.RowMaskActivation);
            }
            // done is the fixed-point flag shared by both expansion loops.
            bool done = false;
            if (usedBy || mutual)
            {
                // Each pass sets done to true, and any newly added kind resets it, so the loop
                // stops after the first pass that adds nothing. Every addition must be a kind not
                // yet in the list, so the list only grows and the loop ends.
                while(!done)
                {
                    done = true;
                    // The ternary is evaluated once per pass. The first pass walks inputTypes, and
                    // later passes walk a snapshot array of dependentTypes, so adding to the list
                    // inside the loop does not disturb the enumeration. If the first pass adds
                    // nothing, the list stays empty and the loop ends.
                    foreach (SQLObject type in (dependentTypes.Count == 0)? (IList<SQLObject>) inputTypes :  dependentTypes.ToArray())
                    {
                        //If the input types contain a stored procedure, add the types related to it
                        if (usedBy && dependentTypes.Count ==0 && inputTypes.Contains(SQLObject.StoredProcedure))
                        {                           
                            // These four kinds are added without the GetPossibleTypes filter used
                            // for query results.
                            dependentTypes.Add(SQLObject.Swift);
                            dependentTypes.Add(SQLObject.PL_I);
                            dependentTypes.Add(SQLObject.Schema);
                            dependentTypes.Add(SQLObject.VariableModule);
                            done = false;
                        }
                        //Check if one of Queries types is present on current refType collection.
                        //If it does, check current query'e type collection for dependents and append them in the resulting collection if their type
                        //is on the current possible types list for the selected DBIndicator
                        foreach (var query in dbInd == DBInd.UDB? Queries.LuwQueries : Queries.ZosQueries)
                        {
                            // With usedBy set, any "References" query qualifies. With only mutual
                            // set, a query whose Mutual is false is skipped.
                            if (query.QType == "References" && (usedBy || (mutual && query.Mutual)))
                            {
                                if (query.BaseTypes.Contains(type))
                                {
                                    foreach (SQLObject queryType in query.Types)
                                    {
                                        // A kind is added only once and only if the platform and
                                        // version allow it. GetPossibleTypes is called per
                                        // candidate but builds its list only on first use for a
                                        // key.
                                        if (!dependentTypes.Contains(queryType) && GetPossibleTypes(dbInd, version).Contains(queryType))
                                        {
                                            dependentTypes.Add(queryType);
                                            done = false;
                                        }
                                    }
                                }
                            }
                        }
                        //If type is a Table, add the auxiliary table type to the dependents
                        if (usedBy && type == SQLObject.Table && !dependentTypes.Contains(SQLObject.AuxTable))
                        {
                            // A Table always brings in AuxTable in the used-by direction, again
                            // without the allowed-types filter.
                            dependentTypes.Add(SQLObject.AuxTable);
                            done = false;
                        }
                    }
                }
                
            }
            if (uses || mutual)
            {
                // The used-by loop leaves done true, so it must be reset or this loop would never
                // run.
                done = false;
                while (!done)
                {
                    done = true;
                    // In mutual mode this phase starts from the used-by results, not from
                    // inputTypes, whenever the first phase found anything.
                    foreach (var type in (dependentTypes.Count == 0) ? (IList<SQLObject>)inputTypes : dependentTypes.ToArray())
                    {
                        foreach (QueryParms query in dbInd == DBInd.UDB ? QueriesUDB : QueriesZOS)
                        {
                            // Only entries recognised as reference queries are cast to
                            // QueryReferenceParms, so the cast cannot meet another QueryParms
                            // kind.
                            if (IsReferenceQuery(query.QueryIndex))
                            {
                                QueryReferenceParms q = (QueryReferenceParms)query;
                                if (uses || (mutual && q.Mutual))
                                {
                                    // The direction is reversed from the first phase: a match on
                                    // the dependent side adds the kinds on the referenced side.
                                    if (q.PossibleDepTypes.Contains(type))
                                    {
                                        foreach (SQLObject queryRefType in q.PossibleRefTypes)
                                        {
                                            if (!dependentTypes.Contains(queryRefType) && GetPossibleTypes(dbInd, version).Contains(queryRefType))
                                            {
                                                dependentTypes.Add(queryRefType);
                                                done = false;
                                            }
                                        }
                                    }
                                }
                            }
                            // AuxTable pulls in Table without the allowed-types check. On UDB,
                            // Table is not in the allowed list, so this line is the only way Table
                            // can reach the result there.
                            if (uses && type == SQLObject.AuxTable && !dependentTypes.Contains(SQLObject.Table))
                            {
                                dependentTypes.Add(SQLObject.Table);
                                done = false;
                            }
                        }
                    }
                }
            }
            // Input kinds themselves appear in the result only if some query or rule leads back to
            // them.
            return dependentTypes;
        }

        //The proper SQLObject types depend on the DB2 version
        //This is a collection that contains the possible types for each version
        private static IList<SQLObject> GetPossibleTypes(DBInd dbInd, Version version)
        {
            // The cache is keyed first by platform, then by Version. Version equality compares all
            // components, so "9.7" and "9.7.0" get separate entries with equal contents.
            if (!m_PosibleTypes.ContainsKey(dbInd))
            {
                m_PosibleTypes.Add(dbInd, new Dictionary<Version, IList<SQLObject>>());
            }
            if (!m_PosibleTypes[dbInd].ContainsKey(version))
            {
                var possibleTypes = new List<SQLObject>();
                // The list is stored in the cache before it is filled. Because it is the same
                // instance, the AddRange calls below fill the cached entry.
                m_PosibleTypes[dbInd].Add(version, possibleTypes);
                //Types that are added in every condition
                possibleTypes.AddRange(new[] {
                    SQLObject.AuxTable,
                    SQLObject.Index,
                    SQLObject.Trigger,
                    SQLObject.DistinctType,
                    SQLObject.Function,
                    SQLObject.Procedure,
                    SQLObject.Column,
                    SQLObject.XMLSchema,
                    SQLObject.View,
                    SQLObject.Mask,
                    SQLObject.Permission,
                    SQLObject.ControlTriggers,
                    SQLObject.File,
                    SQLObject.Source,
                    SQLObject.Source2});

                // A platform other than UDB or ZOS gets only the common kinds above. UDB tiers are
                // nested and cumulative: for example, UDB 9.6 gets the common, UDB base, 9.0 and
                // 9.5 kinds, but none from 9.7 or 10.0.
                if (dbInd == DBInd.UDB)
                {
                    possibleTypes.AddRange(new[] {
                        SQLObject.Python,
                        SQLObject.Java,
                        SQLObject.PL_I,
                        SQLObject.COBOL,
                        SQLObject.C,
                        SQLObject.CPP,
                        SQLObject.Swift,
                        SQLObject.Periods,
                        SQLObject.Alias,
                        SQLObject.MaterializedQueryTable,
                        SQLObject.INSTEADOFTRIGGERS,
                        SQLObject.Nickname
                    });
                    // Version.CompareTo orders by major, then minor, then build and revision.
                    // "9.0" has an undefined build that sorts below any defined one, so "9.0.1"
                    // also passes this test.
                    if (version.CompareTo(new Version("9.0")) >= 0)
                    {
                        possibleTypes.AddRange(new[] {
                            SQLObject.RowType,
                            SQLObject.Types,
                            SQLObject.VariableModule,
                            SQLObject.Schema,
                            SQLObject.MaterializedViews
                        });
                        if (version.CompareTo(new Version("9.5")) >= 0)
                        {
                            possibleTypes.AddRange(new[] {
                                SQLObject.Sequence,
                                SQLObject.Threshold,
                                SQLObject.Database,
                                SQLObject.Alert_Definition,
                                SQLObject.Alert_State,
                                SQLObject.Package,
                                SQLObject.GlobalVariable,
                                SQLObject.DATA_TYPE_MAPPING,
                                SQLObject.Role
                            });
                            if (version.CompareTo(new Version("9.7")) >= 0)
                            {
                                possibleTypes.AddRange(new[] {
                                    SQLObject.WrappedPackageBody,
                                    SQLObject.Wrapped_Package_Spec,
                                    SQLObject.OutlinesTemp,
                                    SQLObject.Trusted_Context
                                });
                                if (version.CompareTo(new Version("10.0")) >= 0)
                                {
                                    possibleTypes.AddRange(new[] {
                                        SQLObject.Row_Permission_Bundle,
                                        SQLObject.Column_Mask_Bundle,
                                        SQLObject.RowMaskActivation,
                                        SQLObject.RowPermission
                                    });
                                }
                            }
                        }
                    }
                }
                else if (dbInd == DBInd.ZOS)
                {
                    // ZOS has its own base set, including Table and Type, which UDB lacks. For
                    // example, ZOS 10.0 gets the common, ZOS base, 9.0 and 10.0 kinds, and Role
                    // only from 11.1 upward.
                    possibleTypes.AddRange(new[] {
                        SQLObject.RowPermission,
                        SQLObject.Auxiliary,
                        SQLObject.Table,
                        SQLObject.AcceleratedTable,
                        SQLObject.Type});
                    if (version.CompareTo(new Version("9.0")) >= 0)
                    {
                        possibleTypes.AddRange(new[] {
                            SQLObject.Database,
                            SQLObject.RowType
                        });
                        if (version.CompareTo(new Version("10.0")) >= 0)
                        {
                            possibleTypes.AddRange(new[] {
                                SQLObject.Row_Permission_Bundle,
                                SQLObject.Column_Mask_Bundle
                            });
                            if (version.CompareTo(new Version("11.1")) >= 0)
                            {
                                possibleTypes.Add(SQLObject.Role);
                            }
                        }
                    }
                }
            }
            // Returns the cached instance, which all callers with the same platform and version
            // share.
            return m_PosibleTypes[dbInd][version];
        }
    }
}

/*
 * Maps a database engine kind to the array of SQLObject types that can be compared for it, and
 * builds lists from that array. Every overload ends in the one-argument GetFilteredObjects(DBInd),
 * which holds the engine tables. The array overload merges several engines into one array with no
 * repeats. The ArrayList overload copies one engine's types into a list you can change, and the
 * b_ShowDBObjects overload then removes one of two groups of types from that copy. All members are
 * static and share no state, so calls may come in any order.
 */
namespace DorleRia.General.UI.SchemaCompareBase
{
    using System.Collections;

    using DorleRia.General.Sys;
    using DorleRia.Schema.Common.PlInterfaces;

    public class CNSFilterSwitcher
    {
        /// <summary>
        /// Merges the type sets of several engines: each engine's array comes from the one-argument
        /// overload and each type is added once, keyed by itself, so a type two engines share
        /// appears a single time. Every entry must be an engine with a case in that overload,
        /// because its result is iterated without a null check. An empty indDBlist yields an empty
        /// array.
        /// </summary>
        public static SQLObject[] GetFilteredObjects(DBInd[] indDBlist)
        {
            // Key and value are the same SQLObject; the key serves the ContainsKey duplicate test
            // and the values become the result.
            SortedListAdv arObjectList = new SortedListAdv();

            foreach (DBInd indDB in indDBlist)
            {
                // Example: for {ORACLE, SQL} all 50 Oracle types go in first. Of the 18 SQL types,
                // the eight also in the Oracle array (oTable, oView, oProcedure, oFunction,
                // oIndex, oTrigger, oSynonym, oTableViewConstraint) are skipped and the other ten
                // are added.
                foreach (SQLObject f_object in GetFilteredObjects(indDB))
                {
                    // Without this check Add would be called a second time for a shared type such
                    // as oTable.
                    if (!arObjectList.ContainsKey(f_object))
                    {
                        arObjectList.Add(f_object, f_object);
                    }
                }
            }
            // Sized from Count after merging, so CopyTo fills the array exactly with no empty
            // slots.
            SQLObject[] arObjects = new SQLObject[arObjectList.Count];
            arObjectList.Values.CopyTo(arObjects, 0);
            return arObjects;
        }

        /// <summary>
        /// Returns the full set of comparable types for one engine. Any engine without a case gets
        /// null, so callers must handle that or pass only ORACLE, SQL or DB2.
        /// </summary>
        /// <summary>The types the compare tree shows for the engine; the tree lists target-only objects too when they
        /// are dropped by the script (bDropInScript), which needs no other types.</summary>
        public static SQLObject[] GetFilteredObjects(DBInd indDB, object context, bool bDropInScript)
        {
            // Forwards to the one-argument overload, which builds a new array on each call, so a
            // caller can change the returned array without affecting later results.
            return GetFilteredObjects(indDB);
        }

        /// <summary>
        /// Holds the engine tables: ORACLE has 50 types, SQL 18 and DB2 25. Each call allocates a
        /// fresh array, so results from separate calls never share storage.
        /// </summary>
        public static SQLObject[] GetFilteredObjects(DBInd indDB)
        {
            switch (indDB)
            {
                // Holds both the types removed when b_ShowDBObjects is false and those removed
                // when it is true. It also holds types such as oGrant and oDimension that neither
                // branch of the three-argument overload removes.
                case DBInd.ORACLE:
                    return new[]
                               {
                                   SQLObject.oDateType , 
                                   SQLObject.oType , 
                                   SQLObject.oProfile , 
                                   SQLObject.oRole , 
                                   SQLObject.oTypeBody , 
                                   SQLObject.oPackage , 
                                   SQLObject.oRollbackSegment , 
                                   SQLObject.oQuota , 
                                   SQLObject.oIndex , 
                                   SQLObject.oDirectory , 
                                   SQLObject.oContext , 
                                   SQLObject.oPublicSynonym , 
                                   SQLObject.oFunction , 
                                   SQLObject.oMView , 
                                   SQLObject.oDimension , 
                                   SQLObject.oCluster , 
                                   SQLObject.oSynonym , 
                                   SQLObject.oLibrary , 
                                   SQLObject.oTrigger , 
                                   SQLObject.oPublicDBLink , 
                                   SQLObject.oJobs , 
                                   SQLObject.oUser , 
                                   SQLObject.oTableViewConstraint , 
                                   SQLObject.oJavaSourceFile , 
                                   SQLObject.oJavaClass , 
                                   SQLObject.oJavaResource , 
                                   SQLObject.oResourcePlan , 
                                   SQLObject.oMViewLog , 
                                   SQLObject.oGrant , 
                                   SQLObject.oTable , 
                                   SQLObject.oTablespace , 
                                   SQLObject.oConsumerGroup , 
                                   SQLObject.oJavaSource , 
                                   SQLObject.oProcedure , 
                                   SQLObject.oRoleGrant , 
                                   SQLObject.oSystemPrivilege , 
                                   SQLObject.oObjectPrivilege , 
                                   SQLObject.oSequence , 
                                   SQLObject.oView , 
                                   SQLObject.oRedoLogGroup , 
                                   SQLObject.oDataFile , 
                                   SQLObject.oControlFile , 
                                   SQLObject.oInitParameter , 
                                   SQLObject.oTableConstraint , 
                                   SQLObject.oTableFKConstraint , 
                                   SQLObject.oIndexMain,
                                    SQLObject.oPackageHeader,
                                    SQLObject.oPackageHeaderPlusValue,
                                    SQLObject.oPackageBody,
                                    SQLObject.oPackageBodyPlusValue
                               };

                // The three-argument overload returns this list unchanged whatever b_ShowDBObjects
                // is.
                case DBInd.SQL:
                    return new[]
                               {
                                   SQLObject.oTable , 
                                   SQLObject.oView , 
                                   SQLObject.oProcedure , 
                                   SQLObject.oFunction , 
                                   SQLObject.oIndex , 
                                   SQLObject.oTrigger , 
                                   SQLObject.oSynonym , 
                                   SQLObject.oTableViewConstraint , 
                                   SQLObject.oDefault , 
                                   SQLObject.oRule , 
                                   SQLObject.oUDType , 
                                   SQLObject.oSchema , 
                                   SQLObject.oLogin ,
                                   SQLObject.oDatabaseRole,
                                   SQLObject.oChangeTracking,
                                   SQLObject.oApplicationRole,
                                   SQLObject.oUDAssembly,
                                   SQLObject.oUDTrigger
                               };

                // Shares oDateType and oType with the Oracle list and oUDType with the SQL list,
                // so a merged ORACLE, SQL and DB2 array holds each of these once.
                case DBInd.DB2:
                    return new[]
                               {
                                   SQLObject.oTable , 
                                   SQLObject.oIndex , 
                                   SQLObject.oTrigger , 
                                   SQLObject.oView ,
                                   SQLObject.oProcedure ,
                                   SQLObject.oFunction,
                                   SQLObject.oTableViewConstraint,
                                   SQLObject.oDateType,
                                   SQLObject.oUDType,
                                   SQLObject.oPackage,
                                   SQLObject.oGrant,
                                   SQLObject.oRole,
                                   SQLObject.oBufferPool,
                                   SQLObject.oTablespace,
                                   SQLObject.oUser,
                                   SQLObject.oSystemPrivilege,
                                   SQLObject.oPartitionGroup,
                                   SQLObject.oSynonym,
                                   SQLObject.oStorageGroup,
                                   SQLObject.oDatabase,
                                   SQLObject.oGroup,
                                   SQLObject.oTableConstraint,
                                   SQLObject.oTableFKConstraint,
                                   SQLObject.oType,
                                   SQLObject.oSequence
                               }
                        
                        ;
            }
            // Reached for NoneDB and any other engine without a case. The ArrayList overload
            // screens out NoneDB before calling here, but any other uncovered value reaches its
            // AddRange as null, which ArrayList.AddRange rejects with ArgumentNullException.
            return null;
        }

        /// <summary>
        /// Returns a new ArrayList holding the engine's types. NoneDB gives an empty list rather
        /// than null, so the result can be iterated without a check.
        /// </summary>
        public static ArrayList GetFilteredObjects(DBInd indDB, ICNSVersion dbVersion)
        {
            ArrayList arObjects = new ArrayList();
            if (indDB==DBInd.NoneDB)
            {
                return arObjects;
            }
            // AddRange copies the elements into the list, so the removals done by the
            // three-argument overload change only this list.
            arObjects.AddRange(GetFilteredObjects(indDB));
            switch (indDB)
            {
                case DBInd.SQL:
                    break;
                case DBInd.ORACLE:
                    break;
            }
            return arObjects;
        }

        /// <summary>
        /// Narrows the engine list by b_ShowDBObjects: for ORACLE and DB2 each branch removes a
        /// fixed set of types, and for SQL nothing changes. ArrayList.Remove deletes the first
        /// match and ignores absent items, so a type the engine's array never had, such as
        /// oDatabase for ORACLE or oInstance for DB2, changes nothing.
        /// </summary>
        public static ArrayList GetFilteredObjects(DBInd indDB, ICNSVersion dbVersion, bool b_ShowDBObjects)
        {
            ArrayList arObjects = GetFilteredObjects(indDB, dbVersion);

            switch (indDB)
            {
                case DBInd.ORACLE:
                    // With false, 19 of these 21 calls hit Oracle entries, since oDatabase and
                    // oGroup are not in the Oracle array. That leaves 31 of the 50 types.
                    if (!b_ShowDBObjects)
                    {
                        arObjects.Remove(SQLObject.oProfile);
                        arObjects.Remove(SQLObject.oRole);
                        arObjects.Remove(SQLObject.oRollbackSegment);
                        arObjects.Remove(SQLObject.oQuota);
                        arObjects.Remove(SQLObject.oDirectory);
                        arObjects.Remove(SQLObject.oContext);
                        arObjects.Remove(SQLObject.oPublicSynonym);
                        arObjects.Remove(SQLObject.oPublicDBLink);
                        arObjects.Remove(SQLObject.oDatabase);
                        arObjects.Remove(SQLObject.oUser);
                        arObjects.Remove(SQLObject.oResourcePlan);
                        arObjects.Remove(SQLObject.oTablespace);
                        arObjects.Remove(SQLObject.oConsumerGroup);
                        arObjects.Remove(SQLObject.oGroup);
                        arObjects.Remove(SQLObject.oRoleGrant);
                        arObjects.Remove(SQLObject.oSystemPrivilege);
                        arObjects.Remove(SQLObject.oObjectPrivilege);
                        arObjects.Remove(SQLObject.oRedoLogGroup);
                        arObjects.Remove(SQLObject.oDataFile);
                        arObjects.Remove(SQLObject.oControlFile);
                        arObjects.Remove(SQLObject.oInitParameter);
                    }
                    else
                    {
                        // With true, all 18 removed types are in the Oracle array, leaving 32.
                        // oGrant, oDimension, oLibrary, oTableConstraint and the four
                        // oPackageHeader and oPackageBody kinds are in neither branch, so they
                        // stay in both results.
                        arObjects.Remove(SQLObject.oDateType);
                        arObjects.Remove(SQLObject.oType);
                        arObjects.Remove(SQLObject.oPackage);
                        arObjects.Remove(SQLObject.oIndex);
                        arObjects.Remove(SQLObject.oFunction);
                        arObjects.Remove(SQLObject.oMView);
                        arObjects.Remove(SQLObject.oCluster);
                        arObjects.Remove(SQLObject.oSynonym);
                        arObjects.Remove(SQLObject.oTrigger);
                        arObjects.Remove(SQLObject.oTableViewConstraint);
                        arObjects.Remove(SQLObject.oMViewLog);
                        arObjects.Remove(SQLObject.oTable);
                        arObjects.Remove(SQLObject.oJavaSource);
                        arObjects.Remove(SQLObject.oProcedure);
                        arObjects.Remove(SQLObject.oSequence);
                        arObjects.Remove(SQLObject.oView);
                        arObjects.Remove(SQLObject.oTypeBody);
                        arObjects.Remove(SQLObject.oJobs);
                    }
                    break;
                case DBInd.DB2:
                    // With false, 11 of these calls hit DB2 entries, leaving 14 of 25. oInstance,
                    // oRollbackSegment, oQuota, oContext, oPublicDBLink, oObjectPrivilege and
                    // oInitParameter are not in the DB2 array. Unlike the Oracle branch, this
                    // branch also removes oSynonym and oGrant.
                    if (!b_ShowDBObjects)
                    {
                        arObjects.Remove(SQLObject.oRole);
                        arObjects.Remove(SQLObject.oStorageGroup);
                        arObjects.Remove(SQLObject.oInstance);
                        arObjects.Remove(SQLObject.oBufferPool);
                        arObjects.Remove(SQLObject.oRollbackSegment);
                        arObjects.Remove(SQLObject.oQuota);
                        arObjects.Remove(SQLObject.oContext);
                        arObjects.Remove(SQLObject.oSynonym);
                        arObjects.Remove(SQLObject.oPartitionGroup);
                        arObjects.Remove(SQLObject.oPublicDBLink);
                        arObjects.Remove(SQLObject.oDatabase);
                        arObjects.Remove(SQLObject.oUser);
                        arObjects.Remove(SQLObject.oGrant);
                        arObjects.Remove(SQLObject.oTablespace);
                        arObjects.Remove(SQLObject.oGroup);
                        arObjects.Remove(SQLObject.oSystemPrivilege);
                        arObjects.Remove(SQLObject.oObjectPrivilege);
                        arObjects.Remove(SQLObject.oInitParameter);

                    }
                    else
                    {
                        // With true, all 11 removed types are present, leaving 14. oDateType,
                        // oTableConstraint and oTableFKConstraint stay in both results.
                        arObjects.Remove(SQLObject.oPackage);
                        arObjects.Remove(SQLObject.oIndex);
                        arObjects.Remove(SQLObject.oFunction);
                        arObjects.Remove(SQLObject.oTrigger);
                        arObjects.Remove(SQLObject.oTableViewConstraint);
                        arObjects.Remove(SQLObject.oTable);
                        arObjects.Remove(SQLObject.oProcedure);
                        arObjects.Remove(SQLObject.oSequence);
                        arObjects.Remove(SQLObject.oView);
                        arObjects.Remove(SQLObject.oUDType);
                        arObjects.Remove(SQLObject.oType);
                    }

                    break;
                // SQL keeps all 18 types either way.
                case DBInd.SQL:

                    break;
            }
            return arObjects;
        }
    }
}

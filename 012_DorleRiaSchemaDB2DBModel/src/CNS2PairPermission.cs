/*
 * Generates DB2 GRANT and REVOKE script for a matched pair of permission packs. Create grants what
 * the target side holds, drop revokes what the source side holds, and alter compares both sides
 * privilege by privilege. ScriptGrant resolves the grantor, the grantee and the object clause into
 * a format template. It then sorts the privileges into revoke, grant and grant-with-option lists
 * and hands each list to ScriptPermissionGroups, which writes one statement per non-empty list.
 * GetGrantMask and the masked ScriptGrant overload let callers restrict scripting to selected
 * privilege bits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;

using DorleRia.General.Sys;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairPermission : CNS2Pair<CNS2PermissionPack, CNSPair>
    {
        #region overridables implementation

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            // Outside aggregate generation, when the owner-permissions option is on, only pairs
            // whose parent is a DB2 user or group emit script; every other pair returns an empty
            // string. The same guard opens ScriptDrop and ScriptAlter.
            if (iSB.GenerationMode != ScriptGenerationMode.Aggregate
                && this.RootManager.PLSettings.GetBoolean(PlOptionIdx.ObjectOwnerPermissions)
                && this.Parent.ItemType != SQLObject.ObjUser_DB2
                && this.Parent.ItemType != SQLObject.ObjGroup_DB2)
                return string.Empty;

            iSB.InitBuilder();

            // A missing target side yields an empty script and ScriptGrant is not called.
            CNS2PermissionPack permTarget = GetTarget(iSB.Direction);

            if (permTarget == null)
                return string.Empty;

            ScriptGrant(iSB, true, false);

            return iSB.BuiltScript;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            if (iSB.GenerationMode != ScriptGenerationMode.Aggregate
                && this.RootManager.PLSettings.GetBoolean(PlOptionIdx.ObjectOwnerPermissions)
                && this.Parent.ItemType != SQLObject.ObjUser_DB2
                && this.Parent.ItemType != SQLObject.ObjGroup_DB2)
                return string.Empty;
            
            iSB.InitBuilder();

            // Drop revokes what the source side holds; ScriptGrant returns early when the source
            // pack is missing.
            ScriptGrant(iSB, false, false);

            return iSB.BuiltScript;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            if (iSB.GenerationMode != ScriptGenerationMode.Aggregate
                && this.RootManager.PLSettings.GetBoolean(PlOptionIdx.ObjectOwnerPermissions)
                && this.Parent.ItemType != SQLObject.ObjUser_DB2
                && this.Parent.ItemType != SQLObject.ObjGroup_DB2)
                return string.Empty;

            iSB.InitBuilder();

            // Alter passes bThroughAlter, so only privileges whose state differs between the two
            // sides are scripted.
            ScriptGrant(iSB, true, true);

            return iSB.BuiltScript;
        }
        #endregion

        /// <summary>
        /// Shorthand overloads default to no revoke-all and to a mask of Int64.MaxValue, which
        /// disables masking so every privilege type is considered.
        /// </summary>
        internal void ScriptGrant(IScriptBuilder iSB, bool bGrant, bool bThroughAlter)
        {
            ScriptGrant(iSB, bGrant, bThroughAlter, false);
        }
        internal void ScriptGrant(IScriptBuilder iSB, bool bGrant, bool bThroughAlter, bool bThroughRevokeAll)
        {
            ScriptGrant(iSB, bGrant, bThroughAlter, bThroughRevokeAll, Int64.MaxValue);
        }
        internal void ScriptGrant(IScriptBuilder iSB, bool bGrant, bool bThroughAlter, bool bThroughRevokeAll, Int64 nPermissionsMask)
        {
            bool isForeignManage = RootManager.PLSettings.GetBoolean(PlOptionIdx.ForeignManageMode);

            CNS2PermissionPack permTargetOriginal = null;
            CNS2PermissionPack permTarget = null;
            string grantorName = null;

            // For a grant, the target pack supplies the privileges and the source pack is the
            // comparison baseline; for a revoke, the two roles are swapped.
            if (bGrant)
            {
                permTargetOriginal = GetSource(iSB.Direction);
                permTarget = GetTarget(iSB.Direction);

                if (permTarget == null)
                    return;

                // The grantor qualifies the object name. In foreign manage mode it is the target
                // object's owner; otherwise it is the schema from the pack's full ID.
                if (isForeignManage)
                    grantorName = permTarget.TargetObject.Owner;
                else
                    grantorName = permTarget.FullID.SchemaName;
            }
            else
            {
                permTargetOriginal = GetTarget(iSB.Direction);
                permTarget = GetSource(iSB.Direction);

                if (permTarget == null)
                    return;

                if (isForeignManage)
                    grantorName = permTarget.TargetObject.Owner;
                // On revoke, a parent schema's trimmed name overrides the grantor, including the
                // owner chosen in foreign manage mode.
                if (permTarget.ParentSchema != null)
                    grantorName = permTarget.ParentSchema.Name.TrimEnd();
            }

            // Without a baseline there is nothing to compare, so alter falls back to scripting
            // everything the pack holds.
            if (permTargetOriginal == null)
                bThroughAlter = false;

            string sSQL = string.Empty;
            string sObject = string.Empty;
            string sObject2 = string.Empty;

            // The privilege slot stays "{0}" so the privilege list can be formatted in later;
            // USE-style objects replace it with a fixed keyword.
            string sPrividegeTypeExpr = "{0}";
            string sObjectPrefix = " ON ";

            string sGrantee = string.Empty;

            bool bIsPublicGrantee = false;

            // populating grantee
            if (permTarget.Grantee != null)
            {
                // "PUBLIC*" becomes "PUBLIC AT ALL LOCATIONS". Both public forms stay unquoted,
                // and any other grantee name is quoted.
                switch (permTarget.Grantee.TrimEnd().ToUpperInvariant())
                {
                    case "PUBLIC":
                        sGrantee = "PUBLIC";
                        bIsPublicGrantee = true;
                        break;
                    case "PUBLIC*":
                        sGrantee = "PUBLIC AT ALL LOCATIONS";
                        bIsPublicGrantee = true;
                        break;
                    default:
                        sGrantee = Quote(permTarget.Grantee);
                        break;
                }
            }

            if (iSB.GenerationMode != ScriptGenerationMode.Aggregate)
            {
                // When users, groups or roles take part in name mapping, the grantee is rebuilt
                // from its ID. The unmapped name is used when the grantee has no mapping, or when
                // revoking in foreign drop or foreign alter mode; otherwise the mapped name is
                // used. Public grantees are then left unquoted.
                if (RootManager.Mapper.TypeMapped(SQLObject.ObjUser_DB2)
                    || RootManager.Mapper.TypeMapped(SQLObject.ObjGroup_DB2)
                    || RootManager.Mapper.TypeMapped(SQLObject.ObjRole_DB2))
                {
                    // #31332 - map grantee name accoording to mapping rules
                    if (RootManager.Mapper.GetMapperType(permTarget.GetGranteeID()) == MappingItemTypeInd.NotMapping
                        || ((RootManager.ManageMode == ManageModeInd.foreignDrop
                            || RootManager.ManageMode == ManageModeInd.ForeignAlter)
                            && !bGrant))
                        sGrantee = permTarget.GetGranteeID().Name;
                    else
                        sGrantee = RootManager.Mapper.GetMappedOrEqual(permTarget.GetGranteeID(), null).Name;

                    if (!bIsPublicGrantee)
                        sGrantee = Quote(sGrantee);
                }
            }

            string sGranteeType;
            // The grantee type name plus a space is left out on z/OS, for grantees that are not
            // database objects, and for public grantees.
            if (permTarget.DBType == DBInd.UDB_OS390 || permTarget.GranteeType == CNS2Access.GranteeTypeInd.NotDatabaseObject)
                sGranteeType = string.Empty;
            else
                sGranteeType = permTarget.GranteeType + " ";

            if (bIsPublicGrantee)
                sGranteeType = string.Empty;
            
            // populating privilege type:
            SQLObject soType = permTarget.TargetObject.Type;

            // A pack with no grantee name takes it from an owning user, group or role.
            if (string.IsNullOrEmpty(sGrantee))
            {
                if (permTarget.Parent is CNS2User || permTarget.Parent is CNS2Group_UDB || permTarget.Parent is CNS2Role)
                    sGrantee = permTarget.Parent.NameQuoted;
            }
            
            // Set only for routine revokes, so that their REVOKE statements end in RESTRICT.
            bool AppendRestrict = false;

            switch (soType)
            {
                // On z/OS a null sSQL leaves the ON clause out entirely. On LUW the clause reads
                // ON DATABASE.
                case SQLObject.ObjDBMS_DB2:
                    switch (permTarget.DBType)
                    {
                        case DBInd.UDB_LUW:
                            sSQL = "DATABASE";
                            break;
                        case DBInd.UDB_OS390:
                            sSQL = null;
                            break;
                    }
                    sObject = string.Empty;
                    break;
                case SQLObject.ObjSchemaDB2:
                    // Schema-level and database-level objects are never qualified by a grantor.
                    grantorName = null;
                    sSQL = "SCHEMA ";

                    if (permTarget.TargetObject.Name == "*")
                        sObject = "*";
                    else
                        sObject = Quote(permTarget.TargetObject.Name);
                    break;
                case SQLObject.ObjDatabase_DB2:
                    grantorName = null;
                    sSQL = "DATABASE ";
                    sObject = Quote(permTarget.TargetObject.Name);
                    break;
                case SQLObject.ObjRoutine_DB2:
                case SQLObject.ObjProcedure_DB2:
                case SQLObject.ObjFunction_DB2:
                    // A null or "*" routine name scripts the whole object class, e.g. "PROCEDURE
                    // *".
                    if (permTarget.TargetObject.Name == null || permTarget.TargetObject.Name == "*")
                    {
                        sSQL = soType.ToString().ToUpperInvariant() + " ";
                        sObject = "*";
                    }
                    else
                    {
                        CNS2Routine routine = (CNS2Routine)(permTarget.Parent is CNS2Routine ? permTarget.Parent : permTarget.ParentDatabase.FindNode(permTarget.TargetObject));
                        CNS2Routine_ZOS routine_zOS = routine as CNS2Routine_ZOS;
                        CNS2Routine_UDB routine_UDB = routine as CNS2Routine_UDB;
                        bool forceSpecific = false;
                        // The specific name is used when the routine cannot be found, or when it
                        // has table-like (z/OS) or anchored (UDB) parameters. Otherwise the object
                        // is the routine name with its parameter signature, built against the
                        // grantor.
                        if (routine == null
                            || (routine_zOS != null
                                && routine_zOS.HasTableLikeParms())
                            || (routine_UDB != null
                                && routine_UDB.HasAnchoredParms())
                           )
                        {
                            forceSpecific = true;
                        }

                        if (forceSpecific)
                        {
                            sSQL = "SPECIFIC " + soType.ToString().ToUpperInvariant() + " ";
                            sObject = Quote(permTarget.TargetObject.Name);
                        }
                        else
                        {
                            sSQL = soType.ToString().ToUpperInvariant() + " ";
                            sObject = routine.GetTrueNameWithParms(grantorName);
                        }
                    }
                    AppendRestrict = !bGrant;
                    break;
                case SQLObject.ObjTable_DB2:
                case SQLObject.ObjView_DB2:
                    sSQL = "TABLE ";
                    sObject = Quote(permTarget.TargetObject.Name);
                    break;
                // For a column, the object is the target's Owner, i.e. the table. "(column)" is
                // kept aside and appended to each privilege name when granting.
                case SQLObject.ObjTableColumn_DB2:
                    sObject2 = "(" + Quote(permTarget.TargetObject.Name) + ")";
                    sSQL = "TABLE ";
                    sObject = Quote(permTarget.TargetObject.Owner);
                    break;
                // Bufferpools, storage groups and tablespaces use the form "USE OF <type> <name>".
                // This template has no "{0}" slot, so the privilege names do not appear in the
                // text.
                case SQLObject.ObjBufferpool_DB2:
                    sSQL = "BUFFERPOOL ";
                    sObject = Quote(permTarget.TargetObject.Name);
                    sPrividegeTypeExpr = "USE";
                    sObjectPrefix = " OF ";
                    break;
                case SQLObject.ObjStogroup_DB2:
                    sSQL = "STOGROUP ";
                    sObject = Quote(permTarget.TargetObject.Name);
                    sPrividegeTypeExpr = "USE";
                    sObjectPrefix = " OF ";
                    break;
                case SQLObject.ObjTablespace_DB2:
                    sPrividegeTypeExpr = "USE";
                    sObjectPrefix = " OF ";
                    string tsOwner = null;

                    switch (permTarget.DBType)
                    {
                        case DBInd.UDB_LUW:
                            grantorName = null;
                            sSQL = "TABLESPACE ";

                            // The LUW tablespace name comes from the MappedName modifier if
                            // present, otherwise from mapping the owning tablespace's full ID.
                            // Without an owning tablespace, the target object's name is used
                            // unmapped.
                            CNS2Tablespace_UDB targetTablespaceUDB = GetTarget(iSB.Direction) == null ? null : GetTarget(iSB.Direction).Parent as CNS2Tablespace_UDB;
                            if (targetTablespaceUDB != null)
                            {
                                string tsObjectName;
                                if (iSB.IsModifierPresent(ScriptModifier.MappedName))
                                {
                                    tsObjectName = Quote(iSB.GetModifier(ScriptModifier.MappedName).ToString());
                                }
                                else
                                {
                                    NodeId targetMappedTablespaceUDB = RootManager.Mapper.GetMappedOrEqual(targetTablespaceUDB.FullID, null);
                                    tsObjectName = Quote(targetMappedTablespaceUDB.Name);
                                }
                                sObject = tsObjectName;
                            }
                            else
                            {
                                sObject = Quote(permTarget.TargetObject.Name);
                            }
                            break;

                        case DBInd.UDB_OS390:
                            grantorName = null;
                            sSQL = "TABLESPACE ";
                            // z/OS tablespaces are written as database.tablespace.
                            CNS2Tablespace_ZOS targetTablespaceZOS = GetTarget(iSB.Direction) == null ? null : GetTarget(iSB.Direction).Parent as CNS2Tablespace_ZOS;

                            if (targetTablespaceZOS != null)
                            {
                                string tsObjectName;

                                if (iSB.IsModifierPresent(ScriptModifier.MappedName))
                                {
                                    tsObjectName = Quote(iSB.GetModifier(ScriptModifier.MappedName).ToString());
                                }
                                else
                                {
                                    NodeId targetMappedTablespaceZOS = RootManager.Mapper.GetMappedOrEqual(targetTablespaceZOS.FullID, null);
                                    tsObjectName = Quote(targetMappedTablespaceZOS.Name);
                                    tsOwner = Quote(targetMappedTablespaceZOS.Owner);
                                }

                                // The database qualifier comes, in order, from the
                                // MappedDatabaseName modifier, then from the mapped tablespace's
                                // owner, then from mapping the tablespace's database ID. tsOwner
                                // is set only when no MappedName modifier is present.
                                string dbOwner;
                                if (iSB.IsModifierPresent(ScriptModifier.MappedDatabaseName))
                                {
                                    dbOwner = Quote(iSB.GetModifier(ScriptModifier.MappedDatabaseName).ToString());
                                }
                                else if (String.IsNullOrEmpty(tsOwner))
                                {
                                    NodeId targetMappedDatabaseZOS = RootManager.Mapper.GetMappedOrEqual(targetTablespaceZOS.GetDatabaseID(), null);
                                    dbOwner = Quote(targetMappedDatabaseZOS.Name);
                                }
                                else
                                {
                                    dbOwner = tsOwner;
                                }

                                sObject = dbOwner + "." + tsObjectName;
                            }
                            else
                            {
                                sObject = Quote(permTarget.TargetObject.Owner) + "." + Quote(permTarget.TargetObject.Name);
                            }
                            break;
                    }
                    break;
                case SQLObject.ObjPackage_DB2:
                    sSQL = "PACKAGE ";

                    switch (permTarget.DBType)
                    {
                        case DBInd.UDB_LUW:
                            sObject = Quote(permTarget.TargetObject.Name);
                            break;
                        default:
                            // Off LUW, packages are qualified by the target object's owner instead
                            // of the grantor chosen above.
                            grantorName = permTarget.TargetObject.Owner;
                            sObject = Quote(permTarget.TargetObject.Name);
                            break;
                    }
                    break;
                case SQLObject.ObjDistinctType_DB2:
                    switch (permTarget.DBType)
                    {
                        case DBInd.UDB_LUW:
                            sSQL = soType.ToString().ToUpperInvariant() + " ";
                            sObject = Quote(permTarget.TargetObject.Name);
                            break;
                        default:
                            sSQL = "DISTINCT TYPE ";
                            sObject = Quote(permTarget.TargetObject.Name);
                            break;
                    }
                    break;
                case SQLObject.ObjGeneric_DB2:
                    sSQL = soType.ToString().ToUpperInvariant() + " ";

                    if (permTarget.TargetObject.Name == "*")
                        sObject = "*";
                    else
                        sObject = Quote(permTarget.TargetObject.Name);
                    break;
                default:
                    sSQL = soType.ToString().ToUpperInvariant() + " ";
                    sObject = Quote(permTarget.TargetObject.Name);
                    break;
            }

            // The template's placeholders are {0} for the privilege list, {1} for GRANT or REVOKE,
            // {2} which is always filled empty, {3} for TO or FROM, and {4} for the grant or admin
            // option suffix. A table grant yields "GRANT {0} ON TABLE grantor.name TO grantee",
            // with names quoted.
            string sActuallLine = string.Empty;
            sActuallLine += "{1} ";

            sActuallLine += sPrividegeTypeExpr;
            sActuallLine += "{2}";

            // Roles get no ON clause; a single space follows the privilege slot.
            if (soType != SQLObject.ObjRole_DB2)
                sActuallLine += sSQL != null ? sObjectPrefix + sSQL : string.Empty;
            else
                sActuallLine += " ";

            sActuallLine += grantorName != null ? Quote(grantorName) + "." : string.Empty;
            sActuallLine += sObject;
            sActuallLine += " {3} ";
            sActuallLine += sGranteeType;
            sActuallLine += sGrantee;

            sActuallLine += "{4}";

            // Revoke-all bypasses the privilege lists and writes a single REVOKE ALL statement.
            if (!bGrant && bThroughRevokeAll)
            {
                iSB.AppendFormat(null, sActuallLine, new object[] { "ALL", "REVOKE", String.Empty, "FROM", String.Empty });
                iSB.Append(this.StatementDelimiter);
                iSB.Checkpoint();
                return;
            }

            List<string> lPerms = new List<string>();
            List<string> lPermsGrant = new List<string>();
            List<string> lPermsGrantWithGO = new List<string>();
            Int64 nCurrentMask = 1;

            // Index 0 of DB2PermissionType is skipped. With a mask, nCurrentMask doubles before
            // each test, so privilege i is checked against bit 2^i; e.g. mask 10 (binary 1010)
            // admits only i = 1 and i = 3.
            for (int i = 1; i < Enum.GetNames(typeof(DB2PermissionType)).Length; i++)
            {
                // apply mask
                if (nPermissionsMask != Int64.MaxValue)
                {
                    nCurrentMask *= 2;
                    if ((nPermissionsMask & nCurrentMask) == 0)
                        continue;
                }

                bool hasPermission = permTarget.HasPermission((DB2PermissionType)((byte)i));
                bool hasGrantOption = permTarget.HasGrantOption((DB2PermissionType)((byte)i));

                bool addPermission;
                // In alter mode a privilege is scripted when its permission or grant option
                // differs between the sides. bGrant follows the new state, so a present privilege
                // is granted and an absent one revoked. Losing only the grant option revokes the
                // privilege here and grants it again without the option below.
                if (bThroughAlter)
                {
                    bool orgHasPermission = permTargetOriginal.HasPermission((DB2PermissionType)((byte)i));
                    bool orgHasGrantOption = permTargetOriginal.HasGrantOption((DB2PermissionType)((byte)i));

                    addPermission = orgHasPermission != hasPermission || orgHasGrantOption != hasGrantOption;
                    bGrant = hasPermission;
                    if (hasPermission && orgHasGrantOption && !hasGrantOption)
                        lPerms.Add(((DB2PermissionType)((byte)i)).ToString());

                }
                else
                    addPermission = hasPermission;

                if (addPermission)
                {
                    if (bGrant)
                    {
                        if (hasGrantOption)
                        {
                            lPermsGrantWithGO.Add(((DB2PermissionType)((byte)i)).ToString());
                        }
                        else
                        {
                            lPermsGrant.Add(((DB2PermissionType)((byte)i)).ToString());
                        }
                    }
                    else
                    {
                        lPerms.Add(((DB2PermissionType)((byte)i)).ToString());
                    }

                }
            }

            // Revokes are written first, so a privilege revoked to drop its grant option is
            // re-granted afterwards. Each list becomes one statement.
            ScriptPermissionGroups(iSB, sActuallLine, sObject2, lPerms, false, false, AppendRestrict);
            ScriptPermissionGroups(iSB, sActuallLine, sObject2, lPermsGrant, true, false, false);

            if (soType != SQLObject.ObjGeneric_DB2)
            {
                ScriptPermissionGroups(iSB, sActuallLine, sObject2, lPermsGrantWithGO, true, true, false);
            }
            else
            {
                // Generic objects get one statement per privilege when granting with the grant
                // option.
                foreach (string sPerms in lPermsGrantWithGO)
                {
                    List<string> perms = new List<string>();
                    perms.Add(sPerms);
                    ScriptPermissionGroups(iSB, sActuallLine, sObject2, perms, true, true, false);
                }
            }
        }

        /// <summary>
        /// Returns the masked privilege bits for which the chosen side holds both the permission
        /// and its grant option, or 0 when that side is missing. E.g. permissions 1110, grant
        /// options 0110 and an unrestricted mask give 0110.
        /// </summary>
        internal Int64 GetGrantMask(IScriptBuilder iSB, bool bForTarget, Int64 nPermissionsMask)
        {
            CNS2PermissionPack permSource = bForTarget ? GetTarget(iSB.Direction) : GetSource(iSB.Direction);

            if (permSource == null)
                return 0;

            return (nPermissionsMask) & (permSource.PermissionsInd) & (permSource.PermissionsGrantOptionInd);
        }

        /// <summary>
        /// Writes one GRANT or REVOKE for all privilege names in iColl by filling ScriptGrant's
        /// template, then appends the statement delimiter and a checkpoint. An empty collection
        /// writes nothing.
        /// </summary>
        private void ScriptPermissionGroups(IScriptBuilder iSB, string sFormat, string sColumnName, ICollection iColl, bool bGrant, bool bWithGO, bool bRestrict)
        {
            if (iColl.Count == 0)
                return;

            string[] colNames = new string[iColl.Count];
            iColl.CopyTo(colNames, 0);

            int i;
            // The column suffix is added only when granting; revokes keep the bare privilege
            // names.
            if (bGrant && !string.IsNullOrEmpty(sColumnName))
            {
                for (i = 0; i < colNames.Length; i++)
                    colNames[i] = colNames[i] + sColumnName;
            }

            // A list starting with "ROLE" takes WITH ADMIN OPTION instead of WITH GRANT OPTION
            // when granted with the option.
            if (colNames[0] == "ROLE")
                iSB.AppendFormat(null, sFormat, String.Format(CNSTextHelper.PrintListFormat(colNames.Length, 4, 5, true, true, true), colNames), bGrant ? "GRANT" : "REVOKE", String.Empty, bGrant ? "TO" : "FROM", bGrant && bWithGO ? " WITH ADMIN OPTION" : String.Empty);
            else
                iSB.AppendFormat(null, sFormat, String.Format(CNSTextHelper.PrintListFormat(colNames.Length, 4, 5, true, true, true), colNames), bGrant ? "GRANT" : "REVOKE", String.Empty, bGrant ? "TO" : "FROM", bGrant && bWithGO ? " WITH GRANT OPTION" : String.Empty);

            if (bRestrict && !bGrant)
                iSB.Append(" RESTRICT");

            iSB.Append(this.StatementDelimiter);
            iSB.Checkpoint();
        }

        #region overridables implementation

        public override SQLObject ItemType
		{
			get{return SQLObject.ObjGrant;}
		}

        /// <summary>
        /// The label reads "grantor -&gt; grantee". Where the grantor or grantee IDs differ between
        /// the sides, both names are shown, e.g. "A/B -&gt; C". The base label is used when either
        /// side is missing.
        /// </summary>
        public override string GetFriendlyName(bool bNoExtensions)
        {
            if (NodeFirst == null || NodeSecond == null)
                return base.GetFriendlyName(bNoExtensions);

            CNS2PermissionPack permSource = NodeFirst;
            CNS2PermissionPack permTarget = NodeSecond;

            StringBuilder sb = new StringBuilder();

            if (permSource.GrantorId != permTarget.GrantorId)
                sb.AppendFormat("{0}/{1} -> ", permSource.Grantor, permTarget.Grantor);
            else
                sb.AppendFormat("{0} -> ", permSource.Grantor);

            if (permSource.GranteeId != permTarget.GranteeId)
                sb.AppendFormat("{0}/{1}", permSource.Grantee, permTarget.Grantee);
            else
                sb.AppendFormat("{0}", permSource.Grantee);

            return sb.ToString();
        }
	    #endregion
	}
}

/*
 * Turns a compared pair of DB2 users, one per side of the comparison, into create, alter and drop
 * scripts for the direction held by the script builder. Create and drop reuse the user node's own
 * Script output, while alter rebuilds only the permission statements of the pair. When the
 * RetainComparedPermissions option is on, alter groups permission pairs by the object they apply
 * to, so that module permissions needing a new grant are scripted as one pack; otherwise the
 * shared ScriptPermissions path is used. OnCreated registers the permission collection that Fill
 * later fills from both nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{

    [Serializable]
    public class CNS2PairUser : CNS2TopPair<CNS2User, CNS2PairDatabase>
    {
        #region ISyncScriptable Members

        /// <summary>
        /// Does not call InitBuilder, so the target user's Script(true) text is added to whatever
        /// the builder already holds; the same text is also returned.
        /// </summary>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            var script = GetTarget(iSB.Direction).Script(true);
            iSB.Append(script);
            return script;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            // With no source user there is nothing to alter, and because the builder was just
            // reset the result is empty.
            var user_S = GetSource(iSB.Direction);
            if (user_S == null)
                return String.Empty;

            if (RootManager.PLSettings.GetBoolean(PlOptionIdx.RetainComparedPermissions))
            {
                var lPair = new List<ICNSPair>(Permissions.Count);
                var dictPermissionsTree = new Dictionary<string, object>();
                // Keys come from the permission's target object: owner and name for tables, views
                // and sequences, parent owner and owner for module objects. Each key gathers its
                // pairs in dictPermissionsTree, and dictGrant marks the keys whose module
                // permissions must be granted again as a group.
                var dictGrant = new Dictionary<string, List<CNS2PairPermission>>(Permissions.Count);
                foreach (CNS2PairPermission pair in Permissions)
                {
                    var src = pair.GetSource(iSB.Direction);
                    var trg = pair.GetTarget(iSB.Direction);
                    // When the target side is missing, the source permission supplies the object,
                    // so a key is still built for a permission that exists on one side only.
                    var trgItem = trg ?? src;
                    var targetType = trgItem.TargetObject.Type;
                    string key = null;
                    switch (targetType)
                    {
                        case SQLObject.TABLE:
                        case SQLObject.VIEW:
                        case SQLObject.SEQUENCE:
                            key = trgItem.TargetObject.Owner + "\\" + trgItem.TargetObject.Name;
                            break;
                        case SQLObject.MODULE_OBJECT:
                            key = $"{trgItem.TargetObject.Parent.Owner}\\{trgItem.TargetObject.Owner}";
                            // Identical pairs never mark their key. For the others, dropNeed is
                            // set when the target side is absent, or when the source holds a
                            // permission, or its grant option, that the target lacks. Example: the
                            // source has a permission with grant option and the target has it
                            // without, so the key is marked.
                            if (pair.GetCompareStatus() != CompareStatus.Identical)
                            {
                                //Drop module permissions
                                var dropNeed = false;
                                if (src != null)
                                {
                                    if (trg != null)
                                    {

                                        // Walks the permission types by casting the indexes 0 to
                                        // count-1, so it relies on the enum's values running
                                        // consecutively from zero.
                                        for (int i = 0; i < Enum.GetNames(typeof(DB2PermissionType)).Length; i++)
                                        {
                                            var permType = (DB2PermissionType)i;
                                            if (src.HasPermission(permType))
                                            {
                                                if (!trg.HasPermission(permType) || (src.HasGrantOption(permType) && !trg.HasGrantOption(permType)))
                                                {
                                                    //permission or grant option need create
                                                    dropNeed = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                        dropNeed = true;
                                }
                                if (dropNeed)
                                {
                                    if (!dictGrant.ContainsKey(key))
                                        dictGrant.Add(key, null);
                                }
                            }
                            break;
                    }
                    // Object types outside the switch get no key and are kept only when not
                    // identical, while keyed pairs are all kept, identical ones included.
                    if (key != null)
                    {
                        List<CNS2PairPermission> lstPair;
                        if (dictPermissionsTree.ContainsKey(key))
                            lstPair = (List<CNS2PairPermission>)dictPermissionsTree[key];
                        else
                        {
                            lstPair = new List<CNS2PairPermission>();
                            dictPermissionsTree.Add(key, lstPair);
                        }
                        lstPair.Add(pair);
                    }
                    else if (pair.GetCompareStatus() != CompareStatus.Identical)
                    {
                        lPair.Add(pair);
                    }
                }

                // Marked keys are moved out of the tree, so each keyed list is scripted once,
                // either in the plain pack or in the grant pack.
                var lGrant = new List<List<CNS2PairPermission>>();
                foreach (var s in dictGrant.Keys)
                {
                    lGrant.Add((List<CNS2PairPermission>)dictPermissionsTree[s]);
                    dictPermissionsTree.Remove(s);
                }


                // The build mode stays switched while all permission pairs are scripted and is
                // restored in finally, even if a pair's Script throws.
                iSB.SetNewBuildMode(ScriptBuildMode.AlwaysNew);
                try
                {
                    foreach (var pair in lPair)
                    {
                        pair.Script(iSB);
                    }

                    // pack of objects permissions except granted
                    foreach (var ldp in dictPermissionsTree.Values)
                    {
                        foreach (CNS2PairPermission pair in (List<CNS2PairPermission>)ldp)
                        {
                            pair.Script(iSB);
                        }
                    }
                    // grant pack
                    foreach (var lstp in lGrant)
                    {
                        // The first pair writes the grant statement for the group before each pair
                        // adds its create script; a marked list is never empty, because its key
                        // was added together with the pair that marked it.
                        lstp[0].ScriptGrant(iSB, false, false, true);
                        foreach (CNS2PairPermission pair in lstp)
                        {
                            pair.ScriptCreate(iSB);
                        }
                    }
                }
                finally
                {
                    iSB.RestoreOldBuildMode();
                }

            }
            else
            {
                ScriptPermissions(iSB, true, true);
            }

            // Both branches end with the drop and create collections for permissions.
            ScriptDropCollection(iSB, SQLObject.PERMISSION, true);
            ScriptCreateCollection(iSB, SQLObject.PERMISSION, true);
            return iSB.BuiltScript;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {

            iSB.InitBuilder();
            // Always scripts NodeSecond, whatever the builder's direction.
            iSB.Append(NodeSecond.Script(false));

            return iSB.BuiltScript;
        }
        #endregion

        #region ICNSPair Members
        public override ICNSItemsList GetItems()
        {
            // The permission and ReferencedBy lists are added after the base items.
            ICNSItemsList cnsItemsList = base.GetItems();
            ((IList)cnsItemsList).Add((object)Permissions);
            ((IList)cnsItemsList).Add((object)ReferencedBy);
            return cnsItemsList;
        }

        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.USER;
            }

        }

        #endregion

        #region ICNSPair Members (Hierarchy)
        public override void OnCreated()
        {
            base.OnCreated();
            // Fill reads CollectionPack[SQLObject.PERMISSION], so this entry must exist before
            // Fill runs.
            CollectionPack.Add(SQLObject.PERMISSION, new PairCollection(SQLObject.PERMISSION));
        }

        public override void Fill()
        {

            base.Fill();

            CNS2User userF = NodeFirst;
            CNS2User userS = NodeSecond;

            // A user missing on either side passes null, so the collection can hold pairs present
            // on one side only.
            FillPairColl(typeof(CNS2PairPermission),
                CollectionPack[SQLObject.PERMISSION],
                (userF == null ? null : userF.CollectionPack[SQLObject.PERMISSION]),
                (userS == null ? null : userS.CollectionPack[SQLObject.PERMISSION]), null);

        }
        #endregion ICNSPair Members
    }
}

/*
 * Represents a compared pair of ZOS collections whose scripts consist only of permission
 * statements, with a package child collection registered in OnCreated. ScriptCreate emits grants
 * (not in Recreate mode) and adds a comment line when the target has no grants. ScriptDrop drops
 * each permission pair under BM_DROP build mode. ScriptAlter scripts permission differences unless
 * recreation is required. Phantom objects yield empty scripts, and the IPairContainer members look
 * up child collections by type and add pairs to Packages.
 */
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    ///   Class implements a collection pair object.
    /// </summary>
    public class CNS2PairCollection : CNS2TopPair<CNS2Collection_ZOS, CNS2PairDatabase>, IPairContainer
    {
        /// <summary>
        /// Resolves the package collection that OnCreated registers under SQLObject.Package.
        /// </summary>
        public PairCollection Packages => CollectionPack[SQLObject.Package];

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            var target = GetTarget(iSB.Direction);
            if (target == null)
                return string.Empty;

            if (target.Phantom)
                return string.Empty;

            // In Recreate mode permissions are not scripted here.
            if (iSB.GenerationMode != ScriptGenerationMode.Recreate)
                ScriptPermissions(iSB, true, false);

            if (target.GrantsOn.Count == 0)
                iSB.Append($"-- Collection {target}: The empty script is due to no privledges being defined\r\n\r\n");

            return iSB.BuiltScript;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            var source = GetSource(iSB.Direction);
            if (source == null)
                return string.Empty;

            if (source.Phantom)
                return string.Empty;

            // The finally block restores the previous build mode even if a permission drop throws.
            iSB.SetNewBuildMode(ScriptBuildMode.BM_DROP);
            try
            {
                foreach (CNSPair p in Permissions)
                    p.ScriptDrop(iSB);
            }
            finally
            {
                iSB.RestoreOldBuildMode();
            }

            return iSB.BuiltScript;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            // The recreation check runs before InitBuilder, unlike the other script methods in
            // this class.
            if (RecreateNeedToAlter(iSB.Direction))
                return base.ScriptAlter(iSB);

            iSB.InitBuilder();

            if (NodeFirst == null || NodeSecond == null)
                return string.Empty;

            if (NodeFirst.Phantom || NodeSecond.Phantom)
                return string.Empty;

            ScriptPermissions(iSB, true, true);

            return iSB.BuiltScript;
        }

        /// <summary>
        ///   Method returns a collection of object's parts.
        /// </summary>
        /// <returns> Items list. </returns>
        public override ICNSItemsList GetItems()
        {
            var result = base.GetItems();

            result.Add(Packages);

            return result;
        }

        public override SQLObject ItemType => SQLObject.Collection;

        public override void OnCreated()
        {
            base.OnCreated();

            CollectionPack.Add(SQLObject.Package, new PairCollection(SQLObject.Package));
        }

        #region IPairContainer methods

        public PairCollection FindCollection(SQLObject indType)
        {
            return CollectionPack[indType];
        }

        /// <summary>
        /// Every added pair goes into Packages regardless of its own object type.
        /// </summary>
        public void Add(ICNSPair pair)
        {
            Packages.Add(pair);
        }

        #endregion
    }
}

/*
 * Models a DB2 LUW storage group as a node that is serialized by data contract and compared with
 * another state of itself. Two nodes are treated as the same when their storage paths match
 * regardless of order and their overhead, device read rate, data tag and default flag are all
 * equal. GetDifferences adds the storage path differences to the base difference tree.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using System.Runtime.Serialization;
using DorleRia.Schema.DB2.DBModel.SingleTree.ModelDifferencesBaseClasses;

namespace DorleRia.Schema.DB2.DBModel
{
  [DataContract, KnownType(typeof(NodeId))]
  public class CNS2StorageGroup_LUW:CNS2NodeWithParentLink,IModelDifferences
  {
    /// <summary>
    /// Creates the only list instance; StoragePaths has a private setter, so CopyTo fills the
    /// target's list in place.
    /// </summary>
    public CNS2StorageGroup_LUW()
    {
      StoragePaths = new List<string>();
    }


    public override bool NeedAlterTo(ICNSNode newState)
    {
      if (base.NeedAlterTo(newState)) return true;
      else return NeedAlterTo((CNS2StorageGroup_LUW)newState);

    }

    /// <summary>
    /// Overhead and DeviceReadRate are doubles compared with !=, so any difference in value,
    /// however small, counts.
    /// </summary>
    private bool NeedAlterTo(CNS2StorageGroup_LUW oTarget)
    {
      if (StoragePaths.Count != oTarget.StoragePaths.Count || Overhead != oTarget.Overhead || DeviceReadRate != oTarget.DeviceReadRate || DataTag != oTarget.DataTag || Default != oTarget.Default)
      {
        return true;
      }
      
      // Sorting copies makes the check ignore order without reordering either node's own list; for
      // example {"/b","/a"} and {"/a","/b"} both sort to {"/a","/b"} and return false.
      List<String> sListOur = new List<string>(StoragePaths); 
      sListOur.Sort();
      List<String> sListTest = new List<string>(oTarget.StoragePaths);
      sListTest.Sort();
      
      // The count check above guarantees sListTest has as many entries as sListOur, so indexing it
      // here stays in range.
      for (int i = 0; i < sListOur.Count; i++)
      {
        if (sListOur[i] != sListTest[i])
          return true;
      }

      return false;
    }

    #region Properties

    [PropertyCompare]
    [DataMember()]
    public List<string> StoragePaths
    { get; private set; }
    [PropertyCompare]
    [DataMember()]    
    public double Overhead
    { get; set; }
    [PropertyCompare]
    [DataMember()]        
    public double DeviceReadRate
    { get; set; }
    [PropertyCompare]
    [DataMember()]        
    public short DataTag
    { get; set; }
    [PropertyCompare]
    [DataMember()]        
    public bool Default
    { get; set; }

    public override DBInd DBType
    {
        get { return DBInd.LUW; }
    }

    public override SQLObject ItemType
    {
        get { return SQLObject.StorageGroup; }
    }
    #endregion

    #region Method

    /// <summary>
    /// The cast throws InvalidCastException for any other node type; scalar values are assigned and
    /// paths are copied by value into the target's existing list.
    /// </summary>
    public override void CopyTo(ICNSNode iNodeTarget)
    {
      base.CopyTo(iNodeTarget);

      CNS2StorageGroup_LUW t = (CNS2StorageGroup_LUW)iNodeTarget;
      t.StoragePaths.Clear();
      t.StoragePaths.AddRange(StoragePaths);
      t.Overhead = Overhead;
      t.DeviceReadRate = DeviceReadRate;
      t.DataTag = DataTag;
      t.Default = Default;
    }

    /// <summary>
    /// Returns the differences between the current node and a target node
    /// </summary>
    /// <param name="pTarget">The target node</param>
    /// <returns>The difference tree</returns>
    public override DifferenceTree GetDifferences(ICNSNode pTarget)
    {
      // Returns null both for a target of another type and when nothing differs, so a null result
      // does not tell the caller which of these happened.
      CNS2StorageGroup_LUW pSGTarget = pTarget as CNS2StorageGroup_LUW;
      if (pSGTarget == null)
        return null;


      DifferenceTree pBaseDifferences = base.GetDifferences(pTarget);
      DifferenceTree differences = CollectionComparer.CreateTreeForUnOrderedCollections<String>(this.StoragePaths, pSGTarget.StoragePaths, "Storage Paths");

      // The storage path tree is merged into the base tree only when it holds changes, so the base
      // tree is what gets returned.
      if (differences.HasChanges) pBaseDifferences.MergeTrees(differences);

      if (pBaseDifferences.HasChanges)
        return pBaseDifferences;

      return null;
    }

    #endregion
  }
}

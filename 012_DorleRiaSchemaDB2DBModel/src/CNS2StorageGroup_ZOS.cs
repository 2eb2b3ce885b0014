/*
 * Models a DB2 for z/OS storage group as a comparable, copyable schema node. A change to the
 * catalog value calls for recreating the storage group. Changes to the data, management or storage
 * class, or to the set of volumes, call only for an alter. NeedAlterTo, NeedRecreateTo and
 * CompareProperties each apply these rules, while GetDifferences builds an unordered difference
 * tree for the volumes and merges it into the base tree.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.SingleTree.ModelDifferencesBaseClasses;

namespace DorleRia.Schema.DB2.DBModel
{
  public class CNS2StorageGroup_ZOS:CNS2NodeWithParentLink,IModelDifferences
  {
    #region Fields

    private string m_sVCatalog;
    private string m_sDataClas;
    private string m_sMgmtClas;
    private string m_sStorClas;
    /// <summary>
    /// Initialized here and replaced with a fresh copy in CopyTo, so two nodes never share one
    /// list.
    /// </summary>
    private List<string> m_lVolumes = new List<string>();

    #endregion

    #region CNS2StorageGroup Members

    public CNS2StorageGroup_ZOS():base()
    {
    }
    #endregion

    #region Methods

    public override bool NeedAlterTo(ICNSNode newState)
    {
      if (base.NeedAlterTo(newState)) return true;
      else return NeedAlterTo((CNS2StorageGroup_ZOS)newState);

    }

    /// <summary>
    /// Compares the backing fields directly; VCatalog is handled separately by NeedRecreateTo.
    /// </summary>
    private bool NeedAlterTo(CNS2StorageGroup_ZOS oNodeTarget)
    {
      if (oNodeTarget.m_sDataClas != m_sDataClas
        || oNodeTarget.m_sMgmtClas != m_sMgmtClas 
        ||oNodeTarget.m_sStorClas != m_sStorClas)
      {
        return true;
      }
      if (oNodeTarget.m_lVolumes.Count != m_lVolumes.Count)
      {
        return true;
      }

      // Equal counts plus containment treat the lists as unordered: {"A","B"} against {"B","A"}
      // returns false.
      for (int i = 0; i < m_lVolumes.Count; i++)
        if (!oNodeTarget.m_lVolumes.Contains(m_lVolumes[i]))
          return true;

      return false;
    }

    public override bool NeedRecreateTo(ICNSNode newState)
    {
      if (base.NeedRecreateTo(newState)) return true;
      else return NeedRecreateTo((CNS2StorageGroup_ZOS)newState);

    }
    
    /// <summary>
    /// Compares the mapped VCatalog values on both sides, not the raw fields.
    /// </summary>
    private bool NeedRecreateTo(CNS2StorageGroup_ZOS oNodeTarget)
    {
      if (oNodeTarget.VCatalog != VCatalog)	
      {
        return true;
      }     
      return false;
    }
    #endregion

    #region Properties

    [PropertyCompare]
    public string DataClas
    {
      get { return m_sDataClas; }
      set { m_sDataClas = value; }
    }

    [PropertyCompare]
    public string MgmtClas
    {
      get { return m_sMgmtClas; }
      set { m_sMgmtClas = value; }
    }

    [PropertyCompare]
    public string StorageClas
    {
      get { return m_sStorClas; }
      set { m_sStorClas = value; }
    }

    [PropertyCompare]
    public string VCatalog
    {
      // The getter returns the result of GetMapped for the CatalogSpace kind, not the stored
      // field, while CopyTo copies the raw field.
      get { return GetMapped(m_sVCatalog,SQLObject.CatalogSpace, null);}
      set { m_sVCatalog = value; }
    }

    [PropertyCompare]
    public List<string> Volumes
    {
      get { return m_lVolumes; }
    }

    public override SQLObject ItemType
    {
      get { return SQLObject.StorageGroup; }
    }

    public override DBInd DBType
    {
      get { return DBInd.ZOS; }
    }
    #endregion

    #region CNSNode Members

    /// <summary>
    /// Unlike CompareProperties, a target of another type is not rejected: after the base copy,
    /// this method simply returns.
    /// </summary>
    public override void CopyTo(ICNSNode iNodeTarget)
    {
      base.CopyTo(iNodeTarget);

      CNS2StorageGroup_ZOS t = iNodeTarget as CNS2StorageGroup_ZOS;

      if (null == t) return;

      t.m_sDataClas = m_sDataClas;
      t.m_sMgmtClas = m_sMgmtClas;
      t.m_sStorClas = m_sStorClas;
      t.m_sVCatalog = m_sVCatalog;
      // Copying into a new list means later edits to either node's Volumes do not affect the
      // other.
      t.m_lVolumes = new List<string>(m_lVolumes);
    }

    /// <summary>
    /// Checks run in priority order: a catalog difference and a class difference each return at
    /// once, before the base comparison, so their result holds only the flag set here.
    /// </summary>
    protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
    {
      if (null == iNodeTarget)
      {
        throw new ArgumentNullException("iNodeTarget");
      }
      if (!(iNodeTarget is CNS2StorageGroup_ZOS))
      {
        throw new ArgumentException("Wrong type.", "iNodeTarget");
      }

      CNS2StorageGroup_ZOS oNodeTarget = iNodeTarget as CNS2StorageGroup_ZOS;

      CNSNode.InnerCompareStatusInd indResult = CNSNode.InnerCompareStatusInd.Equal;

      // A catalog difference outranks every other one, so the result carries
      // NonEqual_RecreationNeeds and no alter flag.
      if (oNodeTarget.VCatalog != VCatalog)
        return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;

      if (oNodeTarget.m_sDataClas != m_sDataClas 
        || oNodeTarget.m_sMgmtClas != m_sMgmtClas 
        || oNodeTarget.m_sStorClas != m_sStorClas)
      {
        return indResult | CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
      }

      if (oNodeTarget.m_lVolumes.Count != m_lVolumes.Count)
      { 
        indResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
      }
      else
        for (int i = 0; i < m_lVolumes.Count; i++)
        {
          if (!oNodeTarget.m_lVolumes.Contains(m_lVolumes[i]))
          {
            indResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            break;
          }
        }

      // The base comparison is added only when no catalog or class difference was found, and its
      // flags are combined with any volume flag.
      indResult |= base.CompareProperties(iNodeTarget,indCompareModifier);

      return indResult;
    }




    /// <summary>
    /// Returns the differences between the current node and a target node
    /// </summary>
    /// <param name="pTarget">The target node</param>
    /// <returns>The difference tree</returns>
    public override DifferenceTree GetDifferences(ICNSNode pTarget)
    {
      // Returns null for a target of another type or when neither the base tree nor the volume
      // comparison reports changes.
      CNS2StorageGroup_ZOS pSGTarget = pTarget as CNS2StorageGroup_ZOS;
      if (pSGTarget == null)
        return null;


      DifferenceTree pBaseDifferences = base.GetDifferences(pTarget);
      DifferenceTree differences = CollectionComparer.CreateTreeForUnOrderedCollections<String>(this.Volumes, pSGTarget.Volumes, "Volumes");

      if (differences.HasChanges) pBaseDifferences.MergeTrees(differences);

      if (pBaseDifferences.HasChanges)
        return pBaseDifferences;

      return null;
    }

    #endregion
  }

}

/*
 * Models a DB2 security label as a node named by the label and placed under its policy, holding a
 * sorted map from component names to lists of elements. NeedRecreateTo and CompareProperties both
 * treat any difference in that map as needing recreation, and both ignore element order. CopyTo
 * copies the map deeply. OnCreated gives each label a collection for SecurityLabelAccess nodes,
 * which carry a READ/WRITE mode and accept only a security label as their target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
  [DataContract]
  public class CNS2SecurityLabel_UDB : CNS2NodeWithParentLink
  {
    #region SDK
    /// <summary>
    /// Gets a value of the <see cref="NeedRecreateTo"/> method for a node and its descendants.
    /// </summary>
    /// <param name="newState">The node being compared.</param>
    /// <returns>Returns <c>true</c> if any node needs to be recreated; otherwise returns <c>false</c>.</returns>
    public override bool NeedRecreateTo(ICNSNode newState)
    {
      if (base.NeedRecreateTo(newState))
      {
        return true;
      }
      // Reached only when the base finds no reason to recreate. newState must be a
      // CNS2SecurityLabel_UDB or the cast throws InvalidCastException.
      return NeedRecreateTo((CNS2SecurityLabel_UDB)newState);
    }

    /// <summary>
    /// Returns <c>true</c> if any node needs to be recreated; otherwise returns <c>false</c>
    /// </summary>
    /// <param name="oNodeTarget">The node being compared.</param>
    /// <returns>Returns <c>true</c> if any node needs to be recreated; otherwise returns <c>false</c>.</returns>
    private bool NeedRecreateTo(CNS2SecurityLabel_UDB oNodeTarget)
    {
      // The checks run from cheapest to most detailed: component count, presence of each key,
      // element count per component, then membership of each element.
      if (oNodeTarget.m_idictComponentElements.Count != m_idictComponentElements.Count)
      {
        return true;
      }

      foreach (KeyValuePair<string, IList<string>> pairElements in m_idictComponentElements)
      {
        if (!oNodeTarget.m_idictComponentElements.ContainsKey(pairElements.Key))
        {
          return true;
        }
        IList<string> lstTargetComponentElements = oNodeTarget.m_idictComponentElements[pairElements.Key];

        if (pairElements.Value.Count != lstTargetComponentElements.Count)
        {
          return true;
        }

        // Membership ignores order: A, B compared with B, A passes, so only different content
        // forces recreation.
        foreach (string sElementValue in pairElements.Value)
        {
          if (!lstTargetComponentElements.Contains(sElementValue))
          {
            return true;
          }
        }
      }

      return false;
    }
    #endregion

    #region Data members
    [DataMember]
    public string SecurityLabel
    {
      get
      {
        return Name;
      }
      set
      {
        Name = value;
      }
    }

    [DataMember]
    public string SecurityPolicy
    {
      get
      {
        // Derived from the parent part of FullID rather than stored on the label.
        return FullID.Parent.Name;
      }
      private set
      {
        // The policy always follows the parent ID, so a value read back from serialized data is not
        // kept.
      }
    }

    [DataMember]
    private readonly IDictionary<string, IList<string>> m_idictComponentElements = new SortedList<string, IList<string>>();

    /// <summary>
    /// Creates the component's list on first use and then appends. An element added twice is stored
    /// twice, not merged.
    /// </summary>
    public void AddElement(String sComponent, String sElement)
    {
      IList<string> lstElements;
      if (m_idictComponentElements.ContainsKey(sComponent))
      {
        lstElements = m_idictComponentElements[sComponent];
      }
      else
      {
        lstElements = new List<string>();
        m_idictComponentElements.Add(sComponent, lstElements);
      }

      lstElements.Add(sElement);
    }

    public void ClearElements()
    {
      m_idictComponentElements.Clear();
    }

    public void ClearElements(String sComponent)
    {
      // An unknown component is ignored.
      if (m_idictComponentElements.ContainsKey(sComponent))
      {
        m_idictComponentElements.Remove(sComponent);
      }
    }

    public IDictionary<String, IList<string>> GetElements()
    {
      // Returns the live dictionary, not a copy, so a caller's changes alter this label and its
      // comparisons.
      return m_idictComponentElements;
    }

    #endregion

    #region ICNSNode overrides
    public override SQLObject ItemType
    {
      get
      {
        return SQLObject.SecurityLabel_DB2;
      }
    }

    public override DBInd DBType
    {
      get
      {
        return DBInd.UDB;
      }
    }

    public override void OnCreated()
    {
      base.OnCreated();

      // Holds the SecurityLabelAccess children of this label.
      CollectionPack.Add(SQLObject.SecurityLabelAccess, new NodeCollection());
    }

    public override void CopyTo(ICNSNode iNodeTarget)
    {
      base.CopyTo(iNodeTarget);

      CNS2SecurityLabel_UDB oTarget = iNodeTarget as CNS2SecurityLabel_UDB;
      // A target of another type is an error here. base.CopyTo has already run by the time this
      // throws.
      if (oTarget == null)
      {
        throw new ArgumentException("Wrong type.", "iNodeTarget");
      }

      // The target's map is cleared first and each list is copied into a new List, so later edits
      // to either label do not reach the other.
      oTarget.m_idictComponentElements.Clear();

      foreach (KeyValuePair<string, IList<string>> pairElement in m_idictComponentElements)
      {
        oTarget.m_idictComponentElements.Add(pairElement.Key, new List<string>(pairElement.Value));
      }
    }
    #endregion

    protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
    {
      if (iNodeTarget == null)
      {
        throw new ArgumentNullException("iNodeTarget");
      }

      CNS2SecurityLabel_UDB oTargetGroup = iNodeTarget as CNS2SecurityLabel_UDB;
      if (oTargetGroup == null)
      {
        throw new ArgumentException("Wrong type.", "iNodeTarget");
      }

      CNSNode.InnerCompareStatusInd indCompareStatus = CNSNode.InnerCompareStatusInd.Equal;

      // Uses the same element comparison as NeedRecreateTo. Any difference returns at once without
      // consulting the base properties.
      if (oTargetGroup.m_idictComponentElements.Count != m_idictComponentElements.Count)
      {
        return indCompareStatus | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
      }

      foreach (KeyValuePair<string, IList<string>> pairElements in m_idictComponentElements)
      {
        if (!oTargetGroup.m_idictComponentElements.ContainsKey(pairElements.Key))
        {
          return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
        }
        IList<string> lstTargetComponentElements = oTargetGroup.m_idictComponentElements[pairElements.Key];

        if (pairElements.Value.Count != lstTargetComponentElements.Count)
        {
          return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
        }

        foreach (String sElementValue in pairElements.Value)
        {
          if (!lstTargetComponentElements.Contains(sElementValue))
          {
            return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
          }
        }
      }

      // Only when the elements are equal is the base comparison merged in by bitwise OR.
      indCompareStatus |= base.CompareProperties(iNodeTarget, indCompareModifier);

      return indCompareStatus;
    }
  }

  public class CNS2SecurityLabelAccess : CNS2Access
  {
    #region Inner types

    [Flags]
    public enum AccessInd
    {
      None = 0,
      /// <summary>
      /// These are flags: ALL is READ | WRITE = 3, so a mode holding both bits equals ALL.
      /// </summary>
      READ = 1 << 0,
      WRITE = 1 << 1,
      ALL = READ | WRITE,
    }
    #endregion

    #region Data members

    private AccessInd m_indAccess;


    public AccessInd AccessMode
    {
      get
      {
        return m_indAccess;
      }
      set
      {
        m_indAccess = value;
      }
    }

    #endregion


    #region Overriden properties

    public override NodeId TargetObject
    {
      get
      {
        return base.TargetObject;
      }
      set
      {
        // Only nodes of kind SecurityLabel_DB2 can be targeted. Anything else throws before the
        // base setter stores the value.
        if (value.Type != SQLObject.SecurityLabel_DB2)
        {
          throw new ArgumentException("Target object must be security label.");
        }
        base.TargetObject = value;
      }
    }

    public override SQLObject ItemType
    {
      get
      {
        return SQLObject.SecurityLabelAccess;
      }
    }
    #endregion

    public override void CopyTo(ICNSNode iNodeTarget)
    {
      base.CopyTo(iNodeTarget);

      CNS2SecurityLabelAccess oAccess = iNodeTarget as CNS2SecurityLabelAccess;
      if (oAccess == null)
      {
        // A target that is not an access node receives only the base copy.
        return;
      }

      oAccess.m_indAccess = m_indAccess;
    }

  }
}

/*
 * Models routines of the _UDB database type as schema nodes that can be compared, copied and
 * checked. The abstract routine class holds the shared properties. Its NeedAlterTo and
 * NeedRecreateTo first ask the base routine class, then compare this node with a new-state node to
 * decide whether an ALTER is enough or a drop and recreate is needed. CopyTo runs the base copy
 * first and then copies this layer's fields. The function, procedure and method subclasses fix
 * ItemType and the default FunctionType, and the function adds a Secured flag. Every comparison
 * casts the new state to the caller's own type, so the two nodes must be of the same concrete
 * kind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
  #region CNS2Routine_UDB
  /// <summary>
  /// Shared state and change-detection rules for functions, procedures and methods. Subclasses
  /// supply ItemType, which is what the comparisons branch on.
  /// </summary>
  public abstract class CNS2Routine_UDB : CNS2Routine,
                                          ICNSValidable

  {
    /// <summary>
    /// Describes how a sourced PL/SQL routine hands back result sets. Only ClientSpecified uses the
    /// SourceReturnedResultSets text.
    /// </summary>
    public enum WithReturnTypeInd
    {
      CallerAll = 0,
      ClientAll = 1,
      ClientSpecified = 2,
      None = 3,
    }

    private bool m_bInvalid;
    private NodeId m_SubjectType;
    private bool m_bThreadsafe;
    private bool m_bPLSQL;
    private bool m_bTemplate;
    private bool? m_bNewSavePoint;
    private bool m_bAutonomous;
    /// <summary>
    /// Nullable, so an unknown count stays distinct from zero in the comparisons.
    /// </summary>
    private short? m_nSourceParameterCount;
    private string m_sSourceUniqueID;
    private string m_sSourceServer;
    private WithReturnTypeInd m_SourceWithReturn;
    private string m_sSourceReturnedResultSets;
    /// <summary>
    /// Keyed by parameter position. It is not part of either comparison.
    /// </summary>
    private Dictionary<short, string> m_ParameterInfo;
    /// <summary>
    /// UDA type
    /// </summary>
    private string m_sInitializeProcName;
    private string m_sAccumulateProcName;
    private string m_sMergeProcName;
    private string m_sFinalizeFuncName;
    private bool m_bInitializeProcSpecific;
    private bool m_bAccumulateProcSpecific;
    private bool m_bMergeProcSpecific;
    private bool m_bFinalizeFuncSpecific;
    private string m_sModuleName;
    /// <summary>
    /// The base verdict wins. The cast throws InvalidCastException if newState is not a
    /// CNS2Routine_UDB.
    /// </summary>
    public override bool NeedAlterTo(ICNSNode newState)
    {
      if (base.NeedAlterTo(newState))
        return true;
      return NeedAlterTo((CNS2Routine_UDB)newState);
    }

    /// <summary>
    /// Returns true only for property differences that can be applied by altering the existing
    /// routine.
    /// </summary>
    private bool NeedAlterTo(CNS2Routine_UDB oSecond)
    {
      if ((Threadsafe != oSecond.Threadsafe) ||
          (HasExternalAction != oSecond.HasExternalAction))
        return true;

      // A method can only be altered for Threadsafe or HasExternalAction, so nothing below applies
      // to it.
      if (ItemType == SQLObject.Method)
        return false;

      if ((PLSQL != oSecond.PLSQL) ||
           (Template != oSecond.Template) ||
           (NewSavePoint != oSecond.NewSavePoint) ||
           (InheritLockRequest != oSecond.InheritLockRequest) ||
           (TransformGroup != oSecond.TransformGroup) ||
           (Autonomous != oSecond.Autonomous) ||
           (SourceParameterCount != oSecond.SourceParameterCount) ||
           (SourceUniqueID != oSecond.SourceUniqueID) ||
           (SourceServer != oSecond.SourceServer) ||
           (Published != oSecond.Published))
        return true;

      // Result-set return settings matter only for PL/SQL routines; for the rest, equal properties
      // up to here mean no alter.
      if (PLSQL)
      {
        // When both sides use the same mode, only ClientSpecified has a result-set list to
        // compare.
        if (SourceWithReturn == oSecond.SourceWithReturn)
        {
          if (SourceWithReturn == WithReturnTypeInd.ClientSpecified)
          {
            if (SourceReturnedResultSets != oSecond.SourceReturnedResultSets)
              return true;
          }
        }
        else
        {
          // When the modes differ, an alter is needed if either side is CallerAll, or if a
          // ClientAll side is on a V9_7 or later server. Because && binds tighter than ||, each
          // ClientAll test pairs with its own node's connection. For example, ClientAll on a V9_5
          // server against ClientSpecified gives false.
          if ((SourceWithReturn == WithReturnTypeInd.CallerAll) ||
              (oSecond.SourceWithReturn == WithReturnTypeInd.CallerAll))
            return true;
          // check for version2
          if ((SourceWithReturn == WithReturnTypeInd.ClientAll) &&
              (Connection.ServerVersion >= CNSVersion.V9_7) ||
              (oSecond.SourceWithReturn == WithReturnTypeInd.ClientAll) &&
              (oSecond.Connection.ServerVersion >= CNSVersion.V9_7))
            return true;
        }
      }

      // No difference found, so the change needs no alter at this level.
      return false;
    }

    /// <summary>
    /// The base verdict wins, and the cast needs a CNS2Routine_UDB new state, as in NeedAlterTo.
    /// </summary>
    public override bool NeedRecreateTo(ICNSNode newState)
    {
      if (base.NeedRecreateTo(newState))
        return true;
      return NeedRecreateTo((CNS2Routine_UDB)newState);
    }
    /// <summary>
    /// Returns true for differences that the routine cannot absorb in place and that need a drop
    /// and create.
    /// </summary>
    private bool NeedRecreateTo(CNS2Routine_UDB oSecond)
    {
      // Methods are never recreated by this layer.
      if (ItemType == SQLObject.Method)
        return false;

      if (PLSQL != oSecond.PLSQL)
        return true;

      // An external-action change forces a recreate for functions and for sourced procedures. For
      // a non-sourced procedure it is left to NeedAlterTo.
      if (((ItemType != SQLObject.Procedure) || Sourced) &&
           (HasExternalAction != oSecond.HasExternalAction))
        return true;

      // Three entries are conditional. Scratchpad counts only for user-defined aggregate
      // interfaces. NewSavePoint counts only when this side is true, so true to false recreates
      // but false or null to true does not. ParameterCCSID counts only when the
      // CompareParameterCCSID option is on. SubjectType counts as equal if the mapper maps it or
      // it matches.
      if ((Language != oSecond.Language) ||
           (DynamicResSets != oSecond.DynamicResSets) ||
           (FunctionType != oSecond.FunctionType) ||
           (Deterministic != oSecond.Deterministic) ||
           (SqlDataAccess != oSecond.SqlDataAccess) ||
           (NullCall != oSecond.NullCall) ||
           (InheritSpecialRegisters != oSecond.InheritSpecialRegisters) ||
           (ScratchpadLength != oSecond.ScratchpadLength) ||
           ((Scratchpad != oSecond.Scratchpad) &&
             (FunctionType == FunctionTypeInd.UserDefinedAggregateInterface)) ||
           (FinalCalls != oSecond.FinalCalls) ||
           (AllowParallel != oSecond.AllowParallel) ||
           (HasDbInfo != oSecond.HasDbInfo) ||
           (!RootManager.Mapper.AreMappedOrEqual(SubjectType, oSecond.SubjectType)) ||
           (Cardinality != oSecond.Cardinality) ||
           (ReturnType.AsLocator != oSecond.ReturnType.AsLocator) ||
           (!ReturnTypeCastFrom.Datatype.IsEquals
             (oSecond.ReturnTypeCastFrom.Datatype, RootManager.Mapper, true)) ||
           (PLSQL != oSecond.PLSQL) ||
           (Template != oSecond.Template) ||
           ((NewSavePoint != oSecond.NewSavePoint) &&
             (NewSavePoint.HasValue && NewSavePoint.Value)) ||
           (InheritLockRequest != oSecond.InheritLockRequest) ||
           (TransformGroup != oSecond.TransformGroup) ||
           (ProgramType != oSecond.ProgramType) ||
           (CommitOnReturn != oSecond.CommitOnReturn) ||
           (Autonomous != oSecond.Autonomous) ||
           (SourceParameterCount != oSecond.SourceParameterCount) ||
           (SourceUniqueID != oSecond.SourceUniqueID) ||
           (SourceServer != oSecond.SourceServer) ||
           (SourceWithReturn != oSecond.SourceWithReturn) ||
           (SourceReturnedResultSets != oSecond.SourceReturnedResultSets) ||
           (Published != oSecond.Published) ||
           (InitializeProcName != oSecond.InitializeProcName) ||
           (IsInitializeProcNameSpecific != oSecond.IsInitializeProcNameSpecific) ||
           (AccumulateProcName != oSecond.AccumulateProcName) ||
           (IsAccumulateProcNameSpecific != oSecond.IsAccumulateProcNameSpecific) ||
           (MergeProcName != oSecond.MergeProcName) ||
           (IsMergeProcNameSpecific != oSecond.IsMergeProcNameSpecific) ||
           (FinalizeFuncName != oSecond.FinalizeFuncName) ||
           (IsFinalizeFuncNameSpecific != oSecond.IsFinalizeFuncNameSpecific) ||
           (ModuleName != oSecond.ModuleName) ||
           ((ParameterCCSID != oSecond.ParameterCCSID) &&
             RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareParameterCCSID)))
        return true;

      // If parameter style is defined we consider it to be specific
      // The problem is that DB2 now returns the parameter style defined for the function
      if (Language != LanguageInd.Blank)
      {
        // Reached only when nothing above differed and a language is set.
        if (ParameterStyle != oSecond.ParameterStyle)
          return true;
      }

      // All checked properties match, so no recreate is needed at this level.
      return false;
    }

    [PropertyCompare]
    public NodeId SubjectType
    {
      get { return m_SubjectType; }
      set { m_SubjectType = value; }
    }

    /// <summary>
    /// Not marked for property comparison and not in either change check, but CopyTo carries it
    /// over.
    /// </summary>
    public bool Invalid
    {
      get { return m_bInvalid; }
      set { m_bInvalid = value; }
    }

    /// <summary>
    /// Nullable, so null and false are different values. Null against false counts as a difference
    /// in NeedAlterTo.
    /// </summary>
    [PropertyCompare]
    public bool? NewSavePoint
    {
      get { return m_bNewSavePoint; }
      set { m_bNewSavePoint = value; }
    }

    [PropertyCompare]
    public bool Autonomous
    {
      get { return m_bAutonomous; }
      set { m_bAutonomous = value; }
    }

    [PropertyCompare]
    public bool Threadsafe
    {
      get { return m_bThreadsafe; }
      set { m_bThreadsafe = value; }
    }

    [PropertyCompare]
    public bool PLSQL
    {
      get { return m_bPLSQL; }
      set { m_bPLSQL = value; }
    }

    [PropertyCompare]
    public bool Template
    {
      get { return m_bTemplate; }
      set { m_bTemplate = value; }
    }

    [PropertyCompare]
    public short? SourceParameterCount
    {
      get { return m_nSourceParameterCount; }
      set { m_nSourceParameterCount = value; }
    }
    [PropertyCompare]
    public string SourceUniqueID
    {
      get { return m_sSourceUniqueID; }
      set { m_sSourceUniqueID = value; }
    }
    [PropertyCompare]
    public string SourceServer
    {
      get { return m_sSourceServer; }
      set { m_sSourceServer = value; }
    }
    [PropertyCompare]
    public WithReturnTypeInd SourceWithReturn
    {
      get { return m_SourceWithReturn; }
      set { m_SourceWithReturn = value; }
    }
    [PropertyCompare]
    public string SourceReturnedResultSets
    {
      get { return m_sSourceReturnedResultSets; }
      set { m_sSourceReturnedResultSets = value; }
    }

    /// <summary>
    /// CopyTo passes this same dictionary instance to the target, so changes made through one node
    /// are visible through the other.
    /// </summary>
    public Dictionary<short, string> ParameterInfo
    {
      get { return m_ParameterInfo; }
      set { m_ParameterInfo = value; }
    }

    #region UDA

    /// <summary>
    /// Name of the initalize method
    /// </summary>
    [PropertyCompare]
    public string InitializeProcName
    {
      get { return m_sInitializeProcName; }
      set { m_sInitializeProcName = value; }
    }
    /// <summary>
    /// Name of the accumulate method
    /// </summary>
    [PropertyCompare]
    public string AccumulateProcName
    {
      get { return m_sAccumulateProcName; }
      set { m_sAccumulateProcName = value; }
    }
    /// <summary>
    /// Name of the merge method
    /// </summary>
    [PropertyCompare]
    public string MergeProcName
    {
      get { return m_sMergeProcName; }
      set { m_sMergeProcName = value; }
    }
    /// <summary>
    /// Name of the Finalize function
    /// </summary>
    [PropertyCompare]
    public string FinalizeFuncName
    {
      get { return m_sFinalizeFuncName; }
      set { m_sFinalizeFuncName = value; }
    }
    /// <summary>
    /// True if the initalize proc name is specific
    /// </summary>
    [PropertyCompare]
    public bool IsInitializeProcNameSpecific
    {
      get { return m_bInitializeProcSpecific; }
      set { m_bInitializeProcSpecific = value; }
    }
    /// <summary>
    /// True if the accumulate proc name is specific
    /// </summary>
    [PropertyCompare]
    public bool IsAccumulateProcNameSpecific
    {
      get { return m_bAccumulateProcSpecific; }
      set { m_bAccumulateProcSpecific = value; }
    }
    /// <summary>
    /// True if the merge proc name is specific
    /// </summary>
    [PropertyCompare]
    public bool IsMergeProcNameSpecific
    {
      get { return m_bMergeProcSpecific; }
      set { m_bMergeProcSpecific = value; }
    }
    /// <summary>
    /// True if the finalize  function name is  specific
    /// </summary>
    [PropertyCompare]
    public bool IsFinalizeFuncNameSpecific
    {
      get { return m_bFinalizeFuncSpecific; }
      set { m_bFinalizeFuncSpecific = value; }
    }
    /// <summary>
    /// Module Name
    /// </summary>
    [PropertyCompare]
    public string ModuleName
    {
      get { return m_sModuleName; }
      set { m_sModuleName = value; }
    }
    #endregion

    /// <summary>
    /// Every routine in this hierarchy reports the _UDB database type.
    /// </summary>
    public override DBInd DBType
    {
      get { return DBInd._UDB; }
    }

    /// <summary>
    /// Compared in both NeedAlterTo and NeedRecreateTo. It uses an auto-property, so CopyTo sets it
    /// through the property.
    /// </summary>
    [PropertyCompare]
    public bool Published { get; set; }

    public override bool SupportsAutomaticRevalidation
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// The base class copies its fields first. A target that is not a CNS2Routine_UDB keeps only
    /// that base copy.
    /// </summary>
    public override void CopyTo(ICNSNode iNodeTarget)
    {
      base.CopyTo(iNodeTarget);

      CNS2Routine_UDB oNodeTarget = iNodeTarget as CNS2Routine_UDB;
      if (oNodeTarget == null)
        return;

      oNodeTarget.m_bInvalid = m_bInvalid;
      oNodeTarget.m_SubjectType = m_SubjectType;
      oNodeTarget.m_bThreadsafe = m_bThreadsafe;
      oNodeTarget.m_bPLSQL = m_bPLSQL;
      oNodeTarget.m_bTemplate = m_bTemplate;
      oNodeTarget.m_bNewSavePoint = m_bNewSavePoint;
      oNodeTarget.m_bAutonomous = m_bAutonomous;
      oNodeTarget.Published = Published;
      oNodeTarget.m_nSourceParameterCount = m_nSourceParameterCount;
      oNodeTarget.m_sSourceUniqueID = m_sSourceUniqueID;
      oNodeTarget.m_sSourceServer = m_sSourceServer;
      oNodeTarget.m_SourceWithReturn = m_SourceWithReturn;
      oNodeTarget.m_sSourceReturnedResultSets = m_sSourceReturnedResultSets;
      oNodeTarget.m_ParameterInfo = m_ParameterInfo;
      oNodeTarget.m_sInitializeProcName = m_sInitializeProcName;
      oNodeTarget.m_sAccumulateProcName = m_sAccumulateProcName;
      oNodeTarget.m_sMergeProcName = m_sMergeProcName;
      oNodeTarget.m_sFinalizeFuncName = m_sFinalizeFuncName;
      oNodeTarget.m_bInitializeProcSpecific = m_bInitializeProcSpecific;
      oNodeTarget.m_bAccumulateProcSpecific = m_bAccumulateProcSpecific;
      oNodeTarget.m_bMergeProcSpecific = m_bMergeProcSpecific;
      oNodeTarget.m_bFinalizeFuncSpecific = m_bFinalizeFuncSpecific;
      oNodeTarget.m_sModuleName = this.m_sModuleName;
    }

    /// <summary>
    /// For any non-scalar function type, the return type and cast-from type are replaced with fresh
    /// CNS2Datatype objects built from null. No message is added here.
    /// </summary>
    public override void CheckProperties(List<string> lMessages)
    {
      base.CheckProperties(lMessages);

      if (FunctionType != FunctionTypeInd.Scalar)
      {
        ReturnType.Datatype = new CNS2Datatype(null);
        ReturnTypeCastFrom.Datatype = new CNS2Datatype(null);
      }
    }


    /// <summary>
    /// Returns true at the first parameter whose AnchoredType is not Blank, and false for an empty
    /// list. The foreach cast expects every parameter to be a CNS2Parameter_UDB.
    /// </summary>
    public bool HasAnchoredParms()
    {
      foreach (CNS2Parameter_UDB oParameter in Parameters)
      {
        if (oParameter.AnchoredType != CNS2Parameter_UDB.ParmAnchoredInd.Blank)
          return true;
      }
      return false;
    }
  }
  #endregion

  #region CNS2Function_UDB
  /// <summary>
  /// The function kind. Its checks add only Secured and renamed columns on top of the routine
  /// rules.
  /// </summary>
  public class CNS2Function_UDB : CNS2Routine_UDB
  {
    public override SQLObject ItemType
    {
      get
      {
        return SQLObject.Function;
      }
    }

    [PropertyCompare]
    public bool Secured
    { get; set; }

    /// <summary>
    /// New functions start as Scalar, which CheckProperties treats as keeping their return
    /// datatypes.
    /// </summary>
    public CNS2Function_UDB() : base()
    {
      FunctionType = FunctionTypeInd.Scalar;
    }

    /// <summary>
    /// After the routine-level copy, Secured is copied only when the target is also a function.
    /// </summary>
    public override void CopyTo(ICNSNode iNodeTarget)
    {
      base.CopyTo(iNodeTarget);

      CNS2Function_UDB oNodeTarget = iNodeTarget as CNS2Function_UDB;
      if (oNodeTarget == null)
        return;
      oNodeTarget.Secured   = Secured;
    }

    /// <summary>
    /// The routine rules run first. The cast requires the new state to be a CNS2Function_UDB.
    /// </summary>
    public override bool NeedRecreateTo(ICNSNode newState)
    {
      if (base.NeedRecreateTo(newState))
        return true;
      return NeedRecreateTo((CNS2Function_UDB)newState);
    }
    private bool NeedRecreateTo(CNS2Function_UDB oSecond)
    {
      // Any renamed column in the new state forces a recreate. Null or an empty collection does
      // not.
      if ((oSecond.RenamedColumns != null) && (oSecond.RenamedColumns.Count > 0))
        return true;
      return false;
    }

    public override bool NeedAlterTo(ICNSNode newState)
    {
      if (base.NeedAlterTo(newState))
        return true;
      return NeedAlterTo((CNS2Function_UDB)newState);
    }
    /// <summary>
    /// Secured is the one function-only property that is applied by alter.
    /// </summary>
    private bool NeedAlterTo(CNS2Function_UDB oSecond)
    {
      return (Secured != oSecond.Secured);
    }
  }
  #endregion
  #region CNS2Procedure_UDB
  /// <summary>
  /// The procedure kind. A Blank FunctionType makes CheckProperties clear its return datatypes,
  /// since Blank is not Scalar.
  /// </summary>
  public class CNS2Procedure_UDB : CNS2Routine_UDB
  {
    public CNS2Procedure_UDB() : base()
    {
      FunctionType = FunctionTypeInd.Blank;
    }

    public override SQLObject ItemType
    {
      get
      {
        return SQLObject.Procedure;
      }
    }
  }
  #endregion

  #region CNS2Method_UDB
  /// <summary>
  /// The method kind. Starting as Scalar keeps its return datatypes, and the routine checks stop
  /// early for methods.
  /// </summary>
  public class CNS2Method_UDB : CNS2Routine_UDB
  {
    public CNS2Method_UDB() : base()
    {
      FunctionType = FunctionTypeInd.Scalar;
    }

    public override SQLObject ItemType
    {
      get
      {
        return SQLObject.Method;
      }
    }
  }
  #endregion
}

/*
 * Pairs a source and a target work class set, collects their work classes into a pair collection,
 * and builds CREATE, ALTER or drop-and-recreate scripts from them. OnCreated creates the
 * collection and registers it in CollectionPack. Fill then populates it from both sides. The
 * script methods look up child pairs in WorkClasses by FullID, so they depend on Fill having run.
 * ScriptAlter builds a real alter only on UDB, and the decision to recreate instead of alter is
 * made in RecreateNeedToAlter.
 */
using DorleRia.Schema.Common.PlInterfaces;
using System.Collections;
using SR = System.String;

namespace DorleRia.Schema.DB2.DBModel
{
  public class CNS2PairWorkClassSet_LUW : CNS2TopPair<CNS2WorkClassSet_LUW, CNS2PairDatabase>
  {
    /// <summary>
    /// Stays null until OnCreated runs; Fill and every script method use it.
    /// </summary>
    private PairCollection m_icnsopaircolWorkClasses;

    /// <summary>
    /// Pair collection of the work classes, showing which work class differs between the two sides.
    /// </summary>
    public PairCollection WorkClasses
    {
      get { return m_icnsopaircolWorkClasses; }
    }

    public override void OnCreated()
    {
      base.OnCreated();
      m_icnsopaircolWorkClasses = new PairCollection(SQLObject.WORKCLASSOBJECT); 
      // Registering under the same SQLObject key used to build the collection makes it reachable
      // both through CollectionPack and through WorkClasses.
      CollectionPack.Add(SQLObject.WORKCLASSOBJECT, m_icnsopaircolWorkClasses);
    }

    /// <summary>
    /// Returns a PL collection with all collections underneath this node.
    /// </summary>
    /// <returns>ICNSItemsList</returns>
    public override ICNSItemsList GetItems()
    {
      ICNSItemsList icnsiList = base.GetItems() ;
     ((IList)icnsiList).Add(WorkClasses) ;
      return icnsiList;
    }

    /// <summary>
    /// Fill the pair with underlying collections in preparation for comparison
    /// </summary>
    public override void Fill()
    {
      base.Fill();

      CNS2WorkClassSet_LUW icnsSource = NodeFirst;
      CNS2WorkClassSet_LUW icnsTarget = NodeSecond;

      // A side that is absent passes null instead of its collection, so a set that exists on only
      // one side can still be filled.
      this.FillPairColl(typeof(CNS2PairWorkClass), m_icnsopaircolWorkClasses, (icnsSource == null) ? null : icnsSource.WorkClasses, (icnsTarget == null) ? null : icnsTarget.WorkClasses, null);
    }

    /// <summary>
    /// Constructs the script required to build the <paramref name="iSB">Target</paramref> node
    /// </summary>
    /// <param name="iSB">The script builder to use</param>
    public override SR ScriptCreate(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      CNS2WorkClassSet_LUW target = GetTarget(iSB.Direction);
      if(target == null)
        return string.Empty;
      iSB.AppendFormat("Header", "CREATE WORK CLASS SET {0}\r\n", target.NameQuoted);
      // Child scripts are built on a copy in single-object mode, so iSB's own build mode is left
      // unchanged.
      IScriptBuilder sbNew = iSB.CopyProperties();
      sbNew.BuildMode = ScriptBuildMode.SingleObject;

      foreach(CNS2WorkClass WorkClass in target.WorkClasses)
      {
        // Each entry is keyed by "wc" plus its evaluation order. For three classes with orders 1
        // to 3, order 1 is prefixed with "(" and a line break, orders 1 and 2 end with a comma,
        // and order 3 ends with a bare line break. The closing parenthesis is added below.
        iSB.Append("wc" + WorkClass.EvaluationOrder.ToString(),
          string.Format("  {2}{0}{1}",
            WorkClasses[WorkClass.FullID].ScriptCreate(sbNew),
            (WorkClass.EvaluationOrder < target.WorkClasses.Count) ? ",\r\n" : "\r\n",
            (WorkClass.EvaluationOrder == 1) ? "(\r\n  " : string.Empty));
      }
      if(target.WorkClasses.Count > 0)
      { iSB.Append(@"  )"); }
      iSB.Append(this.StatementDelimiter);
      // When comments exist, a COMMIT ends the CREATE before the comment statement is appended.
      if(!string.IsNullOrEmpty(target.Comments))
      {
        iSB.Append("\r\n \r\nCOMMIT" + this.StatementDelimiter);
        iSB.Append(this.PrintComment(iSB));
      }
      return iSB.BuiltScript;
    }

    /// <summary>
    /// Constructs the script required to modify the <paramref name="iSB">Target</paramref> node
    /// </summary>
    /// <param name="iSB">The script builder to use</param>
    public override SR ScriptAlter(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      if(GetTarget(iSB.Direction) == null)
        return string.Empty;
      // Only UDB produces an alter script; OS390 and every other type yield an empty string.
      switch(this.RootManager.DBType)
      {
        case DBInd.UDB:
          return ScriptAlter_UDB(iSB);
        case DBInd.OS390:
          return string.Empty;
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Skips ALTER and simply does a re-CREATE
    /// </summary>
    /// <param name="iSB">The script builder to use</param>
    protected override SR ScriptAlterThroughRecreation(IScriptBuilder iSB)
    {
      SR sAlterTemp;

      // Only an unequal pair is rebuilt; any other status returns an empty string without touching
      // the builder.
      if(GetCompareStatus() == CompareStatus.CSUnEqual)
      {
        iSB.InitBuilder();
        iSB.SetModifier(ScriptModifier.Update);
        iSB.SetNewBuildMode(ScriptBuildMode.BatchRecreation);
        try
        {
          // A drop is emitted only in LimitedApply mode; otherwise the script contains just the
          // CREATE.
          if(this.RootManager.ManageMode == ManageModeInd.LimitedApply)
          { ScriptDrop(iSB); }
          iSB.Checkpoint();
          ScriptCreate(iSB);
          sAlterTemp = iSB.BuiltScript;
        }
        finally
        {
          // The finally block restores the previous build mode and clears the Update modifier even
          // if scripting throws, so the shared builder is not left in recreation mode.
          iSB.RestoreOldBuildMode();
          iSB.ClearModifier(ScriptModifier.Update);
        }
      }
      else
      { return string.Empty; }

      return sAlterTemp;
    }

    /// <summary>
    /// Constructs the script required to modify the <paramref name="iSB">Target</paramref> node
    /// </summary>
    /// <param name="iSB">The script builder to use</param>
    SR ScriptAlter_UDB(IScriptBuilder iSB)
    {
      SR sAlterTemp;
      iSB.InitBuilder();
      if(this.NodeFirst == null && this.NodeSecond == null)
        return string.Empty;
      CNS2WorkClassSet_LUW src = GetSource(iSB.Direction);
      CNS2WorkClassSet_LUW tgt = GetTarget(iSB.Direction);
      DorleRia.Schema.Common.Pl.CNSVersion MinDB2VersionSupportingUtilityThresholdsForActivityPartitioning = new DorleRia.Schema.Common.Pl.CNSVersion(9, 5);
      // Below DB2 version 9.5 no statement is appended, and the builder content after InitBuilder
      // is returned.
      if((DorleRia.Schema.Common.Pl.CNSVersion)this.GetSourceServerVersion(iSB.SchemaDirection) >= MinDB2VersionSupportingUtilityThresholdsForActivityPartitioning)
      {
        // The position is saved before the ALTER header so the header can be removed if no clause
        // follows.
        int WCScriptPosition = iSB.Checkpoint();
        bool bNeedsAlter = false;
        iSB.Append(string.Format("ALTER WORK CLASS SET {0}", src.ScriptFullName()));
        iSB.Append(System.Environment.NewLine);

        IScriptBuilder sbNew = iSB.CopyProperties();
        sbNew.BuildMode = ScriptBuildMode.SingleObject;
        {
          int iAddedOrderedCount = 0;
          foreach(CNS2WorkClass WorkClass in src.WorkClasses)
          {
            CNS2PairWorkClass WorkClassPair = (CNS2PairWorkClass)WorkClasses[WorkClass.FullID];
            CompareStatus cstatus = WorkClassPair.GetCompareStatus();
            // In the source loop, only orphaned work classes get a clause, and that clause is a
            // drop.
            if(cstatus == CompareStatus.CSOrphan)
            {
              iAddedOrderedCount++;
              iSB.Append("wc" + WorkClass.EvaluationOrder.ToString(),
                 string.Format("{1}  {0}",
                  WorkClasses[WorkClass.FullID].ScriptDrop(sbNew),
                                                          string.Empty));
              bNeedsAlter = true;
            }
          }
          // The counter is reset so that only additions decide the ADD line breaks.
          iAddedOrderedCount = 0;
          foreach(CNS2WorkClass WorkClass in tgt.WorkClasses)
          {
            CNS2PairWorkClass WorkClassPair = (CNS2PairWorkClass)WorkClasses[WorkClass.FullID];
            CompareStatus cstatus = WorkClassPair.GetCompareStatus();
            if(WorkClassPair != null && cstatus != CompareStatus.CSEqual)
            {
              if(cstatus == CompareStatus.CSMissing)
              { //Missing
                iAddedOrderedCount++;
                // The first added class writes "ADD" followed directly by its create script.
                // Second and later additions insert a line break between "ADD" and the script.
                iSB.Append("wc" + WorkClass.EvaluationOrder.ToString(),
                  string.Format("  ADD{1}{0}",
                   WorkClasses[WorkClass.FullID].ScriptCreate(sbNew),
                   (iAddedOrderedCount > 1) ? System.Environment.NewLine: string.Empty));
              }
              else
              {// Both, just compare
                // Work classes present on both sides but unequal get their own alter script,
                // followed by a line break.
                iSB.Append("wc" + WorkClass.EvaluationOrder.ToString(),
                  string.Format("  {2}{0}{1}",
                    WorkClasses[WorkClass.FullID].ScriptAlter(sbNew),
                    System.Environment.NewLine,
                    string.Empty));
              }
              bNeedsAlter = true;
            }
          }
          // The statement delimiter is written only when at least one drop, add or alter clause
          // was emitted.
          if(bNeedsAlter)
          { iSB.Append("   " + this.StatementDelimiter); }
          
          if(!bNeedsAlter)
          {
            // With no clauses, the builder rolls back to the saved position, which removes the
            // dangling ALTER header.
            iSB.Checkpoint(); 
            iSB.Rollback(WCScriptPosition);
          }
        }
        // Remark changes are scripted even when no ALTER was produced. A COMMIT separates them
        // only when an ALTER precedes them.
        if(NonEqualRemarks())
        {
          if(bNeedsAlter)
          { iSB.AppendFormat(null, @"COMMIT; {0}", System.Environment.NewLine); }
          iSB.Append("remarks", this.PrintComment(iSB));
        }
      }
      sAlterTemp = iSB.BuiltScript;
      return sAlterTemp;
    }
    /// <summary>
    /// Answers the SQLObject value / index of the CNSPair class type
    /// </summary>
    public override SQLObject ItemType
    {
      get { return SQLObject.WORK_CLASS_SET; }
    }
    #region alter helpers
    /// <summary>
    /// Determines if a DROP and re-CREATE is required
    /// </summary>
    public override bool RecreateNeedToAlter(bool bDirection)
    {
      CNSPair.PairServerTypeInd PairServType = this.PairServType;
      // Any pair that is not UDB on both sides is always recreated.
      if(PairServType == CNSPair.PairServerTypeInd.BothUDB)
      {
        CompareStatus eComp = GetCompareStatus();
        switch(eComp)
        {
          case CompareStatus.CSEqual:
            return false;
          case CompareStatus.CSUnknown:
          case CompareStatus.CSMissing:
          case CompareStatus.CSOrphan:
            return true;
          case CompareStatus.CSUnEqual:
            CNS2WorkClassSet_LUW src = GetSource(bDirection);
            CNS2WorkClassSet_LUW tgt = GetTarget(bDirection);
            // An unequal set is recreated only when its work classes differ and the counts differ.
            // For example, 3 source classes against 4 target classes returns true, while 3 against
            // 3 returns false and leaves the change to ALTER.
            if(this.WorkClasses.GetCompareStatus() != CompareStatus.CSEqual
              && (src.WorkClasses.Count != tgt.WorkClasses.Count))
            { return true; }
            else
            { return false; }
          default:
            return true;
        }
      }
      else
      { return true; }

    }
    #endregion alter helpers
  }
}

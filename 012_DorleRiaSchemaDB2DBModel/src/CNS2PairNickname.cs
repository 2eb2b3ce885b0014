/*
 * Generates DB2 scripts that drop, create or alter a federated nickname from a compared pair of
 * nicknames. ScriptCreate builds a CREATE NICKNAME statement from the target's SERVER,
 * REMOTE_SCHEMA and REMOTE_TABLE options. It adds an ALTER NICKNAME statement only when some
 * columns need local names, types or options. ScriptAlter either hands off to the base class when
 * RecreateNeedToAlter says so, or diffs columns by position, then nickname options, constraints,
 * remarks and permissions. All text goes into the shared IScriptBuilder under BlockInd block
 * names, and drop and alter restore the builder's previous build mode in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
namespace DorleRia.Schema.DB2.DBModel
{
  public class CNS2PairNickname : CNS2PairWithConstraints<CNS2Nickname_UDB, CNS2PairSchema>
  {
    /// <summary>
    /// Switches the builder to Alter mode for the drop; the finally block restores the old mode
    /// even if a constraint drop throws.
    /// </summary>
    public override string ScriptDrop(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      try
      {
        iSB.SetNewBuildMode(ScriptBuildMode.Alter);
        // Only when both servers are UDB are the foreign keys scripted before the base drop; other
        // constraint types are not dropped here.
        if (this.PairServType == PairServerTypeInd.BothUDB)
        {
          foreach (ICNSPair con in this.Constraints)
          {
            if (con.ItemType == SQLObject.DB2_FOREIGN_KEY)
              con.ScriptDrop(iSB);
          }
        }
        base.ScriptDrop(iSB);
      }
      finally
      {
        iSB.RestoreOldBuildMode();
      }
      return iSB.BuiltScript;
    }
    /// <summary>
    /// Block keys passed to the builder; ToString yields the member name, so renaming a member
    /// changes the key.
    /// </summary>
    private enum BlockInd
    {
      Header,
      Relational,
      rnOptions,
      Options,
      EndDefinition,
      AlterColumnsHeader,
      AlterColumns,
      EndAlter
    }
    public override string ScriptCreate(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      // InitBuilder has already run, so a missing target in this direction yields an empty script.
      CNS2Nickname_UDB trgItem = this.GetTarget(iSB.Direction);
      if (trgItem == null)
        return string.Empty;

      // The target's schema qualifies both the nickname name and the local type definitions below.
      string schName = trgItem.FullID.SchemaName;
      // compose source definition
      if (trgItem.Options.ContainsKey("SERVER") && trgItem.Options["SERVER"] != null
        && trgItem.Options.ContainsKey("REMOTE_SCHEMA") && trgItem.Options["REMOTE_SCHEMA"] != null
        && trgItem.Options.ContainsKey("REMOTE_TABLE") && trgItem.Options["REMOTE_TABLE"] != null)
      {
        string strQueryText = "CREATE NICKNAME {0}\r\n";
        // Chooses CREATE OR REPLACE only when the inherited requirement check passes.
        if (MeetsRequirementsForUsingCreateOrReplace(iSB))
					strQueryText = "CREATE OR REPLACE NICKNAME {0}\r\n"; 

        iSB.Append(BlockInd.Header.ToString(), String.Format(strQueryText
          , trgItem.ScriptFullName(schName))
          );
        // Each of the three parts goes through Quote, giving FOR server.schema.table.
        iSB.Append(BlockInd.Relational.ToString(), String.Format("  FOR {0}.{1}.{2}"
          , Quote(trgItem.Options["SERVER"].ToString())
          , Quote(trgItem.Options["REMOTE_SCHEMA"].ToString())
          , Quote(trgItem.Options["REMOTE_TABLE"].ToString()))
          );
        StringBuilder lb = new StringBuilder();
        // Every option not already in the FOR clause becomes key 'value' with a trailing comma.
        // Options A=1 and B=2 give " A '1', B '2',", and TrimEndCommas below removes the final
        // comma.
        for (int i = 0; i < trgItem.Options.Count; i++)
        {
          string strKey = trgItem.Options.Keys[i];
          switch (strKey)
          {
            case "SERVER":
            case "REMOTE_SCHEMA":
            case "REMOTE_TABLE":
            case "REMOTE_INVAL_TIME":
            case "REMOTE_TYPE":
              // already in statement definition
              continue;
            default:
              lb.AppendFormat(" {0} '{1}',", strKey, trgItem.Options[strKey]);
              break;
          }
        }
        if (lb.Length > 0)
        {
          // The line break block is added only when there is an OPTIONS clause to follow it.
          iSB.Append(BlockInd.rnOptions.ToString(), "\r\n");
          lb.TrimEndCommas();
          iSB.AppendFormat(BlockInd.Options.ToString(), "    OPTIONS ({0})", lb);
        }
        iSB.Append(BlockInd.EndDefinition.ToString(), this.StatementDelimiter);

        // Entries are indexed by SeqNo, so the ALTER output follows column order; SeqNo must fall
        // within 0..Count-1.
        string[] optiontab = new string[trgItem.Columns.Count];
        bool isAlter = false;
        foreach (CNS2Column_UDB col in trgItem.Columns)
        {
          optiontab[col.SeqNo] = string.Empty;
          StringBuilder sb = new StringBuilder();
          // Only columns with a REMOTE_COLUMN_NAME option can produce an ALTER COLUMN clause.
          if (col.Options["REMOTE_COLUMN_NAME"] != null)
          {
            // Emits LOCAL NAME when the local column name differs from the remote one.
            if (col.Options["REMOTE_COLUMN_NAME"].ToString() != col.Name)
              sb.AppendFormat("\r\n    LOCAL NAME {0}", col.NameQuoted);

            if (col.Options.ContainsKey("REMOTE_COLUMN_TYPE_SCHEMA") && col.Options["REMOTE_COLUMN_TYPE_SCHEMA"] != null
              && col.Options.ContainsKey("REMOTE_COLUMN_TYPE") && col.Options["REMOTE_COLUMN_TYPE"] != null)
            {
              // Length defaults to 0 when absent. For DBCLOB it is halved before comparison, so a
              // remote length of 200 is compared as 100 against Precision.
              Object objLength = col.Options.ContainsKey("REMOTE_COLUMN_LENGTH") ? col.Options["REMOTE_COLUMN_LENGTH"] : 0;
              if (string.Compare(col.Options["REMOTE_COLUMN_TYPE"].ToString(), "DBCLOB", true) == 0)
                objLength = Convert.ToInt32(objLength) / 2;
              // LOCAL TYPE is emitted when the type name differs, or when a remote length or scale
              // is present and differs from the local precision or scale.
              if (!col.Datatype.IsEqualToStr(col.Options["REMOTE_COLUMN_TYPE"])
                     || col.Options.ContainsKey("REMOTE_COLUMN_LENGTH") && objLength.ToString() != col.Datatype.Precision.ToString()
                     || col.Options.ContainsKey("REMOTE_COLUMN_SCALE") && col.Options["REMOTE_COLUMN_SCALE"] != col.Datatype.Scale.ToString())
              {
                if (sb.Length > 0)
                  sb.Append(",");
                sb.Append("\r\n    LOCAL TYPE ");
                sb.Append(col.Datatype.Definition(schName, QuotingTypeInd.Distinct));
              }
            }
            // The pair column is found by the column's real name, and its options are scripted
            // with indent 4.
            CNS2PairColumn pair = (CNS2PairColumn)this.Columns[col.RealFullID.Name];
            lb = new StringBuilder(pair.ScriptOptions(iSB, 4));
            if (lb.Length > 0)
            {
              if (sb.Length > 0)
                sb.Append(",");
              sb.Append("\r\n");
              sb.Append(lb.ToString());
            }
            if (sb.Length > 0)
            {
              // The clause is addressed by the quoted remote column name, because LOCAL NAME in
              // the same clause renames it.
              sb.Insert(0, String.Format("  ALTER COLUMN {0}", this.Quote(col.Options["REMOTE_COLUMN_NAME"].ToString())));
              sb.Append("\r\n");
              optiontab[col.SeqNo] = sb.ToString();
              isAlter = true;
            }
          }
        }
        if (isAlter)
        {
          // Only the last non-empty clause has trailing blanks trimmed, so the text before the
          // delimiter ends cleanly.
          for (int i = optiontab.Length - 1; i >= 0; i--)
            if (optiontab[i] != string.Empty)
            {
              optiontab[i] = optiontab[i].TrimEndBlanks();
              break;
            }
          StringBuilder cols = new StringBuilder();
          for (int i = 0; i < optiontab.Length; i++)
            if (optiontab[i] != string.Empty)
              cols.Append(optiontab[i]);
          iSB.AppendFormat(BlockInd.AlterColumnsHeader.ToString(), "ALTER NICKNAME {0}\r\n", trgItem.ScriptFullName(schName));
          iSB.Append(BlockInd.AlterColumns.ToString(), cols.ToString());
          iSB.Append(BlockInd.EndAlter.ToString(), this.StatementDelimiter);
        }
      }
      else
        return string.Empty;

      // The comment and permissions are appended after the CREATE and any ALTER statement.
      iSB.Append(this.PrintComment(iSB));
      this.ScriptPermissions(iSB, true, false);
      return iSB.BuiltScript;
    }
    public override string ScriptAlter(IScriptBuilder iSB)
    {
      // When a recreate is required, the base implementation produces the whole script.
      if (this.RecreateNeedToAlter(iSB.Direction))
        return base.ScriptAlter(iSB);

      iSB.InitBuilder();
      // Returns empty when neither node exists in the pair.
      if (this.NodeFirst == null && this.NodeSecond == null)
        return string.Empty;
      iSB.SetNewBuildMode(ScriptBuildMode.Alter);
      
      try
      {
        CNS2Nickname_UDB trgItem = this.GetTarget(iSB.Direction);
        CNS2Nickname_UDB srcItem = this.GetSource(iSB.Direction);
        string schName = trgItem.FullID.SchemaName;
        string[] optiontab = new string[trgItem.Columns.Count];
        bool isAlter = false;
        // Zip pairs columns by position and stops at the shorter list. RecreateNeedToAlter sends
        // differing column counts to the base path, so both lists have the same length here.
        var arrPairs = Enumerable.Zip(srcItem.Columns, trgItem.Columns
          , (source, target) => new { source, target });
        int iCol = -1;
        foreach (var arrPair in arrPairs)
        {
          optiontab[++iCol] = string.Empty;
          CNS2Column_UDB newT = (CNS2Column_UDB)arrPair.target;
          CNS2Column_UDB oldT = (CNS2Column_UDB)arrPair.source;
          StringBuilder sb = new StringBuilder();
          if (newT.Name != oldT.Name)
            sb.AppendFormat("\r\n    LOCAL NAME {0}", newT.NameQuoted);

          // The type comparison uses the mapper of NodeSecond's database and the current
          // direction.
          if (!newT.Datatype.IsEquals(oldT.Datatype, NodeSecond.ParentDatabase.Mapper, iSB.Direction))
          {
            if (sb.Length > 0)
              sb.Append(",");
            sb.Append("\r\n    LOCAL TYPE ");
            sb.Append(newT.Datatype.Definition(schName, QuotingTypeInd.Defult));
          }
          // Option differences are scripted with indent 2 and appended after the name and type
          // changes.
          if (NonEqualColumnOptions(oldT, newT))
          {
            string optionsDiff = this.ScriptObjectOptions(2, true, oldT, newT);
            if (!string.IsNullOrEmpty(optionsDiff))
            {
              sb.Append(string.Format(" {0} {1} ", Environment.NewLine, optionsDiff));
            }
          }
          if (sb.Length > 0)
          {
            // The clause addresses the old (source) name, since a LOCAL NAME in the same clause
            // renames the column.
            sb.Insert(0, String.Format("  ALTER COLUMN {0}", Quote(oldT.Name)));
            sb.Append("\r\n");
            optiontab[iCol] = sb.ToString();
            isAlter = true;
          }
        }
        // Nickname-level option changes use a separate builder with the same direction and become
        // their own ALTER NICKNAME, placed before the column ALTER.
        if (this.NonEqualOptions())
        {
          ScriptBuilder sbNickname = new ScriptBuilder() { Direction = iSB.Direction };
          string script = this.ScriptOptions(sbNickname, 2, true);
          if (!String.IsNullOrEmpty(script))
          {
            iSB.AppendFormat(BlockInd.AlterColumnsHeader.ToString(), "ALTER NICKNAME {0} " + Environment.NewLine, trgItem.ScriptFullName(schName));
            iSB.Append(script);
            iSB.Append(BlockInd.EndAlter.ToString(), this.StatementDelimiter);
          }
        }
        if (isAlter)
        {
          for (int i = optiontab.Length - 1; i >= 0; i--)
            if (optiontab[i] != string.Empty)
            {
              optiontab[i] = optiontab[i].TrimEndBlanks();
              break;
            }
          StringBuilder cols = new StringBuilder();
          for (int i = 0; i < optiontab.Length; i++)
            if (optiontab[i] != string.Empty)
              cols.Append(optiontab[i]);
          iSB.AppendFormat(BlockInd.AlterColumnsHeader.ToString(), "ALTER NICKNAME {0}\r\n", trgItem.ScriptFullName(schName));
          iSB.Append(BlockInd.AlterColumns.ToString(), cols.ToString());
          iSB.Append(BlockInd.EndAlter.ToString(), this.StatementDelimiter);
        }
        // Drop
        foreach (ICNSPair con in this.Constraints)
        {
          // Every non-identical constraint is dropped here and recreated in the next loop, so each
          // changed constraint is replaced. In RevertPair mode, unique keys are skipped in both
          // loops.
          if (con.GetCompareStatus() != CompareStatus.Identical)
          {
            if (iSB.GenerationMode == ScriptGenerationMode.RevertPair
              && con.ItemType == SQLObject.DB2_UNIQUE_KEY)
              continue;
            con.ScriptDrop(iSB);
          }
        }
        // Create
        foreach (ICNSPair con in this.Constraints)
        {
          if (con.GetCompareStatus() != CompareStatus.Identical)
          {
            if (iSB.GenerationMode == ScriptGenerationMode.RevertPair
              && con.ItemType == SQLObject.DB2_UNIQUE_KEY)
              continue;
            con.ScriptCreate(iSB);
          }
        }
        // The comment is scripted only when remarks differ.
        if (this.NonEqualRemarks())
          iSB.Append(this.PrintComment(iSB));
        this.ScriptPermissions(iSB, true, true);
      }
      finally
      {
        iSB.RestoreOldBuildMode();
      }
      return iSB.BuiltScript;
    }

    /// <summary>
    /// Returns true if either column is null, if the option counts differ, if a key is missing in
    /// the target, or if a value differs by !=. For example, {A,B} against {A,C} returns true at B.
    /// </summary>
    protected bool NonEqualColumnOptions(CNS2Column_UDB sourceColumn, CNS2Column_UDB targetColumn)
    {
      if (sourceColumn == null || targetColumn == null)
      {
        return true;
      }
      if (sourceColumn.Options.Count != targetColumn.Options.Count)
        return true;
      else
        for (int i = 0; i < sourceColumn.Options.Count; i++)
        {
          string key = sourceColumn.Options.Keys[i];
          if (targetColumn.Options.ContainsKey(key) == true)
          {
            if (sourceColumn.Options[key] != targetColumn.Options[key])
              return true;
          }
          else
            return true;
        }
      return false;
    }

    /// <summary>
    /// Identical returns false. Different returns true only when the column lists differ and their
    /// counts differ, for example 5 against 6 columns. Any other status returns true.
    /// </summary>
    public override bool RecreateNeedToAlter(bool bDirection)
    {
      switch (this.GetCompareStatus())
      {
        case CompareStatus.Identical:
          return false;
        case CompareStatus.Different:
          // These locals shadow the properties of the same name.
          CNS2Nickname_UDB NodeFirst = this.NodeFirst;
          CNS2Nickname_UDB NodeSecond = this.NodeSecond;
          if (this.Columns.GetCompareStatus() != CompareStatus.Identical)
            return (NodeFirst.Columns.Count != NodeSecond.Columns.Count);
          break;
        default:
          return true;
      }
      return false;
    }
    /// <summary>
    /// Permissions are added as child items only when grant comparison is turned off; the reference
    /// lists are always added.
    /// </summary>
    public override ICNSItemsList GetItems()
    {
      ICNSItemsList res = base.GetItems();
      if (!this.RootManager.PLSettings.GetBoolean(PlOptionIdx.bCompGrants))
      {
        res.Add(this.Permissions);
      }
      res.Add(this.ReferencesTo);
      res.Add(this.ReferencedBy);
      return res;

    }
    public override SQLObject ItemType
    {
      get
      {
        return SQLObject.DB2_Nickname;
      }
    }

    /// <summary>
    /// In ManagePair mode, a message is added when the target's SERVER is not among the source
    /// database's remote servers. Any exception in that check is swallowed and only skips the
    /// message. Column messages and the other-schema reference message follow.
    /// </summary>
    protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
    {
      base.AddSyncMessages(bDirection, lMessages);
      CNS2Nickname_UDB target = GetTarget(bDirection);
      if (RootManager.ManageMode == ManageModeInd.ManagePair)
      {
        try
        {
          if (target != null && target.Options["SERVER"] != null && !((CNS2Database)GetSourceSchema(bDirection).Parent).RemoteServers.ContainsKey(NodeId.Create(target.Options["SERVER"], SQLObject.DB2_RemoteServer, null)))
          {
            lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.RemoteServer_NotExistsInSource,
              new string[] { target.ParentSchema.Name.TrimEnd(), target.Name, target.Options["SERVER"] }));
          }
        }
        catch (Exception)
        { }
      }
      foreach (ICNSPair item in Columns)
        lMessages.AddRange(item.GetSyncMessages(bDirection));

      AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);

    }
  }
}

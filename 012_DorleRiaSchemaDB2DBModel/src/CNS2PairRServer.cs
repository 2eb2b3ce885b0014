/*
 * Builds the DB2 scripts for a federated server pair. The create script writes CREATE SERVER with
 * type, version and wrapper, adds credentials for DB2-family types, then writes options, the
 * server comment, one comment per option remark and grants. The alter script either hands off to
 * the base recreate logic or writes ALTER SERVER with only the changed version and options,
 * followed by remarks and permissions. Every script method starts with iSB.InitBuilder and returns
 * iSB.BuiltScript.
 */
using System;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
  using DorleRia.Schema.Common.PlInterfaces;

  /// <summary>
  /// Represents a pair of the CNS2RServer
  /// </summary>
  public class CNS2PairRServer : CNS2TopPair
  {
    #region overwrite pair
    public override string ScriptCreate(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      // Direction selects which side of the pair is the target; a missing target yields an empty
      // script.
      var tNode = (CNS2RServer_UDB)GetTarget(iSB.Direction);
      if (tNode == null)
      {
        return string.Empty;
      }

      iSB.AppendFormat(null, "CREATE SERVER {0}\r\n", tNode.NameQuoted);
      if (tNode.Type != null)
        iSB.AppendFormat(null, "  TYPE {0}\r\n", tNode.Type);
      if (tNode.Version != null)
        iSB.AppendFormat(null, "  VERSION '{0}'\r\n", tNode.Version);
      iSB.AppendFormat(null, "  WRAPPER {0}\r\n", Quote(tNode.Wrapper ));
      
      // Credentials are written only for these four exact, case-sensitive type strings, so a type
      // of "db2/udb" would skip them.
      if (tNode.Type == "DB2/UDB" ||
         tNode.Type == "DB2/ISERIES" || 
          tNode.Type == "DB2/ZOS" || 
          tNode.Type == "DB2/VM" )
      {
          // With no stored user id, SupplyUserIdText is written in its place for the user to
          // replace.
          iSB.AppendFormat(null, "  AUTHORIZATION   {0}\r\n", string.IsNullOrEmpty(tNode.UserId) ? SupplyUserIdText : tNode.UserId);
          iSB.AppendFormat(null, "  PASSWORD        {0}\r\n", string.IsNullOrEmpty(tNode.UserId) ? SupplyPasswordText : CNSTextHelper.QuoteDouble(tNode.Password));
      }
      
      iSB.Append(ScriptOptions(iSB, 2));
      iSB.Append(StatementDelimiter);
      iSB.Append(PrintComment(iSB));
      foreach (string optName in tNode.OptionsRemarks.Keys)
      {
        // Single quotes in the remark are doubled, so O'Brien is written as 'O''Brien'.
        iSB.Append(string.Format("COMMENT ON SERVER OPTION {0}\r\n  FOR SERVER {1}\r\n  IS '{2}'", optName, tNode.NameQuoted, tNode.OptionsRemarks[optName].Replace("'", "''")));
        iSB.Append(StatementDelimiter);
      }

      // Grants are left out when the script is generated for copying.
      if (iSB.GenerationMode != ScriptGenerationMode.GenerateScriptForCopy)
      {
        ScriptPermissions(iSB, true, false);
      }

      return iSB.BuiltScript;
    }

    public override string ScriptAlter(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      // When the pair needs recreating, the base alter produces the whole script and nothing below
      // runs.
      if (RecreateNeedToAlter(iSB.Direction))
        return base.ScriptAlter(iSB);

      if (NodeFirst == null || NodeSecond == null)
        return string.Empty;

      var sourceNode = (CNS2RServer_UDB)GetSource(iSB.Direction);
      var targetNode = (CNS2RServer_UDB)GetTarget(iSB.Direction);
      iSB.Append(string.Format("ALTER SERVER {0}\r\n", sourceNode.NameQuoted));
      // Changed clauses go into a separate builder so that iSB can roll back the ALTER SERVER
      // header when nothing changed.
      ScriptBuilder script = new ScriptBuilder(iSB.Direction) { BuildMode = ScriptBuildMode.OnlyChanged };
      if (targetNode.Version != sourceNode.Version)
      {
        script.Append(string.Format("  VERSION '{0}'\r\n", targetNode.Version));
      }
      script.Append(ScriptOptions(iSB, 2, true));
      // An empty result means neither the version nor any option differs.
      if (string.IsNullOrEmpty(script.BuiltScript))
        iSB.Rollback();
      else
      {
        iSB.Append(script);
        iSB.Append(StatementDelimiter);
      }

      if (NonEqualRemarks())
        iSB.Append(PrintComment(iSB));

      // The option names are taken from the remarks themselves, so only options that carry a
      // remark are visited.
      foreach (string optName in targetNode.OptionsRemarks.Keys)
      {
        string optRemark = targetNode.OptionsRemarks[optName];
        // A remark is scripted when the source has no remark under that option name or holds
        // different text; equal remarks are skipped.
        if ((sourceNode.OptionsRemarks.ContainsKey(optName) && sourceNode.OptionsRemarks[optName] != targetNode.OptionsRemarks[optName]) ||
          (!sourceNode.OptionsRemarks.ContainsKey(optName)))
        {
          iSB.Append(string.Format("COMMENT ON SERVER OPTION {0}\r\n  FOR SERVER {1}\r\n  IS '{2}'", optName, targetNode.NameQuoted, optRemark.Replace("'", "''")));
          iSB.Append(StatementDelimiter);
        }
      }

      ScriptPermissions(iSB, true, true);

      return iSB.BuiltScript;
    }

    public override ICNSItemsList GetItems()
    {
      ICNSItemsList items = base.GetItems();

      if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.HideObjectGrants))
        items.Add(Permissions);

      items.Add(ReferencesTo);
      items.Add(ReferencedBy);

      return items;
    }

    public override SQLObject ItemType
    {
      get { return SQLObject.Server; }
    }
    #endregion

    /// <summary>
    /// Both placeholders start with "--", so the rest of their line is a SQL comment.
    /// </summary>
    public static string SupplyUserIdText = "-- supply userid";
    public static string SupplyPasswordText = "-- supply password";
  }
}

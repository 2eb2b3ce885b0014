/*
 * Builds DB2 scripts for row permission pairs and row type pairs. A row permission is created as
 * one CREATE PERMISSION statement assembled from named blocks and then its comment. An alter only
 * toggles ENABLE or DISABLE and rewrites the comment. A row type is created either inside its
 * parent module through ALTER MODULE or as a standalone CREATE TYPE AS ROW, either anchored to an
 * existing object or listing its fields. Row type field pairs live in a collection that OnCreated
 * creates and Fill populates from both nodes, so OnCreated must run before Fill.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using DorleRia.Schema.Common.Pl;
// ReSharper disable once RedundantUsingDirective

namespace DorleRia.Schema.DB2.DBModel
{
  using System.Linq;
  using DorleRia.Schema.Common.PlInterfaces;

  /// <summary>
  /// Represents a pair of the CNS2RowPermission
  /// </summary>
  public class CNS2PairRowPermission : CNS2TopPair<CNS2RowPermission, CNS2PairSchema>
  {

    /// <summary>
    /// The member names serve as block keys passed to the builder's Append and AppendFormat; only
    /// Header through Comment are used.
    /// </summary>
    private enum BlockInd
    {
      // ReSharper disable once UnusedMember.Local
      SetSQLID,
      // ReSharper disable once UnusedMember.Local
      SetSchema,
      Header,
      TargetTable,
      Alias,
      Expression,
      Enable,
      Comment,
      // ReSharper disable once UnusedMember.Local
      ResetSQLID,
      // ReSharper disable once UnusedMember.Local
      ResetSchema
    }

    #region overwrite pair methods
    public override string ScriptAlter(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      // Only the enable state and comments are altered in place; other differences produce no
      // statement here.
      if (NodeFirst.Enable != NodeSecond.Enable)
      {
        iSB.Append("ALTER PERMISSION " + CNSTextHelper.QuoteDouble(GetTarget(iSB.Direction).FullID) + "\r\n  ");
        iSB.Append(GetTarget(iSB.Direction).Enable ? "ENABLE" : "DISABLE");
        iSB.Append(StatementDelimiter);
      }
      if (NodeFirst.Comments != NodeSecond.Comments)
      {
        iSB.Append(PrintComment(iSB));
      }
      return iSB.BuiltScript;
    }

    public override string ScriptCreate(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      CNS2RowPermission tNode = GetTarget(iSB.Direction);
      if (tNode == null)
        return string.Empty;

      if (WillCreated && WillDropped)
        iSB.AppendLine("-- Warning: Row permission create script may contain dropped or renamed columns and may require user modification");
      iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE PERMISSION {0}", Quote(tNode.FullID));
      iSB.AppendFormat(BlockInd.TargetTable.ToString(), " ON {0}", Quote(tNode.Table));
      if (!string.IsNullOrEmpty(tNode.Alias))
        iSB.AppendFormat(BlockInd.Alias.ToString(),"\r\n  AS {0}", Quote(tNode.Alias));
      // Trailing whitespace, including line breaks, is trimmed from the stored expression before
      // the fixed ENFORCED FOR ALL ACCESS clause.
      iSB.AppendFormat(BlockInd.Expression.ToString(), "\r\n  FOR ROWS WHERE {0}\r\n  ENFORCED FOR ALL ACCESS", tNode.Experession.TrimEnd());
      iSB.AppendFormat(BlockInd.Enable.ToString(), "\r\n  {0}", tNode.Enable ? "ENABLE" : "DISABLE");
      iSB.Append(StatementDelimiter);

      iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));

      return iSB.BuiltScript;
    }

    public override SQLObject ItemType
    {
      get { return SQLObject.RowPermission; }
    }
    #endregion
  }
  /// <summary>
  /// Represents a pair of the CNS2RowType
  /// </summary>
  public class CNS2PairRowType : CNS2PairWithColumns<CNS2RowType, CNSPair>
  {

    /// <summary>
    /// CursorType is the block key for the whole type statement, including its delimiter.
    /// </summary>
    private enum BlockInd
    {
      // ReSharper disable once UnusedMember.Local
      SetSQLID,
      // ReSharper disable once UnusedMember.Local
      SetSchema,
      CursorType,
      Comment,
      // ReSharper disable once UnusedMember.Local
      ResetSQLID,
      // ReSharper disable once UnusedMember.Local
      ResetSchema
    }

    /// <summary>
    /// Set in OnCreated and null until then; Fill adds the field pairs to it.
    /// </summary>
    private PairCollection m_itreePairFields;

    /// <summary>
    /// Gets collection of fields pairs
    /// </summary>
    public PairCollection Fields
    {
      get
      {
        return m_itreePairFields;
      }
    }

    protected override string ScriptCreate_UDB(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      CNS2RowType tNode = GetTarget(iSB.Direction);
      if (tNode == null)
        return string.Empty;

      string schemaScriptName = tNode.FullID.SchemaName;

      string script;
      // Three forms are possible: inside a module the type is added with PUBLISH when Published
      // and ADD otherwise; outside a module CREATE OR REPLACE is used when the builder allows it,
      // and plain CREATE TYPE otherwise.
      if (Parent.ItemType == SQLObject.ModuleType)
      {
        script = string.Format("ALTER MODULE {0}\r\n  {1} TYPE {2} AS ROW", ((CNS2Node)tNode.Parent).ScriptFullName(schemaScriptName), tNode.Published ? "PUBLISH" : "ADD", tNode.NameQuoted );
      }
      else if(MeetsRequirementsForUsingCreateOrReplace(iSB))
      {
        script = string.Format("CREATE OR REPLACE TYPE {0}\r\n  AS ROW", tNode.ScriptFullName(schemaScriptName));
      }
      else
         script = string.Format("CREATE TYPE {0}\r\n  AS ROW", tNode.ScriptFullName(schemaScriptName));
      // An anchored type names an existing object, written as schema.object, instead of listing
      // fields.
      if (tNode.Anchored)
       { 
        script += " ANCHOR ";
        // ROW is written unless the base is a global variable of a non-cursor type; a "Global
        // variable" base whose GlobalVarType is "Cursor" still gets ROW.
        if (tNode.BaseType != "Global variable" || tNode.GlobalVarType == "Cursor")
         script += "ROW ";
        string schemaName = string.Empty;
        string objectName;
        // With no schema on the base object, the type's own schema is used; otherwise the mapper
        // returns either the mapped schema id or the same id.
        if (string.IsNullOrEmpty(tNode.BaseObject.Schema))
        {
          schemaName = Quote(schemaScriptName);
        }
        else
        {
          var mappedSchemaId = RootManager.Mapper.GetMappedOrEqual(NodeId.Create(tNode.BaseObject.Schema, SQLObject.Schema), null);
          schemaName = Quote(mappedSchemaId.Name);
        }

        objectName = Quote(tNode.BaseObject.Name);
        script = script + schemaName + "." + objectName;
      }
      else
      {
        // Fields are read by sequence number 0 to Count-1, so output order follows sequence
        // numbers.
        string[] datatypes = new string[tNode.Fields.Count];
        for (int i = 0; i < tNode.Fields.Count; i++)
        {
          CNS2Field field = (CNS2Field)tNode.GetFieldBySeqNumber(i);
          StringBuilder buf = new StringBuilder();
          // A fake name is omitted, leaving only the separator and the datatype.
          if (!CNS2Node.IsFakeName(field.Name))
            buf.Append(Quote(field.Name));
          buf.Append(tNode.Fields.Count > 1 ? "\t" : " ");
          buf.Append(field.Datatype.Definition(schemaScriptName, GetQuotingType()));
          datatypes[i] = buf.ToString();
        }
        // Two fields join as TAB name1 TAB type1, comma, newline, TAB name2 TAB type2, wrapped in
        // parentheses on their own lines; zero fields leave the join empty, and no parentheses are
        // written.
        string script_datatypes = string.Join(",\r\n\t", datatypes);
        if (script_datatypes.Length > 0)
          script_datatypes = "\r\n(\r\n\t" + script_datatypes + "\r\n)";
        script += script_datatypes;
      }
      script += StatementDelimiter;

      iSB.AppendFormat(BlockInd.CursorType.ToString(), script);
      iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));

      return iSB.BuiltScript;
    }

    public override string ScriptAlter(IScriptBuilder iSB)
    {
      iSB.InitBuilder();

      if (NodeFirst == null || NodeSecond == null)
        return string.Empty;

      // Any status other than Identical sends the alter to the base recreate logic, so the steps
      // below only script remarks and permissions.
      if (RecreateNeedToAlter(iSB.Direction))
        return base.ScriptAlter(iSB);

      if (NonEqualRemarks())
      {
        iSB.Append(PrintComment(iSB));
      }

      if (NonEqualPermissions())
      {
        ScriptPermissions(iSB, true, true);
      }

      return iSB.BuiltScript;
    }
    public override string ScriptDrop(IScriptBuilder iSB)
    {
      // A type inside a module is dropped through its parent module; any other type falls back to
      // the base drop.
      if (Parent.ItemType == SQLObject.ModuleType )
      {
        CNS2Node sourceNode = GetSource(iSB.Direction);
        if (sourceNode == null || sourceNode.ParentSchema == null)
          return string.Empty;

        

        // A type inside a module is dropped through its parent module, its name quoted as in the
        // create script.
        iSB.AppendFormat(null, "ALTER MODULE {0}\r\n  DROP TYPE {1}{2}", ((CNS2Node)sourceNode.Parent).ScriptFullName(), sourceNode.NameQuoted, StatementDelimiter);

        return iSB.BuiltScript;
      }
      return base.ScriptDrop(iSB);
    }
    public override bool RecreateNeedToAlter(bool bDirection)
    {
      if (GetCompareStatusForRecreate() == CompareStatus.Identical)
        return false;
      return true;
    }

    public override ICNSItemsList GetItems()
    {
      ICNSItemsList items = base.GetItems();
      items.Add(Fields);

      if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.HideObjectGrants))
        items.Add(Permissions);

      // References are not listed for index extension parameters.
      if (ItemType != SQLObject.IndexExtensionParameter)
      {
        items.Add(ReferencesTo);
        items.Add(ReferencedBy);
      }

      return items;

    }

    public override void Fill()
    {
      base.Fill();
      var nodeFirst = NodeFirst;
      var nodeSecond = NodeSecond;
      // A missing node contributes null fields for its side.
      FillPairColl(typeof(CNS2PairField), Fields, nodeFirst == null ? null : nodeFirst.Fields, nodeSecond == null ? null : nodeSecond.Fields);
    }

    #region OnCreated
    public override void OnCreated()
    {
      base.OnCreated();

      // The collection is typed for FieldType, and Fill depends on it existing.
      m_itreePairFields = new PairCollection(SQLObject.FieldType);
    }
    #endregion
  }
}

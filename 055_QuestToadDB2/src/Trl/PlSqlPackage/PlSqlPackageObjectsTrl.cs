using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl.Module;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Notification;
using Quest.Toad.Parser;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Exceptions;

namespace Quest.Toad.DB2.Trl.PlSqlPackage
{
  /// <summary>
  /// DB2 specific implementation of Package Sql Code.
  /// </summary>
  public sealed class PlSqlPackageObjectsTrl : BaseModuleObjectsTrl
  {
    public PlSqlPackageObjectsTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
    }

    public override string HelpTopic
    {
      get { return "1003"; }
    }

    // Track the text for sub-objects (procedures, functions, etc.)
    private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

    /// <summary>
    /// Resets the parse state so the next script request fetches the package DDL and parses it
    /// again.
    /// </summary>
    public override void InvalidateCache()
    {
      _parsed = false;
      _packageBodyExists = false;
      _texts.Clear();
      base.InvalidateCache();
    }

    private bool _parsed;
    private bool _packageBodyExists;

    /// <summary>
    /// Returns the source of one routine, cursor, variable or type in the package. The text is
    /// looked up by a key of the form "TYPE/NAME(params)" in upper case, for example
    /// "PROCEDURE/P1(A,B)".
    /// </summary>
    protected override string GetModuleObjectScript(object row)
    {
      if (row == null)
        return null;

      try
      {
        // The DDL is parsed at most once per cache lifetime, and the result is shared by every
        // row.
        ParsePackageBody();
        
        if (!_packageBodyExists)
        {
          return Global.GetString("--Package has no body");
        }

        // get the object for the row
        var trl = GetTrlForRowObject(row);
        if (trl == null)
        {
          return null;
        }

        SubroutineTrl srTrl = null;
        // The loop keeps the last ROUTINENAME that is not blank, which means the name from the
        // property rows wins over trl.Name.
        var name = trl.Name;
        // Try to get the real Subroutine name. The name in Subroutine Trl might be used, 
        // but it is not what is shown in the selection list in the ObjectExplorer, -which was got from the  DB_Subroutines.USEROUTINEDETAILS register. 
        // We need try to use the same register, so we cannot miss entities which are not in the selection list.
        if (trl is SubroutineTrl)
        {
          srTrl = (SubroutineTrl)trl;
          if (srTrl != null && srTrl.SubroutinePropertyTrl != null && srTrl.SubroutinePropertyTrl.Data != null)
          {
            var propTable = srTrl.SubroutinePropertyTrl.Data as FastTable;
            if (propTable != null && propTable.Rows.Count > 0)
            {
              foreach (FastRow propRow in propTable.Rows)
              {
                if (propRow["ROUTINENAME"] != null && !string.IsNullOrWhiteSpace(propRow["ROUTINENAME"].ToString()))
                {
                  name = propRow["ROUTINENAME"].ToString();
                }
              }
            }
          }
        }
        var pars = "";
        // The parameter suffix has to match what the parser produced. A routine that has no
        // parameter rows gets an empty suffix, so it only matches body entries that have no
        // PARAM_SPEC_LIST.
        if (trl is SubroutineTrl)
        {
          srTrl = (SubroutineTrl)trl;
          if (srTrl != null && srTrl.SubroutineParamTrl != null && srTrl.SubroutineParamTrl.Data != null)
          {
            var parTable = srTrl.SubroutineParamTrl.Data as FastTable;
            if (parTable != null && parTable.Rows.Count > 0)
            {
              // Get the parameter list.
              pars = GetParams(parTable);
            }
          }
        }
        // get the sub-object script, if there is any.  It may not be there for
        // object that can be created both in package body and as independent object (ex. Type and Variable)        
        string text;
        // A TYPE row is looked up under "TYPE" whatever the parser type says, because the spec and
        // body entries for types are stored with that prefix.
        var objType = ((FastRow) row)["OBJECTTYPE"].ToString() == "TYPE" ? "TYPE" : trl.Parser.Type;
        var objWithScemaAndType = objType + "/" + name + pars;
        _texts.TryGetValue(objWithScemaAndType.ToUpper(), out text);

        // A null text means the key was not found, for example for a type or variable that was
        // created outside the package body.
        return text ?? Global.GetString("--Object not defined in package body");
      }
      catch (Exception ex)
      {
        NotificationManager.Exception(this, ex);
        return null;
      }
    }

    private void ParsePackageBody()
    {
      if (_parsed)
        return;

      // The flag is set before parsing, so a failed parse is not retried until InvalidateCache is
      // called.
      _parsed = true;

      _texts.Clear();
      var parser = new TrlParser(Parser.Trl);
      parser.Extra = null;
      var script = DDLScriptAdapter.GetDDLScript(Connection, parser, "DB2", false);

      if (String.IsNullOrEmpty(script))
        throw new InformationException("Unable to get object script");

      try
      {
        // parse
        Shell.Init(0);
        ParserShell.SetQp5SystemMessage();
        var sh = new Shell(Language.PlSql);
        sh.SetParseInfoVersion(ParseInfoVersion.Version5_4);
        sh.SetLanguageExtensions(LanguageExtensions.PlSqlOra11g);
        sh.SetLanguageExtensions(LanguageExtensions.Scripting);

        // Spec chunks store only TYPE_SPEC entries. Body entries are written later and overwrite
        // any spec entry that has the same key.
        foreach (var chunk in sh.Chunks(script))
          switch (chunk.ChunkType)
          {
            case ChunkTypes.CreatePackageSpec:
              {
                // pickup type spec
                var pi = chunk.ParseInfo(ParseInfoFlag.Offsets);
                // The offset and size attributes are character positions within the script, and
                // they are used to cut out each element's own source.
                var node = pi.SelectNodes("/PARSEINFO/CHUNK/CREATE/PACKAGE_SPEC")[0];

                foreach (XmlElement child in node.ChildNodes)
                {
                  string name = child.Name;

                  switch (name)
                  {
                    case "TYPE_SPEC":
                      {
                        var text = script.Substring(int.Parse(child.Attributes["offset"].Value),
                                                    int.Parse(child.Attributes["size"].Value));
                        var objName = TrlUtil.RealObjectName(child.FirstChild.Attributes["value"].Value);
                        var objectWithType = "TYPE" + "/" + objName;
                        _texts[objectWithType.ToUpper()] = text;
                      }
                      break;
                  }
                }
              }
              break;
            case ChunkTypes.CreatePackageBody:
              {
                // A body chunk must be present, even an empty one. Without it, every lookup
                // returns the "no body" message.
                _packageBodyExists = true;

                // pickup procedures in package
                var pi = chunk.ParseInfo(ParseInfoFlag.Offsets);
                var node = pi.SelectNodes("/PARSEINFO/CHUNK/CREATE/PACKAGE_BODY")[0];

                foreach (XmlElement child in node.ChildNodes)
                {
                  string name = child.Name;

                  switch (name)
                  {
                    case "FUNCTION_BODY":
                    case "PROCEDURE_BODY":
                    case "CURSOR":
                    case "TYPE_SPEC":  // Type def in package used to correctly preparse script by DDLade.
                    case "VAR_DECL":
                      {
                        var text = script.Substring(int.Parse(child.Attributes["offset"].Value),
                                                    int.Parse(child.Attributes["size"].Value));
                        var objectName = TrlUtil.RealObjectName(child.FirstChild.Attributes["value"].Value);
                        // For cursors, variables and types, PARAM_SPEC_LIST is normally missing,
                        // so the key ends in an empty suffix, for example "VARIABLE/V1".
                        var pars = GetParams(child["PARAM_SPEC_LIST"]);
                        string objType = null;
                        switch (child.Name)
                        {
                          case "FUNCTION_BODY":
                            objType = "FUNCTION";
                            break;
                          case "PROCEDURE_BODY":
                            objType = "PROCEDURE";
                            break;
                          case "CURSOR":
                          case "VAR_DECL":
                            objType = "VARIABLE";
                            break;
                          case "TYPE_SPEC":
                            objType = "TYPE";
                            break;
                          default:
                            break;
                        }

                        var objWithSchemaAndType = objType + "/" + objectName + pars;
                        _texts[objWithSchemaAndType.ToUpper()] = text;
                      }
                      break;
                  }
                }
              }
              break;
          }
      }
      catch
      {
        throw new InformationException("Unable to parse package.");
      }
    }

    /// <summary>Join the params with ','.</summary>
    /// <param name="xmlElement">The param list element.</param>
    /// <returns>The params in the format: (arg1,arg2 )</returns>
    private string GetParams(XmlElement xmlElement)
    {
      var pars = "";
      if (xmlElement != null && xmlElement.ChildNodes != null)
      {
        pars = FormatParams(from XmlElement x in xmlElement.ChildNodes select x.FirstChild.Attributes["value"].Value);
      }
      return pars;
    }

    /// <summary>Join the FastTable params with ','.</summary>
    /// <param name="table">The param table.</param>
    /// <returns>The params in the format: (arg1,arg2 )</returns>
    private string GetParams(FastTable table)
    {
      // When there is no PARMNAME column, an empty suffix is returned, which is not the same as
      // "()".
      if (table.Columns.Contains("PARMNAME"))
      {
        return FormatParams(from FastRow row in table.Rows select row["PARMNAME"].ToString());
      }

      return "";
    }

    /// <summary>
    /// Joins the names with commas and no spaces, for example "A","B" becomes "(A,B)". An empty
    /// sequence gives "()".
    /// </summary>
    private string FormatParams(IEnumerable<string> par)
    {
      return string.Format("({0})", string.Join(",", par));
    }
  }
}

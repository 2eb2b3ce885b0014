/*
 * Represents one dataset template row in the repository table, identified by the creator (schema)
 * and name in its location. Its only child is a properties node whose query is chosen by
 * DatasetTemplate91Supported, which the list sets from the V9TemplateSupport column. When set,
 * that flag picks the statement that also reads LIMITMAX, LIMITUNIT and LIMITNEW. When the query
 * completes, TemplatePropertiesQueryDone relabels and hides columns and spells out the media code.
 * Init must run before properties nodes are built, and GetDropSql produces the DELETE statement
 * for the row.
 */
using System;
using System.Text;

using Quest.FastData;
using Quest.Toad.Ctrl;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Sec;
using Quest.Toad.Properties;
using Quest.Toad.RegTable;
using Quest.Toad.SpaceUsage;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.DatasetTemplate
{
  public sealed class DatasetTemplateTrl : DB2ObjectTrl, ITrlDrop, ICloneable
  {
    private static Sql sqlTemplateProperties;
    private static Sql sqlTemplate91Properties;

    /// <summary>
    /// Defaults to false, so a template built without the list's flag uses the base properties
    /// query.
    /// </summary>
    private bool datasetTemplate91Supported = false;

    public DatasetTemplateTrl(String trl, IConnection conn) : base(trl, conn)
    {
      ImageIndex = 588;
    }

    protected internal override TrlCollection CreateTlrCollection()
    {
      // The single child sits at Location + "/PROPERTIES" and takes this node's description as its
      // own.
      return new TrlCollection(
            CreateTemplatePropertiesTrl(Location + "/PROPERTIES", Connection, Description, datasetTemplate91Supported)
           );
    }

    public bool DatasetTemplate91Supported
    {
      get { return datasetTemplate91Supported; }
      set { datasetTemplate91Supported = value; }
    }

    public static ITrl CreateTemplatePropertiesTrl(String uri, IConnection conn, String description, bool V91TemplateSupport)
    {
      ShowListTrl trl = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);
      TrlParser parser = new TrlParser(uri);

      // false selects the statement without the limit columns; true selects the one that also
      // reads LIMITMAX, LIMITUNIT and LIMITNEW.
      if (!V91TemplateSupport)
      {
        trl.Sql = sqlTemplateProperties;
      }
      else
      {
        trl.Sql = sqlTemplate91Properties;
      }
      trl.Name = GlobalString.Properties;
      trl.Description = description;
      trl.HelpFile = "Toad.chm";
      trl.HelpTopic = "1003";
      // Parameters follow the statement's "NAME = ? AND CREATEDBY = ?" order: the object name
      // first, then the schema cut to 8 characters as in the list.
      if (parser.Schema.Length > 8)
      {
        trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema.Substring(0, 8) };
      }
      else
      {
        trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
      }
      // The handler runs after the query completes, so captions and hidden columns apply to the
      // fetched table.
      trl.QueryDone += new EventHandler(TemplatePropertiesQueryDone);
      return trl;
    }

    public static void TemplatePropertiesQueryDone(Object sender, EventArgs e)
    {
      FastTable table = TrlUtil.GetDataTable(sender);

      // With no table there is nothing to relabel.
      if (table == null)
        return;

      TrlUtil.SetColumnCaption(table, "CREATOR", DB2Captions.Creator);
      TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
      TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Description);
      TrlUtil.SetColumnCaption(table, "DSNMASK", Global.GetString("DSN Mask"));
      TrlUtil.SetColumnCaption(table, "UNITTYPE", Global.GetString("Media"));
      TrlUtil.SetColumnCaption(table, "LIMITMAX", Global.GetString("Primary allocation limit"));
      TrlUtil.SetColumnCaption(table, "LIMITUNIT", Global.GetString("Primary allocation limit unit"));
      TrlUtil.SetColumnCaption(table, "LIMITNEW", Global.GetString("Allocation limit exceeded template"));
      table.AcceptChanges();

      // These columns are still fetched but hidden. What stays visible is creator, name, remarks,
      // DSN mask, media and, from the extended statement, the three limit columns.
      TrlUtil.HideColumn(table, "MODIFIEDBY");
      TrlUtil.HideColumn(table, "DISPSTATUS");
      TrlUtil.HideColumn(table, "DISPNORMAL");
      TrlUtil.HideColumn(table, "DISPABNORMAL");
      TrlUtil.HideColumn(table, "DEVICETYPE");
      TrlUtil.HideColumn(table, "MODELDCB");
      TrlUtil.HideColumn(table, "BUFNO");
      TrlUtil.HideColumn(table, "VOLCOUNT");
      TrlUtil.HideColumn(table, "DATACLAS");
      TrlUtil.HideColumn(table, "MGMTCLAS");
      TrlUtil.HideColumn(table, "STORCLAS");
      TrlUtil.HideColumn(table, "DSVOLSER");
      TrlUtil.HideColumn(table, "GDGLIMIT");
      TrlUtil.HideColumn(table, "EXPDL");
      TrlUtil.HideColumn(table, "RETPD");
      TrlUtil.HideColumn(table, "PQTY");
      TrlUtil.HideColumn(table, "SQTY");
      TrlUtil.HideColumn(table, "SPACEUNIT");
      TrlUtil.HideColumn(table, "PCTPRIMARY");
      TrlUtil.HideColumn(table, "PCTSECONDARY");
      TrlUtil.HideColumn(table, "MAXPRIMARY");
      TrlUtil.HideColumn(table, "NBRSECONDARY");
      TrlUtil.HideColumn(table, "UNITCOUNT");
      TrlUtil.HideColumn(table, "STACK");
      TrlUtil.HideColumn(table, "JES3DD");
      TrlUtil.HideColumn(table, "TRTCH");
      TrlUtil.HideColumn(table, "A1");

      String[] pickup9098 = new String[2] { "D", "T" };
      String[] replacment9098 = new String[2] { "Disk", "Tape" };

      // The properties statements select UNITTYPE without the CASE the list queries use, so the D
      // and T codes are replaced here with Disk and Tape.
      foreach (FastRow row in table.Rows)
      {
        DBUtil.ReplaceRowValue(row, "UNITTYPE", pickup9098, replacment9098);
      }
    }

    public static void Init()
    {
      sqlTemplateProperties = new Sql(typeof(DatasetTemplateTrl), "ShowDatasetTemplateProperties",
        "Show Dataset Template Properties",
        " SELECT SYSIBM.RTRIM(CREATEDBY) as CREATOR, SYSIBM.RTRIM(NAME) as NAME, REMARKS, DSNMASK, UNITTYPE, " +
        " MODIFIEDBY, DISPSTATUS, DISPNORMAL, DISPABNORMAL, DEVICETYPE, MODELDCB, BUFNO, VOLCOUNT, DATACLAS, MGMTCLAS, STORCLAS, " +
        " DSVOLSER, GDGLIMIT, EXPDL, RETPD, PQTY, SQTY, SPACEUNIT, PCTPRIMARY, PCTSECONDARY, MAXPRIMARY, NBRSECONDARY, UNITCOUNT, " +
        " STACK, JES3DD, TRTCH, A1 " + " From QUEST.QCTEMPLATE_REPO200 " +
        " WHERE NAME = ? AND CREATEDBY = ? " + " for fetch only with UR", "DB2ZOS", "8.1");

      // Same columns as the base statement plus LIMITMAX, LIMITUNIT and LIMITNEW, which the list
      // only flags as present when V9TemplateSupport is 'Y'.
      sqlTemplate91Properties = new Sql(typeof(DatasetTemplateTrl), "ShowDatasetTemplate91Properties",
        "Show Dataset Template Properties",
        " Select SYSIBM.RTRIM(CREATEDBY) as CREATOR, SYSIBM.RTRIM(NAME) as NAME, REMARKS, DSNMASK, UNITTYPE, " +
        " MODIFIEDBY, DISPSTATUS, DISPNORMAL, DISPABNORMAL, DEVICETYPE, MODELDCB, BUFNO, VOLCOUNT, DATACLAS, MGMTCLAS, STORCLAS, " +
        " DSVOLSER, GDGLIMIT, EXPDL, RETPD, PQTY, SQTY, SPACEUNIT, PCTPRIMARY, PCTSECONDARY, MAXPRIMARY, NBRSECONDARY, UNITCOUNT, " +
        " STACK, JES3DD, TRTCH, A1, LIMITMAX, LIMITUNIT, LIMITNEW " + " From QUEST.QCTEMPLATE_REPO200 " +
        " WHERE NAME = ? AND CREATEDBY = ? " + " for fetch only with UR", "DB2ZOS", "8.1");

    }

    public override String Description
    {
      get
      {
        // The value is rebuilt from Location on every read, and the setter discards assignments.
        // For example, schema ADM and object T1 always give "Dataset Template ADM.T1".
        TrlParser parser = new TrlParser(Location);
        return string.Format("Dataset Template {0}.{1}", parser.Schema, parser.DatabaseObject);
      }
      set
      {
      }
    }

    public String GetDropSql(Object optons)
    {
      // Creator and name come from Location, trimmed and wrapped by SingleQuote, and the statement
      // ends with the configured terminator; the options argument is not used.
      TrlParser parser = new TrlParser(Location);
      string dropsql = "DELETE FROM QUEST.QCTEMPLATE_REPO200 " + Environment.NewLine +
        "  WHERE CREATEDBY = " + DB2TrlParser.SingleQuote(parser.Schema.Trim()) + Environment.NewLine +
        "  AND NAME = " + DB2TrlParser.SingleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;

      return dropsql;
    }



    // Requirement for ICloneable interface.
    public Object Clone()
    {
      // The flag is copied because it is not derived from Location, and it decides which
      // properties query the clone's child uses.
      DatasetTemplateTrl trl = new DatasetTemplateTrl(Location, Connection);
      trl.DatasetTemplate91Supported = this.datasetTemplate91Supported;
      return trl;
    }
  }
}

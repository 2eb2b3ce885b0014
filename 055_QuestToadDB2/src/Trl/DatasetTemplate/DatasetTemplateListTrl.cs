/*
 * Lists the dataset templates stored in a DB2 for z/OS repository table, either those created by
 * the one creator given as the parsed schema or all of them. Init must run first, because it
 * builds the static statements that the constructor assigns. Each statement has a base form and a
 * 9.0 form, and the 9.0 form also reports whether the table has the LIMITMAX, LIMITUNIT and
 * LIMITNEW columns. CreateTrl turns each result row into a DatasetTemplateTrl and passes that flag
 * on, so the child picks the matching properties query. GetFilteredTrls runs no query when the
 * connection reports no template support.
 */
using System;
using System.Collections.Generic;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Properties;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.DB2.Trl.DatasetTemplate
{
  public sealed class DatasetTemplateListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlExtraColumnsAvailable, ITrlTypeExtended, ITrlType, ITrlObjectList
  {
    /// <summary>
    /// Statement for one creator's templates, with CREATEDBY bound to the single parameter; it
    /// stays null until Init runs.
    /// </summary>
    private static Sql sqlTemplateList;
    /// <summary>
    /// Statement for every template with no creator condition, so the filter text has to open its
    /// own WHERE clause (see FilterString).
    /// </summary>
    private static Sql sqlTemplateListAll;

    public DatasetTemplateListTrl(String trl, TrlParser parser, IConnection conn) : base(trl, conn)
    {
      if (parser.Schema != null)
      {
        // Only the first 8 characters of the schema are bound, so "TEMPLATEOWNER" becomes
        // "TEMPLATE"; shorter schemas pass unchanged.
        if (parser.Schema.Length > 8)
        {
          Parameters = new Object[] { parser.Schema.Substring(0, 8) };
        }
        else
        {
          Parameters = new Object[] { parser.Schema };
        }
        Sql = sqlTemplateList;
        // The description uses the full schema, not the truncated parameter.
        Description = Global.GetString("Dataset Template {0}", parser.Schema);
      }
      else
      {
        // With no schema in the location, every template is listed and no parameters are bound.
        Sql = sqlTemplateListAll;
        Description = Global.GetString("Dataset Templates");
      }
    }

    public DatasetTemplateListTrl(String trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
    {

    }

    public override String Name
    {
      get
      {
        return Global.GetString("Dataset Templates");
      }
    }

    /// <summary>
    /// Called when the async query completes execution.
    /// </summary>
    protected override void Done(Object sender, EventArgs args)
    {
      base.Done(sender, args);
    }

    public override TrlCollection GetFilteredTrls(Quest.Toad.Filter.FilterInfo info)
    {
      // This check comes before any query runs. Without template support the user sees an
      // information box, and the node gets an empty child collection instead of a query result.
      if (!((DB2ToadConnection)Connection).IsDatasetTemplateSupported())
      {
        ConfirmationForm.Show(Confirmations.Information, ConfirmationButtons.OK,
          Global.ApplicationTitle, DB2ToadConnection.NoZOSTemplateMsg);
        return new TrlCollection();
      }
      return base.GetFilteredTrls(info);
    }

    public static void Init()
    {
      // Both statements bind the creator to the single ? and leave {{Filter}} for the filter text,
      // which FilterString prefixes with AND here because a WHERE already exists.
      sqlTemplateList = new Sql(typeof(DatasetTemplateListTrl), "ListDatasetTemplates", "ListDatasetTemplates",
            "select\r\n" +
            "            {{Count(Start)}}  SYSIBM.RTRIM(NAME) as Name, SYSIBM.RTRIM(CREATEDBY) as Creator,  SYSIBM.RTRIM(REMARKS) as Remarks,\r\n" +
            "            SYSIBM.RTRIM(DSNMASK) as DSNMask,\r\n" +
            "            CASE SYSIBM.RTRIM(UNITTYPE)\r\n" +
            "              WHEN 'D' THEN 'Disk'\r\n" +
            "              WHEN 'T' THEN 'Tape'\r\n" +
            "              ELSE 'N/S'\r\n" +
            "            END AS UNITTYPE\r\n" +
            "            {{Count(End)}} \r\n" +
            "          from QUEST.QCTEMPLATE_REPO200 \r\n" +
            "          where createdby = ? \r\n" +
            "            {{Filter}} \r\n" +
            "            {{Count(Start)}} order by name, createdby {{Count(End)}} \r\n" +
            "          for fetch only with UR", "DB2ZOS", "8.1");

      // The 9.0 form joins a count of how many of LIMITMAX, LIMITUNIT and LIMITNEW the catalog
      // lists for the repository table. count(*) yields one row, so the join adds no rows. A count
      // of 0 gives V9TemplateSupport 'N' and any other count gives 'Y', so a version 9 server
      // whose table lacks those columns still yields 'N'.
      sqlTemplateList.Add(
            "with V9ColumnCount (ColumnCount) as \r\n" +
            "            (select count(*) from sysibm.syscolumns \r\n" +
            "               where TBCREATOR = 'QUEST' and TBNAME = 'QCTEMPLATE_REPO200' AND\r\n" +
            "                     NAME IN ('LIMITMAX', 'LIMITUNIT', 'LIMITNEW'))\r\n" +
            "          select\r\n" +
            "            {{Count(Start)}}  SYSIBM.RTRIM(NAME) as Name, SYSIBM.RTRIM(CREATEDBY) as Creator,  SYSIBM.RTRIM(REMARKS) as Remarks,\r\n" +
            "            SYSIBM.RTRIM(DSNMASK) as DSNMask,\r\n" +
            "            CASE SYSIBM.RTRIM(UNITTYPE)\r\n" +
            "              WHEN 'D' THEN 'Disk'\r\n" +
            "              WHEN 'T' THEN 'Tape'\r\n" +
            "              ELSE 'N/S'\r\n" +
            "            END AS UNITTYPE,\r\n" +
            "            CASE ColumnCount\r\n" +
            "              WHEN 0 then 'N'\r\n" +
            "              ELSE 'Y'\r\n" +
            "            END as V9TemplateSupport\r\n" +
            "            {{Count(End)}}  \r\n" +
            "          from QUEST.QCTEMPLATE_REPO200, V9ColumnCount \r\n" +
            "          where createdby = ? \r\n" +
            "            {{Filter}} \r\n" +
            "            {{Count(Start)}} order by name, createdby {{Count(End)}} \r\n" +
            "          for fetch only with UR",
          "DB2ZOS", "9.0");
      // Same columns as the per-creator statement, but without the creator condition and ordered
      // by name only.
      sqlTemplateListAll = new Sql(typeof(DatasetTemplateListTrl), "ListAllAliases", "List all aliases in the server instance",
            "select\r\n" +
            "            {{Count(Start)}}  SYSIBM.RTRIM(NAME) as Name, SYSIBM.RTRIM(CREATEDBY) as Creator,  SYSIBM.RTRIM(REMARKS) as Remarks, \r\n" +
            "            SYSIBM.RTRIM(DSNMASK) as DSNMask,\r\n" +
            "            CASE SYSIBM.RTRIM(UNITTYPE)\r\n" +
            "              WHEN 'D' THEN 'Disk'\r\n" +
            "              WHEN 'T' THEN 'Tape'\r\n" +
            "              ELSE 'N/S'\r\n" +
            "            END AS UNITTYPE\r\n" +
            "            {{Count(End)}} \r\n" +
            "          from QUEST.QCTEMPLATE_REPO200\r\n" +
            "            {{Filter}}\r\n" +
            "            {{Count(Start)}} ORDER BY NAME {{Count(End)}} \r\n" +
            "          for fetch only with UR", "DB2ZOS", "8.1");

      sqlTemplateListAll.Add("with V9ColumnCount (ColumnCount) as \r\n" +
            "            (select count(*) from sysibm.syscolumns \r\n" +
            "               where TBCREATOR = 'QUEST' and TBNAME = 'QCTEMPLATE_REPO200' AND\r\n" +
            "                     NAME IN ('LIMITMAX', 'LIMITUNIT', 'LIMITNEW'))\r\n" +
            "          select\r\n" +
            "            {{Count(Start)}}  SYSIBM.RTRIM(NAME) as Name, SYSIBM.RTRIM(CREATEDBY) as Creator,  SYSIBM.RTRIM(REMARKS) as Remarks,\r\n" +
            "            SYSIBM.RTRIM(DSNMASK) as DSNMask,\r\n" +
            "            CASE SYSIBM.RTRIM(UNITTYPE)\r\n" +
            "              WHEN 'D' THEN 'Disk'\r\n" +
            "              WHEN 'T' THEN 'Tape'\r\n" +
            "              ELSE 'N/S'\r\n" +
            "            END AS UNITTYPE,\r\n" +
            "            CASE ColumnCount\r\n" +
            "              WHEN 0 then 'N'\r\n" +
            "              ELSE 'Y'\r\n" +
            "            END as V9TemplateSupport\r\n" +
            "            {{Count(End)}}  \r\n" +
            "          from QUEST.QCTEMPLATE_REPO200, V9ColumnCount \r\n" +
            "            {{Filter}}\r\n" +
            "            {{Count(Start)}} ORDER BY NAME {{Count(End)}} \r\n" +
            "          for fetch only with UR", "DB2ZOS", "9.0");
    }

    protected override ITrl CreateTrl(FastRow row)
    {
      DatasetTemplateTrl trl;
      // With no schema the list mixes creators, so each child location carries the creator (column
      // 1) and then the name (column 0), both trimmed and encoded, and the child shows its schema.
      // For example, creator ADM and name T1 give Location + "/ADM/T1" when encoding leaves them
      // unchanged.
      if (Parser.Schema == null)
      {
        trl = new DatasetTemplateTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
        trl.ShowSchema = true;
      }
      else
      {
        // The list covers a single creator here, so only the trimmed, encoded name is appended.
        trl = new DatasetTemplateTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
      }
      // Only the 9.0 statements select V9TemplateSupport, so the column is read only for major
      // version 9 or later. Below that the flag stays false and the child uses the base properties
      // query.
      if (Connection.Version.Major >= 9)
      {
        trl.DatasetTemplate91Supported = row["V9TEMPLATESUPPORT"].ToString().Equals("Y");
      }
      return trl;
    }

    protected override Object EncapsulateData(Object data)
    {
      return new FilterLiveCache(this, data);
    }

    protected override String FilterString
    {
      get
      {
        // sqlTemplateListAll has no WHERE clause, so the filter text must open one.
        // sqlTemplateList already contains "where createdby = ?", so its filter must join with
        // AND.
        if (Parser.Schema == null)
        {
          return "WHERE";
        }
        else
        {
          return "AND";
        }
      }
    }

    public override Type FilterInfoType
    {
      get
      {
        return typeof(DatasetTemplateFilterInfo);
      }
    }

    #region ITrlImages Members

    public int ImageIndex
    {
      get
      {
        // Same image index that DatasetTemplateTrl sets in its constructor, so the list and its
        // items match.
        return 588;
      }
    }

    public int SelectedImageIndex
    {
      get
      {
        return ImageIndex;
      }
    }

    public int StateImageIndex
    {
      get
      {
        return -1;
      }
    }

    #endregion

    #region ITrlHelpTopic Members

    public string HelpTopic
    {
      get
      {
        return "30";
      }
    }

    public string HelpFile
    {
      get
      {
        return "TS90.chm";
      }
    }

    #endregion

    #region ITrlExtraColumnsAvailable Members

    public List<TrlExtraColumn> ExtraColumnsAvailable
    {
      get
      {
        // A new list is built on each read. Keys 1 to 4 follow the select-list order of the list
        // queries, where 0 is the name: Creator, Remarks, DSNMask and UNITTYPE.
        List<TrlExtraColumn> list = new List<TrlExtraColumn>();

        list.Add(new SimpleExtraColumn(GlobalString.Creator, "1", false));
        list.Add(new SimpleExtraColumn(DB2Captions.Description, "2", false));
        list.Add(new SimpleExtraColumn(Global.GetString("DSN Mask"), "3", false));
        list.Add(new SimpleExtraColumn(Global.GetString("Media"), "4", false));

        return list;
      }
    }

    #endregion

    #region ITrlTypeExtended Members

    /// <summary>
    /// Templates are listed for any schema, so every schema accepts this node.
    /// </summary>
    public bool AvailableInSchema(String schema)
    {
      return true;
    }

    public bool SupportsAllSchemas
    {
      get
      {
        return true;
      }
    }

    public bool InSchema
    {
      get { return true; }
    }

    #endregion

    public string ParentDescription
    {
      get { return null; }
    }

    public string SubFolder
    {
      get { return null; }
    }

    public bool SupportsColumnCategories
    {
      get { return false; }
    }

    public bool ObjectListInclude
    {
      get { return false; }
    }

    public string ObjectListDescription
    {
      // Reuses the description set in the constructor, so it names the schema when one was given.
      get { return this.Description; }
    }
  }
}

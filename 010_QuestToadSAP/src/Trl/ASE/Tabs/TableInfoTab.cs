/*
 * Builds the Properties tab for a Sybase ASE table: a two-category property grid plus the query
 * object that fills it. CreateTrl sets up the query with the table's location, SQL and parameters,
 * and hooks trl_QueryDone. CreateControl builds the grid layout. When the query returns,
 * trl_QueryDone patches the single result row with a locking default and a reserved size from
 * sp_spaceused, then sets readable captions. Both CreateControl and trl_QueryDone use the same
 * server version checks, so the compression fields are laid out and captioned together: 15.7.0 or
 * later for table and LOB compression, major version 16 or later for index compression and
 * residual-data erasure.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs {
  public static class TableInfoTab {
    public static Control CreateControl(ShowTrl trl, Control oldControl) {
      BasePropertyViewControl result = BasePropertyViewControl.CheckControl(trl, oldControl);
      // Clearing first means each call rebuilds the layout from scratch, so calling this again
      // with the same control does not add duplicate categories or fields.
      result.Categories.Clear();
      result.Fields.Clear();

      VerticalGridCategory categoryGeneral = result.Categories.Add(Global.GetString("General"));
      VerticalGridCategory categoryControlBits = result.Categories.Add(Global.GetString("Control Bits"));

      // Fields added later without a category fall into General.
      result.DefaultCategory = categoryGeneral;
      result.Fields.Add("TableName", categoryGeneral);
      result.Fields.Add("TableOwner", categoryGeneral);
      result.Fields.Add("TableType", categoryGeneral);
      result.Fields.Add("CreateDate", categoryGeneral);
      result.Fields.Add("TableSize", categoryGeneral);
      if (trl.Connection.Version >= new DatabaseVersion("15.7.0")) {
        result.Fields.Add("TableCompression", categoryGeneral);
        result.Fields.Add("LOBCompressionLvl", categoryGeneral);
      }

      result.Fields.Add("TableReadOnly", categoryControlBits);
      result.Fields.Add("HasReferentialConstraint", categoryControlBits);
      result.Fields.Add("HasForeignKeyConstraint", categoryControlBits);
      result.Fields.Add("HasMoreThanOneCheckConstraint", categoryControlBits);
      result.Fields.Add("HasPrimaryKeyConstraint", categoryControlBits);
      result.Fields.Add("HasIdentityField", categoryControlBits);
      result.Fields.Add("NoVariableLengthColumns", categoryControlBits);
      result.Fields.Add("RemoteTable", categoryControlBits);
      result.Fields.Add("ProxyTable", categoryControlBits);
      result.Fields.Add("AllPagesLockingScheme", categoryControlBits);
      result.Fields.Add("DataPagesLockingScheme", categoryControlBits);
      result.Fields.Add("DataRowsLockingScheme", categoryControlBits);
      result.Fields.Add("CreatedWithElevenNineOrLater", categoryControlBits);
      if (trl.Connection.Version.Major >= 16) {
        result.Fields.Add("IndexCompression", categoryControlBits);
        result.Fields.Add("EraseResidualData", categoryControlBits);
      }

      result.Trl = trl;
      return result;
    }

    public static ITrl CreateTrl(Table.TableTrl tableTrl, IConnection conn) {
      // The "/TABLEINFO" suffix keeps this tab's location apart from the table's other tabs, which
      // use their own suffixes under the same table location.
      SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/TABLEINFO", conn, CreateControl);
      trl.QueryDone += new EventHandler(trl_QueryDone);
      trl.Name = Global.GetString("Properties");
      trl.Sql = InitSql.TableInformationSql;
      // Positional parameters: the first parser extra value comes first, then the table name.
      trl.Parameters = new object[] { tableTrl.Parser.Extra[0], tableTrl.Name };
      return trl;
    }

    private static void trl_QueryDone(object sender, EventArgs e) {
      ShowTrl trl = sender as ShowTrl;

      try {
        // fill table size information
        FastTable fastTableReservedSize = (FastTable)trl.Data;

        // Only the first row is patched; an empty or missing result skips the size and locking
        // adjustments.
        if (fastTableReservedSize != null && fastTableReservedSize.Rows.Count > 0) {
          bool createdWithElevenNineInt = false;
          // bool.TryParse accepts only "True" or "False" text (case-insensitive, trimmed). Any
          // other value, for example "0" or an empty string, leaves the flag false, so the table
          // is then marked as using allpages locking.
          bool.TryParse(fastTableReservedSize.Rows[0]["CreatedWithElevenNineOrLater"].ToString(), out createdWithElevenNineInt);
          if (!createdWithElevenNineInt) {
            fastTableReservedSize.Rows[0]["AllPagesLockingScheme"] = true;
          }
          FastTable fastTableAllSizes = new FastTable();
          // Single quotes in the table name are doubled so the name stays one string literal; for
          // example, a name with one apostrophe is sent with two. The statement takes no bound
          // parameters.
          trl.Connection.Adapter(string.Format("exec sp_spaceused '{0}'", fastTableReservedSize.Rows[0]["TableName"].ToString().Replace("'", "''")), new object[0]).Fill(fastTableAllSizes);

          if (fastTableAllSizes.Rows.Count > 0) {
            // The "reserved" value from the first sp_spaceused row replaces whatever the main
            // query put in TableSize. If sp_spaceused returns no rows, the original value stays.
            fastTableReservedSize.Rows[0]["TableSize"] = fastTableAllSizes.Rows[0]["reserved"];
          }
        }
      } catch {
        // if this process fails, we can continue
        // why: the calculation of the table size is of second order importanc
      }

      // Captions are renamed on trl.FastTable, not on the local cast of trl.Data, and this runs
      // even when the size step above failed.
      FastUtil.RenameCaption(trl.FastTable, "TableName", Global.GetString("Table name"));
      FastUtil.RenameCaption(trl.FastTable, "TableOwner", Global.GetString("Table owner"));
      FastUtil.RenameCaption(trl.FastTable, "TableType", Global.GetString("Table type"));
      FastUtil.RenameCaption(trl.FastTable, "CreateDate", Global.GetString("Table creation date"));
      FastUtil.RenameCaption(trl.FastTable, "TableSize", Global.GetString("Reserved size of this table"));
      FastUtil.RenameCaption(trl.FastTable, "TableReadOnly", Global.GetString("Read only"));
      FastUtil.RenameCaption(trl.FastTable, "HasReferentialConstraint", Global.GetString("Table has a referential constraint"));
      FastUtil.RenameCaption(trl.FastTable, "HasForeignKeyConstraint", Global.GetString("Table has a foreign key constraint"));
      FastUtil.RenameCaption(trl.FastTable, "HasMoreThanOneCheckConstraint", Global.GetString("Table has more than one check constraint"));
      FastUtil.RenameCaption(trl.FastTable, "HasPrimaryKeyConstraint", Global.GetString("Table has a primary key constraint"));
      FastUtil.RenameCaption(trl.FastTable, "HasIdentityField", Global.GetString("Table has an identity field"));
      FastUtil.RenameCaption(trl.FastTable, "NoVariableLengthColumns", Global.GetString("Table does not contain variable-length columns"));
      FastUtil.RenameCaption(trl.FastTable, "RemoteTable", Global.GetString("Table is remote"));
      FastUtil.RenameCaption(trl.FastTable, "ProxyTable", Global.GetString("Table is a proxy table created with the existing keyword"));
      FastUtil.RenameCaption(trl.FastTable, "AllPagesLockingScheme", Global.GetString("Table uses allpages locking scheme"));
      FastUtil.RenameCaption(trl.FastTable, "DataPagesLockingScheme", Global.GetString("Table uses datapages locking scheme"));
      FastUtil.RenameCaption(trl.FastTable, "DataRowsLockingScheme", Global.GetString("Table uses datarows locking scheme"));
      FastUtil.RenameCaption(trl.FastTable, "CreatedWithElevenNineOrLater", Global.GetString("Table was created in a version 11.9 or later version of the server"));
      if (trl.Connection.Version >= new DatabaseVersion("15.7.0")) {
        FastUtil.RenameCaption(trl.FastTable, "TableCompression", Global.GetString("Table compression"));
        FastUtil.RenameCaption(trl.FastTable, "LOBCompressionLvl", Global.GetString("LOB Compression level"));
      }

      if (trl.Connection.Version.Major >= 16) {
        FastUtil.RenameCaption(trl.FastTable, "IndexCompression", Global.GetString("Table Indexes\u00A0are\u00A0compressed\u00A0by\u00A0default"));
        FastUtil.RenameCaption(trl.FastTable, "EraseResidualData", Global.GetString("Residual data after deletion is zeroed"));
      }
    }
  }
}

/*
 * Lists the fields of cloud data objects by querying the hub field view, passing the parsed Schema
 * as the database name. When the location names no DatabaseObject, both constructors choose the
 * all-objects query. Otherwise they choose the single-object query. Each result row becomes a
 * CloudObjectFieldTrl carrying the field's data type, size and scale. The same children are also
 * returned as the column list.
 */
using System;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
   public class CloudObjectFieldListTrl : SqlTrl, ITrlImages, ITrlColumnList, ITrl
   {
      public CloudObjectFieldListTrl(string trl, IConnection conn) : base(trl, conn)
      {
         // Sql and Parameters are set together, so the parameter count matches the number of ?
         // placeholders in the chosen query: one for the all-objects query, two for the
         // single-object query.
         if (Parser.DatabaseObject == null)
         {
            this.Parameters = new[] {Parser.Schema};
            Sql = allSql;
            return;
         }
         Sql = sql;
         this.Parameters = new[] {Parser.Schema, Parser.DatabaseObject};
      }

      public CloudObjectFieldListTrl(ITrlParser parser, IConnection conn) : base(parser, conn)
      {
         if (Parser.DatabaseObject == null)
         {
            this.Parameters = new[] {Parser.Schema};
            Sql = allSql;
            return;
         }
         Sql = sql;
         this.Parameters = new[] {Parser.Schema, Parser.DatabaseObject};
      }

      /// <summary>
      /// Finds the column by name and returns null when the result set lacks it, so absent size or
      /// scale columns read as null rather than failing.
      /// </summary>
      private object GetFieldValue(FastData.FastRow row, string fieldName)
      {
         object fieldValue = null;
         if (row.Table.Columns.Contains(fieldName))
         {
            fieldValue = row[row.Table.Columns.IndexOf(fieldName)];
         }
         return fieldValue;
      }

      protected override ITrl CreateTrl(FastData.FastRow row)
      {
         object objRemoteFieldName = GetFieldValue(row, "remote_field_name");
         object objSize = GetFieldValue(row, "size");
         object objScale = GetFieldValue(row, "scale");
         CloudObjectFieldTrl newObjectFieldTrl;
                  
         // Across all objects, field names can repeat, so the owning object is added to the path to keep
         // the child locations apart.
         if (allSql == Sql) {
            object objRemoteObject = GetFieldValue(row, "remote_data_object");
            // For example, fields named id in objects A and B become Location/A/id and
            // Location/B/id.
            newObjectFieldTrl  = new CloudObjectFieldTrl(Location + "/" + TrlParser.Encode(objRemoteObject) + "/" + TrlParser.Encode(objRemoteFieldName), Connection);
         }
         else {
            newObjectFieldTrl = new CloudObjectFieldTrl(Location + "/" + TrlParser.Encode(objRemoteFieldName), Connection);
         }

         newObjectFieldTrl.RemoteDataType = GetFieldValue(row, "data_type").ToString();
         // A null or DBNull size becomes 0, and any larger size is capped at MAX_LENGTH, so 70000
         // becomes 65535.
         newObjectFieldTrl.Size = Math.Min((objSize == null || objSize is DBNull) ? 0 : (int)objSize, MAX_LENGTH);
         newObjectFieldTrl.Scale = (objScale == null || objScale is DBNull) ? 0 : (int)objScale;
         return newObjectFieldTrl;
      }

      public override string Name
      {
         // NUL characters at either end of the stored name are removed on read.
         get => base.Name.Trim('\0');
         set => base.Name = value;
      }

      private int MAX_LENGTH = UInt16.MaxValue;
      private static Sql sql = new Sql(typeof(CloudObjectFieldListTrl), "RemoteObjectFieldList", "Remote list of fields for remote objects for a specific database", 
         @"select * FROM hub_information_schema.hub_get_fields where database_name = ? and remote_data_object = ?", 
         "MySQL", "5.0.0");
      private static Sql allSql = new Sql(typeof(CloudObjectFieldListTrl), "RemoteAllObjectFieldList", "Remote list of fields for all remote objects for a specific database", 
         @"select * FROM hub_information_schema.hub_get_fields where database_name = ?", 
         "MySQL", "5.0.0");
      internal static void Init() {}

      public int ImageIndex { get => 658; }
      public int SelectedImageIndex { get => ImageIndex; }
      public int StateImageIndex { get => -1; }

      #region Column stuff
      public TrlCollection GetColumnTrls() 
      {
         return GetTrls();
      }
      #endregion
   }
}

/*
 * Gives synonym editing its catalog lookups and notification builders, all driven by TrlParser
 * strings. FindDataBaseObjects chooses one of four object-list trls from two search flags and
 * returns a copy of its table. GetObjectType looks up an object's type through ObjectTypeTrl in up
 * to three steps: the given owner, then PUBLIC when no owner was specified, then a second pass
 * that only upper-cases the schema. CreateSynonymNotificationInfo pairs an activity with a
 * SynonymListTrl or PublicSynonymListTrl, whose URI comes from CreateSynonymUri.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.FastData;

using DoeUtils = Quest.Toad.Oracle.Doe.Utils.DoeUtils;

namespace Quest.Toad.Oracle.Doe.Synonyms
{
   public static class SynonymUtils
   {
      public static FastTable FindDataBaseObjects(ObjectSearchParameters searchParams, ITrl Trl, IConnection connection)
      {
         TrlParser parser = new TrlParser(Trl);
         parser.Type = "OBJECTSFORSYNONYMS";

         // The parser's schema is captured before it is overwritten with the search schema,
         // because the grantable variants still need it.
         string lastAutocompleteSchema = parser.Schema;
         parser.Schema = searchParams.ObjectSchema.Name;

         string objNameLike = searchParams.ObjectNameLike;
         string objType = searchParams.ObjectTypeString;
         // Adds a trailing wildcard for a prefix match. For example, "EMP" becomes "EMP%". An
         // empty or null filter is passed through unchanged.
         if (!String.IsNullOrEmpty(objNameLike))
         {
            objNameLike = String.Format("{0}%", objNameLike);
         }

         FastTable rowColl;
         // The branch depends on two flags. Grantable-inclusive lists also receive the earlier
         // schema, and the All variants take no type string. Each URI suffix keeps the four lists
         // apart.
         if (searchParams.IncludeGrantableObjects && searchParams.ObjectType != ObjectsForSynonymsEnum.All)
         {
            var objLstTrl = new Quest.Toad.Oracle.Trl.Synonyms.ObjectsListIncludingGrantableTrl(parser.ToString() +
               "/ObjectsTrlWithGrantable", connection, objType, objNameLike, lastAutocompleteSchema);
            // InvalidateCache is called before FastTable is read in every branch, and the caller
            // receives FastTable.Copy() instead of the trl's own table.
            objLstTrl.InvalidateCache();
            rowColl = objLstTrl.FastTable.Copy();
         }
         else if (!searchParams.IncludeGrantableObjects && searchParams.ObjectType != ObjectsForSynonymsEnum.All)
         {
            var objLstTrl = new Quest.Toad.Oracle.Trl.Synonyms.ObjectsListTrl(parser.ToString() +
               "/ObjectsTrl", connection, objType, objNameLike);
            objLstTrl.InvalidateCache();
            rowColl = objLstTrl.FastTable.Copy();
         }
         else if (searchParams.IncludeGrantableObjects && searchParams.ObjectType == ObjectsForSynonymsEnum.All)
         {
            var objLstTrl = new Quest.Toad.Oracle.Trl.Synonyms.AllObjectsListIncludingGrantableTrl(parser.ToString() +
               "/AllObjectsTrlWithGrantable", connection, objNameLike, lastAutocompleteSchema);
            objLstTrl.InvalidateCache();
            rowColl = objLstTrl.FastTable.Copy();
         }
         else
         {
            var objLstTrl = new Quest.Toad.Oracle.Trl.Synonyms.AllObjectsListTrl(parser.ToString() +
               "/AllObjectsTrl", connection, objNameLike);
            objLstTrl.InvalidateCache();
            rowColl = objLstTrl.FastTable.Copy();
         }

         return rowColl;
      }

      /// <summary>
      /// Returns the ObjectType field from the first matching row, or string.Empty when every step
      /// finds nothing. If the owner is null and specifiedOwner is true, no query returns a row and
      /// the result is empty.
      /// </summary>
      public static string GetObjectType(string objectOwner, string objectName, ITrl trl, IConnection connection, bool specifiedOwner)
      {
         TrlParser parser = new TrlParser(trl);
         parser.Type = "OBJECTTYPE";

         if (objectOwner != null)
         {
            parser.Schema = connection.Scheme.Unquote(connection, objectOwner, true);
            parser.DatabaseObject = connection.Scheme.Unquote(connection, objectName, true);

            // Equal lengths mean Unquote removed no quotes, so the name is treated as an ordinary
            // identifier and upper-cased as Oracle folds it. For example, "scott" becomes "SCOTT",
            // while "\"Mixed\"" unquotes to the shorter "Mixed" and keeps its case.
            if (parser.Schema.Length == objectOwner.Length)
            {
               parser.Schema = objectOwner.ToUpper();
            }
            if (parser.DatabaseObject.Length == objectName.Length)
            {
               parser.DatabaseObject = objectName.ToUpper();
            }

            var objTypeTrl = new Quest.Toad.Oracle.Trl.Synonyms.ObjectTypeTrl(parser.ToString(), connection);

            if (objTypeTrl.FastTable.Rows.Count > 0)
            {
               return DoeUtils.DataRowFieldToString(objTypeTrl.FastTable.Rows[0], "ObjectType");
            }
         }

         // The PUBLIC fallback reuses the object name already set on the parser, and with a null
         // owner the name is set here first.
         if (!specifiedOwner)
         {
            parser.Schema = "PUBLIC";
            if (objectOwner == null)
            {
               parser.DatabaseObject = connection.Scheme.Unquote(connection, objectName, true);
               if (parser.DatabaseObject.Length == objectName.Length)
               {
                  parser.DatabaseObject = objectName.ToUpper();
               }
            }
            var objTypeTrl = new Quest.Toad.Oracle.Trl.Synonyms.ObjectTypeTrl(parser.ToString(), connection);
            if (objTypeTrl.FastTable.Rows.Count > 0)
            {
               return DoeUtils.DataRowFieldToString(objTypeTrl.FastTable.Rows[0], "ObjectType");
            }
         }

         // Reached only when neither the owner lookup nor the PUBLIC lookup returned a row.
         string objType = GetObjectTypeInternalForNonStandardObjects(objectOwner, objectName, trl, connection, specifiedOwner);

         return objType;
      }

      /// <summary>
      /// Follows the same owner-then-PUBLIC order as GetObjectType, but the object name stays as
      /// Unquote returned it, even when no quotes were stripped. Only the schema is upper-cased.
      /// </summary>
      private static string GetObjectTypeInternalForNonStandardObjects(string objectOwner, string objectName, ITrl trl, IConnection connection, bool specifiedOwner)
      {
         TrlParser parser = new TrlParser(trl);
         parser.Type = "OBJECTTYPE";

         if (objectOwner != null)
         {
            parser.Schema = connection.Scheme.Unquote(connection, objectOwner, true);
            parser.DatabaseObject = connection.Scheme.Unquote(connection, objectName, true);

            if (parser.Schema.Length == objectOwner.Length)
            {
               parser.Schema = objectOwner.ToUpper();
            }

            var objTypeTrl = new Quest.Toad.Oracle.Trl.Synonyms.ObjectTypeTrl(parser.ToString(), connection);

            if (objTypeTrl.FastTable.Rows.Count > 0)
            {
               return DoeUtils.DataRowFieldToString(objTypeTrl.FastTable.Rows[0], "ObjectType");
            }
         }

         if (!specifiedOwner)
         {
            parser.Schema = "PUBLIC";
            if (objectOwner == null)
            {
               parser.DatabaseObject = connection.Scheme.Unquote(connection, objectName, true);
            }
            var objTypeTrl = new Quest.Toad.Oracle.Trl.Synonyms.ObjectTypeTrl(parser.ToString(), connection);
            if (objTypeTrl.FastTable.Rows.Count > 0)
            {
               return DoeUtils.DataRowFieldToString(objTypeTrl.FastTable.Rows[0], "ObjectType");
            }
         }

         return string.Empty;
      }

      public static string CreateSynonymUri(TrlParser parser, string objectSchema, string objectName)
      {
         // Appends the target object's schema and name to the parser string, giving
         // "<parser>/<objectSchema>/<objectName>".
         return string.Format("{0}/{1}/{2}", parser.ToString(), objectSchema, objectName);
      }

      /// <summary>
      /// Public synonyms use schema PUBLIC, type PUBLICSYNONYM and a PublicSynonymListTrl. Private
      /// ones use the given schema, type SYNONYM and a SynonymListTrl. These are the two trl kinds
      /// the synonym edit form accepts in HandleType.
      /// </summary>
      public static NotificationInfo CreateSynonymNotificationInfo(IConnection connection, ObjectActivity objActivity, string synonymSchema,
         string synonymName, bool isPublic, string objectSchema, string objectName)
      {
         string uriStr = string.Empty;
         NotificationInfo objInfo;
         TrlParser parser = new TrlParser(connection.TypeTrl);
         parser.DatabaseObject = synonymName;

         if (isPublic)
         {
            parser.Schema = "PUBLIC";
            parser.Type = "PUBLICSYNONYM";
            uriStr = CreateSynonymUri(parser, objectSchema, objectName);
            objInfo = new NotificationInfo(objActivity,
               new Quest.Toad.Oracle.Trl.Synonyms.PublicSynonymListTrl(uriStr, connection));
         }
         else
         {
            parser.Schema = synonymSchema;
            parser.Type = "SYNONYM";
            uriStr = CreateSynonymUri(parser, objectSchema, objectName);
            objInfo = new NotificationInfo(objActivity,
               new Quest.Toad.Oracle.Trl.Synonyms.SynonymListTrl(uriStr, connection));
         }

         return objInfo;
      }
   }
}

/*
 * Supplies the Sybase-specific parts of the SQL engine: how a table name is written into generated
 * SQL, and which aggregate and scalar function templates are offered. BuildTableName works from
 * the table object's Tag. It either hands the name to a view object or quoting scheme, or builds a
 * schema-qualified name itself using the connection's scheme. AggregateFunctions and
 * ScalarFunctions build fresh lists on each call, and ScalarFunctions picks some entries by the
 * connection's major version. The members share no state, so they can be called in any order.
 */
namespace Quest.Toad.SAP
{
   using System;
   using System.Collections;
   using Quest.Toad.ModelerDrawing.DrawingControls;
   using Quest.Toad.Trl;
   using Quest.Toad.Util;
   using Quest.Toad.Db;
   using Quest.Toad.VirtualViews.ToadView;
   
   
   /// <summary>
   /// Overrides of the base SqlEngine; the class holds no fields, so a serialized instance carries
   /// only what the base class has.
   /// </summary>
   [System.Serializable()]
   public sealed class SqlEngineSybase : Quest.Toad.Db.SqlEngine
   {

      /// <summary>
      /// The name is resolved in a fixed order. A ToadViewTrl tag wins, then a caller-supplied
      /// quoting scheme, then the connection's own scheme. The bare object name is returned when
      /// the Tag is not an ITrl or when IncludeSchema says no. In that last case the name is
      /// returned unquoted, without calling GetSqlName.
      /// </summary>
      public override string BuildTableName(TableObject tableObject, ITrlScheme quotingScheme)
      {
         string sTableName = tableObject.Name;
         // A table whose Tag is not an ITrl, including a null Tag, skips all qualification and
         // gets the plain Name.
         ITrl trl = tableObject.Tag as ITrl;
         if (trl != null)
         {
            ToadViewTrl tvtrl = trl as ToadViewTrl;
            // View objects supply their own quoted name, so quotingScheme has no effect on them.
            if (tvtrl != null)
               return tvtrl.QuotedName;

            // When the caller passes a scheme, that scheme builds the whole name, and nothing
            // after this point runs.
            if (quotingScheme != null)
               return quotingScheme.GetObjectName(trl, quotingScheme);

            // From here on quotingScheme is always null, so each part is quoted with the scheme
            // taken from the tag's connection.
            ITrlScheme scheme = trl.Connection.Scheme;
            ITrlParser trlParser = trl.Parser;

            // IncludeSchema is only reached with a null quotingScheme, because a non-null one
            // returned earlier.
            if (IncludeSchema(quotingScheme))
            {
               string schemaName = SchemaName(trl);
               // The dot is added only after quoting, so an empty or null schema result gives no
               // leading ".".
               schemaName = scheme.GetSqlName(trl.Connection, schemaName);
               if (!String.IsNullOrEmpty(schemaName))
                  schemaName += ".";

               // A catalog part is used only when the parser's Extra holds exactly one non-empty
               // entry. Zero entries, several entries or an empty string all fall back to schema
               // plus table.
               if (trlParser.Extra != null && trlParser.Extra.Length == 1 && !String.IsNullOrEmpty(trlParser.Extra[0]))
               {
                  // cross database schema name...
                  string catalogName = trlParser.Extra[0];
                  // The parts are joined as schema, then catalog, then table. For example, schema
                  // "dbo", Extra[0] "sales" and table "orders" give "dbo.sales.orders", if
                  // GetSqlName leaves each part as it is.
                  return schemaName + scheme.GetSqlName(trl.Connection, catalogName) + "." + scheme.GetSqlName(trl.Connection, sTableName);
               }
               else
               {
                  // With schema "dbo" and table "orders" this gives "dbo.orders". With an empty
                  // schema it gives just the quoted "orders".
                  return schemaName + scheme.GetSqlName(trl.Connection, sTableName);
               }
            }
         }
         return sTableName;
      }


      /// <summary>
      /// The connection argument is not read, so the result depends only on stringFunctions. Each
      /// call returns a new list, so callers may change it freely.
      /// </summary>
      public override ArrayList AggregateFunctions(IConnection connection, bool stringFunctions)
      {
         ArrayList arr = new ArrayList();
         if (stringFunctions)
         {
            arr.Add(Global.GetString("<none>"));
            arr.Add(Global.GetString("Count"));
            arr.Add(Global.GetString("Max"));
            arr.Add(Global.GetString("Min"));
         }
         else
         {
            arr.Add(Global.GetString("<none>"));
            arr.Add(Global.GetString("Avg"));
            arr.Add(Global.GetString("Count"));
            arr.Add(Global.GetString("Max"));
            arr.Add(Global.GetString("Min"));
            arr.Add(Global.GetString("Sum"));
         }
         return arr;
      }
      
      
      /// <summary>
      /// Each entry is a call template in which $...$ marks an argument slot. Square brackets
      /// inside a slot mark an optional part, and "|" separates alternatives. The list is mostly
      /// alphabetical. The connection must not be null, because its Version is read.
      /// </summary>
      public override ArrayList ScalarFunctions(IConnection connection)
      {
         ArrayList arr = new ArrayList();
         arr.Add(Global.GetString("abs($numeric_expression$)"));
         arr.Add(Global.GetString("acos($cosine$)"));
         arr.Add(Global.GetString("ascii($char_expr$)"));
         arr.Add(Global.GetString("asin($sine$)"));
         arr.Add(Global.GetString("atan($tangent$)"));
         arr.Add(Global.GetString("atn2($sine$, $cosine$)"));
         arr.Add(Global.GetString("avg($[all | distinct]$ $expression$)"));
         arr.Add(Global.GetString("audit_event_name($event_id$)"));
         // Entries behind "Major > 12" appear only for major version 13 and above. With major
         // version 15, for example, biginttohex is listed; with 12 it is not.
         if (connection.Version.Major > 12)
            arr.Add(Global.GetString("biginttohex ($integer_expression$)"));
         arr.Add(Global.GetString("cast ($expression$ as $datatype$)"));
         arr.Add(Global.GetString("ceiling($value$)"));
         arr.Add(Global.GetString("char($integer_expr$)"));
         arr.Add(Global.GetString("char_length($char_expr$)"));
         arr.Add(Global.GetString("charindex($expression1$, $expression2$)"));
         arr.Add(Global.GetString("coalesce($expression$, $expression$)"));
         arr.Add(Global.GetString("col_length($object_name$, $column_name$)"));
         arr.Add(Global.GetString("col_name($object_id$, $column_id$)"));
         arr.Add(Global.GetString("convert ($datatype$, $expression$)"));
         arr.Add(Global.GetString("cos($angle$)"));
         arr.Add(Global.GetString("cot($angle$)"));
         arr.Add(Global.GetString("count($[all | distinct]$ $expression$)"));
         if (connection.Version.Major > 12)
            arr.Add(Global.GetString("count_big($[all | distinct]$ $expression$)"));
         arr.Add(Global.GetString("current_date()"));
         arr.Add(Global.GetString("current_time()"));
         // Page and row-count functions come in two forms: the newer names for major versions
         // above 12, and the older names otherwise. Exactly one form is added at each such point.
         if (connection.Version.Major > 12)
            arr.Add(Global.GetString("data_pages($dbid$, $object_id$)"));
         else
            arr.Add(Global.GetString("data_pgs($[dbid]$, $object_id$, ${data_oam_pg_id | index_oam_pg_id}$)"));
         arr.Add(Global.GetString("datalength($expression$)"));
         arr.Add(Global.GetString("dateadd($date_part$, $integer$, $date expression$)"));
         arr.Add(Global.GetString("datediff($datepart$, $date expression1$, $date expression2$)"));
         arr.Add(Global.GetString("datename ($datepart$, $date expression$)"));
         arr.Add(Global.GetString("datepart($date_part$, $date expression$)"));
         arr.Add(Global.GetString("day($date_expression$)"));
         arr.Add(Global.GetString("db_id($database_name$)"));
         arr.Add(Global.GetString("db_name($[database_id]$)"));
         arr.Add(Global.GetString("degrees($numeric$)"));
         // The tab characters in this template are part of the string and are kept as they are in
         // the list.
         arr.Add(Global.GetString("derived_stat($object_name | object_id$,\t$index_name | index_id$,\t$[partition_name | partition_id,]$\t\"statistic\")"));
         arr.Add(Global.GetString("difference($expr1$, $expr2$)"));
         arr.Add(Global.GetString("exp($approx_numeric$)"));
         arr.Add(Global.GetString("floor($numeric$)"));
         arr.Add(Global.GetString("getdate()"));
         arr.Add(Global.GetString("getutcdate()"));
         arr.Add(Global.GetString("has_role (\"$role_name$\", 0)"));
         if (connection.Version.Major > 12)
            arr.Add(Global.GetString("hextobigint ($hexadecimal_string$)"));
         arr.Add(Global.GetString("hextoint ($hexadecimal_string$)"));
         arr.Add(Global.GetString("host_id()"));
         arr.Add(Global.GetString("host_name()"));
         arr.Add(Global.GetString("index_col($object_name$, $index_id$, $key_#$, $user_id$)"));
         arr.Add(Global.GetString("index_colorder ($object_name$, $index_id$, $key_#$, $user_id$)"));
         arr.Add(Global.GetString("inttohex($integer_expression$)"));
         if (connection.Version.Major > 12)
            arr.Add(Global.GetString("is_quiesced($dbid$)"));
         arr.Add(Global.GetString("is_sec_service_on($security_service_nm$)"));
         arr.Add(Global.GetString("isnull($expression1$, $expression2$)"));
         arr.Add(Global.GetString("left($character_expression$, $integer_expression$)"));
         arr.Add(Global.GetString("len($string_expression$)"));
         // Functions that take different argument forms, such as lockscheme and pagesize, are
         // listed once per form, so the same name can appear twice.
         arr.Add(Global.GetString("lockscheme($object_name$)"));
         arr.Add(Global.GetString("lockscheme($object_id$, $db_id$)"));
         arr.Add(Global.GetString("log($approx_numeric$)"));
         arr.Add(Global.GetString("log10($approx_numeric$)"));
         arr.Add(Global.GetString("lower($char_expr$)"));
         arr.Add(Global.GetString("ltrim($char_expr$)"));
         arr.Add(Global.GetString("max($expression$)"));
         arr.Add(Global.GetString("min($expression$)"));
         arr.Add(Global.GetString("month($date_expression$)"));
         arr.Add(Global.GetString("mut_excl_roles($role1$, $role2$)"));
         arr.Add(Global.GetString("newid($[optionflag]$)"));
         arr.Add(Global.GetString("next_identity($table_name$)"));
         arr.Add(Global.GetString("nullif($expression$, $expression$)"));
         arr.Add(Global.GetString("object_id($object_name$)"));
         arr.Add(Global.GetString("object_name($object_id$, $database_id$)"));
         arr.Add(Global.GetString("pagesize($object_name$, $index_name$)"));
         arr.Add(Global.GetString("pagesize($object_id$, $db_id$, $index_id$)"));
         // Both partition functions are added together, and only for major versions above 12.
         if (connection.Version.Major > 12)
         {
            arr.Add(Global.GetString("partition_id($table_name$, $partition_name$, $index_name$)"));
            arr.Add(Global.GetString("partition_name($indid$, $ptnid$, $dbid$)"));
         }
         arr.Add(Global.GetString("patindex(\"$%pattern%$\", $char_expr$)"));
         arr.Add(Global.GetString("pi()"));
         arr.Add(Global.GetString("power($value$, $power$)"));
         arr.Add(Global.GetString("proc_role (\"$role_name$\")"));
         arr.Add(Global.GetString("radians($numeric$)"));
         arr.Add(Global.GetString("rand($integer$)"));
         arr.Add(Global.GetString("replicate ($char_expr$, $integer_expr$)"));
         if (connection.Version.Major > 12)
            arr.Add(Global.GetString("reserved_pages($dbid$, $object_id$, $indid$, $ptnid$)"));
         else
            arr.Add(Global.GetString("reserved_pgs($object_id$, {doampg | ioampg})"));
         arr.Add(Global.GetString("reverse($expression$)"));
         arr.Add(Global.GetString("right($expression$, $integer_expr$)"));
         arr.Add(Global.GetString("role_contain(\"$role1$\", \"$role2$\")"));
         arr.Add(Global.GetString("role_id(\"$role_name$\")"));
         arr.Add(Global.GetString("role_name($role_id$)"));
         arr.Add(Global.GetString("round($number$, $decimal_places$)"));
         if (connection.Version.Major > 12)
            arr.Add(Global.GetString("row_count($dbid$, $object_id$, $ptnid$)"));
         else
            arr.Add(Global.GetString("rowcnt(sysindexes.doampg)"));
         arr.Add(Global.GetString("rtrim($char_expr$)"));
         arr.Add(Global.GetString("show_role()"));
         arr.Add(Global.GetString("show_sec_services()"));
         arr.Add(Global.GetString("sign($numeric$)"));
         arr.Add(Global.GetString("sin($approx_numeric$)"));
         arr.Add(Global.GetString("sortkey ($char_expression$, $collation_name$)"));
         arr.Add(Global.GetString("soundex($char_expr$)"));
         arr.Add(Global.GetString("space($integer_expr$)"));
         arr.Add(Global.GetString("square($numeric_expression$)"));
         arr.Add(Global.GetString("sqrt($approx_numeric$)"));
         arr.Add(Global.GetString("str($approx_numeric$, $length$, $decimal$)"));
         arr.Add(Global.GetString("str_replace(\"$string_expression1$\", \"$string_expression2$\", \"$string_expression3$\")"));
         arr.Add(Global.GetString("stuff($char_expr1$, $start$, $length$, $char_expr2$)"));
         arr.Add(Global.GetString("substring($expression$, $start$, $length$)"));
         arr.Add(Global.GetString("sum($[all | distinct]$ $expression$)"));
         arr.Add(Global.GetString("suser_id($server_user_name$)"));
         arr.Add(Global.GetString("suser_name($server_user_id$)"));
         arr.Add(Global.GetString("tan($angle$)"));
         arr.Add(Global.GetString("tempdb_id()"));
         arr.Add(Global.GetString("textptr($column_name$)"));
         arr.Add(Global.GetString("textvalid(\"$table_name$.$column_nam$e\", $textpointer$)"));
         arr.Add(Global.GetString("to_unichar($integer_expr$)"));
         if (connection.Version.Major > 12)
            arr.Add(Global.GetString("tran_dumpable_status(\"$database_name$\")"));
         arr.Add(Global.GetString("tsequal($browsed_row_timestamp$, $stored_row_timestamp$)"));
         arr.Add(Global.GetString("uhighsurr($uchar_expr$, $start$)"));
         arr.Add(Global.GetString("ulowsurr($uchar_expr$, $start$)"));
         arr.Add(Global.GetString("upper($char_expr$)"));
         arr.Add(Global.GetString("uscalar($uchar_expr$)"));
         if (connection.Version.Major > 12)
            arr.Add(Global.GetString("used_pages($dbid$, $object_id$, $indid$, $ptnid$)"));
         else
            arr.Add(Global.GetString("used_pgs($object_id$, $doampg$, $ioampg$)"));
         // "user" has no parentheses or slots, so it is inserted as a bare keyword.
         arr.Add(Global.GetString("user"));
         arr.Add(Global.GetString("user_id($user_name$)"));
         arr.Add(Global.GetString("user_name($user_id$)"));
         arr.Add(Global.GetString("valid_name($character_expression$, $maximum_length$)"));
         arr.Add(Global.GetString("valid_user($server_user_id$)"));
         arr.Add(Global.GetString("year($date_expression$)"));
         
         // The returned list is built fresh on every call, so it is never shared between
         // connections or callers.
         return arr;
      }
   }
}

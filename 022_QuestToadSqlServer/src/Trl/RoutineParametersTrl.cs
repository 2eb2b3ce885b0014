/*
 * Shows the parameters of a procedure or function as a grid, read from the sys catalog views of
 * the database named in the TRL. Subclasses choose whether the return-value row is included. The
 * constructor binds database, routine name, owner and that choice to one dynamic query, and
 * ReadParam turns a result row into a ChildParam.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// Parameters tab of a procedure or function (sys.parameters of its database, in order); each row
    /// opens a parameter node.
    /// </summary>
    public abstract class RoutineParametersTrl : SSShowTrl, ITrlWithDatabaseAsSchema
    {
        internal const string ParametersQuery = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT p.parameter_id AS Pos, p.name AS Name, SCHEMA_NAME(t.schema_id) AS TypeSchema,
  TYPE_NAME(t.system_type_id) AS GenericType, t.name AS Type, TYPE_NAME(t.system_type_id) AS BaseType,
  CAST(p.max_length AS int) AS Length, CAST(p.precision AS int) AS Precision, CAST(p.scale AS int) AS Scale,
  p.is_output AS IsOutput, t.is_table_type AS IsTableType, p.has_default_value AS CLRHasDefaultValue,
  CAST(p.default_value AS nvarchar(4000)) AS CLRDefaultValue, p.is_readonly AS IsReadOnly,
  t.is_assembly_type AS IsCLRType, t.is_user_defined AS IsUDDT,
  CASE WHEN t.is_user_defined = 1 THEN QUOTENAME(SCHEMA_NAME(t.schema_id)) + ''.'' + QUOTENAME(t.name)
    WHEN t.name IN (''char'', ''varchar'', ''binary'', ''varbinary'') THEN t.name + ''('' + CASE WHEN p.max_length = -1 THEN ''max'' ELSE CAST(p.max_length AS varchar(10)) END + '')''
    WHEN t.name IN (''nchar'', ''nvarchar'') THEN t.name + ''('' + CASE WHEN p.max_length = -1 THEN ''max'' ELSE CAST(p.max_length / 2 AS varchar(10)) END + '')''
    WHEN t.name IN (''decimal'', ''numeric'') THEN t.name + ''('' + CAST(p.precision AS varchar(10)) + '','' + CAST(p.scale AS varchar(10)) + '')''
    ELSE t.name END AS ExtendedType
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.parameters p
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.objects o ON o.object_id = p.object_id
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s ON s.schema_id = o.schema_id
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.types t ON t.user_type_id = p.user_type_id
WHERE o.name = @Name AND s.name = @Owner AND (@WithReturn = 1 OR p.parameter_id > 0)
ORDER BY p.parameter_id'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname, @WithReturn bit', @Name, @Owner, @WithReturn";

        protected RoutineParametersTrl(string trl, IConnection conn, bool withReturnValue)
            : base(trl, conn, CreateControl)
        {
            Name = Global.GetString("Parameters");
            Statement = ParametersQuery;
            // The owner is the second Extra part, and defaults to dbo when the TRL has fewer than
            // two.
            string owner = Parser.Extra != null && Parser.Extra.Length > 1 ? Parser.Extra[1] : "dbo";
            Parameters = new object[]
            {
                new SqlParameter("@DatabaseName", Parser.Schema),
                new SqlParameter("@Name", Parser.DatabaseObject),
                new SqlParameter("@Owner", owner),
                new SqlParameter("@WithReturn", withReturnValue)
            };
        }

        /// <summary>The parameter of a row of the tab.</summary>
        internal static ChildParam ReadParam(FastRow row)
        {
            // NULL or DBNull columns read as null text, false and 0, so a row with missing type
            // data still yields a parameter.
            Func<string, string> text = column => row[column] == null || row[column] == DBNull.Value ? null : row[column].ToString();
            Func<string, bool> flag = column => row[column] != null && row[column] != DBNull.Value && Convert.ToBoolean(row[column]);
            Func<string, int> number = column => row[column] == null || row[column] == DBNull.Value ? 0 : Convert.ToInt32(row[column]);
            // Description takes the ExtendedType column, the server-formatted type such as
            // [dbo].[MyType] or nvarchar(50), not a text description.
            return new ChildParam
            {
                Pos = number("Pos"),
                Name = text("Name"),
                TypeSchema = text("TypeSchema"),
                GenericType = text("GenericType"),
                Type = text("Type"),
                BaseType = text("BaseType"),
                Length = number("Length"),
                Precision = number("Precision"),
                Scale = number("Scale"),
                IsOutput = flag("IsOutput"),
                IsTableType = flag("IsTableType"),
                CLRHasDefaultValue = flag("CLRHasDefaultValue"),
                CLRDefaultValue = text("CLRDefaultValue"),
                IsReadOnly = flag("IsReadOnly"),
                IsCLRType = flag("IsCLRType"),
                IsUDDT = flag("IsUDDT"),
                Description = text("ExtendedType")
            };
        }

        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            // The grid returned by CheckControl is given this node as its Trl before it is
            // returned.
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }
    }
}

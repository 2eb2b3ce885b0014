/*
 * Builds parts of a CREATE TABLE script and the statements that follow it, from lists of column
 * and constraint properties held for the generator's lifetime. CreateColumns and
 * CreateConstraintColumns produce the text inside the table's parentheses: column definitions
 * first, then inline PRIMARY KEY and UNIQUE clauses for constraints without a real name. The
 * constraint text begins with a comma, so it is meant to follow the column text.
 * CreateTableConstraints emits separate ALTER TABLE statements for named unique and primary-key
 * constraints and for every foreign key. CommentColumns and CreateTableSeries add column comments
 * and series SQL. One name test (empty, the default name, or the _SYS_TREE_RS_ prefix) sends a
 * unique or primary-key constraint either inline or to ALTER TABLE, never both.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.SQL;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
	/// <summary>
	/// Sql generator for the creation of a table
	/// Generates the following sql
	/// CREATE TABLE [schema].[table_name] (
	///		column_name1 data_type default value_01 null|not null
	///		, column_name2 data_type default value_02 null|not null
	///		 .
	///		.
	///		column_constraint_definition...
	///		)
	/// </summary>
	public class CreateTableScriptGenerator
	{
		/// <summary>
		/// Connection whose Scheme decides which identifiers and default values get quoted and how.
		/// </summary>
		private IConnection conn;
		/// <summary>
		/// Both lists are stored by reference and read again on every call, so changes made to them
		/// after construction show up in the next generated text.
		/// </summary>
		private System.Collections.Generic.List<ColumnProperties> tableColumns;
		/// <summary>
		/// Constraints are split between inline clauses and ALTER TABLE statements by the name test
		/// in CreateConstraintPrefix.
		/// </summary>
		private System.Collections.Generic.List<ConstraintProperties> tableConstraints;

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateTableScriptGenerator"/> class
		/// </summary>
		/// <param name="conn">IConnection - db connection for building table definition sql</param>
		/// <param name="tableColumns">List&lt;ColumnProperties&gt; list of columns</param>
		/// <param name="tableConstraints">List&lt;ConstraintProperties&gt; - list of constraints</param>
		public CreateTableScriptGenerator( IConnection conn, System.Collections.Generic.List<ColumnProperties> tableColumns, System.Collections.Generic.List<ConstraintProperties> tableConstraints )
		{
			this.conn = conn;
			this.tableColumns = tableColumns;
			this.tableConstraints = tableConstraints;
		}

		/// <summary>
		/// CreateColumns - creates the sql within the outer parenthesis that list only the columns
		/// </summary>
		/// <returns>string - sql</returns>
		public string CreateColumns()
		{
			var sql = new StringBuilder();
			// addSep starts true so the first column gets no separator, and every later column is
			// prefixed with a comma and newline; two columns give two tab-indented definitions
			// joined by a comma and newline, and an empty list gives an empty string.
			var addSep = true;
			foreach( var col in this.tableColumns )
			{
				var colSql = new StringBuilder();
				if( !addSep )
				{
					colSql.Append( ",\n" );
				}
				addSep = false;
				colSql.Append( "\t" );
				NewColumn( colSql, col );
				sql.Append( colSql.ToString() );
			}
			return sql.ToString();
		}

		/// <summary>
		/// CreateConstraintColumns - creates the sql in the outer parenthesis that lists only multi-column constraints
		/// </summary>
		/// <returns>string - sql</returns>
		public string CreateConstraintColumns()
		{
			var sql = new StringBuilder();

			// Each clause starts with a comma because it follows the last column definition; when
			// neither list has entries the result is empty, so a table with only columns gets no
			// trailing comma.
			if( !string.IsNullOrEmpty( this.GetPrimaryKeyColumnList() ) )
			{
				sql.Append( string.Format( ",\n\tPRIMARY KEY ({0})", this.GetPrimaryKeyColumnList() ) );
			}

			if( !string.IsNullOrEmpty( this.GetUniqueColumnList() ) )
			{
				sql.Append( string.Format( ",\n\tUNIQUE ({0})", this.GetUniqueColumnList() ) );
			}

			return sql.ToString();
		}

		/// <summary>
		/// Emits one comment statement per column whose Comment is non-empty, one per line, using
		/// the table's parsed schema and name; a new batch-mode builder is made for each column
		/// from the table's own connection rather than the generator's.
		/// </summary>
		public string CommentColumns( TableTrl table )
		{
			SAPHanaSqlBuilder sqb;
			var sql = new StringBuilder();

			foreach( var column in this.tableColumns )
			{
				if( !string.IsNullOrEmpty( column.Comment ) )
				{
					sqb = new SAPHanaSqlBuilder( table.Connection ) { Batch = true };

					sql.AppendLine( sqb.CommentColumn( table.Parser.Schema, table.Name, column.ColumnName, column.Comment ).ToString() );
				}
			}

			return sql.ToString();
		}

		/// <summary>
		/// Each statement produced here is a complete ALTER TABLE ending in a semicolon and CRLF.
		/// Unique and primary-key constraints appear only when they have a real name, because
		/// unnamed ones are already inlined by CreateConstraintColumns.
		/// </summary>
		public string CreateTableConstraints( TableTrl table )
		{
			var sql = new StringBuilder();
			// Shared buffer for each constraint's column list; it is cleared before every list so
			// names from one constraint never carry into the next.
			var sbColumns = new CommaDelimitedStringCollection();

			var scheme = this.conn.Scheme;

			foreach( var constraintProperties in this.tableConstraints )
			{
				// When CreateConstraintPrefix writes nothing for an unnamed constraint, no body is
				// appended either, leaving that constraint to the inline UNIQUE clause.
				if( constraintProperties.ConstraintType == ConstraintTypeEnum.UNIQUE
					&& constraintProperties.Unique != null
					&& constraintProperties.Unique.Count > 0 )
				{
					if( this.CreateConstraintPrefix( sql, constraintProperties, table ) )
					{
						sbColumns.Clear();

						foreach( var tcol in constraintProperties.Unique )
						{
							var columnName = tcol.Name;
							if( scheme.NeedsQuoteInSql( conn, columnName ) )
							{
								columnName = scheme.Quote( conn, columnName );
							}
							sbColumns.Add( columnName );
						}
						sql.Append( string.Format( " UNIQUE ({0});\r\n", sbColumns ) );
					}
				}

				// A named primary key is added only when no inline primary-key list exists; if
				// column flags or unnamed constraints already produce an inline PRIMARY KEY, this
				// constraint is left out so the script has a single key definition.
				if( constraintProperties.ConstraintType == ConstraintTypeEnum.PRIMARYKEY
					&& constraintProperties.PrimaryKey != null
					&& constraintProperties.PrimaryKey.Count > 0
					&& string.IsNullOrEmpty( this.GetPrimaryKeyColumnList() ) )
				{

					if( this.CreateConstraintPrefix( sql, constraintProperties, table ) )
					{
						sbColumns.Clear();

						foreach( var tcol in constraintProperties.PrimaryKey )
						{
							var columnName = tcol.Name;
							if( scheme.NeedsQuoteInSql( conn, columnName ) )
							{
								columnName = scheme.Quote( conn, columnName );
							}
							sbColumns.Add( columnName );
						}
						sql.Append( string.Format( " PRIMARY KEY ({0});\r\n", sbColumns ) );
					}
				}

				// Foreign keys do not pass through CreateConstraintPrefix, so they are emitted
				// even with an empty or default name, then without a constraint name.
				if( constraintProperties.ConstraintType == ConstraintTypeEnum.FOREIGNKEY
					&& constraintProperties.ReferenceSchema != null
					&& constraintProperties.ReferenceTable != null )
				{
					if( constraintProperties.ConstraintType == ConstraintTypeEnum.FOREIGNKEY )
					{
						sbColumns.Clear();
						// The quoted name goes into the statement, but the named test below checks
						// the raw name, so an empty or default name produces ALTER TABLE ... add
						// FOREIGN KEY with no constraint clause.
						var constraintName = constraintProperties.ConstraintName;
						if( this.conn.Scheme.NeedsQuoteInSql( conn, constraintName ) )
						{
							constraintName = this.conn.Scheme.Quote( conn, constraintName );
						}
						
						var namedConstraint = !string.IsNullOrEmpty( constraintProperties.ConstraintName ) && constraintProperties.ConstraintName != Global.GetString( "DefaultName" );
						sql.Append( namedConstraint ? string.Format( "ALTER TABLE {0} add constraint {1} ", TrlScheme.ObjectName( table ), constraintName ) : string.Format( "ALTER TABLE {0} add ", TrlScheme.ObjectName( table ) ) );
						foreach( var tcol in constraintProperties.ForeignKeyColumns )
						{
							var columnName = tcol.Name;
							if( scheme.NeedsQuoteInSql( conn, columnName ) )
							{
								columnName = scheme.Quote( conn, columnName );
							}
							sbColumns.Add( columnName );
						}
						var foreignKeyColumns = sbColumns.ToString();

						sbColumns.Clear();
						foreach( var tcol in constraintProperties.ReferenceColumns )
						{
							var columnName = tcol.Name;
							if( scheme.NeedsQuoteInSql( conn, columnName ) )
							{
								columnName = scheme.Quote( conn, columnName );
							}
							sbColumns.Add( columnName );
						}
						// Reference columns are parenthesised only when there are any; with none,
						// REFERENCES names just the schema and table.
						var referenceColumns = string.Empty;
						if( sbColumns.Count > 0 )
						{
							referenceColumns = string.Format( "({0})", sbColumns );
						}

						var schemaName = constraintProperties.ReferenceSchema.Name;
						if( scheme.NeedsQuoteInSql( conn, schemaName ) )
						{
							schemaName = scheme.Quote( conn, schemaName );
						}
						var tableName = constraintProperties.ReferenceTable.Name;
						if( scheme.NeedsQuoteInSql( conn, tableName ) )
						{
							tableName = scheme.Quote( conn, tableName );
						}
						sql.Append( string.Format( "FOREIGN KEY ({0}) REFERENCES {1}.{2} {3} ", foreignKeyColumns, schemaName, tableName, referenceColumns ) );

						// NO_ACTION is left implicit; any other action is written as its
						// globalized name in upper case on its own indented line, before the
						// closing semicolon.
						if( constraintProperties.Update_Action != Update_Action.NO_ACTION )
						{
							sql.Append( string.Format( "\r\n\tON UPDATE {0}", constraintProperties.Update_Action.GlobalizedName().ToString().ToUpper() ) );
						}
						if( constraintProperties.Delete_Action != Delete_Action.NO_ACTION )
						{
							sql.Append( string.Format( "\r\n\tON DELETE {0}", constraintProperties.Delete_Action.GlobalizedName().ToString().ToUpper() ) );
						}
					
						sql.Append( ";\r\n" );
					}
				}
			}

			return sql.ToString();
		}

		/// <summary>
		/// Appends series SQL built from the given series and this generator's connection to the
		/// notification; the column and constraint lists are not used.
		/// </summary>
		public void CreateTableSeries( NotificationInfo ninfo, TableSeries series )
		{
			ninfo.Append( TableTrl.GetTableSeriesSql( series, conn ) );
		}

		#region private methods

		/// <summary>
		/// NewColumn - appends the column sql to the sql string
		/// </summary>
		/// <param name="output">StringBuilder the sql is appended to</param>
		/// <param name="properties">ColumnProperties column properties class</param>
		private void NewColumn( StringBuilder output, ColumnProperties properties )
		{
			// Writes name, type, optional sizes, optional default and nullability in that order;
			// for example, a uint column ID with NotNull set and no size or default becomes ID
			// unsigned int not null when ID needs no quoting.
			var scheme = this.conn.Scheme;

			output.Append( scheme.NeedsQuoteInSql( conn, properties.ColumnName ) ? scheme.Quote( conn, properties.ColumnName ) : properties.ColumnName );
			output.Append( " " );
			// uint, usmallint and ubigint, matched case-insensitively, are written as unsigned
			// int, unsigned smallint and unsigned bigint; every other type name is written as it
			// is.
			if( properties.DataType.Name.Equals( "uint", StringComparison.InvariantCultureIgnoreCase ) )
			{
				output.Append( "unsigned int" );
			}
			else
			{
				if( properties.DataType.Name.Equals( "usmallint", StringComparison.InvariantCultureIgnoreCase ) )
				{
					output.Append( "unsigned smallint" );
				}
				else
				{
					if( properties.DataType.Name.Equals( "ubigint", StringComparison.InvariantCultureIgnoreCase ) )
					{
						output.Append( "unsigned bigint" );
					}
					else
					{
						output.Append( properties.DataType.Name );
					}
				}
			}

			// Length and precision are separate flags, so a column with both set gets both
			// parenthesised groups; scale is only written with precision, for example precision 10
			// and scale 2 give (10, 2).
			if( properties.LengthVisible )
			{
				output.Append( string.Format( " ({0})", properties.Length ) );
			}

			if( properties.PrecisionVisible )
			{
				output.Append( properties.ScaleVisible ? string.Format( " ({0}, {1})", properties.Precision, properties.Scale ) : string.Format( " ({0})", properties.Precision ) );
			}

			if( !string.IsNullOrEmpty( properties.DefaultValue ) )
			{
				var defaultValue = string.Empty;
				// For these character and date/time types the default is treated as a literal:
				// unless it is user or null, it is unquoted with the flag false, then true, and
				// quoted once with false; other types, such as a numeric 0, are written as they
				// are, giving default 0.
				if( properties.DataType.Name.ToLower().Equals( "varchar", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "char", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "unichar", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "nchar", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "univarchar", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "nvarchar", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "date", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "datetime", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "bigdatetime", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "bigtime", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "smalldatetime", StringComparison.InvariantCultureIgnoreCase )
					|| properties.DataType.Name.ToLower().Equals( "time", StringComparison.InvariantCultureIgnoreCase ) )
				{
					if( !properties.DefaultValue.ToLower().Equals( "user", StringComparison.InvariantCultureIgnoreCase ) && !properties.DefaultValue.ToLower().Equals( "null", StringComparison.InvariantCultureIgnoreCase ) )
					{
						defaultValue = scheme.Unquote( conn, properties.DefaultValue, false );
						defaultValue = scheme.Unquote( conn, defaultValue, true );
						defaultValue = scheme.Quote( conn, defaultValue, false );
					}
					else
					{
						defaultValue = properties.DefaultValue;
					}
				}
				else
				{
					defaultValue = properties.DefaultValue;
				}
				output.Append( string.Format( " default {0}", defaultValue ) );
			}

			// Nullability is always written explicitly as null or not null.
			output.Append( properties.NotNull ? " not null" : " null" );
		}

		/// <summary>
		/// Collects inline primary-key columns: first each column with PrimaryKey == 1 in column
		/// order, then columns of unnamed primary-key constraints not yet listed. Names are
		/// compared after quoting, so a flagged column A and an unnamed constraint on A give A
		/// once. An empty result means no inline key, which both CreateConstraintColumns and
		/// CreateTableConstraints check.
		/// </summary>
		private string GetPrimaryKeyColumnList()
		{
			var sbColumns = new CommaDelimitedStringCollection();
			var scheme = this.conn.Scheme;

			foreach( var col in this.tableColumns )
			{
				if( col.PrimaryKey == 1 )
				{
					if( scheme.NeedsQuoteInSql( conn, col.ColumnName ) )
					{
						sbColumns.Add( scheme.Quote( conn, col.ColumnName ) );
					}
					else
					{
						sbColumns.Add( col.ColumnName );
					}
				}
			}

			foreach( var constraintProperties in this.tableConstraints.Where( x => x.PrimaryKey != null && x.PrimaryKey.Count > 0 ) )
			{
				// This is the inverse of the CreateConstraintPrefix name test, so only constraints
				// that get no ALTER TABLE statement of their own are merged here.
				if( string.IsNullOrEmpty( constraintProperties.ConstraintName )
					|| constraintProperties.ConstraintName == Global.GetString( "DefaultName" )
					|| constraintProperties.ConstraintName.StartsWith( "_SYS_TREE_RS_" ) )
				{
					foreach( var tcol in constraintProperties.PrimaryKey )
					{
						var columnName = tcol.Name;
						if( scheme.NeedsQuoteInSql( conn, columnName ) )
						{
							columnName = scheme.Quote( conn, columnName );
						}
						if( !sbColumns.Contains( columnName ) )
						{
							sbColumns.Add( columnName );
						}
					}
				}
			}

			return sbColumns.ToString();
		}

		/// <summary>
		/// Unlike the primary key list, duplicates are not removed here; each qualifying unique
		/// constraint gets its own UNIQUE clause, joined so the caller's wrapper encloses them all.
		/// </summary>
		private string GetUniqueColumnList()
		{
			var uniqueClauses = new System.Collections.Generic.List<string>();
			var scheme = this.conn.Scheme;

			foreach( var constraintProperties in this.tableConstraints.Where( x => x.Unique != null && x.Unique.Count > 0 ) )
			{
				if( string.IsNullOrEmpty( constraintProperties.ConstraintName )
					|| constraintProperties.ConstraintName == Global.GetString( "DefaultName" )
					|| constraintProperties.ConstraintName.StartsWith( "_SYS_TREE_RS_" ) )
				{
					var sbColumns = new CommaDelimitedStringCollection();
					foreach( var tcol in constraintProperties.Unique )
					{
						var columnName = tcol.Name;
						if( scheme.NeedsQuoteInSql( conn, columnName ) )
						{
							columnName = scheme.Quote( conn, columnName );
						}
						sbColumns.Add( columnName );
					}
					uniqueClauses.Add( sbColumns.ToString() );
				}
			}

			// With unnamed unique constraints on A and on B and C, the joined text, once wrapped
			// by CreateConstraintColumns, reads UNIQUE (A) and then, on a new tab-indented line,
			// UNIQUE (B,C); with no such constraints it is empty.
			return string.Join( "),\n\tUNIQUE (", uniqueClauses );
		}

		/// <summary>
		/// Writes the ALTER TABLE ... add constraint head and returns true only when the name is
		/// not empty, not the globalized default name and does not start with _SYS_TREE_RS_;
		/// otherwise it writes nothing and returns false, so the caller skips the body.
		/// </summary>
		private bool CreateConstraintPrefix( StringBuilder sql, ConstraintProperties constraintProperties, TableTrl table )
		{
			var output = !string.IsNullOrEmpty( constraintProperties.ConstraintName )
				&& constraintProperties.ConstraintName != Global.GetString( "DefaultName" )
				&& !constraintProperties.ConstraintName.StartsWith( "_SYS_TREE_RS_" );

			if( output )
			{
				var constraintName = constraintProperties.ConstraintName;
				if( conn.Scheme.NeedsQuoteInSql( conn, constraintName ) )
				{
					constraintName = conn.Scheme.Quote( conn, constraintName );
				}
				sql.Append( string.Format( "ALTER TABLE {0} add constraint {1} ", TrlScheme.ObjectName( table ), constraintName ) );
			}

			return output;
		}

		#endregion
	}
}

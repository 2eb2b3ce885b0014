/*
 * Represents one database or schema node and builds its child folders to suit the connected ODBC
 * source. GetTrls always starts with the table list. Access adds a query list. Sources other than
 * Excel, CSV text and Impala get views and stored procedures, plus synonyms, Vertica projections
 * and functions depending on connection settings and product. Each child path is made by setting
 * the Type of a TrlParser over this node's location. Refreshing the schema removes persisted cache
 * files for this node and its children, then drops the in-memory cache.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Odbc.Scheme.QueryList;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Odbc.Scheme.ViewList;
using Quest.Toad.Odbc.Scheme.ProcedureList;
using Quest.Toad.Odbc.Scheme.FunctionList;
using Quest.Toad.Odbc.Scheme.SynonymList;
using Quest.Toad.Odbc.Scheme.ProjectionList;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

namespace Quest.Toad.Odbc.Scheme.SchemaList
{
	public class SchemaTrl : OdbcCachedObjectTrl, ICloneable, ITrlUpdateSchema
	{
		public SchemaTrl(string trl, string schemaName, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(SchemaTrl), trl, schemaName, null), conn)
		{

		}

		public override string Description
		{
			get
			{
				return "Database " + this.Name;
			}
		}
		public override int ImageIndex
		{
			get
			{
				return (206);
			}
		}

		public override int SelectedImageIndex
		{
			get
			{
				return (206);
			}	
		}

		public override int StateImageIndex
		{
			get
			{
				return (-1);
			}	
		}

		public virtual object Clone()
		{
			// The copy keeps the same location, name and connection.
			SchemaTrl schemaTrl = new SchemaTrl(this.Location, this.Name, this.Connection);
			return schemaTrl;
		}

		/// <summary>
		/// This is overridable so derived nodes can supply their own table list; the other children
		/// are created directly.
		/// </summary>
		protected virtual ITrl GetTableListTrl(string trl, IConnection conn)
		{
			return new TableListTrl(trl, conn);
		}

		public override TrlCollection GetTrls()
		{
            TrlCollection trlCollection = new TrlCollection();
			// One parser is reused, so each child path is this location with Type changed just
			// before ToString.
			TrlParser parser = new TrlParser(this.Location);

			parser.Type = "TABLE";
			trlCollection.Add(this.GetTableListTrl(parser.ToString(), this.Connection));

            // Access sources get only tables and queries. Excel, CSV text and Impala sources get
            // tables alone.
            if (((OdbcToadConnection)this.Connection).OdbcDBType.Equals("ACCESS", StringComparison.InvariantCultureIgnoreCase))
            {
                parser.Type = "QUERY";
                trlCollection.Add(new QueryListTrl(parser.ToString(), this.Connection));
            }
            else if (!((OdbcToadConnection)this.Connection).OdbcDBType.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase) && 
                !((OdbcToadConnection)this.Connection).IsCsvText && 
                !((OdbcToadConnection)this.Connection).OdbcDBType.Equals("Impala", StringComparison.InvariantCultureIgnoreCase))
			{
				parser.Type = "VIEW";
				trlCollection.Add(new ViewListTrl(parser.ToString(), this.Connection));

				parser.Type = "STOREDPROC";
				trlCollection.Add(new ProcedureListTrl(parser.ToString(), this.Connection));

				// Synonyms appear only when the connection has them enabled.
				if(((OdbcToadConnection) this.Connection).EnableSynonyms)	
				{	
					parser.Type = "SYNONYM";
					trlCollection.Add(new Quest.Toad.Odbc.Scheme.SynonymList.SynonymListTrl(parser.ToString(), this.Connection));
				}

				var odbcType = ((OdbcToadConnection)this.Connection).OdbcDBType;
				if (odbcType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
					trlCollection.Add(new ProjectionListTrl(parser.ToString(), this.Connection));

				// "AS" is compared exactly and case-sensitively. "DB2/400 SQL" only needs to
				// appear somewhere in the type, ignoring case.
				if (((OdbcToadConnection)this.Connection).OdbcDBType.Equals("AS") ||
                    ((OdbcToadConnection)this.Connection).OdbcDBType.IndexOf("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					trlCollection.Add(new FunctionListTrl(parser.ToString(), this.Connection));
				}
			}
			return (trlCollection);
		}

		#region ITrlUpdateSchema Members

		void ITrlUpdateSchema.UpdateSchema()
		{
			TrlParser parser = new TrlParser(this.Location);
			// The "*" type turns this location into a pattern that covers every child list.
			// Deleting the matching files clears all of them before the in-memory cache is
			// invalidated.
			parser.Type = "*";
			string deletePattern = parser.ToString();
			OdbcPersistentCache.DeleteCacheFilesAndChildren(deletePattern);
			this.InvalidateCache();
		}

		#endregion

		public override void  InvalidateCache()
		{
			base.InvalidateCache();
		}

	}
}

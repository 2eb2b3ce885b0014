/*
 * Lists the catalog-store indexes of one database. Init registers a single SQL text in the shared
 * SqlListCatalogStoreIndexes object. The constructor points this list at that object, and the base
 * class runs the query and calls CreateTrl once per result row. Each row becomes a
 * CatalogStoreIndexTrl that carries a CatalogStoreIndexData. The extra-column keys rely on the
 * query's column positions, so reordering the SELECT list changes what those columns show.
 */
using System.Collections.Generic;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.CatalogStoreIndex
{
	public sealed class CatalogStoreIndexListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ISupportScheduleJob
	{
        /// <summary>
        /// This object is shared by every instance, and the constructor only assigns it, so the
        /// query text comes from what Init added here.
        /// </summary>
        public static readonly Sql SqlListCatalogStoreIndexes = new Sql(typeof(CatalogStoreIndexListTrl), "SqlListCatalogStoreIndexes", "List indexes");

		/// <summary>
		/// Kept only to pass on to each CatalogStoreIndexTrl built in CreateTrl.
		/// </summary>
		private readonly string _database;

		public CatalogStoreIndexListTrl(string database, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(CatalogStoreIndexListTrl), database, null, null, null, conn), conn)
		{
			_database = database;
			Sql = SqlListCatalogStoreIndexes;
		}

		/// <summary>
		/// Null cells leave the matching field empty. The unique column holds the catalog code;
		/// 1, 2 and 5 are the unique kinds, any other value leaves it false.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			// Every text starts as an empty string, so the created node never holds null for a
			// missing cell.
			string indexName = string.Empty;
			string tablename = string.Empty;
			string owner = string.Empty;
			bool unique = false;
			string dbSpaceName = string.Empty;
			string comment = string.Empty;
			string indextype = string.Empty;

			if (row["index_name"] != null)
			{
				indexName = row["index_name"].ToString();
			}
			if (row["table_name"] != null)
			{
				tablename = row["table_name"].ToString();
			}
			if (row["user_name"] != null)
			{
				owner = row["user_name"].ToString();
			}
			if (row["unique"] != null)
			{
				string uniqueText = row["unique"].ToString();
				unique = uniqueText == "1" || uniqueText == "2" || uniqueText == "5";
			}
			if (row["dbspace_name"] != null)
			{
				dbSpaceName = row["dbspace_name"].ToString();
			}
			if (row["remarks"] != null)
			{
				comment = row["remarks"].ToString();
			}
			if (row["index_type"] != null)
			{
				indextype = row["index_type"].ToString();
			}

			// ClusteredIndex, OnPrimaryKey, CreateDate and the remaining properties are not filled
			// from the row and stay at their defaults.
			CatalogStoreIndexData cacheData = new CatalogStoreIndexData()
			{
				UniqueIndex = unique,
				DBSpaceName = dbSpaceName,
				TableName = tablename,
				Owner = owner,
				Comment = comment,
                IndexType = indextype
			};
			// The index name goes only to the node's constructor; CatalogStoreIndexData has no
			// field for it.
			CatalogStoreIndexTrl tr = new CatalogStoreIndexTrl(_database, indexName, owner, tablename, cacheData, Connection);
			return tr;
		}

		public static void Init()
		{
			#region 15.3

			// The query keeps rows with D.store_type = 1 and drops owners SYS, dbo and
			// rs_systabgroup. It also drops index_id 0, index_category 4 and any index tied to a
			// constraint, since N.constraint_id must be null. LIST joins the column names in
			// X.sequence order, for example "a, b". Every row carries the constant index_type
			// 'NON-IQIDX'.
			StringBuilder builder = new StringBuilder();
			builder.AppendLine(@"select * from ( 
                            SELECT  
                            I.index_name,I.index_id, T.table_name,U.user_name, LIST( C.column_name, ', ' ORDER BY X.sequence ) AS ""columns"", 
                            LIST(case when X.""order"" = 'A' then 'ASC' else 'DESC' end ,',' ORDER by X.sequence) as orders, 
                            I.phys_index_id, N.constraint_id, I.table_id,   
                            T.creator, I.object_id,  N.constraint_name,  
                            T.table_type, P.existing_obj, I.index_category, I.""unique"",   
                            NULL AS p_columns, 
                            D.dbspace_id, D.dbspace_name,   
                            IF T.clustered_index_id IS NOT NULL AND T.clustered_index_id = I.index_id THEN 'Y' ELSE 'N' ENDIF AS ""clustered"",   
                            10 as ""hash_limit"", R.remarks, Q.delimited_by, Q.limit , 'NON-IQIDX' as index_type  
                            FROM SYS.SYSIDX I 
                            LEFT OUTER JOIN SYS.SYSCONSTRAINT N ON N.ref_object_id = I.object_id   
                            JOIN SYS.SYSTAB T ON T.table_id = I.table_id   
                            JOIN SYS.SYSUSER U ON U.user_id = T.creator   
                            LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id   
                            JOIN SYS.SYSIDXCOL X ON X.table_id = I.table_id AND X.index_id = I.index_id   
                            JOIN SYS.SYSTABCOL C ON C.table_id = X.table_id AND C.column_id = X.column_id   
                            LEFT OUTER JOIN SYS.SYSDBSPACE D ON D.dbspace_id = I.dbspace_id   
                            LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = I.object_id   
                            LEFT OUTER JOIN SYS.SYSIQTABLE IT    
                            LEFT OUTER JOIN SYS.SYSIQINDEX Q ON Q.table_id=T.table_id AND Q.index_id = I.index_id     
                            where D.store_type = 1 and user_name not in('SYS','dbo','rs_systabgroup') and I.index_id !=0 and I.index_category !=4 
                            and N.constraint_id is null
                            GROUP BY I.index_id, I.phys_index_id, N.constraint_id, I.table_id, T.creator, I.object_id, I.index_name,   
                            N.constraint_name, T.table_name, U.user_name, T.table_type, P.existing_obj, I.index_category, I.""unique"",    
                            D.dbspace_id, D.dbspace_name, ""clustered"", ""hash_limit"", R.remarks, Q.delimited_by,    
                            Q.limit   
                            ) 
                            a 
                            ORDER BY index_name,table_name,user_name, index_category; ");

			// The same text is registered twice, once for IQ and once for SQLAnywhere, each from
			// version 15.0.0.
			SqlListCatalogStoreIndexes.Add(builder.ToString(), "IQ", "15.0.0");
			SqlListCatalogStoreIndexes.Add(builder.ToString(), "SQLAnywhere", "15.0.0");
			#endregion

		}

		public int ImageIndex { get { return 88; } }
		public int SelectedImageIndex { get { return ImageIndex; } }
		public int StateImageIndex { get { return -1; } }
		public override string Description { get { return Global.GetString("List of Catalog Store Indexes"); } }
		public override string Name { get { return Global.GetString("Catalog Store Indexes"); } }
		public bool InSchema { get { return true; } }
		public string ParentDescription { get { return null; } }
		public string SubFolder { get { return null; } }

		/// <summary>
		/// The result is wrapped in a DBObjectLiveCache tied to this list.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
		}

		/// <summary>
		/// A new list is built on every read. The keys "2", "3" and "4" match the zero-based
		/// positions of table_name, user_name and columns in the query's SELECT list. Only the
		/// table name column is passed true.
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> arr = new List<TrlExtraColumn>()
				{
					new SimpleExtraColumn(Global.GetString("Table Name"), "2", true),
					new SimpleExtraColumn(Global.GetString("Table Owner"), "3", false),
					new SimpleExtraColumn(Global.GetString("Columns"), "4", false),
				};

				return arr;
			}
		}

		public bool IsSupportScheduleJob()
		{
			return true;
		}
	}
}

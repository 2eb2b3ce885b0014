/*
 * Builds a DB2 UDB index model node from the parse tree of a CREATE INDEX statement. The base
 * adapter supplies the node. OnAfterNodeCreated applies SetDefaults to it, and
 * ProcessStatementImpl passes it to FillNode. FillNode reads each clause with path queries on
 * ParseInfo and writes what it finds onto the node. If the defaults are in place before FillNode
 * runs, a clause that is missing leaves its default standing, such as -1 free space when there is
 * no PCTFREE.
 */
using NewDBModel = DorleRia.Schema.DB2.DBModel;
using System;
using System.Linq;
using Quest.QP5;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
	/// <summary>
	/// Class for creating index
	/// </summary>
	public class CreateIndexAdapter : BaseStatementAdapter<NewDBModel.CNS2Index_UDB>
	{
		
		
		#region FillNode
		
		
		/// <summary>
		/// Function ised to fill CNS2Index_UDB node
		/// </summary>
		protected void FillNode(NewDBModel.CNS2Index_UDB node)
        {
            // A null node is rejected before any parse item is read, so no property is
            // half-filled.
            if (node == null)
                throw new ArgumentNullException("node");

            string Type;
            
			//Index ON
			node.Table = ParseInfo.SelectSingleItem("//INDEX/INDEX_ON/QNAME").ReadNodeId(SQLObject.Table);

            //Is Unique ?
            Type = ParseInfo.SelectSingleItem("//INDEX/UNIQUE/TOKEN/@value").Value.ToString();
            // Only the exact token text UNIQUE gives a unique index. Any other value, including
            // the one read when the clause is absent, gives Regular.
            node.Type = Type == "UNIQUE" ? NewDBModel.CNS2Index.TypeInd.Unique:NewDBModel.CNS2Index.TypeInd.Regular;

            // WITHOUT OVERLAPS
            node.WithoutOverlaps = ParseInfo.SelectSingleItem("//INDEX/INDEX_ON[TOKEN[@value='(' and following-sibling::TOKEN[@value='BUSINESS_TIME']]]").ElementExists();
            // SPECIFICATION ONLY
            node.SpecificationOnly = ParseInfo.SelectSingleItem("//INDEX/SPECIFICATION_ONLY[TOKEN[@value='SPECIFICATION' and following-sibling::TOKEN[@value='ONLY']]]").ElementExists();

            //Object/Index_On/Object_List
            PiItemList indexes = ParseInfo.SelectItems("//INDEX/INDEX_ON/INDEX_ITEM");
			// The lists are cleared before appending, so a node filled twice does not keep earlier
			// columns. Key columns keep their parse order, and each takes its own sort order from
			// ReadOrderInd.
			node.IndexedColumns.Clear();
            foreach (PiItem index  in indexes)
            { 
                string colName = index.SelectSingleItem("QNAME/@value").Value.ToString();
                NewDBModel.CNS2Index.OrderInd order = index.ReadOrderInd();
                node.IndexedColumns.Add(new NewDBModel.CNS2Index.IndexedColumn(colName, order));
                
            }
            

            //Include columns
            PiItemList includeColumns = ParseInfo.SelectItems("//INDEX/INCLUDE_COLUMNS/COLUMN_LIST/COLUMN");
			// Included columns use the same IndexedColumn shape as key columns and are read the
			// same way, each with its own order indicator.
			node.IncludedColumns.Clear();
            foreach (PiItem inCol in includeColumns)
            { 
                string colName = inCol.SelectSingleItem("QNAME/@value").Value.ToString();
                NewDBModel.CNS2Index.OrderInd order = inCol.ReadOrderInd();
               
                node.IncludedColumns.Add(new NewDBModel.CNS2Index.IndexedColumn(colName, order));
            }
			
			// PARTITIONED / NOT PARTITIONED
            if(ParseInfo.SelectSingleItem("//INDEX/PARTITIONED").ElementExists())
            {
				// These properties change only when a PARTITIONED element exists. When its value
				// reads as false, IxPartitioned is set by checking that NOT is followed by a
				// PARTITIONED token.
				node.TablePartitioned = ParseInfo.SelectSingleItem("//INDEX/PARTITIONED/@value").Value.ToBool();
				if(!node.TablePartitioned)
				{
					// NOT PARTITIONED
					node.IxPartitioned = ParseInfo.SelectSingleItem("//INDEX/PARTITIONED[TOKEN[@value='NOT' and following-sibling::TOKEN[@value='PARTITIONED']]]").ElementExists();
				}
            }
            
			
			// With no TABLESPACE clause the tablespace becomes an empty string rather than
			// whatever the value reads as.
			node.Tablespace = ParseInfo.SelectSingleItem("//INDEX/TABLESPACE/QNAME/@value").Value.WithDefault(string.Empty);
            // The counter routes PCTFREE values by position. The first goes to FreeSpaceAllowed,
            // the second to FreeSpaceAllowedLevel2, and any further ones are ignored. A value that
            // does not parse as a number gives -1.
            byte nr = 0;
            PiItemList PCTFREEs = ParseInfo.SelectItems("//INDEX/PCTFREE");
            foreach (PiItem PCTFREE in PCTFREEs)
            {
                nr = (byte)(nr + 1);
                if ( nr == 1)
                {
                    node.FreeSpaceAllowed = PCTFREE.SelectSingleItem("@value").Value.ToInt(-1);
                }
                if (nr == 2)
                {
                    node.FreeSpaceAllowedLevel2 = PCTFREE.SelectSingleItem("@value").Value.ToInt(-1);
                }
                
            }
            // MINPCTUSED is always written here and falls back to 0, the same value SetDefaults
            // uses.
            node.OnlineReorgThreshold = ParseInfo.SelectSingleItem("//INDEX/MINPCTUSED/@value").Value.ToInt(0);

          
            //XMLType
            if (ParseInfo.SelectSingleItem("//INDEX/GENERATE_KEYS_USING_XMLPATTERN").ElementExists())
            {
                // The pattern comes from the literal's dbvalue attribute.
                node.XMLPattern = ParseInfo.SelectSingleItem("//INDEX/GENERATE_KEYS_USING_XMLPATTERN/LITERAL/@dbvalue").Value.ToString();

                // The key type is read only when AS is followed by SQL inside the XML pattern
                // clause.
                if (ParseInfo.SelectSingleItem("//INDEX/GENERATE_KEYS_USING_XMLPATTERN[TOKEN[@value='AS' and following-sibling::TOKEN[@value='SQL']]]").ElementExists())
                {
                    string dbType = ParseInfo.SelectSingleItem("//INDEX/GENERATE_KEYS_USING_XMLPATTERN/TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                    // For a built-in type, XMLType is created with the node as its owner only if
                    // it is not set yet.
                    if (NewDBModel.CNS2Datatype.IsBuildInType(dbType))
                    {
                        if (node.XMLType == null)
                            node.XMLType = new NewDBModel.CNS2Datatype(node);

                        // The type name is matched case-insensitively against the DataTypeInd
                        // member names, so "varchar" finds VarChar. A name with no matching member
                        // gives default(DataTypeInd) through FirstOrDefault.
                        node.XMLType.TypeInd = (from x in Enum.GetValues(typeof(DataTypeInd)).Cast<DataTypeInd>().ToList()
                                                where x.ToString().Equals(dbType, StringComparison.InvariantCultureIgnoreCase)
                                          select x).FirstOrDefault();

                        // Precision is set only when a SIZE is present. Otherwise any earlier
                        // precision stays.
                        if (ParseInfo.SelectSingleItem("//INDEX/GENERATE_KEYS_USING_XMLPATTERN/TYPE/SIZE/@value").ElementExists())
                        {
                            node.XMLType.Precision = ParseInfo.SelectSingleItem("//INDEX/GENERATE_KEYS_USING_XMLPATTERN/TYPE/SIZE/@value").Value.ToInt(0);
                        }
                    }
                    else
                    {
                        // VARCHAR HASHED is handled apart from the built-in types. It is stored as
                        // VarChar and marked with XMLHashed.
                        if (dbType == "VARCHAR HASHED")
                        {
                            if (node.XMLType == null)
                                node.XMLType = new NewDBModel.CNS2Datatype(node);

                            node.XMLType.TypeInd = DataTypeInd.VarChar;
                            node.XMLHashed = true;
                            
                        }
                    }

                    // IGNORE is checked before REJECT, so if both tokens are found REJECT decides.
                    // If neither is found, the flag is not changed.
                    if (ParseInfo.SelectSingleItem("//INDEX/GENERATE_KEYS_USING_XMLPATTERN/INVALID_VALUES").ElementExists())
                    {
                        bool ignore = ParseInfo.SelectSingleItem("//INDEX/GENERATE_KEYS_USING_XMLPATTERN/INVALID_VALUES/IGNORE/TOKEN/@value").Value.Contains("IGNORE");
                        if (ignore)
                        {
                            node.TypeModelIsRejectInvalidValues = false;
                        }

                        bool reject = ParseInfo.SelectSingleItem("//INDEX/GENERATE_KEYS_USING_XMLPATTERN/INVALID_VALUES/REJECT/TOKEN/@value").Value.Contains("REJECT");
                        if (reject)
                        {
                            node.TypeModelIsRejectInvalidValues = true;
                        }
                    }
                }
            }

            //Clustering
            node.Clustering = ParseInfo.SelectSingleItem("//INDEX/CLUSTER/TOKEN/@value").Value.Contains("CLUSTER");

            //Using

            if (ParseInfo.SelectSingleItem("//INDEX/EXTEND_USING").ElementExists())
            {
                // The first identifier of the EXTEND USING name is taken as the schema and the
                // second as the type. For s.t this gives schema s and type t. With one identifier
                // the type name stays null, and identifiers after the second are ignored.
                string schemaName = null;
                string typeName = null;
                PiItemList extensions = ParseInfo.SelectItems("//INDEX/EXTEND_USING/QNAME/IDENTIFIER");
                byte i = 0;
                foreach (PiItem extParts in extensions)
                {
                    i = (byte)(i + 1);

                    if (i == 1)
                        schemaName = extParts.SelectSingleItem("@dbvalue").Value.ToString();
                    if (i == 2)
                        typeName = extParts.SelectSingleItem("@dbvalue").Value.ToString();
                }
                node.Extension = new NewDBModel.CNS2FullName(schemaName, typeName);

                // The argument expression is kept as raw SQL text, or as an empty string when
                // there is none.
                node.ExtensionArgs = ParseInfo.SelectSingleItem("//INDEX/EXTEND_USING/EXPR").SqlText.WithDefault(string.Empty);
            }

            //Reverse Scans
            string disallowReverseScans = ParseInfo.SelectSingleItem("//INDEX/REVERSE_SCANS/DISALLOW/TOKEN/@value").Value.ToString();
            bool disallowRS = disallowReverseScans == "DISALLOW" ? true : false;

            string allowReverseScans = ParseInfo.SelectSingleItem("//INDEX/REVERSE_SCANS/ALLOW/TOKEN/@value").Value.ToString();
            bool allowRS = allowReverseScans == "ALLOW" ? true : false;

            // Reverse scans are allowed only when ALLOW is present and DISALLOW is not. With
            // neither clause the result is false.
            node.AllowReverseScans = allowRS && !disallowRS ? true : false;

            //Page split
            string pageSplitSymmetric = ParseInfo.SelectSingleItem("//INDEX/PAGE_SPLIT/LOW/TOKEN/@value").Value.ToString();
            // LOW is checked first, then HIGH. If neither is found, SYMMETRIC is chosen, even when
            // no PAGE SPLIT clause exists at all.
            if (string.IsNullOrEmpty(pageSplitSymmetric))
            {
                pageSplitSymmetric = ParseInfo.SelectSingleItem("//INDEX/PAGE_SPLIT/HIGH/TOKEN/@value").Value.ToString();
                if (string.IsNullOrEmpty(pageSplitSymmetric))
                {
                    pageSplitSymmetric = ParseInfo.SelectSingleItem("//INDEX/PAGE_SPLIT/SYMMETRIC/TOKEN/@value").Value.ToString();
                    node.PageSplitting = NewDBModel.CNS2Index_UDB.PgSplitInd.SYMMETRIC;
                }
                else
                {
                    node.PageSplitting = NewDBModel.CNS2Index_UDB.PgSplitInd.HIGH;
                }
            }
            else
            {
                node.PageSplitting = NewDBModel.CNS2Index_UDB.PgSplitInd.LOW;
            }
            
            string compression = ParseInfo.SelectSingleItem("//INDEX/COMPRESSION/@value").Value.ToString();
            // Compression is on only when the attribute text is exactly "true".
            node.Compress = compression == "true" ? true : false;

            string nullKeys = ParseInfo.SelectSingleItem("//INDEX/INCLUDE_NULL_KEYS/@value").Value.ToString();
            // Null keys follow the same rule: they are included only when the attribute text is
            // exactly "true".
            node.NullKeys = nullKeys == "true" ? true : false;

            //Collect statistics          
            PiItemList collectstats = ParseInfo.SelectItems("//INDEX/COLLECT_STATISTICS/TOKEN");
            bool sampled = false;
            bool statistics = false;
            bool detailed = false;

            // DETAILED can be set here from its own child element, or further down from a token
            // under SAMPLED_DETAILED.
            string detailedToken = ParseInfo.SelectSingleItem("//INDEX/COLLECT_STATISTICS/DETAILED/TOKEN/@value").Value.ToString();
            detailed = string.IsNullOrEmpty(detailedToken) ? false : true;

            PiItemList sampled_detailed = ParseInfo.SelectItems("//INDEX/COLLECT_STATISTICS/SAMPLED_DETAILED/TOKEN");
            foreach (PiItem stat in sampled_detailed)
            {
                string collectstatval = stat.SelectSingleItem("@value").Value.ToString();
                if (collectstatval == "SAMPLED")
                {
                    sampled = true;
                }
                if (collectstatval == "DETAILED")
                {
                    detailed = true;
                }
            }

            // Each token overwrites the flag, so statistics reflects only the last TOKEN directly
            // under COLLECT_STATISTICS.
            foreach (PiItem stat in collectstats)
            {
                string collectstatval = stat.SelectSingleItem("@value").Value.ToString();
                statistics = collectstatval == "STATISTICS" ? true : false;
            }

            // The flags map as follows. STATISTICS alone gives Basic. STATISTICS with DETAILED
            // gives Detailed. STATISTICS with SAMPLED and DETAILED gives DetailedUsingSamples.
            // SAMPLED without DETAILED, or no STATISTICS token at all, gives Undefined.
            if (statistics && (!sampled && !detailed))
            {
                node.CollectStats = NewDBModel.CNS2Index_UDB.CollectInd.Basic;
            }
            else if (statistics && !sampled && detailed)
            {
                node.CollectStats = NewDBModel.CNS2Index_UDB.CollectInd.Detailed;
            }
            else if (statistics && sampled && detailed)
            {
                node.CollectStats = NewDBModel.CNS2Index_UDB.CollectInd.DetailedUsingSamples;
            }
            else
            {
                node.CollectStats = NewDBModel.CNS2Index_UDB.CollectInd.Undefined;
            }
        }
		
		#endregion
		
		
		/// <summary>An index is a schema-level object named by the first QNAME of CREATE INDEX.</summary>
		public override SQLObject ReadSQLObjectType()
		{
			return SQLObject.Index;
		}

		protected override void ProcessStatementImpl()
		{
			// The node filled here is the one the base class holds in Node.
			FillNode(Node);
		}

        /// <summary>
        /// These values match the fallbacks FillNode uses, so the numeric fields read the same
        /// whether or not their clause appears.
        /// </summary>
        public void SetDefaults(NewDBModel.CNS2Index_UDB node)
        {
            node.FreeSpaceAllowed = -1;
            node.FreeSpaceAllowedLevel2 = -1;
            node.OnlineReorgThreshold = 0;
            // A CREATE INDEX statement in a script is the user's own index, not one the database
            // made for a key; only system indexes are left out when their table is created.
            node.UserDefined = true;
        }

        /// <summary>
        /// The base hook runs first, and the defaults are applied after it.
        /// </summary>
        protected override void OnAfterNodeCreated(NewDBModel.CNS2Index_UDB node)
        {
            base.OnAfterNodeCreated(node);
            SetDefaults(node);
        }
    }
}

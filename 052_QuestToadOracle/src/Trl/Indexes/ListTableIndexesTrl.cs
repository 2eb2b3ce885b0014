/*
 * Builds the Indexes node for one table or view. In the background it loads three tables from
 * three other trls into one FastSet: the table's indexes, their columns and their details. It
 * links indexes to their columns by index name. GetTrls turns each cached index row into an
 * IndexTrl child, and Show binds this trl to a TableIndexViewControl. All three loaders derive
 * their locations from this trl's own location, so the parsed schema and object carry over and
 * only the first Extra segment changes.
 */
using System;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Oracle.Dov;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    /// <summary>
    /// Lists Indexes for a specific table or view
    /// </summary>
    public sealed class ListTableIndexesTrl : BackgroundCachedTrl, ITrlShowExtended, ITrlShow
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trl">Tracking string</param>
        /// <param name="conn">Connection</param>
        public ListTableIndexesTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = Global.GetString(@"Indexes");
        }

        #region overrides

        /// <summary>
        /// Encapsulates the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>data</returns>
        protected override object EncapsulateData(object data)
        {
            return new FollowChildCache(this, data);
        }

        /// <summary>
        /// Gets a fastset of data.
        /// </summary>
        protected override object BackgroundData
        {
            get
            {
                FastSet fastSet = new FastSet();

                fastSet.Tables.Add(GetTableIndexes());
                fastSet.Tables.Add(GetTableIndexColumns());
                fastSet.Tables.Add(GetIndexDetails());

                // The lookups rely on the table names assigned in the three loaders. The relation
                // pairs Index Name in Indexes with INDEX_NAME in Columns. The Details table is
                // added but left without a relation.
                FastColumn tableIndex = fastSet.Tables["Indexes"].Columns["Index Name"];
                FastColumn indexColumn = fastSet.Tables["Columns"].Columns["INDEX_NAME"];

                fastSet.Relations.Add(new FastRelation("IndexDataRelation", fastSet.Tables["Indexes"], new[] { tableIndex }, fastSet.Tables["Columns"], new[] { indexColumn }));

                return fastSet;
            }
        }

        /// <summary>
        /// Gets the fastTable of data.
        /// </summary>
        /// <returns>A Fast Table of data</returns>
        private FastTable GetTableIndexes()
        {
            TrlParser parser = new TrlParser(this);
            // Overwriting only Extra[0] keeps the schema and object of this location, so the same
            // table is queried through a different trl.
            parser.Extra[0] = @"TABLEINDEX";
            TableIndexTrl indexTrl = new TableIndexTrl(parser.ToString(), Connection);
            // The name is set before copying because BackgroundData and GetTrls look this table up
            // as Indexes.
            indexTrl.FastTable.TableName = @"Indexes";
            return indexTrl.FastTable.Copy();
        }

        /// <summary>
        /// Gets the fastTable of data.
        /// </summary>
        /// <returns>A fast table of data</returns>
        private FastTable GetTableIndexColumns()
        {
            TrlParser parser = new TrlParser(this);
            parser.Extra[0] = @"INDEXCOLUMNS";
            IndexColumnsTrl indexTrl = new IndexColumnsTrl(parser.ToString(), Connection);
            // Named Columns to match the relation built in BackgroundData.
            indexTrl.FastTable.TableName = @"Columns";
            return indexTrl.FastTable.Copy();
        }

        /// <summary>
        /// Gets the fastTable of data.
        /// </summary>
        /// <returns>A fast table of data</returns>
        private FastTable GetIndexDetails()
        {
            TrlParser parser = new TrlParser(this);
            parser.Extra[0] = @"TABLEINDEXDETAILS";
            TableIndexDetails constTrl = new TableIndexDetails(parser.ToString(), Connection);
            // Named Details, the third table of the FastSet.
            constTrl.FastTable.TableName = @"Details";
            return constTrl.FastTable.Copy();
        }


        /// <summary>
        /// Gets the array of subtrls.
        /// </summary>
        /// <returns>A collections of subtrls.</returns>
        public TrlCollection GetTrls()
        {
            TrlCollection trlCollection = new TrlCollection();

            // If Data is not a FastSet, the loop is skipped and an empty collection is returned.
            FastSet fastSet = Data as FastSet;

            if (fastSet != null)
            {
                FastTable indexes = fastSet.Tables["Indexes"];

                foreach (FastRow row in indexes.Rows)
                {
                    TrlParser parser = new TrlParser(this);
                    parser.Type = @"INDEX";
                    // Column 0 of an index row is taken as the owning schema and column 1 as the
                    // index name, so a change in the column order of the Indexes query would
                    // change every child location.
                    parser.Schema = row[0].ToString();
                    parser.DatabaseObject = row[1].ToString();

                    ITrl trl = new IndexTrl(parser.Trl, Connection);
                    if (trl != null)
                    {
                        trlCollection.Add(trl);
                    }
                }
            }
            return trlCollection;
        }
        #endregion

        /// <summary>
        /// Show interface implementation
        /// </summary>
        /// <param name="previous">Previous</param>
        /// <returns>Control</returns>
        public Control Show(Control previous)
        {
            // A previous TableIndexViewControl is reused and only rebound to this trl. Any other
            // control, or null, leads to a new one being created.
            TableIndexViewControl ctrl = previous as TableIndexViewControl;

            if (ctrl == null)
            {
                ctrl = new TableIndexViewControl();
            }

            ctrl.Trl = this;
            return ctrl;
        }

        Control ITrlShow.Show()
        {
            // The parameterless ITrlShow form always builds a new control by passing null.
            return Show(null);
        }
    }
}

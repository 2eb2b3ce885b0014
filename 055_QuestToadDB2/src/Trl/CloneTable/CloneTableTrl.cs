/*
 * Represents one clone table as a table node. It reuses the table node's child views and builds an
 * ALTER TABLE ... DROP CLONE statement instead of a table drop.
 */
using System;
using Quest.Toad.Merrill;
using Quest.Toad.Db;
using Quest.Toad.Trl;


namespace Quest.Toad.DB2.Trl.CloneTable
{
	public class CloneTableTrl : Table.TableTrl
	{
		public CloneTableTrl(string trl, IConnection conn) : base(trl, conn){}
		/// <summary>
		/// Each flag is true only when its argument equals the literal \RACTrue or \CACTrue
		/// exactly. Any other value, including null, counts as false, and each of the four
		/// combinations picks its own image index. For example, rac = \RACTrue with cac = null sets
		/// RACActivated true, CACActivated false and image 772.
		/// </summary>
		public CloneTableTrl(string trl, string rac, string cac, IConnection conn) : base(trl, conn) 
		{
			if (rac == @"\RACTrue" && cac == @"\CACTrue")
			{
				RACActivated = true;
				CACActivated = true;
				ImageIndex = 773;
			}
			else if (rac != @"\RACTrue" && cac == @"\CACTrue")
			{
				RACActivated = false;
				CACActivated = true;
				ImageIndex = 771;
			}
			else if (rac == @"\RACTrue" && cac != @"\CACTrue")
			{
				RACActivated = true;
				CACActivated = false;
				ImageIndex = 772;
			}
			else
			{
				RACActivated = false;
				CACActivated = false;
				ImageIndex = 111;
			}
		}
        
        protected internal override TrlCollection CreateTlrCollection()
		{
			// Each child view sits under this node's location with a fixed suffix. Script history
			// gets the bare location.
			TrlCollection collection = new TrlCollection(new ITrl[] {
     			Table.TableTrl.TableColumnsTrl(this.Location + "/COLUMNS", this.Connection, Description),
     			Table.TableTrl.TableDataTrl(this.Location + "/DATA", this.Connection, Description),
     			Table.TableTrl.TablePropertiesTrl(this.Location + "/PROPERTIES", this.Connection, Description),
     			Table.TableTrl.TableAliasesTrl(this.Location + "/ALIASES", this.Connection, Description),
     			Table.TableTrl.TableViewsTrl(this.Location + "/VIEWS", this.Connection, Description),
          		new Table.TableDependencyTrl(this.Location + "/DEPENDENCY", this.Connection),
     			Table.TableTrl.TablePrivilegesTrl(this.Location + "/GRANTS", this.Connection, Description),
     			DB2ScriptTrl.GetScriptHistoryTrl(this.Location, this.Connection) 
     	    });
			return collection;
		}

		// DROP {TABLE table-name|CLONE table-name}
		public override string GetDropSql(Object options)
		{
			BaseSqlTrl trl = (BaseSqlTrl)GetPropertyTrl();
			// The table name comes from the property query, so the drop needs exactly one property
			// row. With none or several, null is returned.
			if (trl == null || trl.FastTable.Rows.Count != 1)
				return null;

			string tbname = (string)trl.FastTable.Rows[0]["TBNAME"];
			// For schema S and table T, this gives ALTER TABLE, then S and T each passed through
			// DoubleQuote, then DROP CLONE, the statement terminator and a newline.
			return String.Format("ALTER TABLE {0}.{1} DROP CLONE{2}", 
				DB2TrlParser.DoubleQuote(Parser.Schema), 
				DB2TrlParser.DoubleQuote(tbname), 
				DB2Settings.Instance.StatementTerminator + Environment.NewLine);
		}
	}
}

/*
 * Builds a DB2 constraint node from a parsed CONSTRAINT element, whether it is declared on a
 * column or on a table. ReadSQLObjectType maps the parsed type attribute to a constraint kind.
 * ReadNodeId places the constraint under its table and names it, making up a name when the script
 * gives none. ProcessStatementImpl hands the created node to FillNode, which copies key columns,
 * foreign key references or check text, and the constraint attributes. ParentNodeId, set by the
 * constructor, steers each step: when it is a column, the constraint belongs to that column's
 * table and that column is its key.
 */
using System;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
	public class ConstraintAdapter : BaseStatementAdapter<CNS2Constraint_UDB>
	{
		
		public ConstraintAdapter(NodeId parentNodeId)
		{
			ParentNodeId = parentNodeId;
		}

		public override SQLObject ReadSQLObjectType()
		{
			if (ParseInfo == null)
			{
				throw new ArgumentNullException("ParseInfo", @"No ParseInfo to read. Pleade specify ParseInfo or valid script.");
			}

			//PI::STATEMENT > CREATE_CONSTRAINT> CONSTRAINT/@type

			var constrType = ParseInfo.GetAttributeValue("type");

			// Any type value other than the four listed, including a missing one, falls through to
			// the unclassifiable kind.
			switch (constrType)
			{
				case "primary_key":
					return SQLObject.DB2_PRIMARY_KEY;
				case "unique":
					return SQLObject.DB2_UNIQUE_CNSTRT;
				case "check":
					return SQLObject.DB2_CHECK_CNSTRT;
				case "foreign_key":
					return SQLObject.DB2_FOREIGN_KEY;
			}

			return SQLObject.DB2_UNCLASSIFIABLE_CNSTRT;
			

		}
		public override NodeId ReadNodeId()
		{
			if (ParseInfo == null)
			{
                throw new ArgumentNullException("ParseInfo", @"No ParseInfo to read. Please specify ParseInfo or valid script.");
			}

			SQLObject objType = ReadSQLObjectType();
			
			PiItem piName = ParseInfo.SelectSingleItem(".//QNAME[1]");			
				
			// A column-level constraint hangs off the table, so a column parent is replaced by its
			// own parent.
			NodeId parent = ParentNodeId.Type == SQLObject.DB2_COLUMN ? ParentNodeId.Parent : ParentNodeId;
			
			string cnstrName = ReadConstraintName();


			// When the QNAME yields an id, that id is kept but renamed to the resolved name;
			// otherwise a new id is built from parent, name and type.
			var id = piName.ReadNodeId(objType, parent) ;
			if (id == null)
			{
				id = NodeId.Create(parent, cnstrName, objType);
			}
			else
			{
				
				id = id.GetRenamed(cnstrName);
			}
			return id;
		}

		private string ReadConstraintName()
		{
			string cnstrName = ParseInfo.SelectSingleItem("QNAME/@value").Value.WithDefault(null);
			// A missing or empty QNAME value triggers a generated name.
			if (string.IsNullOrEmpty(cnstrName))
			{
				//generate constraint name
				cnstrName = MakeupConstraintName(ReadSQLObjectType());
			}
			return cnstrName;
		}

		
		/// <summary>
		/// Builds "prefix_table_column": a primary key on column C of table T gives "PK_T_C". For a
		/// table-level constraint the column part is the first listed column, or a random
		/// non-negative integer when no column list is given.
		/// </summary>
		private string MakeupConstraintName(SQLObject constraintType)
		{
			var pfx = string.Empty;

			switch (constraintType)
			{
				case SQLObject.DB2_PRIMARY_KEY:
					pfx = "PK";
					break;
				case SQLObject.DB2_UNIQUE_CNSTRT:
					pfx = "UN";
					break;
				case SQLObject.DB2_CHECK_CNSTRT:
					pfx = "CH";
					break;
				case SQLObject.DB2_FOREIGN_KEY:
					pfx = "FK";
					break;
				default:
					pfx = "CT";
					break;
			}

			//column name
			var part2 = ParentNodeId.Type != SQLObject.DB2_COLUMN ?
				ParseInfo.SelectSingleItem("./COLUMN_LIST/COLUMN/QNAME/@value").Value.WithDefault(null) ?? new Random().Next().ToString()
				: ParentNodeId.Name;
			
			NodeId parentId = ParentNodeId.Type == SQLObject.DB2_COLUMN ? ParentNodeId.Parent : ParentNodeId;

			return string.Format("{0}_{1}_{2}", pfx, parentId.Name, part2);
		}		
		protected void FillNode(CNS2Constraint_UDB constraint)
		{
			if (constraint == null)
			{
				throw new ArgumentNullException("constraint", "constraint to fill cannot be null");
			}
			
			//column list (keycols)
			if (ParentNodeId.Type == SQLObject.DB2_COLUMN)
			{
				// A column-level constraint keys on the parent column alone, and the Contains
				// check keeps that column from being added twice.
				if (!constraint.KeyColumns.Contains(ParentNodeId.Name))
				{
					constraint.KeyColumns.Add(ParentNodeId.Name);
				}
			}
			else if (ParseInfo.SelectSingleItem("./COLUMN_LIST").ElementExists())
			{
				// A table-level column list replaces the existing key columns rather than
				// extending them.
				constraint.KeyColumns.Clear();
				constraint.KeyColumns.AddRange(
					ParseInfo.SelectItems("./COLUMN_LIST/COLUMN/QNAME/@value").Select(pi => pi.Value));
			}
			
			switch (constraint.ItemType)
			{
				case SQLObject.DB2_FOREIGN_KEY:
					// Reference data is read only when a REFERENCES element exists; otherwise the
					// foreign key's existing reference table, columns and actions stay as they
					// are.
					if (ParseInfo.SelectSingleItem("REFERENCES").ElementExists())
					{
                        NodeId refTable = ParseInfo.SelectSingleItem("REFERENCES/QNAME").ReadNodeId(SQLObject.DB2_TABLE);

                        refTable = Context.EnsureSchema(refTable, constraint.RealFullID);
                        constraint.RefTable = refTable;
                        
                        constraint.RefColumns.Clear();
                        constraint.RefColumns.AddRange(ParseInfo.SelectItems("REFERENCES/COLUMN_LIST/COLUMN/QNAME/@value").Select(pi => pi.Value)
						);
						                                          
						// ON DELETE is checked as CASCADE, then RESTRICT, then SET NULL, and falls
						// back to NO ACTION when none is present; ON UPDATE only tells RESTRICT
						// apart from NO ACTION.
						constraint.OnDelete = ParseInfo.SelectSingleItem("REFERENCES/ON_DELETE/CASCADE").ElementExists() ?
							CNS2Constraint.DB2FKeyAction.DELETE_CASCADE
							: ParseInfo.SelectSingleItem("REFERENCES/ON_DELETE/RESTRICT").ElementExists() ?
							CNS2Constraint.DB2FKeyAction.DELETE_RESTRICT
							: ParseInfo.SelectSingleItem("REFERENCES/ON_DELETE/SET_NULL").ElementExists() ?
							CNS2Constraint.DB2FKeyAction.DELETE_SET_NULL
							: CNS2Constraint.DB2FKeyAction.DELETE_NO_ACTION;
						
						constraint.OnUpdate = ParseInfo.SelectSingleItem("REFERENCES/ON_UPDATE/RESTRICT").ElementExists() ?
							CNS2Constraint.DB2FKeyAction.UPDATE_RESTRICT
							: CNS2Constraint.DB2FKeyAction.UPDATE_NO_ACTION;

					}
					break;
				
				case SQLObject.DB2_CHECK_CNSTRT:
					constraint.CheckText = ParseInfo.SelectSingleItem("EXPR").SqlText.WithDefault(constraint.CheckText);
					break;
			}

			
			// Each attribute is read with the node's current value passed as the fallback, so an
			// attribute that the script leaves out keeps whatever value the node already holds.
			constraint.Enforced = ParseInfo.SelectSingleItem("CONSTRAINT_ATTRIBUTES/ENFORCED/@value").Value.ToBool(constraint.Enforced);
			constraint.Trusted = ParseInfo.SelectSingleItem("CONSTRAINT_ATTRIBUTES/TRUSTED/@value").Value.ToBool(constraint.Trusted);
			constraint.Optimized = ParseInfo.SelectSingleItem("CONSTRAINT_ATTRIBUTES/ENABLE_QUERY_OPTIMIZATION/@value").Value.ToBool(constraint.Optimized);
           
		}

		protected override void OnAfterNodeCreated(CNS2Constraint_UDB node)
		{
			SetDefaults(node);
		}

		/// <summary>
		/// Enforced, trusted and query optimization are all set to true here, and FillNode changes
		/// them only where the script states the attribute.
		/// </summary>
		public void SetDefaults(CNS2Constraint_UDB node)
		{
			//default for constr_attributes
			node.Enforced = true;
			node.Trusted = true;
			node.Optimized = true;
		}

        protected override void ProcessStatementImpl()
        {
			FillNode(Node);
        }
	}
}

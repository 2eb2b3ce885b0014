/*
 * Fills a DB2 cursor type node, recording whether it is anchored and which object supplies its row
 * shape. It acts only when the TYPE_SPEC is a cursor variable or carries a CURSOR token.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
	public class CreateCursorTypeAdapter : BaseStatementAdapter<CNS2CursorType>
	{
		protected override void ProcessStatementImpl()
		{
			 FillNode(Node);
		}
		
		private void FillNode(CNS2CursorType node)
		{
			if (node == null)
			{
              throw new ArgumentNullException("node is null");
			}
			
			if(ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/@cat='cursor_variable'").Value.ToBool() || ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TOKEN/@value='CURSOR'").Value.ToBool())
			{
				if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/QNAME").ElementExists())
				{
					// A named row type is recorded first, and an anchor handled below may replace
					// it.
					NodeId baseObject_name = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/QNAME").ReadNodeId(SQLObject.DB2_ROW_TYPE);
					if (baseObject_name != null)
					{
						node.BaseObject = baseObject_name;
					}
				}

				if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR").ElementExists())
				{
					node.Anchored = true;

					// For ANCHOR ROW the name is tried as a table, then as a view, then as a row
					// type. The first of these found in Context.Database becomes BaseObject; if
					// none is found, BaseObject keeps any value set earlier.
					if(ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/TOKEN/@value='ROW'").Value.ToBool())
					{
						NodeId base_n = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2_TABLE);

						var base_n_exists = Context.Database.FindNode(base_n) as CNSNode;
						if(base_n_exists == null)
						{
							base_n = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2_VIEW);
							base_n_exists = Context.Database.FindNode(base_n) as CNSNode;
							if(base_n_exists == null)
							{
								base_n = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2_ROW_TYPE);
								base_n_exists = Context.Database.FindNode(base_n) as CNSNode;
								if(base_n_exists != null)
								{
									node.BaseObject = base_n;                    
									return;
								}
							}
							else
							{
								node.BaseObject = base_n;                    
								return;
							}
						}
						else
						{
							node.BaseObject = base_n;                    
							return;
						}
					}
					else
					{
						// Without ROW the anchor is resolved as a generic relation and used
						// without any database lookup.
						NodeId base_n = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2_RELATION);
						if (base_n != null)
						{
							node.BaseObject = base_n;
							return;
						}
					}
				}
				else
				{
					// With no anchor the type is marked unanchored, and any BaseObject taken from
					// the QNAME above stays.
					node.Anchored = false;
				}
			}
		}
		
		public override SQLObject ReadSQLObjectType()
		{
			return SQLObject.DB2_CURSOR_TYPE;
		}
	}
}

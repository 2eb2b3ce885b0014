/*
 * Generates DB2 DDL for a compared pair of security label components of type ARRAY, SET or TREE.
 * ScriptCreate writes the whole element list in the syntax for the target's type. ScriptAlter only
 * adds elements, turning the difference between source and target into ADD ELEMENT statements
 * whose placement clause depends on the type. The alter path returns an empty string when either
 * compared node is missing or phantom. Both paths append a comment after the statements:
 * ScriptAlter only when the remark changed, ScriptCreate always.
 */
using System.Data;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml.Linq;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;


namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2PairSecurityLabelComponent : CNS2TopPair
    {
		public override string ScriptAlter(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			// Alter needs both compared nodes; with either missing nothing is written.
			if (NodeFirst == null || NodeSecond == null)
				return string.Empty;

			CNS2SecurityLabelComponent_UDB oAsSource = (CNS2SecurityLabelComponent_UDB)GetSource(iSB.Direction);
			CNS2SecurityLabelComponent_UDB oAsTarget = (CNS2SecurityLabelComponent_UDB)GetTarget(iSB.Direction);

			// A phantom object on either side produces no alter statements.
			if (oAsSource.Phantom || oAsTarget.Phantom)
				return string.Empty;

			switch(oAsTarget.Type)
			{
				case CNS2SecurityLabelComponent_UDB.TypeInd.TREE:
					// Each step maps an element to add to a list whose first entry is its parent,
					// or null for a new root, and whose remaining entries are the elements it is
					// placed over. The steps are written in reverse of the order returned.
					var altSteps = CNS2SecurityLabelComponent_UDB.Element.GetStepsForAlter(oAsSource.ElementsTree, oAsTarget.ElementsTree);
					var altStmtList = new List<string>(altSteps.Count);
					foreach (var item in altSteps.Reverse())
					{
						string stmt = $"ALTER SECURITY LABEL COMPONENT {oAsTarget.NameQuoted}\r\n  ADD ELEMENT '{item.Key}' ";
						if (item.Value[0] == null)
						{
							stmt += "ROOT";
						}
						else
						{
							stmt += $"UNDER {item.Value[0].QuoteSingle()}";
							if (item.Value.Count > 1)
							{
								// Example: key 'X' with list 'A','B','C' gives ADD ELEMENT 'X'
								// UNDER 'A' OVER 'B', 'C'; a list of one entry gives only the
								// UNDER clause.
								stmt += $" OVER {string.Join(", ", item.Value.Where((s, i) => i > 0).Select(s => s.QuoteSingle()).ToArray())}";
							}
						}
						altStmtList.Add(stmt + this.StatementDelimiter);
					}
					foreach (var item in altStmtList)
					{
						iSB.AppendFormat(null, item);
					}
					break;
				case CNS2SecurityLabelComponent_UDB.TypeInd.ARRAY:
					// For arrays, position matters: the source's Altering map gives, for each
					// element, a neighbour at index 0 to place it AFTER, or else one at index 1 to
					// place it BEFORE. The keys are replayed in reverse order.
					var altElements = new List<string>();
					altElements.AddRange(oAsSource.Altering.Keys);
					altElements.Reverse();
					foreach (string item in altElements)
					{
						// The element name also serves as the block key for this statement.
						iSB.AppendFormat(item, $"ALTER SECURITY LABEL COMPONENT {oAsTarget.NameQuoted}\r\n  ADD ELEMENT '{item}' ");
						if (oAsSource.Altering[item][0] != null)
							iSB.AppendFormat(null, "\r\n  AFTER {0}", oAsSource.Altering[item][0].QuoteSingle());
						else
							iSB.AppendFormat(null, "\r\n  BEFORE {0}", oAsSource.Altering[item][1].QuoteSingle());
						iSB.AppendFormat(null, this.StatementDelimiter);
					}
					break;
				case CNS2SecurityLabelComponent_UDB.TypeInd.SET:
					// Sets have no order, so each target element missing from the source gets a
					// plain ADD ELEMENT; elements found only in the source produce nothing.
					foreach (string item in oAsTarget.Elements)
					{
						if (!oAsSource.Elements.Contains(item))
						{
							iSB.AppendFormat(item, $"ALTER SECURITY LABEL COMPONENT {oAsTarget.NameQuoted}\r\n  ADD ELEMENT '{item}' ");
							iSB.AppendFormat(null, this.StatementDelimiter);
						}
					}
					break;
			}

			if (NonEqualRemarks())
				iSB.Append(PrintComment(iSB));

			return iSB.BuiltScript;
		}
		 
		public override string ScriptCreate(IScriptBuilder iSB)
		{
			iSB.InitBuilder();

			CNS2SecurityLabelComponent_UDB oAsTarget = (CNS2SecurityLabelComponent_UDB)GetTarget(iSB.Direction);
			if (oAsTarget == null)
				return String.Empty;

			iSB.Append($"CREATE SECURITY LABEL COMPONENT {oAsTarget.NameQuoted}\r\n  ");
			
			switch (oAsTarget.Type)
			{
				// ARRAY and SET differ only in their brackets, [..] versus {..}, with
				// single-quoted elements separated by commas without spaces.
				case CNS2SecurityLabelComponent_UDB.TypeInd.ARRAY:
					iSB.Append("ARRAY [");
					for (int i = 0; i < oAsTarget.Elements.Count; i++)
					{
						if (i > 0)
							iSB.Append(",");
						iSB.Append(oAsTarget.Elements[i].QuoteSingle());
					}
					iSB.Append("]");
					break;
				case CNS2SecurityLabelComponent_UDB.TypeInd.SET:
					iSB.Append("SET {");
					for (int i = 0; i < oAsTarget.Elements.Count; i++)
					{
						if (i > 0)
							iSB.Append(",");
						iSB.Append(oAsTarget.Elements[i].QuoteSingle());
					}
					iSB.Append("}");
					break;
				case CNS2SecurityLabelComponent_UDB.TypeInd.TREE:
					iSB.Append($"TREE (");
					// The comma logic expects the root first, because only elements with a parent
					// get a leading comma. Example: 'TOP' ROOT, then ,'MID' UNDER 'TOP'.
					foreach (CNS2SecurityLabelComponent_UDB.Element item in oAsTarget.GetOrderedElements())
					{
						if (item.Parent == null)
							iSB.AppendFormat(null, "\r\n    {0} ROOT", item.Item.QuoteSingle());
						else
							iSB.AppendFormat(null, ",\r\n    {0} UNDER {1}", item.Item.QuoteSingle(), item.Parent.QuoteSingle());
					}
					iSB.Append("\r\n    )");
					break;
			}

			iSB.Append(this.StatementDelimiter);
			iSB.Append(PrintComment(iSB));

			// do not script permissions if running as part of create script
			if (iSB.GenerationMode != ScriptGenerationMode.CreateDatabase)
				ScriptPermissions(iSB, true, false);

			return iSB.BuiltScript;
		}

		public override ICNSItemsList GetItems()
		{
			ICNSItemsList _Items = base.GetItems();
			// Permissions appear as child items only when the merged-security-objects option is
			// off; references are always added.
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_MergedSecurityObjects))
				_Items.Add(Permissions);
			_Items.Add(ReferencesTo);
			_Items.Add(ReferencedBy);
			return _Items;
		}

		public override SQLObject ItemType
		{
			get { return SQLObject.CNSSecurityLabelComponent; }
		}
	}
}

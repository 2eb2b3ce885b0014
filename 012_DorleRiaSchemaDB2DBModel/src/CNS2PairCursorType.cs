/*
 * Builds DB2 scripts that create, alter or drop a cursor type held as a pair of compared nodes,
 * and gathers the sync messages for it. Inside a module, the create and drop scripts are ALTER
 * MODULE statements; elsewhere creation is CREATE TYPE or CREATE OR REPLACE TYPE, and dropping is
 * left to the base class. Alter falls back to the base recreate path unless the compare status is
 * Duplicated; only then does it script just the comment and permission changes. Sync messages flag
 * schema names longer than eight characters and, for pairs where both servers are UDB, walk the
 * source's referencing objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel

{
	public class CNS2PairCursorType : CNS2TopPair<CNS2CursorType, CNSPair>
	{
		/// <summary>
		/// The names of these values, via ToString, are the section keys passed to the script
		/// builder.
		/// </summary>
		private enum BlockInd
		{
			SetSQLID,
			SetSchema,
			CursorType,
			Comment,
			ResetSQLID,
			ResetSchema
		}

		protected override string ScriptCreate_UDB(IScriptBuilder iSB)
		{
			// The builder is reset before anything is appended; with no target the result is an
			// empty string.
			iSB.InitBuilder();
			CNS2CursorType target = GetTarget(iSB.Direction);
			if (target == null)
			{
				return string.Empty;
			}
			string schemaName = target.FullID.SchemaName;
			string text;
			if (Parent.ItemType == SQLObject.type_module)
			{
				// The type is added to the module, or published when Published is set; the module
				// name is qualified with the target's schema.
				text = string.Format("ALTER MODULE {0}\r\n  {1} TYPE {2} AS", ((CNS2Node)target.Parent).ScriptFullName(schemaName), (!target.Published) ? "ADD" : "PUBLISH", target.NameQuoted);
			}
			else if (MeetsRequirementsForUsingCreateOrReplace(iSB))
			{
				text = string.Format("CREATE OR REPLACE TYPE {0}\r\n  AS", target.ScriptFullName(schemaName));
			}
			else
			{
				text = string.Format("CREATE TYPE {0}\r\n  AS", target.ScriptFullName(schemaName));
			}
			// A non-anchored base gives "AS <name> CURSOR", an anchored one whose GlobalVarType is
			// "Row" gives "AS ANCHOR <name> CURSOR", and any other anchored one gives "AS ANCHOR
			// ROW <name> CURSOR".
			if (target.BaseObject != null && !string.IsNullOrEmpty(target.BaseObject.Name))
			{
				string quotedName = string.Empty;
				if (target.BaseObject != null)
				{
					quotedName = Quote(target.BaseObject);
				}
				text += " ";
				if (!target.Anchored)
				{
					text += quotedName;
				}
				else
				{
					text += "ANCHOR ";
					if (target.GlobalVarType == "Row")
					{
						text += quotedName;
					}
					else
					{
						text = text + "ROW " + quotedName;
					}
				}
			}
			text = text + " CURSOR" + StatementDelimiter;
			iSB.AppendFormat(BlockInd.CursorType.ToString(), text);
			iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
			return iSB.BuiltScript;
		}

		public override string ScriptAlter(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			if (NodeFirst == null || NodeSecond == null)
			{
				return string.Empty;
			}
			// This is true for every status except Duplicated, so comment and permission-only
			// changes are scripted just for Duplicated pairs.
			if (RecreateNeedToAlter(iSB.Direction))
			{
				return base.ScriptAlter(iSB);
			}
			if (NonEqualRemarks())
			{
				iSB.Append(PrintComment(iSB));
			}
			if (NonEqualPermissions())
			{
				ScriptPermissions(iSB, false, true);
			}
			return iSB.BuiltScript;
		}

		public override string ScriptDrop(IScriptBuilder iSB)
		{
			// Types outside a module are dropped by the base implementation.
			if (Parent.ItemType != SQLObject.type_module)
			{
				return base.ScriptDrop(iSB);
			}
			CNS2Node source = GetSource(iSB.Direction);
			// Without a source or its parent schema, no drop statement is produced.
			if (source == null || source.ParentSchema == null)
			{
				return string.Empty;
			}
			iSB.AppendFormat(null, "ALTER MODULE {0}\r\n  DROP TYPE {1}{2}", ((CNS2Node)source.Parent).ScriptFullName(), ((CNS2CursorType)source).NameQuoted, StatementDelimiter);
			return iSB.BuiltScript;
		}

		public override bool RecreateNeedToAlter(bool bDirection)
		{
			if (GetCompareStatusForRecreate() == CompareStatus.Duplicated)
			{
				return false;
			}
			return true;
		}

		public override SQLObject ItemType => SQLObject.type_globalvar;

		public override CompareStatus GetCompareStatusForRecreate()
		{
			// Besides returning the base status, this stores it in CompareStatus, so calling
			// RecreateNeedToAlter also updates the pair's status.
			return CompareStatus = base.GetCompareStatusForRecreate();
		}

		public override ICNSItemsList GetItems()
		{
			// ReferencedBy is added as one more child item; this relies on the returned list also
			// implementing IList.
			ICNSItemsList items = base.GetItems();
			((IList)items).Add(ReferencedBy);
			return items;
		}

		protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
		{
			base.AddSyncMessages(bDirection, lMessages);
			CNS2CursorType target = GetTarget(bDirection);
			try
			{
				if (target != null)
				{
					ICNSNode sourceSchema = GetSourceSchema(bDirection);
					// Exceptions in this check are swallowed, so the remaining messages are still
					// gathered.
					if (sourceSchema != null && ((INamedObject)sourceSchema).Name.Length > 8)
					{
						lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Type_CanNotCreate_SchemaNameTooLong, new[]
						{
							PLHelper.Switcher.GetTypeName(target.ItemType),
							target.Name,
							((INamedObject)GetSourceSchema(bDirection)).Name.TrimEnd()
						}));
					}
				}
			}
			catch (Exception)
			{
			}
			CNSPair.PairServerTypeInd pairServerTypeInd = base.PairServType;
			// The referencing-object list is built only when both servers are UDB.
			if (pairServerTypeInd != CNSPair.PairServerTypeInd.BothUDB)
			{
				return;
			}
			CNS2CursorType source = GetSource(bDirection);
			CNS2CursorType target2 = GetTarget(bDirection);
			try
			{
				// An empty ReferencedBy ends the method with nothing built.
				if (source == null || target2 == null || !source.ReferencedBy.Any())
				{
					return;
				}
				StringBuilder b = new StringBuilder();
				int listedCount = 0;
				foreach (ICNSNode item in source.ReferencedBy)
				{
					b.Append(item.FullID);
					b.Append(", ");
					// Stops after 12 entries and ends the list with "..". listedCount is tested before it
					// is incremented, so it reaches 11 before the test is true.
					if (listedCount++ > 10)
					{
						CNSTextHelper.TrimEndCommas(b);
						b.Append("..");
						break;
					}
				}
				// The trailing comma is removed and the list is closed with a period.
				CNSTextHelper.TrimEndCommas(b);
				b.Append(".");
			}
			catch (Exception)
			{
			}
		}
	}
}

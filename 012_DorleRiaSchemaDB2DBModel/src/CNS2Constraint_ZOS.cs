using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// An interface to manipulate with constraint on a DB2 z/OS.
	/// </summary>
	/// <remarks>
	/// Constraint is a restriction on allowed data in a table. They may be depended on each other.
	/// </remarks>
	public class CNS2Constraint_ZOS : CNS2Constraint
	{
		#region Text Parsing

		internal override bool HasTextOrBody
		{
			get
			{
				return this.ItemType == SQLObject.C85_CheckConstraint;
			}
		}

		#endregion
		/// <summary>
		/// Generated index for ZOS constraints
		/// </summary>
		[PropertyCompare()]
		public CNS2Index_ZOS GeneratedIndex { get; private set; }
		/// <summary>
		/// Generates an index for ZOS constraints,
		/// </summary>
		public void GenerateIndex()
		{
			// Only primary keys and unique constraints get an index; any other type throws before
			// the previous index is disposed.
			switch (this.ItemType)
			{
				case SQLObject.C82_PrimaryKey:
				case SQLObject.C83_UniqueConstraint:
					break;
				default:
					throw new ApplicationExceptionCNS2("Exc_ConstrWrongTypeForGenIdx");
			}

			if (this.GeneratedIndex != null)
			{
				this.GeneratedIndex.Dispose();
			}
			// Matches the run of double quotes at the very start of a name, after any leading
			// whitespace.
			var regexStartQuotes = new Regex("(?<=\\A\\s*)\"+", RegexOptions.Compiled);
			// Compare shows fake differences for schemas of DB2 zOS object types
			bool isIdxNameQuoted = false;
			Match mostyQuotedMatch = regexStartQuotes.Match(this.RealFullID.Owner);
			// If the schema is completely quoted with "" and starts from ""
			// we need to quote the index name, otherwise it will be normalized and won't be recognized as a reserved word
			if (mostyQuotedMatch.Success && mostyQuotedMatch.Length % 2 == 1)
			{
				// Index will have the same name as schema, so we need to quote it
				isIdxNameQuoted = true;
			}
			if (!isIdxNameQuoted)
			{
				mostyQuotedMatch = regexStartQuotes.Match(this.RealFullID.Owner);
				if (mostyQuotedMatch.Success && mostyQuotedMatch.Length % 2 == 1)
				{
					isIdxNameQuoted = true;
				}

				// Same issue with index name
				if (!isIdxNameQuoted && !CNS2Node.IsFakeName(this.Name))
				{
					mostyQuotedMatch = regexStartQuotes.Match(this.Name);
					if (mostyQuotedMatch.Success && mostyQuotedMatch.Length % 2 == 1)
					{
						isIdxNameQuoted = true;
					}
				}
			}
			#region Generation of the index name
			// The index name is built as IDX_, then the unquoted table or parent name and an
			// underscore, then the constraint name or a PK or UK suffix.
			this.Index.Name = "IDX_";

			if (this.Table.Name != null)
				this.Index.Name += CNS2Loader.UnQuote(this.Table.Name) + "_";
			else if (this.Parent != null)
				this.Index.Name += CNS2Loader.UnQuote(this.Parent.Name) + "_";

			if (!CNS2Node.IsFakeName(this.Name))
			{
				this.Index.Name += CNS2Loader.UnQuote(this.Name);
			}
			else
			{
				if (this.ItemType == SQLObject.C82_PrimaryKey)
				{
					this.Index.Name += "PK";
				}
				else if (this.Parent is CNS2NodeWithConstraints)
				{
					// Unnamed unique keys get the current count of unique constraints under the
					// parent, so with three present the suffix is UK3.
					int count = this.Parent.ChildNodes.GetItems(SQLObject.C83_UniqueConstraint).Count();
					this.Index.Name += "UK" + count;
				}
				else
				{
					this.Index.Name += "UK";
				}
			}
			// The length is capped at 126 characters before the quotes are added, so a quoted name
			// can reach 128.
			if (this.Index.Name.Length > 126)
				this.Index.Name = this.Index.Name.Remove(126, this.Index.Name.Length - 126);

			if (isIdxNameQuoted)
				this.Index.Name = string.Format("\"{0}\"", this.Index.Name);
			#endregion

			// The new index is created under the parent of the constraint's real ID, with the name
			// built above.
			this.GeneratedIndex = (CNS2Index_ZOS)ParentDatabase.CreateNode(NodeId.Create(this.RealFullID.Parent, this.Index.Name, SQLObject.C43_DB2ZOSIndex));

			if (this.ParentSchema != null)
				this.GeneratedIndex.Parent = this.ParentSchema;

			this.GeneratedIndex.Table = this.FullID.Parent;

			this.GeneratedIndex.IndexedColumns.Clear();
			// Columns keep the key order with default ordering, so the generated index matches the
			// key column for column.
			foreach (string col in this.KeyColumns)
				this.GeneratedIndex.AddColumn(col, CNS2Index.OrderInd.Default, false, false);

			this.GeneratedIndex.Type = CNS2Index.TypeInd.UNIQUE;
			this.GeneratedIndex.ZeroPartition.PhysAttrs = new DB2ZOSPhysAttrs(this.GeneratedIndex.RootManager);
			this.GeneratedIndex.ZeroPartition.PhysAttrs.FreePage = 0;
			this.GeneratedIndex.ZeroPartition.PhysAttrs.PCTFree = 10;
			this.GeneratedIndex.ZeroPartition.PhysAttrs.GBPCache = DB2ZOSPhysAttrs.GBPCacheTypeInd.CHANGED;
			this.GeneratedIndex.Defined = true;
			this.GeneratedIndex.CloseRule = true;
			this.GeneratedIndex.Defer = false;
			this.GeneratedIndex.CanCopy = false;
			// 2 * 0x100000 is 2097152.
			this.GeneratedIndex.PieceSize = 2 * 0x100000;
		}

		#region Overriden methods
		/// <summary>
		/// The current database type DB2 ZOS.
		/// </summary>
		public override DBInd DBType
		{
			get { return DBInd.C16_MVS; }
		}
		/// <summary>
		/// It copy all attributes of current object to "succsessor" and some additional information from DDL parsing.
		/// </summary>
		/// <param name="iNodeTarget">Object to copy attributes to.</param>
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);
			CNS2Constraint_ZOS tmp = iNodeTarget as CNS2Constraint_ZOS;

			if (tmp == null)
				throw new ArgumentException("Wrong type.", "iNodeTarget");

			if (this.GeneratedIndex != null)
			{
				// The target builds its own index first, so it gets its own name and node, and
				// only then takes this index's attributes.
				tmp.GenerateIndex();

				this.GeneratedIndex.CopyTo(tmp.GeneratedIndex);
				// The copy may have set a parent taken from this side, so the index is moved under
				// the target's own schema.
				tmp.GeneratedIndex.Parent = tmp.ParentSchema;
			}
			else
				tmp.GeneratedIndex = null;
		}
		/// <summary>
		/// It checks whether two objects are identical.
		/// </summary>
		///<param name="oTarget">Object to compare with.</param>
		///<param name="plSettings">Some settings for copmarison, it should be ignored like always.</param>
		///<returns>true if objects are indentical. False – otherwise</returns>
		public override bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
		{
			CNS2Constraint_ZOS tmp = oTarget as CNS2Constraint_ZOS;

			if (tmp == null)
				throw new ArgumentException("Wrong type.", "oTarget");

			if (!base.IsEquals(oTarget))
				return false;

			var isEqDebug = AssertConfig.SwitchOn;
			return true;
		}
		#endregion
		/// <summary>
		///If generated index is not null, we need to reset the Index name.
		/// </summary>
		public override void CheckProperties(List<string> lMessages)
		{
			base.CheckProperties(lMessages);
			if (this.GeneratedIndex != null)
			{
				// Once an index has been generated, the Index name is cleared so that only
				// GeneratedIndex is left to describe the index.
				this.Index.SetNull();
			}
		}
	}
}

/*
 * Models one DB2 grant: the permissions a grantor gives a grantee on one target object, kept per
 * privilege type and per column with a flag for the grant option. AddPermission builds the
 * permission set from single-character flags, and NeedAlterTo compares it with another grant that
 * has the same key. The Script overloads turn it into GRANT or REVOKE statements. ScriptAlter and
 * ScriptMerge pair the privilege types of two grants and pass the chosen sets to the private
 * Script methods, which write statements into blocks keyed by BlockInd names. The static
 * CNSScript.CurrentSchema is read and updated during scripting, so a SET SCHEMA is written only
 * when the grantor differs from the last one scripted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	public class Grant : CNS2Node, IComparable<Grant>
	{
		private readonly CNS2GrantHolder _grantee;
		/// <summary>
		/// Maps privilege type to column name to grant-option flag. The two-argument AddPermission
		/// stores the empty column name, and the scripter writes that entry as a privilege with no
		/// column list.
		/// </summary>
		private readonly IDictionary<DB2PermissionType, IDictionary<string, bool>> _specificPermission = new Dictionary<DB2PermissionType, IDictionary<string, bool>>();
		private NodeId _nodeId;
		public Grant() { }

		public override string Name
		{
			get
			{
				var nodeId = FullID;
				return nodeId.Name + "=>" + nodeId.Owner;
			}
		}
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			var target = (Grant)iNodeTarget;
			// Clears the target and builds new inner dictionaries, so the two grants share no
			// permission maps after the copy.
			target._specificPermission.Clear();
			foreach (var privilegies in _specificPermission)
			{
				target._specificPermission.Add(privilegies.Key, new Dictionary<string, bool>());
				foreach (var permissions in privilegies.Value)
				{
					target._specificPermission[privilegies.Key].Add(permissions.Key, permissions.Value);
				}
			}
			base.CopyTo(iNodeTarget);
		}

		public Grant(CNS2GrantHolder grantee)
		{
			// The grantee also becomes Parent, so DBType follows the grantee's database type.
			Parent = _grantee = grantee;
		}

		public IDictionary<DB2PermissionType, IDictionary<string, bool>> SpecificPermission { get { return _specificPermission; } }

		public CNS2GrantHolder Grantee { get { return _grantee; } }
		public string Grantor { get; set; }
		public NodeId NodeId { get { return GetMapped(_nodeId, (NodeId)null); } set { _nodeId = value; } }

		public override SQLObject ItemType { get { return SQLObject.GRANT; } }
		public override DBInd DBType { get { return Parent != null ? Parent.DBType : DBInd.UDB; } }

		/// <summary>
		/// Used for ordering, ToString and the pairing check in NeedAlterTo. For example, grantor
		/// ADM gives "ADM=&gt;" followed by the grantee FullID, "=&gt;" and the NodeId.
		/// </summary>
		public string Key { get { return string.Concat(Grantor, "=>", Grantee.FullID, "=>", NodeId); } }

		public override IEnumerable<ICNSNode> ReferencesPlain
		{
			get
			{
				yield break;
			}
		}

		private bool IsZos { get { return Grantee.DBType == DBInd.ZOS; } }

		public override bool NeedAlterTo(ICNSNode newState)
		{
			var needFull = base.NeedAlterTo(newState);
			// Any base-level difference forces an alter; otherwise only the permission sets
			// decide.
			return needFull || NeedAlterTo((Grant)newState);
		}

		public bool NeedAlterTo(Grant other)
		{
			if (Key != other.Key)
				throw new ArgumentException("Grants can't be pair");

			// Flattens each entry to type name + column + flag, then sorts the strings so
			// dictionary order doesn't matter. For example, ALTERWITH on column C1 without grant
			// option becomes "ALTERWITHC1False".
			var mp =
				SpecificPermission.SelectMany(
					a => a.Value.Select(b => a.Key + b.Key + b.Value))
					.OrderBy(s => s)
					.ToList();

			var op =
				other.SpecificPermission.SelectMany(
					a => a.Value.Select(b => a.Key + b.Key + b.Value))
					.OrderBy(s => s)
					.ToList();

			var cnt = mp.Count;
			// Different entry counts already mean the sets differ.
			if (cnt != op.Count) return true;

			for (var i = 0; i < cnt; i++)
			{
				if (mp[i] != op[i]) return true;
			}
			return false;
		}

		public int CompareTo(Grant other)
		{
			return string.Compare(Key, other.Key);
		}

		public void AddPermission(DB2PermissionType privilege)
		{
			AddPermission(privilege, "Y");
		}
		public void AddPermission(DB2PermissionType privilege, string value)
		{
			AddPermission(privilege, "", value);
		}
		public void AddPermission(DB2PermissionType privilege, string column, string value)
		{
			var wGrant = false;
			// "Y" records the privilege without the grant option and "G" records it with the
			// option. Every other value returns before anything is stored.
			switch (value)
			{
				case "Y":
					break;
				case "G":
					wGrant = true;
					break;
				case "N":
				case " ":
				default:
					return;
			}

			if (!SpecificPermission.ContainsKey(privilege))
				SpecificPermission.Add(privilege, new Dictionary<string, bool>());
			var key = SpecificPermission[privilege];
			// A repeated column ORs the flag, so a grant option once seen is kept: "G" followed by
			// "Y" leaves true.
			if (key.ContainsKey(column))
				key[column] |= wGrant;
			else
				key.Add(column, wGrant);
		}

		public string Script(bool forCreate)
		{
			var sb = new ScriptBuilder();
			Script(forCreate, sb);
			return sb.BuiltScript;
		}

		public void Script(bool forCreate, IScriptBuilder iSB)
		{
			Script(SpecificPermission, forCreate, iSB);
		}

		public IEnumerable<DB2PermissionType> PermissionsForDrop()
		{
			// Yields each privilege type once, whatever its columns are.
			return SpecificPermission.Select(pair => pair.Key);
		}

		public override string ToString()
		{
			return Key;
		}

		public IScriptBuilder ScriptAlter(Grant other)
		{
			return ScriptAlter(other, new ScriptBuilder());
		}

		public IScriptBuilder ScriptMerge(Grant other)
		{
			return ScriptMerge(other, new ScriptBuilder());
		}

		public IScriptBuilder ScriptAlter(Grant other, IScriptBuilder iSB)
		{
			// When the target object changes, the old grant is revoked in full and the new one is
			// granted in full.
			if (!FullID.Equals(other.FullID))
			{
				iSB.Append(Script(false));
				iSB.Append(other.Script(true));
				return iSB;
			}

			var revoke = new Dictionary<DB2PermissionType, IDictionary<string, bool>>();
			var grant = new Dictionary<DB2PermissionType, IDictionary<string, bool>>();

			// The new state (other) is passed first, so p1 is the new side and p2 is the old one.
			// A side whose Key is None is treated as absent: old-only types are revoked and
			// new-only types are granted.
			var pairs =
			 PairCollector.CollectPairs(other.SpecificPermission, SpecificPermission, p => p.Key, (p1, p2) => new { p1, p2 });
			foreach (var grPair in pairs)
			{
				if (grPair.p1.Key == DB2PermissionType.None)
				{
					revoke.Add(grPair.p2.Key, grPair.p2.Value);
				}
				else if (grPair.p2.Key == DB2PermissionType.None)
				{
					grant.Add(grPair.p1.Key, grPair.p1.Value);
				}
				else
				{
					var inPairs = PairCollector.CollectPairs(grPair.p1.Value, grPair.p2.Value, p => p.Key,
															  (p1, p2) => new { p1, p2 });
					// If any column is missing on one side or has a different flag, the whole type
					// is revoked and granted again. For example, old {"": false} and new {"":
					// true} gives a revoke, then a grant.
					if (inPairs.Any(pair2 =>
					{
						if (pair2.p1.Key == null || pair2.p2.Key == null)
							return true;
						return pair2.p1.Value != pair2.p2.Value;
					}))
					{
						revoke.Add(grPair.p2.Key, grPair.p2.Value);
						grant.Add(grPair.p1.Key, grPair.p1.Value);
					}

				}
			}

			// Revokes are written before grants, so the regranted types are not removed
			// afterwards.
			Script(revoke, false, iSB);
			Script(grant, true, iSB);
			return iSB;
		}

		public IScriptBuilder ScriptMerge(Grant other, IScriptBuilder iSB)
		{
			if (!FullID.Equals(other.FullID))
			{
				iSB.Append(Script(false));
				iSB.Append(other.Script(true));
				return iSB;
			}

			// A merge never revokes. It grants the union of both sides, with column flags ORed:
			// old {C1: true} and new {C1: false, C2: false} give {C1: true, C2: false}.
			var grant = new Dictionary<DB2PermissionType, IDictionary<string, bool>>();
			var pairs =
			 PairCollector.CollectPairs(other.SpecificPermission, SpecificPermission, p => p.Key, (p1, p2) => new { p1, p2 });
			foreach (var grPair in pairs)
			{
				var row1 = grPair.p1;
				var row2 = grPair.p2;
				if (row1.Key == DB2PermissionType.None)
				{
					grant.Add(row2.Key, row2.Value);
				}
				else if (row2.Key == DB2PermissionType.None)
				{
					grant.Add(row1.Key, row1.Value);
				}
				else
				{
					var inPairs = PairCollector.CollectPairs(row1.Value, row2.Value, d => d.Key, (d1, d2) => new { d1, d2 });
					var dic =
						inPairs.ToDictionary(p => p.d1.Key ?? p.d2.Key,
											 p => p.d1.Value | p.d2.Value);
					grant.Add(row1.Key, dic);
				}
			}

			Script(grant, true, iSB);
			return iSB;
		}

		/// <summary>
		/// For a grant, columns flagged true go into one statement WITH GRANT OPTION and the rest
		/// into a plain GRANT. For a revoke, both maps are the same object, so every column ends up
		/// in one REVOKE.
		/// </summary>
		private void Script(IEnumerable<KeyValuePair<DB2PermissionType, IDictionary<string, bool>>> permissions, bool toGrant, IScriptBuilder iSB)
		{
			var grantPermissions = new Dictionary<DB2PermissionType, List<string>>();
			var revokePermissions = toGrant ? new Dictionary<DB2PermissionType, List<string>>() : grantPermissions;

			Action<Dictionary<DB2PermissionType, List<string>>, DB2PermissionType, string> fillDictionary =
				(dict, type, perm) =>
				{
					if (dict.ContainsKey(type))
					{
						dict[type].Add(perm);
					}
					else dict.Add(type, new List<string> { perm });
				};
			foreach (var type in permissions)
			{
				var perms = type.Value;
				foreach (var perm in perms)
				{
					var dict = perm.Value ? grantPermissions : revokePermissions;
					fillDictionary(dict, type.Key, perm.Key);
				}
			}

			Script(grantPermissions, toGrant, true, iSB);
			if (toGrant)
			{
				Script(revokePermissions, true, false, iSB);
			}
		}
		/// <summary>
		/// The names of these values are the block keys passed to the script builder, which groups
		/// the statements by kind.
		/// </summary>
		private enum BlockInd : byte
		{
			CurrentSchema = 1,
			Revoke,
			Grant,
			GrantWithGrantOption
		}
		private void Script(IDictionary<DB2PermissionType, List<string>> permissions, bool toGrant, bool withGrant, IScriptBuilder iSB)
		{
			// An empty set writes nothing, not even the schema switch.
			if (permissions.Count == 0) return;

			// CurrentSchema is shared static state. SET SCHEMA, and on z/OS also SET CURRENT
			// SQLID, is written only when the grantor differs from the last one recorded.
			if (CNSScript.CurrentSchema != Grantor)
			{
				iSB.Append(BlockInd.CurrentSchema.ToString(), "SET SCHEMA = " + Quote(Grantor) + Grantee.StatementDelimiter);
				if (IsZos)
					iSB.Append(BlockInd.CurrentSchema.ToString(), "SET CURRENT SQLID = '" + Grantor + "'" + Grantee.StatementDelimiter);

				CNSScript.CurrentSchema = Grantor;
			}

			var blockInd = new ScriptBuilder();

			blockInd.Append(toGrant ? "GRANT " : "REVOKE ");
			// ROLE and SECURITYLABEL statements carry no privilege list.
			if (NodeId.Type != SQLObject.ROLE && NodeId.Type != SQLObject.SECURITYLABEL)
			{
				var values = new List<string>();
				foreach (var permission in permissions)
				{
					// A revoke writes only the bare privilege name. A grant writes the bare name
					// when the "" entry exists, and adds a name with a quoted column list when
					// there are named columns. Entries {"", "C1"} therefore give both forms.
					var anyCol = permission.Value.Contains("");
					if (!toGrant || anyCol)
					{
						values.Add(PermissionTypeToStringClass.ToString(permission.Key, toGrant, IsZos, NodeId.Type, Connection.ServerVersion));
					}

					if (toGrant
						&&
						(!anyCol || permission.Value.Count > 1)
						)
					{
						values.Add(PermissionTypeToStringClass.ToString(permission.Key, true, IsZos, NodeId.Type, Connection.ServerVersion) + "("
								   + string.Join(", ", permission.Value.Where(s => s != "").Select(s => Quote(s)).ToArray()) + ")");
					}
				}

				blockInd.Append(string.Join(", ", values.ToArray()));
			}

			// OF is used for index, sequence and tablespace, nothing for role and security label,
			// and ON for every other type.
			switch (NodeId.Type)
			{
				case SQLObject.INDEX:
				case SQLObject.SEQUENCE:
				case SQLObject.TABLESPACE:
					blockInd.Append(" OF ");
					break;
				case SQLObject.ROLE:
				case SQLObject.SECURITYLABEL:
					break;
				default:
					blockInd.Append(" ON ");
					break;
			}
			// Writes the object clause. A GROUP named PUBLIC becomes just PUBLIC, and SYSTEM
			// becomes DATABASE outside z/OS. TABLE_OR_VIEW names NodeId.Parent. Unmapped types
			// fall back to the upper-cased enum name.
			switch (NodeId.Type)
			{
				case SQLObject.GROUP:
					if (NodeId.Name == "PUBLIC")
					{
						blockInd.Append("PUBLIC");
						break;
					}
					blockInd.Append((SqlObjectToString.ContainsKey(NodeId.Type)
										? SqlObjectToString[NodeId.Type]
										: NodeId.Type.ToString().ToUpper()) + " " + QuoteId(NodeId));
					break;
				case SQLObject.SYSTEM:
					blockInd.Append(IsZos ? "SYSTEM" : "DATABASE");
					break;
				case SQLObject.SECURITYPOLICY:
				case SQLObject.USER:
					blockInd.Append(QuoteId(NodeId));
					break;
				case SQLObject.TABLE_OR_VIEW:
					blockInd.Append(QuoteId(NodeId.Parent));
					break;
				case SQLObject.PROCEDURE:
					if (IsZos)
					{
						blockInd.Append("PROCEDURE " + QuoteId(NodeId));
						break;
					}
					blockInd.Append((SqlObjectToString.ContainsKey(NodeId.Type)
										? SqlObjectToString[NodeId.Type]
										: NodeId.Type.ToString().ToUpper()) + " " + QuoteId(NodeId));
					break;
				case SQLObject.TYPE:
					if (IsZos)
					{
						blockInd.Append("TYPE " + QuoteId(NodeId));
						break;
					}
					blockInd.Append((SqlObjectToString.ContainsKey(NodeId.Type)
						? SqlObjectToString[NodeId.Type]
						: NodeId.Type.ToString().ToUpper()) + " " + QuoteId(NodeId));
					break;
				case SQLObject.PACKAGE:
					// Owner and name are quoted separately with the grantee's Quote.
					blockInd.Append("PACKAGE " + Grantee.Quote(NodeId.Owner) + "." + Grantee.Quote(NodeId.Name));
					break;
				default:
					blockInd.Append((SqlObjectToString.ContainsKey(NodeId.Type)
										? SqlObjectToString[NodeId.Type]
										: NodeId.Type.ToString().ToUpper()) + " " + QuoteId(NodeId));

					break;
			}

			blockInd.Append(toGrant ? " TO " : " FROM ");

			// On z/OS only a ROLE grantee gets a type keyword. Elsewhere every grantee gets its
			// upper-cased item type, except the PUBLIC group.
			if (IsZos)
			{
				if (Grantee.ItemType == SQLObject.ROLE)
				{
					blockInd.Append(Grantee.ItemType.ToString().ToUpper() + " " + Grantee.NameQuoted);
				}
				else if (Grantee.Name == "PUBLIC")
				{
					blockInd.Append("PUBLIC");
				}
				else
				{
					blockInd.Append(Grantee.NameQuoted);
				}
			}
			else if (Grantee.ItemType == SQLObject.GROUP && Grantee.Name == "PUBLIC")
			{
				blockInd.Append("PUBLIC");
			}
			else
			{
				blockInd.Append(Grantee.ItemType.ToString().ToUpper() + " " + Grantee.NameQuoted);
			}

			// The option clause applies only to grants scripted with the grant-option set, never
			// to revokes.
			if (toGrant & withGrant)
			{
				switch (NodeId.Type)
				{
					case SQLObject.ROLE:
						blockInd.Append(" WITH ADMIN OPTION");
						break;
					case SQLObject.SECURITYLABEL:
						// The access level is read from the grant's full SpecificPermission, not
						// from the set being scripted: both types give ALL, ALTERWITH alone gives
						// READ, and CHANGESECLBLCOMP alone gives WRITE.
						if (SpecificPermission.ContainsKey(DB2PermissionType.ALTERWITH) &&
							SpecificPermission.ContainsKey(DB2PermissionType.CHANGESECLBLCOMP))
							blockInd.Append(" FOR ALL ACCESS");
						else if (SpecificPermission.ContainsKey(DB2PermissionType.ALTERWITH))
							blockInd.Append(" FOR READ ACCESS");
						else if (SpecificPermission.ContainsKey(DB2PermissionType.CHANGESECLBLCOMP))
							blockInd.Append(" FOR WRITE ACCESS");
						break;
					default:
						blockInd.Append(" WITH GRANT OPTION");
						break;
				}
			}

			if (!toGrant)
			{
				// Revokes on functions, procedures and XSR objects end with RESTRICT.
				if (NodeId.Type ==
					SQLObject.FUNCTION ||
					NodeId.Type ==
					SQLObject.PROCEDURE ||
					NodeId.Type ==
					SQLObject.XSROBJECT)
					blockInd.Append(" RESTRICT");
			}

			blockInd.Append(Grantee.StatementDelimiter);
			// Picks the block key from the statement kind.
			var i = !toGrant ? BlockInd.Revoke
				: withGrant ? BlockInd.GrantWithGrantOption
					: BlockInd.Grant;
			iSB.Append(i.ToString(), blockInd.BuiltScript);
		}

        /// <summary>
        /// Keywords for types whose enum name isn't written as is. Types not listed here are
        /// written as their upper-cased enum name.
        /// </summary>
        private static readonly Dictionary<SQLObject, string> SqlObjectToString = new Dictionary<SQLObject, string>
		{
			{SQLObject.TABLESPACE, "STOGROUP"},
			{SQLObject.SECURITYLABEL, "SECURITY LABEL"},
			{SQLObject.DATABASE, "DATABASE"},
			{SQLObject.TABLE_OR_VIEW, "TABLE"},
			{SQLObject.XSROBJECT, "SPECIFIC METHOD"},
			{SQLObject.FUNCTION, "SPECIFIC FUNCTION"},
			{SQLObject.PROCEDURE, "SPECIFIC PROCEDURE"},
			{SQLObject.SERVER, "SERVER"}
		};

		public static ICNSOffsetBlock_States Aaaa
		{
			get
			{
				return ICNSOffsetBlock_States.Grant;
			}
		}


		/// <summary>
		/// Scripts the grant in offset-block mode, starting from the caller's current schema. It
		/// writes the updated schema back through cs, so consecutive calls skip repeated SET SCHEMA
		/// lines. A null grant returns an empty dictionary and leaves cs as it was.
		/// </summary>
		private static Dictionary<string, string> GetBlocks(Grant grant, ref string cs)
		{
			var sb = new ScriptBuilder
			{
				GenerationMode = ScriptGenerationMode.ByOffsetBlocks,
				Blocks = new CNSOffsetBlocks()
			};
			if (grant != null)
			{
				CNSScript.CurrentSchema = cs;
				grant.Script(true, sb);
				cs = CNSScript.CurrentSchema;
			}

            // Turns the blocks into a map from block key to script text.
            return
                ((IEnumerable)sb.Blocks).Cast<DictionaryEntry>().ToDictionary(de => de.Key.ToString(), de => (string)de.Value);
		}
	}
}

/*
 * Generates DB2 DDL for a compared pair of security labels: CREATE SECURITY LABEL with its
 * components and element values, DROP SECURITY LABEL, and, through the access pairs, GRANT and
 * REVOKE SECURITY LABEL statements. The label pair registers an access collection in OnCreated,
 * and Fill populates that entry from the access collections of both compared nodes. ScriptCreate
 * then scripts the collection after the label and its permissions. Access pairs script nothing
 * when the merged-security-objects option is on outside a create-database run, unless their parent
 * pair is a user or role.
 */
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;


namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2PairSecurityLabel : CNS2TopPair
    {
		public override string ScriptCreate(IScriptBuilder iSB)
		{
			iSB.InitBuilder();

			// GetTarget picks the side by script direction; a null target means there is nothing
			// to create on that side, so an empty string is returned.
			CNS2SecurityLabel_UDB oAsTarget = (CNS2SecurityLabel_UDB)GetTarget(iSB.Direction);
			if (oAsTarget == null)
				return string.Empty;

			iSB.AppendFormat(null, "CREATE SECURITY LABEL {0}.{1}", Quote(oAsTarget.SecurityPolicy), Quote(oAsTarget.SecurityLabel));

			// cnt counts the components already written, so a comma goes before every component
			// but the first. Example: LEVEL with 'A' and DEPT with 'X','Y' give COMPONENT LEVEL
			// 'A', then a comma, then COMPONENT DEPT 'X', 'Y', each component on its own line.
			short cnt = 0;
			foreach (KeyValuePair<string, IList<string>> item in oAsTarget.GetElements())
			{
				if (cnt > 0)
					iSB.Append(", ");
				iSB.AppendFormat(null, "\r\n  COMPONENT {0} ", Quote(item.Key));

				// Element values are written as single-quoted literals and separated by commas
				// within one component.
				for (int i = 0; i < item.Value.Count; i++)
				{
					string eleVal = item.Value[i];
					if (i > 0)
						iSB.Append(", ");
					iSB.Append(eleVal.QuoteSingle());
				}

				cnt++;
			}

			iSB.Append(StatementDelimiter);

			iSB.Append(PrintComment(iSB));

			// Permissions are left out when the whole database is being scripted.
			if (iSB.GenerationMode != ScriptGenerationMode.CreateDatabase)
				ScriptPermissions(iSB, true, false);

			// Access grants for this label come last, taken from the collection filled in Fill.
			ScriptCreateCollection(iSB, SQLObject.CNSSecurityLabelAccess);

			return iSB.BuiltScript;
		}

		public override string ScriptAlter(IScriptBuilder iSB)
		{
			// Only a changed remark produces output here; no other property difference is scripted
			// as an alter.
			if (NonEqualRemarks())
				iSB.Append(PrintComment(iSB));

			return iSB.BuiltScript;
		}

		public override string ScriptDrop(IScriptBuilder iSB)
		{
			iSB.InitBuilder();

			// Drop reads the source side, so a pair whose source is missing yields an empty
			// string.
			CNS2SecurityLabel_UDB oAsSource = (CNS2SecurityLabel_UDB)GetSource(iSB.Direction);
			if (oAsSource == null)
				return string.Empty;

			iSB.Append(string.Format("DROP SECURITY LABEL {0}.{1}", Quote(oAsSource.SecurityPolicy), Quote(oAsSource.SecurityLabel)));
			iSB.Append(StatementDelimiter);
			return iSB.BuiltScript;

		}

		public override ICNSItemsList GetItems()
		{
			// Permissions are listed as child items only when the merged-security-objects option
			// is off; references in both directions are always added.
			ICNSItemsList _Items = base.GetItems();
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_MergedSecurityObjects))
				_Items.Add(Permissions);
			_Items.Add(ReferencesTo);
			_Items.Add(ReferencedBy);
			return _Items;
		}

		public override SQLObject ItemType
		{
			get { return SQLObject.CNSSecurityLabel; }
		}

		public override void OnCreated()
		{
			base.OnCreated();
			// Adds the access collection under its key; Fill and ScriptCreate both index
			// CollectionPack by this key, so this entry must exist before they run.
			CollectionPack.Add(SQLObject.CNSSecurityLabelAccess, new PairCollection(SQLObject.CNSSecurityLabelAccess));
		}

		public override void Fill()
		{
			base.Fill();
			CNS2SecurityLabel_UDB pFirst  = (CNS2SecurityLabel_UDB)NodeFirst;
			CNS2SecurityLabel_UDB pSecond = (CNS2SecurityLabel_UDB)NodeSecond;

			// Either compared node may be null, and null is then passed for that side's
			// collection; the pair type for the access items is passed as typeof.
			FillPairColl(typeof(CNS2PairSecurityLabelAccess), CollectionPack[SQLObject.CNSSecurityLabelAccess],
				pFirst == null ? null : pFirst.CollectionPack[SQLObject.CNSSecurityLabelAccess],
				pSecond == null ? null : pSecond.CollectionPack[SQLObject.CNSSecurityLabelAccess], null);
		}
	}

	public class CNS2PairSecurityLabelAccess : CNS2Pair<CNS2SecurityLabelAccess, CNSPair>
	{

		public override string ScriptCreate(IScriptBuilder iSB)
		{
			// With merged security objects on and outside a create-database run, the grant is
			// scripted only when this pair's parent is a user or role.
			if (iSB.GenerationMode != ScriptGenerationMode.CreateDatabase && RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_MergedSecurityObjects)
				&& Parent.ItemType != SQLObject.CNSUser && Parent.ItemType != SQLObject.CNSRole)
				return string.Empty;

			iSB.InitBuilder();
			CNS2SecurityLabelAccess oAsTarget = GetTarget(iSB.Direction);
			if (oAsTarget == null)
				return string.Empty;

			// The grantee kind is always written as USER and the access mode comes straight from
			// the target. Example: label P.L, grantee JOE, mode READ gives GRANT SECURITY LABEL
			// P.L TO USER JOE FOR READ ACCESS plus the delimiter, with names passed through Quote.
			iSB.AppendFormat(null, "GRANT SECURITY LABEL {0}.{1} TO {2} {3} FOR {4} ACCESS{5}",
				Quote(oAsTarget.TargetObject.Owner), Quote(oAsTarget.TargetObject.Name), "USER", Quote(oAsTarget.Grantee), 
				oAsTarget.AccessMode, StatementDelimiter);

			return iSB.BuiltScript;
		}

		public override string ScriptDrop(IScriptBuilder iSB)
		{
			// Same suppression rule as ScriptCreate, so a grant and its revoke are scripted under
			// the same parent.
			if (iSB.GenerationMode != ScriptGenerationMode.CreateDatabase && RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_MergedSecurityObjects)
				&& Parent.ItemType != SQLObject.CNSUser && Parent.ItemType != SQLObject.CNSRole)
				return string.Empty;

			iSB.InitBuilder();
			CNS2SecurityLabelAccess oAsSource = GetSource(iSB.Direction);
			if (oAsSource == null)
				return string.Empty;

			// REVOKE names only the label and grantee, with no access mode.
			iSB.AppendFormat(null, "REVOKE SECURITY LABEL {0}.{1} FROM {2} {3}{4}",
				Quote(oAsSource.TargetObject.Owner), Quote(oAsSource.TargetObject.Name), "USER", Quote(oAsSource.Grantee), 
				StatementDelimiter);

			return iSB.BuiltScript;
		}

		public override SQLObject ItemType
		{
			get { return SQLObject.CNSSecurityLabelAccess; }
		}
	}
}

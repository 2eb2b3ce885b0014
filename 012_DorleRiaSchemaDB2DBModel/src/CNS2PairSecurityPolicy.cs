/*
 * Generates DB2 DDL for a compared pair of security policies. ScriptCreate writes CREATE SECURITY
 * POLICY with its components, DB2LBACRULES and the not-authorized-write setting, then permissions.
 * When group or role authorizations are enabled, it follows these with a separate ALTER SECURITY
 * POLICY. ScriptAlter goes through recreation when RecreateNeedToAlter says so. Otherwise it
 * builds one ALTER from the differences and rolls the header back if no clause follows it.
 */
using System.Data;
using System.Linq;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;


namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2PairSecurityPolicy : CNS2TopPair
    {
		public override string ScriptCreate(IScriptBuilder iSB)
		{
			iSB.InitBuilder();

			CNS2SecurityPolicy_UDB oAsTarget = (CNS2SecurityPolicy_UDB)GetTarget(iSB.Direction);
			if (oAsTarget == null)
				return string.Empty;

			iSB.AppendFormat(null, "CREATE SECURITY POLICY {0}\r\n  COMPONENTS ", oAsTarget.NameQuoted);
			for (int i = 0; i < oAsTarget.Components.Count; i++)
			{
				if (i > 0)
					iSB.Append(", ");
				iSB.Append(Quote(oAsTarget.Components[i]));
			}
			iSB.Append("\r\n  WITH DB2LBACRULES");
			// RestrictNotAuthWriteSecLabel true writes RESTRICT, false writes OVERRIDE.
			iSB.AppendFormat(null, "\r\n  {0} NOT AUTHORIZED WRITE SECURITY LABEL", oAsTarget.RestrictNotAuthWriteSecLabel ? "RESTRICT" : "OVERRIDE");
			iSB.Append(StatementDelimiter);

			iSB.Append(PrintComment(iSB));

			if (iSB.GenerationMode != ScriptGenerationMode.CreateDatabase)
				ScriptPermissions(iSB, true, false);


			// Group and role clauses are first collected in a separate builder, so the ALTER
			// header is written only when at least one USE clause exists.
			IScriptBuilder addNAWSBSb = new ScriptBuilder(iSB.Direction);
			if (oAsTarget.UseGroup)
				addNAWSBSb.Append("GROUP AUTHORIZATIONS", "\r\n\tUSE GROUP AUTHORIZATIONS");
			if (oAsTarget.UseRole)
				addNAWSBSb.Append("ROLE AUTHORIZATIONS", "\r\n\tUSE ROLE AUTHORIZATIONS");
			if (addNAWSBSb.BuiltScriptList.Count > 0)
			{
				iSB.AppendFormat("ALTER", $"ALTER SECURITY POLICY {oAsTarget.NameQuoted}");
				iSB.Append(addNAWSBSb);
				iSB.Append(this.StatementDelimiter);
			}

			return iSB.BuiltScript;
		}

		public override string ScriptAlter(IScriptBuilder iSB)
		{
			if (RecreateNeedToAlter(iSB.Direction))
				return ScriptAlterThroughRecreation(iSB);

			iSB.InitBuilder();
			if (NodeFirst == null || NodeSecond == null)
				return string.Empty;

			CNS2SecurityPolicy_UDB oAsSource = (CNS2SecurityPolicy_UDB)GetSource(iSB.Direction);
			CNS2SecurityPolicy_UDB oAsTarget = (CNS2SecurityPolicy_UDB)GetTarget(iSB.Direction);

			if (oAsSource.Phantom || oAsTarget.Phantom)
				return string.Empty;

			// The checkpoint marks the builder state before the header, and hdrCount is the entry
			// count right after it; both are used to detect an ALTER with no clauses.
			int pointOfRollback = iSB.Checkpoint();
			iSB.Append("ALTER HEADER", $"ALTER SECURITY POLICY {oAsSource.NameQuoted}");
			int hdrCount = iSB.BuiltScriptList.Count;
			// Only components present in the target but not the source are added; components
			// present only in the source produce no clause. Example: source A,B and target A,B,C
			// give ADD SECURITY LABEL COMPONENT C.
			var addNAWSB = from c in oAsTarget.Components.Except(oAsSource.Components) select $"\r\n\tADD SECURITY LABEL COMPONENT {c}";
			iSB.Append("ADD SECURITY LABEL COMPONENT", string.Concat(addNAWSB.ToArray()));
			if (oAsSource.RestrictNotAuthWriteSecLabel != oAsTarget.RestrictNotAuthWriteSecLabel)
				iSB.Append("NOT AUTHORIZED WRITE SECURITY LABEL", $"\r\n\t{(oAsTarget.RestrictNotAuthWriteSecLabel ? "RESTRICT" : "OVERRIDE")} NOT AUTHORIZED WRITE SECURITY LABEL");
			// Unlike create, alter can also write IGNORE when the target turns an option off.
			if (oAsSource.UseGroup != oAsTarget.UseGroup)
				iSB.Append("GROUP AUTHORIZATIONS", $"\r\n\t{(oAsTarget.UseGroup ? "USE" : "IGNORE")} GROUP AUTHORIZATIONS");
			if (oAsSource.UseRole != oAsTarget.UseRole)
				iSB.Append("ROLE AUTHORIZATIONS", $"\r\n\t{(oAsTarget.UseRole ? "USE" : "IGNORE")} ROLE AUTHORIZATIONS");

			// If the entry count is unchanged since the header, the rollback removes the bare
			// ALTER header; otherwise the statement is closed with the delimiter.
			if (iSB.BuiltScriptList.Count == hdrCount)
			{
				iSB.Rollback(pointOfRollback);
			}
			else
			{
				iSB.Append(this.StatementDelimiter);
			}

			if (NonEqualRemarks())
				iSB.Append(PrintComment(iSB));

			return iSB.BuiltScript;

		}

		public override ICNSItemsList GetItems()
		{
			ICNSItemsList _Items = base.GetItems();
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_MergedSecurityObjects))
				_Items.Add(Permissions);
			_Items.Add(ReferencesTo);
			_Items.Add(ReferencedBy);
			return _Items;
		}

		public override SQLObject ItemType
		{
			get { return SQLObject.CNSSecurityPolicy; }
		}
	}
}

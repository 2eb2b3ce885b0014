/*
 * Adds the UDB bind options of a package, such as row blocking, datetime format, explain modes,
 * isolation and optimization level, and extends the alter check and the copy to cover them.
 * NeedAlterTo runs the package-level checks first, then reports a change when the target is
 * flagged NeedRebind or when any listed option differs. CopyTo copies every field, including the
 * state flags Invalid, IsSQL and NeedRebind. A new option has to be added to both methods to take
 * part in comparison and copying.
 */
using System;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2Package_UDB : CNS2Package, ICNSValidable
	{
		#region Data

		private bool m_bInvalid;

		private bool m_bSQL;
		private string m_sBNDPath;

		/// <summary>
		/// Enum fields other than m_ReoptOpt start at their 0 member, such as UNAMBIG, DEF and NO,
		/// not at Undefined.
		/// </summary>
		private PkgRowBlocking m_RowBlocking;
		private PkgDatetimeFormat m_Datetime;
		private string m_sDegree;
		private PkgExplainMode m_ExplainMode;
		private PkgExplainMode m_ExplainSnap;
		private bool? m_bFederated;

		private IsolationInd m_sIsolation;
		private int? m_nQueryopt;
		private bool? m_bWarningsReturned;
		private bool? m_bInsertBuffered;
		private PkgValidationMode m_Validate;

		private string m_sTransformGroup;
		private short m_nClipkg;
		private int? m_nFederated_asynchrony;
		private string m_sGeneric;
		private string m_sMessages;

		/// <summary>
		/// Starts as a preset ActionParms, while m_stGrant keeps its type's default.
		/// </summary>
		private ActionParms m_stAction = new ActionParms(true, null, null, String.Empty);

		private string m_sOptprofile;
		private bool? m_bStaticReadonly;

		private GrantParms m_stGrant;

		private ResolveInd m_sResolve;

		private bool? m_bApreuse;

		private ConcurrentAccessResolution m_concurrAccessRes;
		/// <summary>
		/// Starts at Undefined rather than the type's default value, which would be NO.
		/// </summary>
		private PkgReoptOpt m_ReoptOpt = PkgReoptOpt.Undefined;

		#endregion Data

		#region Properties

		#region NeedAlterTo Methods

		public override bool NeedAlterTo(ICNSNode newState)
		{
			if (base.NeedAlterTo(newState))
			{
				return true;
			}

			// The cast throws InvalidCastException for a target that is not a UDB package.
			return NeedAlterTo((CNS2Package_UDB)newState);
		}

		private bool NeedAlterTo(CNS2Package_UDB oTarget)
		{
			// A target flagged for rebind counts as a change whatever its options are.
			if (oTarget.NeedRebind)
				return true;
			// Nullable options compare with lifted operators, so null against false or 0 counts as
			// a difference, and strings compare exactly and case-sensitively. BNDPath, IsSQL,
			// Invalid, ActionType and GrantType are not compared.
			if (ReoptOpt != oTarget.ReoptOpt
				|| Resolve != oTarget.Resolve
				|| Apreuse != oTarget.Apreuse
				|| RowBlocking != oTarget.RowBlocking
				|| Datetime != oTarget.Datetime
				|| Degree != oTarget.Degree
				|| ExplainMode != oTarget.ExplainMode
				|| ExplainSnap != oTarget.ExplainSnap
				|| Federated != oTarget.Federated
				|| Isolation != oTarget.Isolation
				|| Queryopt != oTarget.Queryopt
				|| WarningsReturned != oTarget.WarningsReturned
				|| InsertBuffered != oTarget.InsertBuffered
				|| Validate != oTarget.Validate
				|| TransformGroup != oTarget.TransformGroup
				|| Clipkg != oTarget.Clipkg
				|| FederatedAsynchrony != oTarget.FederatedAsynchrony
				|| Generic != oTarget.Generic
				|| Messages != oTarget.Messages
				|| Optprofile != oTarget.Optprofile
				|| StaticReadonly != oTarget.StaticReadonly
				|| ConcurrAccessRes != oTarget.ConcurrAccessRes
				)
				return true;

			return false;
		}

		#endregion NeedAlterTo Methods

		public string BNDPath
		{
			get { return m_sBNDPath; }
			set { m_sBNDPath = value; }
		}

		public bool IsSQL
		{
			get { return m_bSQL; }
			set { m_bSQL = value; }
		}

		public PkgRowBlocking RowBlocking
		{
			get { return m_RowBlocking; }
			set { m_RowBlocking = value; }
		}

		public PkgDatetimeFormat Datetime
		{
			get { return m_Datetime; }
			set { m_Datetime = value; }
		}

		public string Degree
		{
			get { return m_sDegree; }
			set { m_sDegree = value; }
		}

		public PkgExplainMode ExplainMode
		{
			get { return m_ExplainMode; }
			set { m_ExplainMode = value; }
		}

		public PkgExplainMode ExplainSnap
		{
			get { return m_ExplainSnap; }
			set { m_ExplainSnap = value; }
		}

		public bool? Federated
		{
			get { return m_bFederated; }
			set { m_bFederated = value; }
		}

		public bool? InsertBuffered
		{
			get { return m_bInsertBuffered; }
			set { m_bInsertBuffered = value; }
		}

		public IsolationInd Isolation
		{
			get { return m_sIsolation; }
			set { m_sIsolation = value; }
		}

		public int? Queryopt
		{
			get { return m_nQueryopt; }
			set { m_nQueryopt = value; }
		}

		public bool? WarningsReturned
		{
			get { return m_bWarningsReturned; }
			set { m_bWarningsReturned = value; }
		}

		public PkgValidationMode Validate
		{
			get { return m_Validate; }
			set { m_Validate = value; }
		}

		public bool? Apreuse
		{
			get { return m_bApreuse; }
			set { m_bApreuse = value; }
		}

		public CNS2Package.ConcurrentAccessResolution ConcurrAccessRes
		{
			get { return m_concurrAccessRes; }
			set { m_concurrAccessRes = value; }
		}

		public PkgReoptOpt ReoptOpt
		{
			get { return m_ReoptOpt; }
			set { m_ReoptOpt = value; }
		}

		public string TransformGroup
		{
			get { return m_sTransformGroup; }
			set { m_sTransformGroup = value; }
		}

		public short Clipkg
		{
			get { return m_nClipkg; }
			set { m_nClipkg = value; }
		}

		public int? FederatedAsynchrony
		{
			get { return m_nFederated_asynchrony; }
			set { m_nFederated_asynchrony = value; }
		}

		public string Generic
		{
			get { return m_sGeneric; }
			set { m_sGeneric = value; }
		}

		public string Messages
		{
			get { return m_sMessages; }
			set { m_sMessages = value; }
		}

		public ActionParms ActionType
		{
			get { return m_stAction; }
			set { m_stAction = value; }
		}
		public GrantParms GrantType
		{
			get { return m_stGrant; }
			set { m_stGrant = value; }
		}

		public string Optprofile
		{
			get { return m_sOptprofile; }
			set { m_sOptprofile = value; }
		}

		public bool? StaticReadonly
		{
			get { return m_bStaticReadonly; }
			set { m_bStaticReadonly = value; }
		}

		public ResolveInd Resolve
		{
			get { return m_sResolve; }
			set { m_sResolve = value; }
		}

		/// <summary>
		/// In NeedAlterTo this flag is read only on the target side, and CopyTo carries it across.
		/// </summary>
		public bool NeedRebind { get; set; }

		public bool Invalid
		{
			get { return m_bInvalid; }
			set { m_bInvalid = value; }
		}

		public override DBInd DBType
		{
			get { return DBInd.UDB; }
		}

		#endregion Properties

		#region Methods

		#region CopyTo Method

		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			// A target of another package type receives only the base package fields.
			CNS2Package_UDB nodeTarget = iNodeTarget as CNS2Package_UDB;
			if (nodeTarget == null)
				return;

			nodeTarget.m_bInvalid = m_bInvalid;
			nodeTarget.m_bSQL = m_bSQL;
			nodeTarget.m_sBNDPath = m_sBNDPath;

			nodeTarget.m_RowBlocking = m_RowBlocking;
			nodeTarget.m_Datetime = m_Datetime;
			nodeTarget.m_sDegree = m_sDegree;
			nodeTarget.m_ExplainMode = m_ExplainMode;
			nodeTarget.m_ExplainSnap = m_ExplainSnap;
			nodeTarget.m_bFederated = m_bFederated;
			nodeTarget.m_sIsolation = m_sIsolation;
			nodeTarget.m_nQueryopt = m_nQueryopt;
			nodeTarget.m_bWarningsReturned = m_bWarningsReturned;
			nodeTarget.m_bInsertBuffered = m_bInsertBuffered;
			nodeTarget.m_Validate = m_Validate;
			nodeTarget.m_ReoptOpt = m_ReoptOpt;
			nodeTarget.m_sTransformGroup = m_sTransformGroup;
			nodeTarget.m_nClipkg = m_nClipkg;
			nodeTarget.m_nFederated_asynchrony = m_nFederated_asynchrony;
			// These properties are plain field wrappers, so copying through them is the same as
			// copying the fields.
			nodeTarget.Generic = Generic;
			nodeTarget.Messages = Messages;
			nodeTarget.Optprofile = Optprofile;
			nodeTarget.StaticReadonly = StaticReadonly;

			nodeTarget.ActionType = ActionType;
			nodeTarget.GrantType = GrantType;
			nodeTarget.Resolve = Resolve;
			nodeTarget.Apreuse = Apreuse;
			nodeTarget.ConcurrAccessRes = ConcurrAccessRes;

			nodeTarget.NeedRebind = NeedRebind;
		}

		#endregion

		public override bool CreatedBySystem
		{
			// A package counts as system-created exactly when IsSQL is set.
			get { return IsSQL; }
		}

		#endregion Methods

		#region Nested type: PkgDatetimeFormat

		/// <summary>
		/// Numeric values don't follow declaration order: USA is 1 though it is listed last, and
		/// Undefined is 6, after every format.
		/// </summary>
		public enum PkgDatetimeFormat
		{
			DEF = 0,
			EUR = 2,
			ISO = 3,
			JIS = 4,
			LOC = 5,
			USA = 1,
			Undefined = 6,
		}

		#endregion

		#region Nested type: PkgExplainMode

		public enum PkgExplainMode
		{
			NO,
			YES,
			ALL,
			REOPT,
			ONLY,
			/// <summary>
			/// EXPALLREOPT is numbered after Undefined, so Undefined is not the highest value here.
			/// </summary>
			Undefined = 5,
			// members the DB2 plug-in (055) uses
			EXPALLREOPT = 6,
		}

		#endregion

		#region Nested type: PkgReoptOpt

		public enum PkgReoptOpt
		{
			/// <summary>
			/// NO and NONE are distinct members here, with values 0 and 2, unlike the aliased pair
			/// in CNS2Package.AccessPathCompare.
			/// </summary>
			NO,
			YES,
			NONE,
			ONCE,
			ALWAYS,
			AUTO,
			Undefined = 6
		}

		#endregion

		#region Nested type: PkgRowBlocking

		public enum PkgRowBlocking
		{
			/// <summary>
			/// UNAMBIG is the 0 value, so a fresh package reports it until RowBlocking is set;
			/// Undefined is 3.
			/// </summary>
			UNAMBIG,
			ALL,
			NO,
			Undefined = 3,
		}

		#endregion

		#region Nested type: PkgValidationMode

		public enum PkgValidationMode
		{
			/// <summary>
			/// BIND is the 0 value, so a fresh package reports it until Validate is set.
			/// </summary>
			BIND,
			RUN,
			Undefined = 2,
		}

		#endregion
	}
}

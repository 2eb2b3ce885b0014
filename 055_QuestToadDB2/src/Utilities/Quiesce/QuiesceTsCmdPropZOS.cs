/*
 * Holds the options for a quiesce tablespace command, shown as properties under the General
 * category. The constructor sets Write to true and Clone to false, and Scope starts at All because
 * it is the zero value. PropertyFilter decides per property name whether it is shown, and only
 * Clone depends on the connection's database version.
 */
using System;
using System.ComponentModel;


using Quest.Toad.DB2.Utilities.Runstats;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Utilities.Quiesce
{
	/// <summary>
	/// Summary description for QuiesceTsCmdPropZOS.
	/// </summary>
	public sealed class QuiesceTsCmdPropZOS : DB2BaseUtilObject
	{
		[Browsable(false)]
		public enum ScopeEnum
		{
			All = 0,
			Pending = 1
		}

		private QuiesceTablespaceScopeEnum m_tablespacescope;

		/// <summary>
		/// Clone and Write are set here rather than left at their defaults, so Write starts as
		/// true.
		/// </summary>
		public QuiesceTsCmdPropZOS()
		{
			Clone = false;
			Write = true;
		}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("Scope")]
		[PropertyOrder(1)]
		public ScopeEnum Scope
		{
			get;
			set;
		}

		[GlobalizedCategory("\t General")]
		[GlobalizedDescription("When 'Tablespace' is specified the quiesce will ony occur on that space." + "  " +
		"When 'Tablespaceset' is specified all referentially related tablespaces are to be quiesced.")]
		[GlobalizedName("Tablespace scope")]
		[PropertyOrder(2)]
		public QuiesceTablespaceScopeEnum TablespaceScope
		{
			get { return m_tablespacescope; }
			set { m_tablespacescope = value; }
		}

		[GlobalizedCategory("\t General")]
		[GlobalizedDescription("Specifies whether the changed pages from the spaces are to be written to disk.")]
		[GlobalizedName("Write changed pages to disk")]
		[PropertyChange(false)]
		[PropertyOrder(3)]
		public bool Write
		{
			get;
			set;
		}

		[GlobalizedCategory("\t General")]
		[GlobalizedDescription("When 'True' is specified a Quiesce point will only be created for clone tablespaces.")]
		[GlobalizedName("Quiesce only the clone tablespaces")]
		[PropertyChange(false)]
		[PropertyOrder(4)]
		public bool Clone
		{
			get;
			set;
		}

		/// <summary>
		/// Hands the decision to the name-based overload, so the rules below depend only on the
		/// property name.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return PropertyFilter(oProp.Name);
		}

		private bool PropertyFilter(String name)
		{
			// With no connection the version is taken as 0.0, so the check below still has a
			// version to compare.
			DatabaseVersion	ver = (Connection != null ? Connection.Version : new DatabaseVersion(0, 0));
			switch (name)
			{
				case "Clone":
					// Clone is shown only when the version compares at or above V91.
					if (ver.CompareTo(Constants.Versions.V91) >= 0)
						return true;
					else
						return false;
				default:
					// Every property other than Clone is always shown.
					return true;
			}
		}
	}
}

/*
 * Describes a DB2 LUW nickname node. Its alter check extends the base comparison with a comparison
 * of the node's option list, and it reports its columns as Column_Nickname items.
 */
namespace DorleRia.Schema.DB2.DBModel
{
	using System;
	using DorleRia.Schema.Common.Pl;
	using DorleRia.Schema.Common.PlInterfaces;

	#region class CNS2Nickname_UDB

	public class CNS2Nickname_UDB : CNS2NodeWithConstraints
	{
		/// <summary>
		/// Public key names for remote column options.
		/// </summary>
		public const string STR_REMOTE_COLUMN_NAME = "REMOTE_COLUMN_NAME";
		public const string STR_REMOTE_COLUMN_TYPE = "REMOTE_COLUMN_TYPE";
		public const string STR_REMOTE_COLUMN_TYPE_SCHEMA = "REMOTE_COLUMN_TYPE_SCHEMA";
		public const string STR_REMOTE_COLUMN_SCALE = "REMOTE_COLUMN_SCALE";
		public const string STR_REMOTE_COLUMN_LENGTH = "REMOTE_COLUMN_LENGTH";
		public const string STR_FOR_BIT_DATA = "FOR_BIT_DATA";

		#region public overrided members
		public override bool NeedAlterTo(ICNSNode newState)
		{
			if(base.NeedAlterTo(newState))
			{
				return true;
			}
			// newState must be a CNS2Nickname_UDB here, or the cast throws InvalidCastException.
			return NeedAlterTo((CNS2Nickname_UDB)newState);
		}

		/// <summary>
		/// Returns true when the option lists differ in count, in keys or in any value. Example:
		/// {A=1, B=2} against {A=1, B=3} has equal counts, so the loop runs and returns true at key
		/// B.
		/// </summary>
		private bool NeedAlterTo(CNS2Nickname_UDB oNodeTarget)
		{
			// Check count first
			if(oNodeTarget.Options.Count != Options.Count)
			{
				return true;
			}

			for(int i = 0; i < oNodeTarget.Options.Count; i++)
			{
				// SortedList exposes its keys by index in sorted order. With equal counts and
				// every target key present here, the two key sets must be identical.
				string strOptionName = oNodeTarget.Options.Keys[i];
				if ( !Options.ContainsKey( strOptionName ) ||
					Options[strOptionName] != oNodeTarget.Options[strOptionName] )
				{
					return true;
				}
			}
			return false;
		}

		protected override SQLObject ColumnType 
		{
			get
			{
				return SQLObject.Column_Nickname;
			}
		}

		public override SQLObject ItemType
		{
			get
			{
				return SQLObject.Nickname;
			}
		}

		public override DBInd DBType
		{
			get
			{
				return DBInd.LUW;
			}
		}

		public override bool SupportsAutomaticRevalidation 
		{
			get
			{
				return true;
			}
		}

		#endregion
	}

	#endregion
}

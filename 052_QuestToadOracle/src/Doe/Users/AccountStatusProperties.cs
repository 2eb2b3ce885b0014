/*
 * Holds the Locked option of a user account for display in a property grid and compares two
 * instances by value. The connection is taken from the schema Trl at construction. Two instances
 * are equal when they share the same connection object, the same schema Location and the same
 * locked flag. Any exception raised while comparing makes them unequal.
 */
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Trl;

namespace Quest.Toad.Oracle.Doe.Users
{
    public sealed class AccountStatusProperties
    {
		private IConnection connection;
		private ITrl schemaTrl;
		private bool locked;

		public AccountStatusProperties(ITrl schemaTrl)
		{
			this.schemaTrl = schemaTrl;
			connection = schemaTrl.Connection;
		}

		#region Get / Set
		[GlobalizedName("Locked"), GlobalizedCategory(" Options")]
		[PropertyOrder(0)]
		public bool Locked
		{
			get { return locked; }
			set { locked = value; }
		}

		#endregion
		#region == / != /Equals / GetHashCode

		public static bool operator ==(AccountStatusProperties lhs, AccountStatusProperties rhs)
		{
			// The reference check also covers two nulls, so a single null then returns false.
			if ((object)lhs == (object)rhs)
				return true;

			if ((object)lhs == null || (object)rhs == null)
				return false;

			try
			{
				return
					(lhs.connection == rhs.connection       ) &&
					(lhs.schemaTrl.Location == rhs.schemaTrl.Location) &&
					(lhs.locked == rhs.locked               );
			}
			catch
			{
				return false;
			}
		}

		public static bool operator !=(AccountStatusProperties lhs, AccountStatusProperties rhs)
		{
			return !(lhs == rhs);
		}

		public override bool Equals(object obj)
		{
			AccountStatusProperties objType = obj as AccountStatusProperties;
			if (objType == null)
				return false;

			return objType == this;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion
	}
}

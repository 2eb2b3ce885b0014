using System;
using Quest.Toad.Db;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	/// <summary>
	/// Base class for authorities.
	/// </summary>
	public abstract class BaseAuthTrl : DB2BaseSqlTrl
	{
        /// <summary>
        /// Returns true if the an extension is in the process of creating a new object
        /// </summary>
        protected bool IsNew
        {
            // An empty object name in the location means the grantee is still being created and
            // has no grants to query yet.
            get { return String.IsNullOrEmpty(Parser.DatabaseObject); }
        }

        /// <summary>
        /// Constructs a BaseAuthTrl object.
        /// </summary>
        /// <param name="trl">Full tiered result location.</param>
        /// <param name="conn">Current Connection.</param>
        protected BaseAuthTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
        }

        #region ITrlBind Members

        /// <summary>
        /// Overridden to set bind parameters.
        /// </summary>
        public override object[] Parameters
        {
          get { return GetDefaultParameters(); }
          // The bind values always come from the location, so setting them from outside is
          // refused.
          set { throw new NotSupportedException();}
        }

        /// <summary>
        /// Overridden since the default TRL description is set to the full URI.
        /// </summary>
        public override string Description
        {
            get { return Name; }
            set { throw new NotSupportedException(); }
        }

		#endregion

		/// <summary>
		/// Maps the node type to the catalog's grantee type code. LUW uses U, G and R; z/OS uses a
		/// blank for users and L for roles, and has no group code, so a z/OS group gets an empty
		/// string and matches no rows.
		/// </summary>
		private string GranteeTypeChar()
		{
			string dbType = Connection.Type;
			string type = Parser.Type;
			if (dbType == "DB2")
			{
				switch (type)
				{
					case "USER":
					return "U";
				case "GROUP":
					return "G";
				case "ROLE":
					return "R";
				}
			}
			else
			{
				switch (type)
				{
					case "USER":
					return " ";
				case "ROLE":
					return "L";
				}
			}
			return string.Empty;
		}

        //sets up the default SQL query parameters for certain name types and grant authorities
        private object[] GetDefaultParameters()
        {
            // The order must match the placeholders in every query: grantee type first, then
            // grantee name.
            return new object[] { GranteeTypeChar(), Parser.DatabaseObject };
        }
    }
}

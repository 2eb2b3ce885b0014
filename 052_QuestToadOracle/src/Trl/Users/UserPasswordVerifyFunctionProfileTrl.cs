/*
 * A leaf node for one profile. Its description uses the object name parsed from the location,
 * GetTrls returns null instead of children, and PasswordVerificationFunctionUsed is always false.
 */
using System.Data;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Users
{
    public sealed class UserPasswordVerifyFunctionProfileTrl : ObjectTrl
	{
        public UserPasswordVerifyFunctionProfileTrl(string trl, IConnection conn) :
            base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            Description = Global.GetString("User Password Verify Function Profile {0}", parser.DatabaseObject);
        }


        /// <summary>
        /// None of the expansions implemented for profiles
        /// </summary>
        public override TrlCollection GetTrls()
        {
            return null;
        }

        /// <summary>
        /// A fixed result; no query or connection state is read.
        /// </summary>
        public static bool PasswordVerificationFunctionUsed
        {
            get { return false;}
        }
	}
}

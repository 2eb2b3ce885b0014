/*
 * Reads one login's attributes from the result table that the base show class fills. Each property
 * looks up a column of FastTable by name through the base helpers GetColumnDataAsString or
 * GetColumnDataAsBool, so every read goes to the current table. One constructor hands the base an
 * ITrl together with the fixed string "LOGININFO", and the other hands over a string trl as it
 * stands. Profile is the one property that turns any failed lookup into an empty string.
 */
using System.Data;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.Login
{
    public sealed class LoginInfoTrl : SybaseShowTrl
    {
        public LoginInfoTrl(ITrl trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback, "LOGININFO")
        { }
        public LoginInfoTrl(string trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback)
        { }

        public string LoginName
        {
            get
            {
                return
                    GetColumnDataAsString(
                    FastTable,
                    "name");
            }
        }

        public string FullName
        {
            get
            {
                return
                    GetColumnDataAsString(
                    FastTable,
                    "fullname");
            }
        }

        public string DefaultLanguage
        {
            get
            {
                return
                    GetColumnDataAsString(
                    FastTable,
                    "defaultlanguage");
            }
        }

        public string DefaultDatabase
        {
            get
            {
                return
                    GetColumnDataAsString(
                    FastTable,
                    "defaultdatabase");
            }
        }

        public bool AccountLocked
        {
            get
            {
                return
                    GetColumnDataAsBool(
                    FastTable,
                    "accountlocked");
            }
        }

        public bool PasswordExpired
        {
            get
            {
                return
                    GetColumnDataAsBool(
                    FastTable,
                    "passwordexpired");
            }
        }

        public string Profile
        {
            get
            {
                // Any exception while reading the "lpid" column, whatever its cause, is swallowed
                // here, so callers get string.Empty rather than an error.
                try
                {
                    return
                        GetColumnDataAsString(
                        FastTable,
                        "lpid");
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Overrides the base hook with an empty body, so no statement is run on the connection
        /// before the command executes.
        /// </summary>
        protected override void PreExecuteCommand(IDbConnection connection)
        {
        }
    }
}

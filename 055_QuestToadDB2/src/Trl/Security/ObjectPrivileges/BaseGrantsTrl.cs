/*
 * Base for the object grant classes. It makes Description a read-only mirror of Name and maps the
 * grantee kind in the parser's path to the catalog grantee-type character, which subclasses bind
 * as a query parameter.
 */
using System;
using Quest.Toad.Trl.Ui;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
    public abstract class BaseGrantsTrl : DB2BaseObjectGrantsGridViewTrl
    {
        protected BaseGrantsTrl(string trl, Quest.Toad.Db.IConnection conn)
            : base(trl, conn)
        {
        }

        /// <summary>
        /// Reads return Name, and setting it throws NotSupportedException.
        /// </summary>
        public override string Description
        {
            get
            {
                return Name;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Example: Extra ending "USER","COLUMNPERMISSIONS" uses "USER" and gives 'U' on LUW or ' '
        /// on z/OS. Extra must hold at least one element, or two when the last is
        /// COLUMNPERMISSIONS. Unknown kinds, and GROUP on z/OS, give ' '.
        /// </summary>
        protected char GranteeTypeChar()
        {
            string grantee = Parser.Extra[Parser.Extra.Length - 1];
            if (grantee == "COLUMNPERMISSIONS")
                grantee = Parser.Extra[Parser.Extra.Length - 2];

            if (CoreExtensions.IsLuw(Connection))
            {
                switch (grantee)
                {
                    case "USER": return 'U';
                    case "GROUP": return 'G';
                    case "ROLE": return 'R';
                    default: return ' ';
                }
            }
            else
            {
                switch (grantee)
                {
                    case "USER": return ' ';
                    case "ROLE": return 'L';
                    default: return ' ';
                }
            }
        }
    }
}

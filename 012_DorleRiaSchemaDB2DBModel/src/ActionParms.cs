/*
 * Holds the options of an ACTION clause and renders them as text: GetLUWActionStr emits ACTION ADD
 * or REPLACE, then RETAIN YES or NO if set, then the version keyword with RPLVER if non-empty,
 * each part followed by a space.
 */
using System;

namespace DorleRia.Schema.DB2.DBModel
{
    public struct ActionParms
    {
        /// <summary>
        /// Chaining to this() zeroes every field first, so IsActionAdd and RETAIN start null and
        /// RPLVER starts null.
        /// </summary>
        public ActionParms(bool isUndefined) : this()
        {
            IsUndefined = isUndefined;
        }

        public bool IsUndefined;

        public Nullable<bool> IsActionAdd;
        public string RPLVER;
        public Nullable<bool> RETAIN;

        public ActionParms(bool bActionAdd, string sRPLVER)
        {
            IsActionAdd = bActionAdd;
            RPLVER = sRPLVER;
            RETAIN = false;
            IsUndefined = false;
        }

        public ActionParms(bool bActionAdd, Boolean bRETAIN)
        {
            IsActionAdd = bActionAdd;
            RETAIN = bRETAIN;
            RPLVER = String.Empty;
            IsUndefined = false;
        }

        public ActionParms(bool bIsUndefined, Nullable<bool> bActionAdd, Nullable<bool> bRETAIN, string sRPLVER)
        {
            IsActionAdd = bActionAdd;
            RETAIN = bRETAIN;
            RPLVER = sRPLVER;
            IsUndefined = bIsUndefined;
        }

        public String GetLUWActionStr()
        {
            string sLuwActionStr = String.Empty;
            // An undefined value or an unset IsActionAdd yields an empty string, ignoring RETAIN
            // and RPLVER; e.g. (false, true, false, "V2") gives "ACTION ADD RETAIN NO REPLVER V2
            // ".
            if (!IsUndefined && IsActionAdd != null)
            {
                sLuwActionStr +=  String.Format("ACTION {0} ", IsActionAdd == true ? "ADD" : "REPLACE");
                if (RETAIN != null)
                {
                    sLuwActionStr += String.Format("RETAIN {0} ", RETAIN == true ? "YES" : "NO");
                }

                if (!String.IsNullOrEmpty(RPLVER))
                {
                    sLuwActionStr += String.Format("REPLVER {0} ", RPLVER);
                }
            }

            return sLuwActionStr;
        } 
    }
}

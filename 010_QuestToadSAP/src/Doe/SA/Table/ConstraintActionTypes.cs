/*
 * Display strings for the referential actions, offered as choices by
 * ConstraintActionTypeConverter.
 */
using System;

namespace Quest.Toad.SAP.Doe.SA.Table
{
  public  class ConstraintActionTypes
    {
        public const string RESTRICT = "Restrict";
        public const string NOACTION = "No Action";
        public const string CASCADE = "Cascade";
        public const string SETNULL = "Set Null";
        public const string SETDEFAULT = "Set Default";
    }
}

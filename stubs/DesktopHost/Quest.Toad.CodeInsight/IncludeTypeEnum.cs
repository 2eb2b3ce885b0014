// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.CodeInsight
{
    public enum IncludeTypeEnum { Object, Schema, Column, Keyword, ParameterList,
        // Oracle part (052):
        DbObject,
        // names the DB2 plug-in uses
        DatabaseObject,
        SchemaThenMember, }
}

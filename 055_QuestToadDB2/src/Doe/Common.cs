/*
 * Declares object kinds and a four-valued true/false enum. Only True and False carry
 * GlobalizedName text; the check variants take 2 (False_Check) and 3 (True_Check).
 */
using System;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Doe;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.Doe
{
    public enum ObjectType
    {
        Table,
        View,
        Index,
        AliasObject,
        SynonymObject,
        IndexObject,
        TriggerObject,
        Tables_MQTablesObject
    }

    public enum MultiTrueFalseEnum
    {
        [GlobalizedName("True")]
        True,
        [GlobalizedName("False")]
        False,
        // names the DB2 plug-in uses
        False_Check,
        True_Check,
    }
}

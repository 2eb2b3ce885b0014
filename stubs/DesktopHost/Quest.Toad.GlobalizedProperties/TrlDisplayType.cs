// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.GlobalizedProperties
{
    public enum TrlDisplayType { DropDown, Object, List, Text, Name, Description, Short, Location, FullName, Default, All, TextEditor, Brief, Full,
        NameOnly, IgnoreSchemaName, ValueOnly, SchemaType, ObjectNameType, Normal, NameType, MultiColumnSqlEditor, ActiveRowsOnly, LocationAndCount, JustLocation, Database,
        NameColumnOnly, lsInLine, Table, Value, Just, Grid, Standard, DisplayKeyColumnOnly, ShowOnDisplayName, ShortObjectNameLinks, Selected, Schema, Owner, ONLY_NAME, None, GlobalizedName, TreeView, SchemaOnly, Hierarchy, String, SchemaAndName, Output, Natural, Datatype, Auto, Free, ColumnName, DelimitedForceds, ListTrl, TrlOnly,
        // names the DB2 plug-in uses
        Press_I18n,
        ValueAndDescription, }
}

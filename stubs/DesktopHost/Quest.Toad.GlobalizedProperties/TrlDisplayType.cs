// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.GlobalizedProperties
{
    public enum TrlDisplayType { DropDown, Object, List, Text, Name, Description, Short, Location, FullName, Default, All, TextEditor, Brief, Full,
        NameOnly, IgnoreSchemaName, ValueOnly, SchemaType, ObjectNameType, Normal, NameType, MultiColumnSqlEditor, ActiveRowsOnly, LocationAndCount, JustLocation, Database }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Notification
{
    public enum ObjectActivity { Create, Created, Modify, Modified, Drop, Dropped, Rename, Add, Remove, Delete, Truncate,
        Alter, None, View, AlterTrigger, CreateTrigger, CreateObject, ALTER = Alter, CREATE = Create, DROP = Drop, REFRESH, Compile,
        // Oracle part (052):
        AlterObject, AlterSchemaObject, CreateSchemaObject, Executed, New, Revoke, Truncated, Updated,
        // SAP ASE/SA part (010):
        ALL, Added, Altered, Compiled, CreateOrReplace, DataDefinition, Edited, Execute, Other, Recreate, Refresh, Reloader, Save, Unbind, Undefined, Unknown, Unspecified, Update, UpdateObject,
        // DB2 part (055):
        Activity, App, Changed, DBMaintenance, Edit, ObjectChanged, OpenCreate, OpenEditor
    }
}

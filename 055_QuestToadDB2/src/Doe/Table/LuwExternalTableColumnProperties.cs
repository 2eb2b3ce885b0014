/*
 * Narrows the shared column property set for external table columns: six property names are
 * answered false here, and every other property gets the ColumnProperties rule.
 */
using System.ComponentModel;
using Quest.Toad.DB2.Common;

using Quest.Toad.DB2.Doe.Table;

namespace Quest.Toad.DB2.Doe.Table
{
    public class LuwExternalTableColumnProperties : ColumnProperties, ILuwTableColumnProperties
    {
        public LuwExternalTableColumnProperties(Quest.Toad.Db.IConnection connection, string schema, bool isAlter, bool isNewColumn) : base(connection, schema, isAlter, isNewColumn)
        {
        }

        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                // The six names fall through to one false return without consulting the base
                // filter, so adding a name here changes only external table columns.
                case "ColumnDataEnum":
                case "DefaultCompression":
                case "Hidden":
                case "Comment":
                case "IsCompact":
                case "IsLogged":
                    return false;
            }
            return base.PropertyFilter(property);
        }
    }
}

/*
 * Registers the ODBC scheme's column tab: it supplies the configuration control, builds the tab's
 * data item from a definition, and turns each row of that data into a ColumnTrl through a
 * callback. Definitions are read from XML as ColumnTabDefinition, and the callback uses its column
 * mappings to pick the name, comment, size, nullability and key flag out of each row.
 */
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using XmlElement = System.Xml.XmlElement;
using Facility = Quest.Toad.Util.Facility;
using ColumnTrl = Quest.Toad.Odbc.Scheme.ColumnList.ColumnTrl;
using ITrlSchemeDefinition = Quest.Toad.Odbc.Scheme.BasicTab.ITrlSchemeDefinition;
using IConnection = Quest.Toad.Db.IConnection;
using BasicTabDefinition = Quest.Toad.Odbc.Scheme.BasicTab.BasicTabDefinition;

namespace Quest.Toad.Odbc.Scheme.ColumnTab
{
    public class ColumnTabImplementation : BaseTrlImplementation
    {

        static ColumnTabImplementation instance;

        public static ColumnTabImplementation Instance
        {
            get
            {
                // Created on first access without locking and reused afterwards.
                if (null == instance)
                {
                    instance = new ColumnTabImplementation();
                }
                return instance;
            }
        }

        public static Facility Facility
        {
            get
            {
                return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:Column");
            }
        }

        public override SchemeConfigControl ConfigurationControl()
        {
            return new ColumnTabConfigControl();
        }

        public override ITrl CreateTrl(IConnection connection, string path,
            BaseTrlDefinition definition)
        {
            BasicTabDefinition columnDef = (BasicTabDefinition)definition;
            // CreateChildTrl is passed as the callback so that each data row can later become a
            // child item.
            return new ColumnTabBackgroundData(columnDef, path, connection,
                new CreateTrlCallback(CreateChildTrl));
        }

        private ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            // The parent must expose a ColumnTabDefinition; these casts throw for any other parent
            // or definition.
            ITrlSchemeDefinition parentTrl = (ITrlSchemeDefinition)parent;
            ColumnTabDefinition columndefinition = (ColumnTabDefinition)parentTrl.Definition;
            string columnName = BaseTrlDefinition.FindColumnString(row, columndefinition.NameColumn);
            // Both the type and the display type come from the fixed TYPE_NAME column, not from
            // DatatypeColumn, so the two are identical here.
            string dataType = BaseTrlDefinition.FindColumnString(row, "TYPE_NAME");
            string dataTyepForDisplay = BaseTrlDefinition.FindColumnString(row, "TYPE_NAME");
            string comment = BaseTrlDefinition.FindColumnString(row, columndefinition.CommentColumn);
            bool primaryKey = SchemeDefinition.GetBooleanValue(BaseTrlDefinition.FindColumnData(row, columndefinition.PrimaryKeyColumn));
            // Column size comes from the mapped column, while precision and scale read the
            // standard COLUMN_SIZE and DECIMAL_DIGITS columns. Each int.Parse throws on
            // non-numeric text.
            string columnSizeText = BaseTrlDefinition.FindColumnString(row, columndefinition.ColumnSizeColumn);
            int columnSize = 0;
            if (!string.IsNullOrEmpty(columnSizeText))
            {
                columnSize = int.Parse(columnSizeText);
            }
            int precision = 0;
            if (null != row["COLUMN_SIZE"])
            {
                precision = int.Parse(BaseTrlDefinition.FindColumnString(row, "COLUMN_SIZE"));
            }
            int scale = 0;
            if (null != row["DECIMAL_DIGITS"])
            {
                scale = int.Parse(BaseTrlDefinition.FindColumnString(row, "DECIMAL_DIGITS"));
            }
            bool nullable = SchemeDefinition.GetBooleanValue(BaseTrlDefinition.FindColumnData(row, columndefinition.AllowNullColumn));
            // The default value and the primary-key name are passed as null.
            return new ColumnTrl(parent.Location, columnName, dataType, dataTyepForDisplay, comment,
                nullable, primaryKey, columnSize, precision, scale, null, null, parent.Connection);
        }


        public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
        {
            return new ColumnTabDefinition(facility, rootElement);
        }

    }
}

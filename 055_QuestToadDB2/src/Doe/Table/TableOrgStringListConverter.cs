using System.ComponentModel;

namespace Quest.Toad.DB2.Doe.Table
{
    /// <summary>
    /// The choices for how an LUW table is organized: the database default, by row or by column
    /// (ORGANIZE BY ROW / COLUMN). The property compares against "Column" exactly.
    /// </summary>
    internal class TableOrgStringListConverter : StringConverter
    {
        public static string OrganizedDefault = "Default";
        public static string OrganizedRow = "Row";
        public static string OrganizedColumn = "Column";

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new[] { OrganizedDefault, OrganizedRow, OrganizedColumn });
        }
    }
}

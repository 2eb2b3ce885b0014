/*
 * Editor object for the data type of a typed item, with length, precision and scale as its own
 * properties. DataTypeScriptString builds the type text a script uses from these values.
 * CalculateVisible shows length only for types that have one and shows precision and scale only
 * for types that have those. AssignFrom copies the four values, and CompareTo reports whether two
 * instances differ in any of them.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SqlServer.Common.Attributes;
using Quest.Toad.SqlServer.Doe.Base;

namespace Quest.Toad.SqlServer.Doe.Common.DataTypes
{
    /// <summary>
    /// Editor object of something typed (a column, a parameter): its data type with length,
    /// precision and scale, and how a script writes it.
    /// </summary>
    public class DataTypeProperties : BaseGlobalizedObject
    {
        /// <summary>
        /// These constants must stay equal to the property names below, because CalculateVisible
        /// passes them to SetVisible.
        /// </summary>
        public const string DataType_PropertyName = "DataType";
        public const string Length_PropertyName = "Length";
        public const string Precision_PropertyName = "Precision";
        public const string Scale_PropertyName = "Scale";

        public DataTypeProperties()
        {
        }

        public DataTypeProperties(DataType dataType)
        {
            DataType = dataType;
        }

        [GlobalizedCategory("General"), GlobalizedName("Data type"), PropertyOrder(20)]
        public DataType DataType { get; set; }

        [GlobalizedCategory("General"), GlobalizedName("Length"), PropertyOrder(30)]
        public int Length { get; set; }

        [GlobalizedCategory("General"), GlobalizedName("Precision"), PropertyOrder(40)]
        public int Precision { get; set; }

        [GlobalizedCategory("General"), GlobalizedName("Scale"), PropertyOrder(50)]
        public int Scale { get; set; }

        /// <summary>The type as a script declares it: varchar(50), nvarchar(max), decimal(10, 2), [dbo].[MyType].</summary>
        [Browsable(false), CompareIgnore]
        public string DataTypeScriptString
        {
            get
            {
                // No data type gives an empty string.
                if (DataType == null)
                    return string.Empty;
                // Length is checked before precision; -1 is written as max, so a length of -1
                // gives nvarchar(max) and a length of 50 gives varchar(50).
                if (DataType.HasLength)
                    return DataType.StandardName + "(" + (Length == -1 ? "max" : Length.ToString()) + ")";
                // Precision 10 and scale 2 give decimal(10, 2).
                if (DataType.HasPrecision)
                    return DataType.StandardName + "(" + Precision + ", " + Scale + ")";
                // Types with neither length nor precision use their own ScriptString as it is.
                return DataType.ScriptString;
            }
        }

        protected override void CalculateVisible()
        {
            SetVisible(Length_PropertyName, DataType != null && DataType.HasLength);
            SetVisible(Precision_PropertyName, DataType != null && DataType.HasPrecision);
            SetVisible(Scale_PropertyName, DataType != null && DataType.HasPrecision);
            // The base call comes after the three SetVisible calls.
            base.CalculateVisible();
        }

        public override bool AssignFrom(GlobalizedObject globalizedObject)
        {
            // If the base assignment refuses the source, nothing is copied and false is returned.
            if (!base.AssignFrom(globalizedObject))
                return false;
            DataTypeProperties source = (DataTypeProperties)globalizedObject;
            DataType = source.DataType;
            Length = source.Length;
            Precision = source.Precision;
            Scale = source.Scale;
            return true;
        }

        /// <summary>
        /// Not an ordering: any difference in type, length, precision or scale gives 1, and equal
        /// values give 0.
        /// </summary>
        public override int CompareTo(object obj)
        {
            int n = base.CompareTo(obj);
            if (n != 0)
                return n;
            DataTypeProperties other = (DataTypeProperties)obj;
            // The static object.Equals also handles a null DataType on either side.
            if (!Equals(DataType, other.DataType) || Length != other.Length || Precision != other.Precision || Scale != other.Scale)
                return 1;
            return 0;
        }
    }
}

/*
 * Holds one input field as a name plus PositionFrom and PositionTo; nothing here checks that the
 * range is ordered.
 */
using System.Drawing.Design;
using System.Xml.Serialization;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
    public sealed class LoadObjFieldSpec : DB2BaseUtilObject
    {
        public string FieldName { get; set; }

        public int PositionFrom { get; set; }

        public int PositionTo { get; set; }
    }
}

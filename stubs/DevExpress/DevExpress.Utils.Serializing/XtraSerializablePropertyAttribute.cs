// Stand-in for DevExpress Utils (not served): marks a property the layout serializer saves.
using System;

namespace DevExpress.Utils.Serializing
{
    [AttributeUsage(AttributeTargets.Property)]
    public partial class XtraSerializablePropertyAttribute : Attribute
    {
    }
}

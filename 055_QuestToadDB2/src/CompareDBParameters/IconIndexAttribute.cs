using System;

namespace Quest.Toad.DB2.CompareDBParameters
{
    /// <summary>The image (index in the application image list) shown for an enum member.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class IconIndexAttribute : Attribute
    {
        public IconIndexAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }
}

/*
 * Attribute classes that hold string metadata for layouts, styles, color schemes, fixed layout
 * types, page sizes and container content types. When they are placed on enum members,
 * EnumHelper.GetAttributeOfType can read them back.
 */
using System;

namespace Quest.Analytics.Model.Enums
{
    public class LayoutInfoAttribute: Attribute
    {
        public string LayoutId { get; set; }
        public string Name { get; set; }
    }

    public class StyleInfoAttribute : Attribute
    {
        public string StyleId { get; set; }
        public string StyleName { get; set; }
        public string StyleEnumName { get; set; }
        public string StyleOptionDialogImage { get; set; }
    }

    public class ColorSchemeInfoAttribute : Attribute
    {
        public string ColorSchemeId { get; set; }
        public string ColorSchemeName { get; set; }
        public string ColorCode { get; set; }
    }

    public class FixedLayoutTypeInfoAttribute : Attribute
    {
        public string ThumbnailName { get; set; }
        public string Name { get; set; }
        public string ViewGuid { get; set; }
        /// <summary>
        /// The only non-string property among these attributes; it ties a fixed layout to a
        /// DataSheetType value.
        /// </summary>
        public DataSheetType ViewDataSheetType { get; set; }
    }

    public class PageSizeInfoAttribute : Attribute
    {
        public string PageSize { get; set; }
        /// <summary>
        /// Width and height are kept as text; nothing here parses them into numbers.
        /// </summary>
        public string Width { get; set; }
        public string Height { get; set; }
    }

    public class ContainerContentTypeInfo : Attribute
    {
        public string Name { get; set; }
    }
}

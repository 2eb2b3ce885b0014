/*
 * Plain data holder for a view's name, thumbnail name, GUID and data sheet type.
 */
namespace Quest.Analytics.Model
{
    public class LayoutViews
    {
        public string ThumbnailName { get; set; }
        public string Name { get; set; }
        public System.Guid ViewGuid { get; set; }
        public Enums.DataSheetType ViewDataSheetType { get; set; }
    }
}

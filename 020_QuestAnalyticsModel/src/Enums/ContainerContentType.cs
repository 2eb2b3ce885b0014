/*
 * What a container holds. For all five members, the attribute's Name matches the identifier, and
 * None sits last at value 4.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ContainerContentType
    {
        [ContainerContentTypeInfo(Name = "Chart")]
        Chart,
        [ContainerContentTypeInfo(Name = "Image")]
        Image,
        [ContainerContentTypeInfo(Name = "Legend")]
        Legend,
        [ContainerContentTypeInfo(Name = "Filter")]
        Filter,
        [ContainerContentTypeInfo(Name = "None")]
        None
    }
}

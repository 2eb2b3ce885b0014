/*
 * States of a metadata object, valued 0 to 3.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum MetadataObjectState
    {
        Created,
        Updated,
        Deleted,
        Invalid,
    }
}

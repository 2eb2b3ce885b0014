/*
 * Lists the kinds of feature event, including enter, exit and click stream.
 */
namespace Quest.Reactive
{
    public enum FeatureEventType
    {
        Custom,
        Enter,
        Exit,
        Changed,
        ClickStream
    }
}

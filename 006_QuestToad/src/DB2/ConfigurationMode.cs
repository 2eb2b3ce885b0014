/*
 * Lists configuration operations; Unknown comes first, so default(ConfigurationMode) is Unknown.
 */
namespace Quest.Toad.DB2
{
    internal enum ConfigurationMode
    {
        Unknown,
        Add,
        Remove,
        Edit,
        Import,
        Export
    }
}

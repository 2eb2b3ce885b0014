/*
 * Declares the two configuration section kinds, named in lowercase.
 */
namespace Quest.Toad.DB2
{
    public enum ConfigSectionType
    {
        dsncollection,
        databases
    }
}

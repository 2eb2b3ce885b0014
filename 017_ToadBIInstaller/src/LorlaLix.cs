/*
 * Declares an internal class whose only member is an empty public constructor.
 */
namespace ToadBIInstaller
{
    internal class LorlaLix
    {
        public LorlaLix()
        {
        }
    }
}

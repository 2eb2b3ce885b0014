/*
 * Holds one boolean setting and an extension that reads it, returning false instead of throwing
 * when the configuration object is null.
 */
namespace Quest.Reactive
{
    public class Configuration
    {
        public bool GenUserHashWithMachineId { get; set; }
    }

    public static class ConfigurationExtensions
    {
        public static bool IsGenUserHashWithMachineId(this Configuration aConfiguration)
        {
            return (aConfiguration != null && aConfiguration.GenUserHashWithMachineId == true);
        }
    }
}

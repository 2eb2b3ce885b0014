/*
 * Holds an object name together with its script source text.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class GetAutomationScriptSourceEntity
    {
        public string ObjectName { get; set; }
        public string Source { get; set; }
    }
}

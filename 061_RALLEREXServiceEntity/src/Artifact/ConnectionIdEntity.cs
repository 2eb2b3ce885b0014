/*
 * Wraps a single connection id string in a settable property.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class ConnectionIdEntity
    {
        public string ConnectionId { get; set; }
    }
}

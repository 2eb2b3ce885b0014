using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.WLMAdmin.Workload
{
    /// <summary>A connection attribute a workload matches (APPLNAME, SYSTEM_USER, SESSION_USER...) and its values.</summary>
    public sealed class ConnectionAttributeProperties : GlobalizedObject
    {
    }
}

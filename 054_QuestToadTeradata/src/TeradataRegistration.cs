using Quest.Toad.Loading;
using Quest.Toad.Trl;

namespace Quest.Toad.Teradata
{
  /// <summary>
  /// Teradata connections find their TRL scheme by the provider's scheme name ("teradata"). The
  /// provider creates its connections through the "Database:Teradata/Connection:Teradata"
  /// facility, which the host registers.
  /// </summary>
  [InitStep(InitPriority.Low)]
  internal static class TeradataRegistration
  {
    public static void Init()
    {
      TrlScheme.RegisterSchemeHandler(new TeradataProvider().Scheme, new TeradataScheme());
    }
  }
}

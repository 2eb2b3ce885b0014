namespace Quest.Toad
{
  /// <summary>
  /// Constants which must be defined identically in EVERY module (Toad and each plugin).
  /// The constants must not have the same name as any other constants in the project.
  /// </summary>
  /// <remarks>
  /// Since the constants in this file must be in every module, this file must be linked
  /// into every project.  This will have the additional effect of rebuilding every module
  /// whenever this file changes.
  /// </remarks>
  internal static class ToadWideConstants
  {
    /// <summary>
    /// The file is linked into every module. A changed value needs every module rebuilt, or the
    /// modules will disagree.
    /// </summary>
    internal const bool IsBeta = false;
    internal const long BetaDate = 0;

    /// <summary>
    /// Indicates what sub-dir the Toad Base build comes from.
    /// </summary>
    internal const string BranchBuild = @"360";

    internal const string DevExpressVersion = "v18.2";
  }
}

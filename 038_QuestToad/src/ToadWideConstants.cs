namespace Quest.Toad
{
  /// <summary>
  /// Constants are 'Literals' which are replaced at compile time
  /// </summary>
  internal static class ToadWideConstants
  {
    #region Const Fields

    /// <summary>
    /// Toad Beta flag
    /// </summary>
    internal const bool IsBeta = false;

    /// <summary>
    /// Toad Beta expiration date
    /// </summary>
    internal const long BetaDate = 0;

    /// <summary>
    /// Current Svn branch build number
    /// </summary>
    internal const string BranchBuild = "360";

    /// <summary>
    /// DevExpress version to use with this version of Toad 
    /// </summary>
    internal const string DevExpressVersion = "v18.2";

    #endregion
  }
}

namespace Quest.Toad.Teradata.Trl.TdBaseTrls
{
  /// <summary>
  /// The TableKind codes of DBC.TablesV for the objects whose text the dictionary keeps.
  /// </summary>
  public static class ComponentType
  {
    public const string KIND_TABLE = "T";
    public const string KIND_VIEW = "V";
    public const string KIND_MACRO = "M";
    public const string KIND_PROCEDURE = "P";
    public const string KIND_FUNCTION = "F";
  }
}

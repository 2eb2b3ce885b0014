namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
    /// <summary>How names are compared: as the server's collation does (Default), or exactly.</summary>
    public enum EnumCollationComparisonStyle
    {
        Default,
        CaseSensitive,
        CaseInsensitive
    }
}

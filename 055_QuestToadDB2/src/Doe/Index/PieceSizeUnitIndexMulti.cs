/*
 * Declares PieceSizeUnitIndexMulti with members K, M and G, ordinals 0 to 2.
 */
using System;

namespace Quest.Toad.DB2.Doe.Index
{
    #region index enums

    public enum PieceSizeUnitIndexMulti
    {
        K,
        M,
        G
    }

    #endregion
}

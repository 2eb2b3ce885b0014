/*
 * Event data that carries the newly chosen using-index option for a materialized view, captured in
 * the constructor and exposed read-only.
 */
using System;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Common
{
    public sealed class UsingIndexChangedEventArgs : EventArgs
    {
        #region Fields (1)

        private MaterializedViewUsingIndexEnum _usingIndex;

        #endregion Fields

        #region Constructors (1)

        public UsingIndexChangedEventArgs(MaterializedViewUsingIndexEnum value)
        {
            _usingIndex = value;
        }

        #endregion Constructors

        #region Properties (1)

        public MaterializedViewUsingIndexEnum UsingIndex { get { return _usingIndex; } }

        #endregion Properties
    }
}

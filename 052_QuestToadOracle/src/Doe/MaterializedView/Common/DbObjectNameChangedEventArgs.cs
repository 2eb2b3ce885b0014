/*
 * Event data that carries an object's new name, set once in the constructor and exposed read-only.
 */
using System;

using Quest.Toad.Doe;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Common
{
    public sealed class DbObjectNameChangedEventArgs : EventArgs
    {
        #region Fields (1)

        private string _name;

        #endregion Fields

        #region Constructors (1)

        public DbObjectNameChangedEventArgs(string name)
        {
            _name = name;
        }

        #endregion Constructors

        #region Properties (1)

        public string Name { get { return _name; } }

        #endregion Properties
    }
}

/*
 * Base event data naming the property that changed. The boolean variant in this namespace derives
 * from it to add the new value.
 */
using System;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Common
{
    public class PropertyChangedEventArgs : EventArgs
    {
        #region Fields (1)

        private string _propertyName;

        #endregion Fields

        #region Constructors (1)

        public PropertyChangedEventArgs(string propertyName)
        {
            _propertyName = propertyName;
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Set only through the constructor, so it stays the same for the life of the event.
        /// </summary>
        public string PropertyName { get { return _propertyName; } }

        #endregion Properties
    }
}

/*
 * Property-change event data that adds the property's new boolean value to the property name held
 * by the base class.
 */
namespace Quest.Toad.Oracle.Doe.MaterializedView.Common
{
    public sealed class BoolPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        #region Fields (1)

        private bool _value;

        #endregion Fields

        #region Constructors (1)

        public BoolPropertyChangedEventArgs(string propertyName, bool value) : base(propertyName) 
        {
            _value = value;
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Read-only: the value is fixed when the event data is constructed.
        /// </summary>
        public bool Value { get { return _value; } }

        #endregion Properties
    }
}

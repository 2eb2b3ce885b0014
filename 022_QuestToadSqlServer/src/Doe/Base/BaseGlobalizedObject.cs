using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SqlServer.Common.Attributes;

namespace Quest.Toad.SqlServer.Doe.Base
{
    /// <summary>
    /// Base of the SQL Server editors' property objects: which properties the grid shows and lets
    /// the user edit (worked out by CalculateVisible / CalculateEditable), value checks run before a
    /// value is set (SetValue), copying, deep cloning and the properties left out of comparisons.
    /// </summary>
    public class BaseGlobalizedObject : GlobalizedObject, IComparable
    {
        private Dictionary<string, bool> _visible = new Dictionary<string, bool>();
        private Dictionary<string, bool> _editable = new Dictionary<string, bool>();

        public BaseGlobalizedObject()
        {
            DefaultVisible = true;
            DefaultEditable = true;
        }

        /// <summary>Raised before SetValue sets a property; a handler may change the value or cancel.</summary>
        public event ValueValidatingHandler ValueValidating;

        [Browsable(false), CompareIgnore]
        public bool DefaultVisible { get; set; }

        [Browsable(false), CompareIgnore]
        public bool DefaultEditable { get; set; }

        /// <summary>The properties comparing two objects leaves out (those marked [CompareIgnore] by default).</summary>
        [Browsable(false), CompareIgnore]
        public virtual IList<string> CompareIgnorePropertiesNames
        {
            get { return AttributesUtils.GetIgnoredPropertyNames(GetType()); }
        }

        public void SetVisible(string propertyName, bool visible)
        {
            _visible[propertyName] = visible;
        }

        public bool GetVisible(string propertyName)
        {
            bool visible;
            return _visible.TryGetValue(propertyName, out visible) ? visible : DefaultVisible;
        }

        public void SetEditable(string propertyName, bool editable)
        {
            _editable[propertyName] = editable;
        }

        public bool GetEditable(string propertyName)
        {
            bool editable;
            return _editable.TryGetValue(propertyName, out editable) ? editable : DefaultEditable;
        }

        protected virtual void CalculateVisible()
        {
        }

        protected virtual void CalculateEditable()
        {
        }

        /// <summary>Brings dependent property values in line after one changed.</summary>
        protected virtual void CoordinatePropertiesValues()
        {
        }

        /// <summary>Subscribes the object's own value checks (none by default).</summary>
        public virtual void ActivatePropertiesValidator()
        {
        }

        /// <summary>Tells listeners the properties changed, after working out what is shown and editable.</summary>
        public void OnPropertiesUpdated()
        {
            CalculateVisible();
            CalculateEditable();
            OnPropertiesUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets a property by name after the ValueValidating handlers saw the value; a cancelled or
        /// refused value is not set. Returns the error text of the refusing handler.
        /// </summary>
        public string SetValue(string propertyName, object value)
        {
            PropertyInfo property = GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
                return null;
            object old = property.GetValue(this, null);
            ValueValidatingHandler handler = ValueValidating;
            if (handler != null)
            {
                CancelEventArgs cancel = new CancelEventArgs();
                foreach (ValueValidatingHandler one in handler.GetInvocationList())
                {
                    string error = one(this, propertyName, ref value, old, cancel);
                    if (error != null || cancel.Cancel)
                        return error;
                }
            }
            property.SetValue(this, value, null);
            return null;
        }

        /// <summary>Takes the values of another object of the same kind; false when it is of another kind.</summary>
        public virtual bool AssignFrom(GlobalizedObject globalizedObject)
        {
            BaseGlobalizedObject source = globalizedObject as BaseGlobalizedObject;
            if (source == null || !GetType().IsInstanceOfType(source))
                return false;
            DefaultVisible = source.DefaultVisible;
            DefaultEditable = source.DefaultEditable;
            _visible = new Dictionary<string, bool>(source._visible);
            _editable = new Dictionary<string, bool>(source._editable);
            return true;
        }

        /// <summary>A copy with its own visibility and editability settings; derived objects copy their collections.</summary>
        public virtual BaseGlobalizedObject CloneDeep()
        {
            BaseGlobalizedObject copy = (BaseGlobalizedObject)MemberwiseClone();
            copy._visible = new Dictionary<string, bool>(_visible);
            copy._editable = new Dictionary<string, bool>(_editable);
            copy.ValueValidating = null;
            return copy;
        }

        /// <summary>0 when the other object is of the same kind (derived objects compare their values).</summary>
        public virtual int CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            return obj.GetType() == GetType() ? 0 : string.CompareOrdinal(GetType().FullName, obj.GetType().FullName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ValueValidating = null;
            base.Dispose(disposing);
        }
    }
}

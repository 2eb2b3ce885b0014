/*
 * Holds one row of a user-defined type's list: a name, whether the row is an attribute or a
 * method, and a properties object for each kind. ActualProperties returns whichever object matches
 * the kind. Each row keeps its owning MainTypeAttributes, which it uses to reach the TRL and to
 * report changes.
 */
using System;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Enums;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.UserDefinedTypes
{
    /// <summary>
    /// Описывает каждую строчку в таблице атрибутов. Также содержит описание типа данных
    /// </summary>
    public sealed class TypeRecordAttributes : GlobalizedObject
    {
        private readonly MainTypeAttributes _mainTypeAttributes;
        private readonly AttributeProperties _attributeProperties;
        private readonly MethodProperties _methodProperties;

        /// <summary>
        /// Both property objects are created up front and kept, so switching MethodOrType back and
        /// forth keeps the values entered for each kind.
        /// </summary>
        public TypeRecordAttributes(MainTypeAttributes typeAttributes)
        {
            _mainTypeAttributes = typeAttributes;
            _attributeProperties = new AttributeProperties(this);
            _methodProperties = new MethodProperties(this);
        }

        public MainTypeAttributes MainTypeAttributes
        {
            get { return _mainTypeAttributes; }
        }

        public ITrl Trl
        {
            get { return MainTypeAttributes.Trl; }
        }

        private string _name = "";

        public string Name
        {
            get { return _name; }
            set
            {
                // PropertiesUpdated is raised only when the name really changes; assigning the
                // same string does nothing.
                if (value != _name)
                {
                    _name = value;
                    notifyAboutChanges();
                }
            }
        }
        private EnumMethodOrType _methodOrType = EnumMethodOrType.Type;

        public EnumMethodOrType MethodOrType
        {
            get { return _methodOrType; }
            set
            {
                // A change of kind also notifies the owner through ImportantChangedDelegate,
                // because it changes which object ActualProperties returns.
                if (_methodOrType != value)
                {
                    _methodOrType = value;
                    notifyAboutImportantChanges();
                }

            }
        }
        public AttributeProperties AttributeProperties
        {
            get { return _attributeProperties; }
        }
        public MethodProperties MethodProperties
        {
            get { return _methodProperties; }
        }
        public object ActualProperties
        {
            get
            {
                // Method rows get MethodProperties; every other kind falls back to
                // AttributeProperties.
                if (MethodOrType == EnumMethodOrType.Method)
                    return _methodProperties;
                return _attributeProperties;
            }
        }

        private void notifyAboutChanges()
        {
            OnPropertiesUpdated(this, null);
        }
        private void notifyAboutImportantChanges()
        {
            // Both notifications pass null event arguments, so listeners must not rely on them.
            OnPropertiesUpdated(this, null);
            MainTypeAttributes.ImportantChangedDelegate(this,null);
        }
    }
}

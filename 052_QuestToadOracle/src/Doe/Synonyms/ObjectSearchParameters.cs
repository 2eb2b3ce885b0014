/*
 * Base for the synonym property sets. It holds the criteria for finding database objects, namely
 * owner schema, object name, object type, a name pattern and a flag for grantable objects, and
 * exposes them to a property grid through the category, name and order attributes. The schema,
 * object name and type setters report a change only when the value differs, and a schema change
 * also raises ObjectSchemaChanged. ObjectTypeString converts between the enum and type keywords in
 * text form, falling back to All.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Synonyms
{
    public class ObjectSearchParameters : GlobalizedObject
    {
        protected string _currObjectName = string.Empty;
        protected string _objectNameLike = string.Empty;
        protected Toad.Trl.ITrl _objectSchema;
        /// <summary>
        /// Supplies the schema list, and subclasses' copy constructors pass it on.
        /// </summary>
        protected Db.IConnection _connection;
        protected ObjectsForSynonymsEnum _objectType;
        protected bool _includeGrantable;
        /// <summary>
        /// A public delegate field rather than an event, so any holder can assign or invoke it; it
        /// is raised only by the ObjectSchema setter, after OnPropertiesUpdated.
        /// </summary>
        public System.EventHandler ObjectSchemaChanged;

        public ObjectSearchParameters( Db.IConnection connection )
        {
            _connection = connection;
        }

        [TrlEditor("SchemaList"), RequiredAttribute(typeof(TrlEditor)),
        Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor)),
          GlobalizedCategory("Object Parameters"),
          GlobalizedName("Object Owner"),
          PropertyOrder(4),
        GlobalizedDescription("The schema that will own the object.")]
        public Toad.Trl.ITrl ObjectSchema
        {
            get
            {
                return _objectSchema;
            }
            set
            {
                // Compares references: assigning the same ITrl instance does nothing, while a
                // different instance for the same schema still counts as a change.
                if (value != _objectSchema)
                {
                    _objectSchema = value;
                    OnPropertiesUpdated(this, null);
                    if (ObjectSchemaChanged != null)
                    {
                        ObjectSchemaChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Hidden from the grid; it returns the connection's schema TRL, and its name matches the
        /// string given to the TrlEditor attributes on the schema properties.
        /// </summary>
        [Browsable(false)]
        public Toad.Trl.ITrl SchemaList
        {
            get { return _connection.SchemaTrl; }
        }

        /// <summary>
        /// RefreshProperties.All makes the grid re-read every property after this one changes.
        /// </summary>
        [GlobalizedCategory("Object Parameters"),
          RefreshProperties(RefreshProperties.All),
          GlobalizedName("Current DataBase Object"),
           PropertyOrder(5)]
        public string CurrentObjectName
        {
            get
            {
                return _currObjectName;
            }
            set
            {
                if (value != _currObjectName)
                {
                    _currObjectName = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Sets the value through the descriptor at position 3 of the collection GetProperties
        /// returns, not through the field, so which property receives the name depends on that
        /// collection's order.
        /// </summary>
        public void SetCurrentObjectName(string name)
        {
            PropertyDescriptorCollection props = GetProperties();
            props[3].SetValue(this, name);
        }

        [GlobalizedCategory("Object Parameters"),
          GlobalizedName("Object Type"),
          PropertyOrder(6)]
        public ObjectsForSynonymsEnum ObjectType
        {
            get { return _objectType; }
            set
            {
                if (value != _objectType)
                {
                    _objectType = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }


        [GlobalizedCategory("Object Parameters"),
        GlobalizedName("Object Name Like%"),
        PropertyOrder(8)]
        public string ObjectNameLike
        {
            get
            {
                return _objectNameLike;
            }
            set
            {
                _objectNameLike = value;
            }
        }

        [GlobalizedCategory("Object Parameters"),
        GlobalizedName("Include Grantable Objects"),
        PropertyOrder(10)]
        public bool IncludeGrantableObjects
        {
            get
            {
                return _includeGrantable;
            }
            set
            {
                _includeGrantable = value;
            }
        }

        /// <summary>
        /// Hidden string view of ObjectType; the setter goes through ObjectType, so a real change
        /// still notifies.
        /// </summary>
        [Browsable(false)]
        public string ObjectTypeString
        {
            get { return GetObjectType(_objectType); }
            set { SetObjectType(value); }
        }

        /// <summary>
        /// Maps each named member to its keyword, so Package gives PACKAGE. Any other value, All
        /// included, yields the comma-separated list of every type, which also carries SNAPSHOT, a
        /// keyword with no member of its own.
        /// </summary>
        private string GetObjectType(ObjectsForSynonymsEnum objType)
        {
            string retVal;
            switch (objType)
            {
                case ObjectsForSynonymsEnum.Function:
                    retVal = "FUNCTION";
                    break;
                case ObjectsForSynonymsEnum.JavaClass:
                    retVal = "JAVA CLASS";
                    break;
                case ObjectsForSynonymsEnum.MaterializedView:
                    retVal = "MATERIALIZED VIEW";
                    break;
                case ObjectsForSynonymsEnum.Package:
                    retVal = "PACKAGE";
                    break;
                case ObjectsForSynonymsEnum.Procedure:
                    retVal = "PROCEDURE";
                    break;
                case ObjectsForSynonymsEnum.Sequence:
                    retVal = "SEQUENCE";
                    break;
                case ObjectsForSynonymsEnum.Synonym:
                    retVal = "SYNONYM";
                    break;
                case ObjectsForSynonymsEnum.Table:
                    retVal = "TABLE";
                    break;
                case ObjectsForSynonymsEnum.Type:
                    retVal = "TYPE";
                    break;
                case ObjectsForSynonymsEnum.View:
                    retVal = "VIEW";
                    break;
                default:
                    retVal = "VIEW,SYNONYM,MATERIALIZED VIEW,SNAPSHOT,SEQUENCE,TABLE,FUNCTION,JAVA CLASS,PACKAGE,PROCEDURE,TYPE";
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// The reverse mapping is exact and case-sensitive: PACKAGE becomes Package, and
        /// MATERIALIZEDVIEW is accepted as well as MATERIALIZED VIEW. Null, or an unknown string
        /// such as INDEX or lowercase package, becomes All.
        /// </summary>
        private void SetObjectType( string objType )
        {
            if (objType != null)
            {
                switch( objType )
                {
                    case "FUNCTION":
                        ObjectType = ObjectsForSynonymsEnum.Function;
                        break;
                    case "JAVA CLASS":
                        ObjectType = ObjectsForSynonymsEnum.JavaClass;
                        break;
                    case "MATERIALIZED VIEW":
                        ObjectType = ObjectsForSynonymsEnum.MaterializedView;
                        break;
                    case "MATERIALIZEDVIEW":
                        ObjectType = ObjectsForSynonymsEnum.MaterializedView;
                        break;
                    case "PACKAGE":
                        ObjectType = ObjectsForSynonymsEnum.Package;
                        break;
                    case "PROCEDURE":
                        ObjectType = ObjectsForSynonymsEnum.Procedure;
                        break;
                    case "SEQUENCE":
                        ObjectType = ObjectsForSynonymsEnum.Sequence;
                        break;
                    case "SYNONYM":
                        ObjectType = ObjectsForSynonymsEnum.Synonym;
                        break;
                    case "TABLE":
                        ObjectType = ObjectsForSynonymsEnum.Table;
                        break;
                    case "TYPE":
                        ObjectType = ObjectsForSynonymsEnum.Type;
                        break;
                    case "VIEW":
                        ObjectType = ObjectsForSynonymsEnum.View;
                        break;
                    default:
                        ObjectType = ObjectsForSynonymsEnum.All;
                        break;
                }
            }
            else
            {
                ObjectType = ObjectsForSynonymsEnum.All;
            }
        }
    }
}

/*
 * Runs a dependency query for one database object and resolves each result row to the matching
 * object node in that row's schema. The constructor builds the location from the object's
 * location, type and direction, picks the uses, used-by or index used-by statement, and fills six
 * positional parameters. GetDependences walks the loaded FastTable and maps type codes through
 * GetObjDependency. It drops some sequence relations via SkipTypeRelations and looks each name up
 * in per-type, per-schema node lists that GetObjectTypeTrls fetches at most once per call. The
 * procedure, table, trigger and view dependency nodes obtain their two lists by calling
 * GetDependences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Dependency
{
    public class ObjectDependencyTrl : SAPHanaShowTrl
    {
        /// <summary>
        /// Type of the inspected object; it supplies the type parameter and selects the
        /// index-specific used-by statement.
        /// </summary>
        private ObjDependency DepType;
        private DependencyType m_dtype;
        internal const string DepUsesName = "DEPUSES";
        internal const string DepUsedByName = "DEPUSEDBY";
        internal const string FullDependencesName = "FULLDEPENDENCES";

        /// <summary>
        /// The object whose dependencies are listed; its Parser.Schema and Name become query
        /// parameters.
        /// </summary>
        private ITrl ObjectTrl;

        public ObjectDependencyTrl(ITrl trl, IConnection conn, ObjDependency obj, DependencyType dtype)
            : base(trl.Location + "/" + Enum.GetName(typeof(ObjDependency), obj) + "/DEPENDS/" + dtype.ToString(), conn, CreateControl)
        {
            InvalidateCache();
            this.ObjectTrl = trl;
            this.DepType = obj;
            this.Name = Global.GetString("Dependencies");
            m_dtype = dtype;
            // Any direction other than DependUses takes the used-by branch, and INDEX objects get
            // their own used-by statement there.
            if (dtype == DependencyType.DependUses)
            {
                this.Sql = InitSql.DepUsesName;
            }
            else
            {
                if (obj == ObjDependency.INDEX)
                {
                    this.Sql = InitSql.IndexDepUsesByName;
                }
                else
                {
                    this.Sql = InitSql.DepUsesByName;
                }
            }
            AddParameters();
        }

        private void AddParameters()
        {
            var _schema_ = this.ObjectTrl.Parser.Schema;
            var _object_name_ = this.ObjectTrl.Name;
            var _object_type_ = Enum.GetName(typeof(ObjDependency), this.DepType);

            // The schema, name and type triple is passed twice, so the chosen statement receives
            // six positional values in this order.
            this.Parameters = new object[]
            {
                _schema_, _object_name_, _object_type_,
                _schema_, _object_name_, _object_type_
            };
        }

        /// <summary>
        /// Returns the node list for one type in one schema, loading it through that type's list
        /// node on the first request and storing it in the caller's two-level cache. Later rows
        /// with the same type and schema reuse the stored list. A type outside the switch leaves
        /// the result null.
        /// </summary>
        private TrlCollection GetObjectTypeTrls(ObjDependency objectType, string schemaName, Dictionary<ObjDependency, Dictionary<string, TrlCollection>> objectTypeSchemaTrlsCache)
        {            
            Dictionary<string, TrlCollection> schemaTrlCache;
            if (!objectTypeSchemaTrlsCache.TryGetValue(objectType, out schemaTrlCache))
            {
                schemaTrlCache = new Dictionary<string, TrlCollection>();
                objectTypeSchemaTrlsCache[objectType] = schemaTrlCache;
            }

            TrlCollection objectTypeTrls;
            if (!schemaTrlCache.TryGetValue(schemaName, out objectTypeTrls))
            {
                switch (objectType)
                {
                    case ObjDependency.TABLE:
                        objectTypeTrls = new Table.TableListTrl(schemaName, Connection).GetTrls();
                        break;
                    case ObjDependency.PROCEDURE:
                        objectTypeTrls = new Procedure.ProcedureListTrl(schemaName, Connection).GetTrls();
                        break;
                    case ObjDependency.FUNCTION:
                        objectTypeTrls = new Function.FunctionListTrl(schemaName, Connection).GetTrls();
                        break;
                    case ObjDependency.VIEW:
                        objectTypeTrls = new View.ViewListTrl(schemaName, Connection).GetTrls();
                        break;
                    case ObjDependency.TRIGGER:
                        objectTypeTrls = new Trigger.TriggerListTrl(schemaName, Connection).GetTrls();
                        break;
                    case ObjDependency.SEQUENCE:
                        objectTypeTrls = new Sequence.SequenceListTrl(schemaName, Connection).GetTrls();
                        break;
                    case ObjDependency.SYNONYM:
                        objectTypeTrls = new Synonym.SynonymListTrl(schemaName, Connection).GetTrls();
                        break;
                    case ObjDependency.INDEX:
                        objectTypeTrls = new Index.IndexListTrl(schemaName, Connection).GetTrls();
                        break;
                    default:                        
                        break;
                }

                // The result is stored even when null, so an unsupported type is not looked up
                // again within the same call.
                schemaTrlCache[schemaName] = objectTypeTrls;                
            }
            

            return objectTypeTrls;
        }

        /// <summary>
        /// Compares statement names. In uses mode it drops rows where a sequence is the base and a
        /// table or view is the dependent, and in used-by mode it drops the reverse pairing. The
        /// index used-by statement matches neither branch, so no rows are skipped for it.
        /// </summary>
        private bool SkipTypeRelations(ObjDependency baseObjectType, ObjDependency dependentObjectType)
        {            
            if (Sql.Name == InitSql.DepUsesName.Name)
            {                
                if (baseObjectType == ObjDependency.SEQUENCE && (dependentObjectType == ObjDependency.TABLE || dependentObjectType == ObjDependency.VIEW))
                    return true;
            }
            else if (Sql.Name == InitSql.DepUsesByName.Name)
            {                
                if (dependentObjectType == ObjDependency.SEQUENCE && (baseObjectType == ObjDependency.TABLE || baseObjectType == ObjDependency.VIEW))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Passed to the base constructor as the control factory; it reuses or builds a grid
        /// control through BaseGridViewControl.CheckControl and binds it to the given node.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            var newControl = BaseGridViewControl.CheckControl(trl, oldControl, null);

            newControl.Trl = trl;
            return newControl;
        }

        /// <summary>
        /// Accepts full type names and short codes, case-sensitively. For example, "U" or "S" gives
        /// TABLE and "TR" gives TRIGGER. SYNONYM, SEQUENCE and INDEX have only full names, and any
        /// other text yields NULL.
        /// </summary>
        public static ObjDependency GetObjDependency(string name)
        {
            switch (name)
            {
                case "TABLE":
                case "U":
                case "S":
                    return ObjDependency.TABLE;
                case "PROCEDURE":
                case "P":
                    return ObjDependency.PROCEDURE;
                case "TRIGGER":
                case "TR":
                    return ObjDependency.TRIGGER;
                case "VIEW":
                case "V":
                    return ObjDependency.VIEW;
                case "FUNCTION":
                case "F":
                    return ObjDependency.FUNCTION;
                case "SYNONYM":
                    return ObjDependency.SYNONYM;
                case "SEQUENCE":
                    return ObjDependency.SEQUENCE;
                case "INDEX":
                    return ObjDependency.INDEX;
                default:
                    return ObjDependency.NULL;
            }
        }

        public TrlCollection GetDependences()
        {
            // The cache lives only for this call, so each call fetches the lists afresh.
            Dictionary<ObjDependency, Dictionary<string, TrlCollection>> objectTypeSchemaTrlsCache = new Dictionary<ObjDependency, Dictionary<string, TrlCollection>>();

            TrlCollection dependences = new TrlCollection();
            foreach (FastRow row in this.FastTable.Rows)
            {
                ITrl dependsTrl = null;
                string schemaName = row["DEPENDENT_SCHEMA_NAME"].ToString();
                string _objectName = row["DEPENDENT_OBJECT_NAME"].ToString();
                string ownerName = row["OWNER_NAME"].ToString();

                // Type codes are trimmed before mapping because GetObjDependency matches exact
                // strings.
                ObjDependency dependentObjectType = ObjectDependencyTrl.GetObjDependency(row["DEPENDENT_OBJECT_TYPE"].ToString().Trim());
                ObjDependency baseObjectType = ObjectDependencyTrl.GetObjDependency(row["BASE_OBJECT_TYPE"].ToString().Trim());

                if (SkipTypeRelations(baseObjectType, dependentObjectType))
                    continue;

                // Every supported type uses the same lookup by the dependent object's name; a NULL
                // type falls to default and leaves dependsTrl null.
                switch (dependentObjectType)
                {
                    case ObjDependency.TABLE:
                        // SingleOrDefault yields null when no node has exactly this name and
                        // throws if more than one does.
                        dependsTrl = GetObjectTypeTrls(dependentObjectType, schemaName, objectTypeSchemaTrlsCache).SingleOrDefault(s => s.Name == _objectName);
                        break;
                    case ObjDependency.PROCEDURE:
                        dependsTrl = GetObjectTypeTrls(dependentObjectType, schemaName, objectTypeSchemaTrlsCache).SingleOrDefault(s => s.Name == _objectName);
                        break;
                    case ObjDependency.FUNCTION:
                        dependsTrl = GetObjectTypeTrls(dependentObjectType, schemaName, objectTypeSchemaTrlsCache).SingleOrDefault(s => s.Name == _objectName);
                        break;
                    case ObjDependency.VIEW:
                        dependsTrl = GetObjectTypeTrls(dependentObjectType, schemaName, objectTypeSchemaTrlsCache).SingleOrDefault(s => s.Name == _objectName);
                        break;
                    case ObjDependency.TRIGGER:
                        dependsTrl = GetObjectTypeTrls(dependentObjectType, schemaName, objectTypeSchemaTrlsCache).SingleOrDefault(s => s.Name == _objectName);
                        break;
                    case ObjDependency.SEQUENCE:
                        dependsTrl = GetObjectTypeTrls(dependentObjectType, schemaName, objectTypeSchemaTrlsCache).SingleOrDefault(s => s.Name == _objectName);
                        break;
                    case ObjDependency.SYNONYM:
                        dependsTrl = GetObjectTypeTrls(dependentObjectType, schemaName, objectTypeSchemaTrlsCache).SingleOrDefault(s => s.Name == _objectName);
                        break;
                    case ObjDependency.INDEX:
                        dependsTrl = GetObjectTypeTrls(dependentObjectType, schemaName, objectTypeSchemaTrlsCache).SingleOrDefault(s => s.Name == _objectName);
                        break;
                    default:
                        break;
                }

                // Rows whose object cannot be resolved are dropped, so the result can be shorter
                // than the row count.
                if (dependsTrl != null)
                    dependences.Add(dependsTrl);
            }

            return dependences;
        }
    }
}

/*
 * Builds a fixed registry, once per process. It maps each pair of database kind (UDB or ZOS) and
 * SQL object type code to a shared CNS2ObjType descriptor. Each descriptor names the node class
 * for one object, the node class for a pair of objects, and the loader query for that object type.
 * The nested Factory's static constructor fills a two-level dictionary from a hard-coded list the
 * first time Factory is touched, and sets each descriptor's QueryInd from a second table keyed
 * only by type code. Callers reach the registry only through the static CNS2ObjType.Type method,
 * which returns the same descriptor object on every call, or null when the type code is not
 * registered for that database kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DorleRia.General.SysInterfaces;

using Pl = DorleRia.Schema.Common.PlInterfaces;
using SchImgObjType = DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Describes a database object type with its single and pair node types
    /// </summary>
    public class CNS2ObjType : DorleRia.Schema.Common.Pl.CNSObjType
    {
        /// <summary>
        /// Database kind this descriptor belongs to. Together with m_indType it forms the registry
        /// key, and Init files the descriptor under exactly this pair.
        /// </summary>
        private readonly Pl.DBInd m_indDB;
        /// <summary>
        /// Object type code. Init uses it as the inner dictionary key and as the key into its
        /// type-code-to-query table.
        /// </summary>
        private readonly SchImgObjType.SQLObject m_indType;
        /// <summary>
        /// Node class used for one object of this type. Several codes can share one class: on UDB,
        /// all four constraint kinds use CNS2Constraint_UDB, and ForeignReference and
        /// PrimaryReference both use CNS2Reference.
        /// </summary>
        private readonly Type m_typeSingleNode;
        /// <summary>
        /// Node class used for a pair of objects of this type. It is null for the ZOS
        /// DatasetsTemplate entry, so code reading PairNodeType must allow for null.
        /// </summary>
        private readonly Type m_typePairNode;
        /// <summary>
        /// Not readonly because Init assigns it after construction. Descriptors whose type code is
        /// absent from Init's query table keep the field's default value.
        /// </summary>
        private CNS2Loader.QueryInd m_indDataTable;

        /// <summary>
        /// Private, so the only instances are those Factory.Init creates. The query index is not a
        /// parameter here; Init sets it afterwards through QueryInd.
        /// </summary>
        private CNS2ObjType(Pl.DBInd indDB, SchImgObjType.SQLObject indType, Type typeSingleNode, Type typePairNode)
        {
            m_indDB = indDB;
            m_indType = indType;

            m_typeSingleNode = typeSingleNode;
            m_typePairNode = typePairNode;
        }

        /// <summary>
        /// These overrides of the base CNSObjType members only expose the constructor arguments,
        /// which never change after construction.
        /// </summary>
        public override SchImgObjType.SQLObject TypeCode
        {
            get { return m_indType; }
        }
        public override Type SingleNodeType
        {
            get { return m_typeSingleNode; }
        }
        public override Type PairNodeType
        {
            get { return m_typePairNode; }
        }
        /// <summary>
        /// This is the value Init uses as the outer dictionary key when it files the descriptor.
        /// </summary>
        public override Pl.DBInd DBType
        {
            get
            {
                return m_indDB;
            } 
        }

        /// <summary>
        /// Public setter on a shared instance. Factory hands the same object to every caller, so a
        /// value set here is seen by every later caller of CNS2ObjType.Type for this database kind
        /// and type code.
        /// </summary>
        public CNS2Loader.QueryInd QueryInd
        {
            get { return m_indDataTable; }
            set { m_indDataTable = value; }
        }

        /// <summary>
        /// Entry point to the registry. The first call triggers Factory's static constructor, so
        /// the whole list is built before the first lookup returns. Behaves like Factory.Type: null
        /// for an unregistered type code, and an exception for a database kind with no entries.
        /// </summary>
        public static CNS2ObjType Type(Pl.DBInd indDB, SchImgObjType.SQLObject indType)
        {
            return Factory.Instance.Type(indDB, indType);
        }

        #region Factory


        /// <summary>
        /// Holds the registry. Being private and nested, it is reachable only through
        /// CNS2ObjType.Type.
        /// </summary>
        private class Factory
        {
            /// <summary>
            /// Assigned once in the static constructor and never replaced.
            /// </summary>
            private static readonly Factory m_Instance;
            /// <summary>
            /// Outer key is the database kind, inner key the type code. Only UDB and ZOS get inner
            /// dictionaries, because they are the only kinds that appear in Init's list.
            /// </summary>
            private static readonly Dictionary<Pl.DBInd, Dictionary<SchImgObjType.SQLObject, CNS2ObjType>> s_dictTypes;

            /// <summary>
            /// Singleton instance
            /// </summary>
            public static Factory Instance
            {
                get { return m_Instance; }
            }

            /// <summary>
            /// Constructor
            /// </summary>
            private Factory() { }
            /// <summary>
            /// Static constructor
            /// </summary>
            static Factory()
            {
                // s_dictTypes must exist before Init runs, because Init writes into it. The
                // singleton instance takes no part in Init.
                m_Instance = new Factory();
                s_dictTypes = new Dictionary<Pl.DBInd, Dictionary<SchImgObjType.SQLObject, CNS2ObjType>>();
                // An exception thrown here, such as one from a repeated key in Init, surfaces as a
                // TypeInitializationException, and every later use of Factory fails in the same
                // way.
                Init();
            }


            /// <summary>
            /// Runs once, from the static constructor. It first builds a table from type code to
            /// loader query, then the list of all descriptors, and finally files each descriptor
            /// under its database kind and type code.
            /// </summary>
            private static void Init()
            {
                //Create a collection of queries based on object types.
                Dictionary<SchImgObjType.SQLObject, CNS2Loader.QueryInd> subTypesQueryTable = new Dictionary<SchImgObjType.SQLObject, CNS2Loader.QueryInd>();

                // The table is keyed by type code only, so a UDB and a ZOS descriptor with the
                // same code get the same query. Several codes share one query: Function and
                // Procedure both map to Routines, and InlinedDataType, UserDefinedDataType and
                // StructuredType all map to Datatypes. Add throws on a repeated code, so each code
                // may appear only once here.
                subTypesQueryTable.Add(SchImgObjType.SQLObject.CollationSequence, CNS2Loader.QueryInd.Aliases);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.InlinedDataType, CNS2Loader.QueryInd.Datatypes);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.UserDefinedDataType, CNS2Loader.QueryInd.Datatypes);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Function, CNS2Loader.QueryInd.Routines);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Index, CNS2Loader.QueryInd.Indexes);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.NicknameIndex, CNS2Loader.QueryInd.IndexExtensions);

                // Codes that have no entry in this table, such as Database, Column, Privilege or
                // Mask, get no query assigned in the loop below.
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Nickname, CNS2Loader.QueryInd.Nicknames);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Package, CNS2Loader.QueryInd.Packages);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Procedure, CNS2Loader.QueryInd.Routines);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Sequence, CNS2Loader.QueryInd.Sequences);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.StructuredType, CNS2Loader.QueryInd.Datatypes);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Synonym, CNS2Loader.QueryInd.Synonyms);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Table, CNS2Loader.QueryInd.Tables);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Transform, CNS2Loader.QueryInd.Transforms);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Trigger, CNS2Loader.QueryInd.Triggers);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Variable, CNS2Loader.QueryInd.Variables);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.View, CNS2Loader.QueryInd.Views);
                // In the list below, only UDB descriptors carry CursorType, RowType, Module,
                // PlSqlPackage and UsageList. So only UDB descriptors receive these queries.
                subTypesQueryTable.Add(SchImgObjType.SQLObject.CursorType, CNS2Loader.QueryInd.CursorTypes);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.RowType, CNS2Loader.QueryInd.RowTypes);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.Module, CNS2Loader.QueryInd.Modules);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.PlSqlPackage, CNS2Loader.QueryInd.PlSqlPackage);
                subTypesQueryTable.Add(SchImgObjType.SQLObject.UsageList, CNS2Loader.QueryInd.UsageLists);

                // StorageGroup maps to StorageGroups for both database kinds, even though their
                // node classes differ (CNS2StorageGroup_LUW on UDB, CNS2StorageGroup_ZOS on ZOS).
                subTypesQueryTable.Add(SchImgObjType.SQLObject.StorageGroup, CNS2Loader.QueryInd.StorageGroups);

                // Each entry is (database kind, type code, single node class, pair node class). A
                // type code may appear once per database kind, because the loop adds entries with
                // Dictionary.Add, which throws on a repeated key. Some codes exist for only one
                // kind. Method and ParameterField appear only for UDB; Synonym, Plan, Collection
                // and DatasetsTemplate appear only for ZOS. Looking up such a code under the other
                // kind yields null.
                CNS2ObjType[] objTypeList = new CNS2ObjType[]
                { 
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Database, typeof(CNS2Database), typeof(CNS2PairDatabase)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Bufferpool, typeof(CNS2Bufferpool_UDB), typeof(CNS2PairBufferpool)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.DBPartitionGroup, typeof(CNS2DBPartitionGroup_UDB), typeof(CNS2PairDBPartitionGroup)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.EventMonitor, typeof(CNS2EventMonitor_UDB), typeof(CNS2PairEventMonitor)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.FunctionMapping, typeof(CNS2FunctionMapping_UDB), typeof(CNS2PairFunctionMapping)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Group, typeof(CNS2Group_UDB), typeof(CNS2PairGroup)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.RServer, typeof(CNS2RServer_UDB), typeof(CNS2PairRServer)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Schema, typeof(CNS2Schema), typeof(CNS2PairSchema)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Tablespace, typeof(CNS2Tablespace_UDB), typeof(CNS2PairTablespace)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.TypeMapping, typeof(CNS2TypeMapping_UDB), typeof(CNS2PairTypeMapping)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.User, typeof(CNS2User_UDB), typeof(CNS2PairUser)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.UserMapping, typeof(CNS2UserMapping_UDB), typeof(CNS2PairUserMapping)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Wrapper, typeof(CNS2Wrapper_UDB), typeof(CNS2PairWrapper)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.StorageGroup, typeof(CNS2StorageGroup_LUW), typeof(CNS2PairStorageGroup_LUW)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.AuditPolicy, typeof(CNS2AuditPolicy_UDB), typeof(CNS2PairAuditPolicy_UDB)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.HistogramTemplate, typeof(CNS2HistogramTemplate_UDB), typeof(CNS2PairHistogramTemplate_UDB)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Role, typeof(CNS2Role_LUW), typeof(CNS2PairRole_LUW)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.SecurityLabel, typeof(CNS2SecurityLabel_UDB), typeof(CNS2PairSecurityLabel)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.SecurityLabelComponent, typeof(CNS2SecurityLabelComponent_UDB), typeof(CNS2PairSecurityLabelComponent)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.SecurityPolicy, typeof(CNS2SecurityPolicy_UDB), typeof(CNS2PairSecurityPolicy)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.ServiceClass, typeof(CNS2ServiceClass), typeof(CNS2PairServiceClass)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Threshold, typeof(CNS2Threshold), typeof(CNS2PairThreshold_UDB)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.TrustedContext, typeof(CNS2TrustedContext_LUW), typeof(CNS2PairTrustedContext_LUW)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.WorkActionSet, typeof(CNS2WorkActionSet_UDB), typeof(CNS2PairWorkActionSet_UDB)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Workaction, typeof(CNS2WorkAction), typeof(CNS2PairWorkAction)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.WorkClassSet, typeof(CNS2WorkClassSet_LUW), typeof(CNS2PairWorkClassSet_LUW)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Workclass, typeof(CNS2WorkClass), typeof(CNS2PairWorkClass)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Workload, typeof(CNS2Workload_LUW), typeof(CNS2PairWorkLoad_LUW)),

                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.CollationSequence, typeof(CNS2Alias_UDB), typeof(CNS2PairAlias)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.InlinedDataType, typeof(CNS2ArrayType_UDB), typeof(CNS2PairArrayType)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.UserDefinedDataType, typeof(CNS2DistinctType_UDB), typeof(CNS2PairDistinctType)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Function, typeof(CNS2Function_UDB), typeof(CNS2PairRoutine)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Index, typeof(CNS2Index_UDB), typeof(CNS2PairIndex)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.NicknameIndex, typeof(CNS2IndexExtension_UDB), typeof(CNS2PairIndexExtension)),

                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Nickname, typeof(CNS2Nickname_UDB), typeof(CNS2PairNickname)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Package, typeof(CNS2Package_UDB), typeof(CNS2PairPackage)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Procedure, typeof(CNS2Procedure_UDB), typeof(CNS2PairRoutine)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Sequence, typeof(CNS2Sequence_UDB), typeof(CNS2PairSequence)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.StructuredType, typeof(CNS2StructuredType_UDB), typeof(CNS2PairStructuredType)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Table, typeof(CNS2Table_UDB), typeof(CNS2PairTable_UDB)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Transform, typeof(CNS2Transform_UDB), typeof(CNS2PairTransform)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Trigger, typeof(CNS2Trigger_UDB), typeof(CNS2PairTrigger)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Variable, typeof(CNS2Variable_LUW), typeof(CNS2PairVariable)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.View, typeof(CNS2View_UDB), typeof(CNS2PairView)),

                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.CursorType, typeof(CNS2CursorType), typeof(CNS2PairCursorType)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.RowType, typeof(CNS2RowType), typeof(CNS2PairRowType)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Module, typeof(CNS2Module_LUW), typeof(CNS2PairModule_LUW)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.PlSqlPackage, typeof(CNS2PlSqlPackage), typeof(CNS2PairPlSqlPackage)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Mask, typeof(CNS2Mask_UDB), typeof(CNS2PairMask)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.RowPermission, typeof(CNS2RowPermission_UDB), typeof(CNS2PairRowPermission)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.UsageList, typeof(CNS2UsageList), typeof(CNS2PairUsageList)),

                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.ForeignConstraint, typeof(CNS2Constraint_UDB), typeof(CNS2PairConstraint)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Column, typeof(CNS2Column_UDB), typeof(CNS2PairColumn)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.PrimaryConstraint, typeof(CNS2Constraint_UDB), typeof(CNS2PairConstraint)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.CheckConstraint, typeof(CNS2Constraint_UDB), typeof(CNS2PairConstraint)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.UniqueConstraint, typeof(CNS2Constraint_UDB), typeof(CNS2PairConstraint)),

                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Method, typeof(CNS2Method_UDB), typeof(CNS2PairRoutine)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Parameter, typeof(CNS2Parameter_UDB), typeof(CNS2PairParameter)),

                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.Privilege, typeof(CNS2PermissionPack), typeof(CNS2PairPermission)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.ForeignReference, typeof(CNS2Reference), typeof(CNS2PairReference)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.PrimaryReference, typeof(CNS2Reference), typeof(CNS2PairReference)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.ParameterField, typeof(CNS2Field), typeof(CNS2PairField)),
                    new CNS2ObjType(Pl.DBInd.UDB, SchImgObjType.SQLObject.TableVersioning, typeof(CNS2Table.CNS2Versioning), typeof(CNS2PairTable.PairVersioning)),


                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Database, typeof(CNS2Database), typeof(CNS2PairDatabase)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Bufferpool, typeof(CNS2Bufferpool_ZOS), typeof(CNS2PairBufferpool)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.DatasetsTemplate, typeof(CNS2DatasetsTemplates), null),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Collection, typeof(CNS2Collection_ZOS), typeof(CNS2PairCollection)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Datasets, typeof(CNS2DatabaseSet_ZOS), typeof(CNS2PairDatabaseSet)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Package, typeof(CNS2Package_ZOS), typeof(CNS2PairPackage)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Plan, typeof(CNS2Plan_ZOS), typeof(CNS2PairPlan)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Role, typeof(CNS2Role_ZOS), typeof(CNS2PairRole_ZOS)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Schema, typeof(CNS2Schema), typeof(CNS2PairSchema)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.StorageGroup, typeof(CNS2StorageGroup_ZOS), typeof(CNS2PairStorageGroup)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Tablespace, typeof(CNS2Tablespace_ZOS), typeof(CNS2PairTablespace)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.TrustedContext, typeof(CNS2TrustedContext_ZOS), typeof(CNS2PairTrustedContext_ZOS)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.User, typeof(CNS2User_ZOS), typeof(CNS2PairUser)),

                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.CollationSequence, typeof(CNS2Alias_ZOS), typeof(CNS2PairAlias)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.InlinedDataType, typeof(CNS2ArrayType_ZOS), typeof(CNS2PairArrayType)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.UserDefinedDataType, typeof(CNS2DistinctType_ZOS), typeof(CNS2PairDistinctType)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Function, typeof(CNS2Function_ZOS), typeof(CNS2PairRoutine)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Index, typeof(CNS2Index_ZOS), typeof(CNS2PairIndex)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Procedure, typeof(CNS2Procedure_ZOS), typeof(CNS2PairRoutine)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Sequence, typeof(CNS2Sequence_ZOS), typeof(CNS2PairSequence)),

                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Synonym, typeof(CNS2Synonym_ZOS), typeof(CNS2PairSynonym)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Table, typeof(CNS2Table_ZOS), typeof(CNS2PairTable_ZOS)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Trigger, typeof(CNS2Trigger_ZOS), typeof(CNS2PairTrigger)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Variable, typeof(CNS2Variable_ZOS), typeof(CNS2PairVariable)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.View, typeof(CNS2View_ZOS), typeof(CNS2PairView)),

                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Mask, typeof(CNS2Mask_ZOS), typeof(CNS2PairMask)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.RowPermission, typeof(CNS2RowPermission_ZOS), typeof(CNS2PairRowPermission)),

                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.ForeignConstraint, typeof(CNS2Constraint_ZOS), typeof(CNS2PairConstraint)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Column, typeof(CNS2Column_ZOS), typeof(CNS2PairColumn)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.PrimaryConstraint, typeof(CNS2Constraint_ZOS), typeof(CNS2PairConstraint)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.CheckConstraint, typeof(CNS2Constraint_ZOS), typeof(CNS2PairConstraint)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.UniqueConstraint, typeof(CNS2Constraint_ZOS), typeof(CNS2PairConstraint)),

                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Parameter, typeof(CNS2Parameter_ZOS), typeof(CNS2PairParameter)),

                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.Privilege, typeof(CNS2PermissionPack), typeof(CNS2PairPermission)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.ForeignReference, typeof(CNS2Reference), typeof(CNS2PairReference)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.PrimaryReference, typeof(CNS2Reference), typeof(CNS2PairReference)),
                    new CNS2ObjType(Pl.DBInd.ZOS, SchImgObjType.SQLObject.TableVersioning, typeof(CNS2Table.CNS2Versioning), typeof(CNS2PairTable.PairVersioning)),
                };

                // Consistency checking 
                bool assertCheck = AssertConfig.SwitchOn;

                //Populate the collection 
                s_dictTypes.Clear();
                // List order does not affect lookups, because each descriptor is filed on its own.
                // Example: the ZOS Table entry creates or reuses the ZOS inner dictionary, gets
                // QueryInd Tables from the query table, and is stored under Table.
                foreach (CNS2ObjType typ in objTypeList)
                {
                    Dictionary<SchImgObjType.SQLObject, CNS2ObjType> dictDBTypes;
                    // Creates the inner dictionary for the first descriptor of a database kind and
                    // reuses it for later ones, so each kind ends up with exactly one inner
                    // dictionary.
                    if (s_dictTypes.ContainsKey(typ.DBType))
                        dictDBTypes = s_dictTypes[typ.DBType];
                    else
                    {
                        dictDBTypes = new Dictionary<SchImgObjType.SQLObject, CNS2ObjType>();
                        s_dictTypes.Add(typ.DBType, dictDBTypes);
                    }
                    //Check whether the "TypeCode" of the CNS2ObjType object is present in the collection subTypesQueryTable,
                    //to be sure about the consistency of TypeCode
                    if (subTypesQueryTable.ContainsKey(typ.TypeCode))
                        typ.QueryInd = subTypesQueryTable[typ.TypeCode];
                    // Throws ArgumentException if the same database kind and type code are listed
                    // twice, which aborts the static constructor.
                    dictDBTypes.Add(typ.TypeCode, typ);
                }
            }

            /// <summary>
            /// Returns the shared instance of the CNS2ObjType (based on the TypeCode)
            /// </summary>
            /// <param name="indType">SQLObject</param>
            /// <returns>Instance of CNS2ObjType or null </returns>
            public CNS2ObjType Type(Pl.DBInd indDB
                                    , SchImgObjType.SQLObject indType)
            {
                // The indexer throws KeyNotFoundException when indDB has no inner dictionary,
                // which holds for any kind other than UDB or ZOS. Only an unknown type code within
                // a known kind gives null.
                Dictionary<SchImgObjType.SQLObject, CNS2ObjType> dictDBTypes = s_dictTypes[indDB];
                // Example: (UDB, Table) returns the descriptor with CNS2Table_UDB,
                // CNS2PairTable_UDB and QueryInd Tables. (ZOS, Method) returns null because Method
                // is listed only for UDB.
                if (dictDBTypes.ContainsKey(indType))
                    return dictDBTypes[indType];
                // Null is the only signal for an unregistered code, so callers must check for it
                // before reading node types or the query index.
                return null;
            }
        }
        #endregion
    }
}

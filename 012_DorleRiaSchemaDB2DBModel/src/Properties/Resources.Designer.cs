namespace DorleRia.Schema.DB2.DBModel.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурсов со строгим типом для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DorleRia.Schema.DB2.DBModel.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурсов со строгим типом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.String AliasDescr_Comment {
            get {
                return ResourceManager.GetString("AliasDescr_Comment", resourceCulture);
            }
        }
        
        internal static global::System.String AliasDescr_DBName {
            get {
                return ResourceManager.GetString("AliasDescr_DBName", resourceCulture);
            }
        }
        
        internal static global::System.String AliasDescr_Instance {
            get {
                return ResourceManager.GetString("AliasDescr_Instance", resourceCulture);
            }
        }
        
        internal static global::System.String AliasDescr_System {
            get {
                return ResourceManager.GetString("AliasDescr_System", resourceCulture);
            }
        }
        
        internal static global::System.String collection_FKeysFrom {
            get {
                return ResourceManager.GetString("collection_FKeysFrom", resourceCulture);
            }
        }
        
        internal static global::System.String collection_ReferencedBy {
            get {
                return ResourceManager.GetString("collection_ReferencedBy", resourceCulture);
            }
        }
        
        internal static global::System.String Column_FriendlyName_Inherited {
            get {
                return ResourceManager.GetString("Column_FriendlyName_Inherited", resourceCulture);
            }
        }
        
        internal static global::System.String Column_FriendlyName_NotInherited {
            get {
                return ResourceManager.GetString("Column_FriendlyName_NotInherited", resourceCulture);
            }
        }
        
        internal static global::System.String ConnInfo_Database {
            get {
                return ResourceManager.GetString("ConnInfo_Database", resourceCulture);
            }
        }
        
        internal static global::System.String ConnInfo_Header {
            get {
                return ResourceManager.GetString("ConnInfo_Header", resourceCulture);
            }
        }
        
        internal static global::System.String ConnInfo_Host {
            get {
                return ResourceManager.GetString("ConnInfo_Host", resourceCulture);
            }
        }
        
        internal static global::System.String ConnInfo_HostLocal {
            get {
                return ResourceManager.GetString("ConnInfo_HostLocal", resourceCulture);
            }
        }
        
        internal static global::System.String ConnInfo_Port {
            get {
                return ResourceManager.GetString("ConnInfo_Port", resourceCulture);
            }
        }

        internal static global::System.String ConnInfo_Schema {
            get {
                return ResourceManager.GetString("ConnInfo_Schema", resourceCulture);
            }
        }
        
        internal static global::System.String ConnInfo_Type {
            get {
                return ResourceManager.GetString("ConnInfo_Type", resourceCulture);
            }
        }
        
        internal static global::System.String ConnInfo_Version {
            get {
                return ResourceManager.GetString("ConnInfo_Version", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Anchored {
            get {
                return ResourceManager.GetString("DB2Datatype_Anchored", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Array {
            get {
                return ResourceManager.GetString("DB2Datatype_Array", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Bigint {
            get {
                return ResourceManager.GetString("DB2Datatype_Bigint", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Binary {
            get {
                return ResourceManager.GetString("DB2Datatype_Binary", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Binary_Integer {
            get {
                return ResourceManager.GetString("DB2Datatype_Binary_Integer", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Blob {
            get {
                return ResourceManager.GetString("DB2Datatype_Blob", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Boolean {
            get {
                return ResourceManager.GetString("DB2Datatype_Boolean", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Character {
            get {
                return ResourceManager.GetString("DB2Datatype_Character", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Character_Varying {
            get {
                return ResourceManager.GetString("DB2Datatype_Character_Varying", resourceCulture);
            }
        }

        internal static global::System.String DB2Datatype_Clob {
            get {
                return ResourceManager.GetString("DB2Datatype_Clob", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Cursor {
            get {
                return ResourceManager.GetString("DB2Datatype_Cursor", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Datalink {
            get {
                return ResourceManager.GetString("DB2Datatype_Datalink", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Date {
            get {
                return ResourceManager.GetString("DB2Datatype_Date", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_DB2SecurityLabel {
            get {
                return ResourceManager.GetString("DB2Datatype_DB2SecurityLabel", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_DBClob {
            get {
                return ResourceManager.GetString("DB2Datatype_DBClob", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Decfloat {
            get {
                return ResourceManager.GetString("DB2Datatype_Decfloat", resourceCulture);
            }
        }

        internal static global::System.String DB2Datatype_Decimal {
            get {
                return ResourceManager.GetString("DB2Datatype_Decimal", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Double {
            get {
                return ResourceManager.GetString("DB2Datatype_Double", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Float {
            get {
                return ResourceManager.GetString("DB2Datatype_Float", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Graphic {
            get {
                return ResourceManager.GetString("DB2Datatype_Graphic", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Integer {
            get {
                return ResourceManager.GetString("DB2Datatype_Integer", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Long {
            get {
                return ResourceManager.GetString("DB2Datatype_Long", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Long__raw {
            get {
                return ResourceManager.GetString("DB2Datatype_Long__raw", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Long_varchar {
            get {
                return ResourceManager.GetString("DB2Datatype_Long_varchar", resourceCulture);
            }
        }

        internal static global::System.String DB2Datatype_Long_vargraphic {
            get {
                return ResourceManager.GetString("DB2Datatype_Long_vargraphic", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Natural {
            get {
                return ResourceManager.GetString("DB2Datatype_Natural", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Nchar {
            get {
                return ResourceManager.GetString("DB2Datatype_Nchar", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Nclob {
            get {
                return ResourceManager.GetString("DB2Datatype_Nclob", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_none {
            get {
                return ResourceManager.GetString("DB2Datatype_none", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Number {
            get {
                return ResourceManager.GetString("DB2Datatype_Number", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Numeric {
            get {
                return ResourceManager.GetString("DB2Datatype_Numeric", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Nvarchar {
            get {
                return ResourceManager.GetString("DB2Datatype_Nvarchar", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Nvarchar2 {
            get {
                return ResourceManager.GetString("DB2Datatype_Nvarchar2", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_PLS_Integer {
            get {
                return ResourceManager.GetString("DB2Datatype_PLS_Integer", resourceCulture);
            }
        }

        internal static global::System.String DB2Datatype_Raw {
            get {
                return ResourceManager.GetString("DB2Datatype_Raw", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Real {
            get {
                return ResourceManager.GetString("DB2Datatype_Real", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Reference {
            get {
                return ResourceManager.GetString("DB2Datatype_Reference", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Row {
            get {
                return ResourceManager.GetString("DB2Datatype_Row", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_RowID {
            get {
                return ResourceManager.GetString("DB2Datatype_RowID", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Smallint {
            get {
                return ResourceManager.GetString("DB2Datatype_Smallint", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Structured {
            get {
                return ResourceManager.GetString("DB2Datatype_Structured", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Time {
            get {
                return ResourceManager.GetString("DB2Datatype_Time", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Timestamp {
            get {
                return ResourceManager.GetString("DB2Datatype_Timestamp", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_User_defined {
            get {
                return ResourceManager.GetString("DB2Datatype_User_defined", resourceCulture);
            }
        }

        internal static global::System.String DB2Datatype_Varbinary {
            get {
                return ResourceManager.GetString("DB2Datatype_Varbinary", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Varchar {
            get {
                return ResourceManager.GetString("DB2Datatype_Varchar", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Varchar2 {
            get {
                return ResourceManager.GetString("DB2Datatype_Varchar2", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Vargraphic {
            get {
                return ResourceManager.GetString("DB2Datatype_Vargraphic", resourceCulture);
            }
        }
        
        internal static global::System.String DB2Datatype_Xml {
            get {
                return ResourceManager.GetString("DB2Datatype_Xml", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Alias {
            get {
                return ResourceManager.GetString("DDL_Region_Alias", resourceCulture);
            }
        }

        internal static global::System.String DDL_Region_Constraints {
            get {
                return ResourceManager.GetString("DDL_Region_Constraints", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Cursortype {
            get {
                return ResourceManager.GetString("DDL_Region_Cursortype", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Database {
            get {
                return ResourceManager.GetString("DDL_Region_Database", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Datatype {

            get {
                return ResourceManager.GetString("DDL_Region_Datatype", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Function {
            get {
                return ResourceManager.GetString("DDL_Region_Function", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_HistogramTemplate {
            get {
                return ResourceManager.GetString("DDL_Region_HistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Index {
            get {
                return ResourceManager.GetString("DDL_Region_Index", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_IndExt {
            get {
                return ResourceManager.GetString("DDL_Region_IndExt", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Mask {
            get {
                return ResourceManager.GetString("DDL_Region_Mask", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Methods {
            get {
                return ResourceManager.GetString("DDL_Region_Methods", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Nickname {
            get {
                return ResourceManager.GetString("DDL_Region_Nickname", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Package {
            get {
                return ResourceManager.GetString("DDL_Region_Package", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Path {
            get {
                return ResourceManager.GetString("DDL_Region_Path", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Permissions {
            get {
                return ResourceManager.GetString("DDL_Region_Permissions", resourceCulture);
            }
        }

        internal static global::System.String DDL_Region_Procedure {
            get {
                return ResourceManager.GetString("DDL_Region_Procedure", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_RowPermission {
            get {
                return ResourceManager.GetString("DDL_Region_RowPermission", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Rowtype {
            get {
                return ResourceManager.GetString("DDL_Region_Rowtype", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Sequence {
            get {
                return ResourceManager.GetString("DDL_Region_Sequence", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_ServiceClass {
            get {
                return ResourceManager.GetString("DDL_Region_ServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_StorageGroup {
            get {
                return ResourceManager.GetString("DDL_Region_StorageGroup", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Synonym {
            get {
                return ResourceManager.GetString("DDL_Region_Synonym", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Table {
            get {
                return ResourceManager.GetString("DDL_Region_Table", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Tablespace {
            get {
                return ResourceManager.GetString("DDL_Region_Tablespace", resourceCulture);
            }
        }

        internal static global::System.String DDL_Region_Threshold {
            get {
                return ResourceManager.GetString("DDL_Region_Threshold", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Transform {
            get {
                return ResourceManager.GetString("DDL_Region_Transform", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Trigger {
            get {
                return ResourceManager.GetString("DDL_Region_Trigger", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_Variable {
            get {
                return ResourceManager.GetString("DDL_Region_Variable", resourceCulture);
            }
        }
        
        internal static global::System.String DDL_Region_View {
            get {
                return ResourceManager.GetString("DDL_Region_View", resourceCulture);
            }
        }
        
        internal static global::System.String Exc__KeySeqOrg_CannotRemoveCol {
            get {
                return ResourceManager.GetString("Exc__KeySeqOrg_CannotRemoveCol", resourceCulture);
            }
        }
        
        internal static global::System.String Exc__Routine_TypeUndef {
            get {
                return ResourceManager.GetString("Exc__Routine_TypeUndef", resourceCulture);
            }
        }
        
        internal static global::System.String Exc__ServerFake_NoPath {
            get {
                return ResourceManager.GetString("Exc__ServerFake_NoPath", resourceCulture);
            }
        }
        
        internal static global::System.String Exc__TableQuery_CannotRemoveCol {
            get {
                return ResourceManager.GetString("Exc__TableQuery_CannotRemoveCol", resourceCulture);
            }
        }

        internal static global::System.String Exc__TableTyped_CannotRemoveInhCol {
            get {
                return ResourceManager.GetString("Exc__TableTyped_CannotRemoveInhCol", resourceCulture);
            }
        }
        
        internal static global::System.String Exc__Tabspace_ZeroPartNum {
            get {
                return ResourceManager.GetString("Exc__Tabspace_ZeroPartNum", resourceCulture);
            }
        }
        
        internal static global::System.String Exc__UncUnkServTypes {
            get {
                return ResourceManager.GetString("Exc__UncUnkServTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_CanNotConnect {
            get {
                return ResourceManager.GetString("Exc_CanNotConnect", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_CanNotFindCatalogAliasParams {
            get {
                return ResourceManager.GetString("Exc_CanNotFindCatalogAliasParams", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_CannotFindColumn {
            get {
                return ResourceManager.GetString("Exc_CannotFindColumn", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_CannotFindOwnerObject {
            get {
                return ResourceManager.GetString("Exc_CannotFindOwnerObject", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_CannotFindTable {
            get {
                return ResourceManager.GetString("Exc_CannotFindTable", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_CannotReadSourceSnap {
            get {
                return ResourceManager.GetString("Exc_CannotReadSourceSnap", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_CannotReadTargetSnap {
            get {
                return ResourceManager.GetString("Exc_CannotReadTargetSnap", resourceCulture);
            }
        }

        internal static global::System.String Exc_ColNameExists {
            get {
                return ResourceManager.GetString("Exc_ColNameExists", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_ConnectionConstructorFailed {
            get {
                return ResourceManager.GetString("Exc_ConnectionConstructorFailed", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_ConstrWrongTypeForGenIdx {
            get {
                return ResourceManager.GetString("Exc_ConstrWrongTypeForGenIdx", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_ErorParsingText {
            get {
                return ResourceManager.GetString("Exc_ErorParsingText", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_ErrDuringPkgBind {
            get {
                return ResourceManager.GetString("Exc_ErrDuringPkgBind", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_ErrDuringPkgBind_WithSqlCode {
            get {
                return ResourceManager.GetString("Exc_ErrDuringPkgBind_WithSqlCode", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_ErrOnProcessingRefd {
            get {
                return ResourceManager.GetString("Exc_ErrOnProcessingRefd", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_ErrOnProcessingRefs {
            get {
                return ResourceManager.GetString("Exc_ErrOnProcessingRefs", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_ErrorOnFKeyParsing {
            get {
                return ResourceManager.GetString("Exc_ErrorOnFKeyParsing", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_FileNotExists {
            get {
                return ResourceManager.GetString("Exc_FileNotExists", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_FirstOrSecondServerWasntSet {
            get {
                return ResourceManager.GetString("Exc_FirstOrSecondServerWasntSet", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_RefObjNotFound {
            get {
                return ResourceManager.GetString("Exc_RefObjNotFound", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_RootMngrCannotCreateRootPair {
            get {
                return ResourceManager.GetString("Exc_RootMngrCannotCreateRootPair", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_RootMngrSourceCurrentDBIsNull {
            get {
                return ResourceManager.GetString("Exc_RootMngrSourceCurrentDBIsNull", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_RootMngrSourceSchemaIsNull {
            get {
                return ResourceManager.GetString("Exc_RootMngrSourceSchemaIsNull", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_RootMngrTargetCurrentDBIsNull {
            get {
                return ResourceManager.GetString("Exc_RootMngrTargetCurrentDBIsNull", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_RootMngrTargetSchemaIsNull {
            get {
                return ResourceManager.GetString("Exc_RootMngrTargetSchemaIsNull", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_ScriptGenerationError {
            get {
                return ResourceManager.GetString("Exc_ScriptGenerationError", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_TablePartColAlreadyDefined {
            get {
                return ResourceManager.GetString("Exc_TablePartColAlreadyDefined", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_TablePartColNotExist {
            get {
                return ResourceManager.GetString("Exc_TablePartColNotExist", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_TablePartColSeqNumAlreadyDefined {
            get {
                return ResourceManager.GetString("Exc_TablePartColSeqNumAlreadyDefined", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_TablePartitionAlreadyExists {
            get {
                return ResourceManager.GetString("Exc_TablePartitionAlreadyExists", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_TablePartitionNotExists {
            get {
                return ResourceManager.GetString("Exc_TablePartitionNotExists", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_TablePartitionNumIncorrect {
            get {
                return ResourceManager.GetString("Exc_TablePartitionNumIncorrect", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_TypeMethodExists {
            get {
                return ResourceManager.GetString("Exc_TypeMethodExists", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_TypeRefNameUndefined {
            get {
                return ResourceManager.GetString("Exc_TypeRefNameUndefined", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_TypeUDDTNameUndefined {
            get {
                return ResourceManager.GetString("Exc_TypeUDDTNameUndefined", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_Unable2ScriptConstr {
            get {
                return ResourceManager.GetString("Exc_Unable2ScriptConstr", resourceCulture);
            }
        }

        internal static global::System.String Exc_UnableToAssembleFieldsValues {
            get {
                return ResourceManager.GetString("Exc_UnableToAssembleFieldsValues", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_UnknownColumnsType {
            get {
                return ResourceManager.GetString("Exc_UnknownColumnsType", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_UnknownObjectLevelForServ {
            get {
                return ResourceManager.GetString("Exc_UnknownObjectLevelForServ", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_UnknownObjectTypeForServ {
            get {
                return ResourceManager.GetString("Exc_UnknownObjectTypeForServ", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_UnknownServerType {
            get {
                return ResourceManager.GetString("Exc_UnknownServerType", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_UnsupportedObjType {
            get {
                return ResourceManager.GetString("Exc_UnsupportedObjType", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_WrongFileFormat {
            get {
                return ResourceManager.GetString("Exc_WrongFileFormat", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_WrongRootPair {
            get {
                return ResourceManager.GetString("Exc_WrongRootPair", resourceCulture);
            }
        }
        
        internal static global::System.String Exc_WrongSnapshotFormat {
            get {
                return ResourceManager.GetString("Exc_WrongSnapshotFormat", resourceCulture);
            }
        }
        
        internal static global::System.String Exec__DisconnectedToExecCmd {
            get {
                return ResourceManager.GetString("Exec__DisconnectedToExecCmd", resourceCulture);
            }
        }
        
        internal static global::System.String Exec__DropConstrEnfByIdx {
            get {
                return ResourceManager.GetString("Exec__DropConstrEnfByIdx", resourceCulture);
            }
        }
        
        internal static global::System.String Exec__RestoreConstrEnfByIdx {
            get {
                return ResourceManager.GetString("Exec__RestoreConstrEnfByIdx", resourceCulture);
            }
        }
        
        internal static global::System.String Exec__UpdateConstrEnfByIdx {
            get {
                return ResourceManager.GetString("Exec__UpdateConstrEnfByIdx", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_CreatingHistogramTemplate {
            get {
                return ResourceManager.GetString("Exec_CreatingHistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_CreatingServiceClass {
            get {
                return ResourceManager.GetString("Exec_CreatingServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_CreatingSpaces {
            get {
                return ResourceManager.GetString("Exec_CreatingSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_CreatingTempSpaces {
            get {
                return ResourceManager.GetString("Exec_CreatingTempSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_CreatingThreshold {
            get {
                return ResourceManager.GetString("Exec_CreatingThreshold", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_CreatingTrustedContext {
            get {
                return ResourceManager.GetString("Exec_CreatingTrustedContext", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DropingHistogramTemplate {
            get {
                return ResourceManager.GetString("Exec_DropingHistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DropingSecurityLabelComponent {
            get {
                return ResourceManager.GetString("Exec_DropingSecurityLabelComponent", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DropingServiceClass {
            get {
                return ResourceManager.GetString("Exec_DropingServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DropingThreshold {
            get {
                return ResourceManager.GetString("Exec_DropingThreshold", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DropingTrustedContext {
            get {
                return ResourceManager.GetString("Exec_DropingTrustedContext", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DropingWorkLoad {
            get {
                return ResourceManager.GetString("Exec_DropingWorkLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingBufferpools {
            get {
                return ResourceManager.GetString("Exec_DroppingBufferpools", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingCollections {
            get {
                return ResourceManager.GetString("Exec_DroppingCollections", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingDatabase {
            get {
                return ResourceManager.GetString("Exec_DroppingDatabase", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingDBPartitionGroups {
            get {
                return ResourceManager.GetString("Exec_DroppingDBPartitionGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingEnforcedConstraints {
            get {
                return ResourceManager.GetString("Exec_DroppingEnforcedConstraints", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingEventMonitors {
            get {
                return ResourceManager.GetString("Exec_DroppingEventMonitors", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingForeignKeys {
            get {
                return ResourceManager.GetString("Exec_DroppingForeignKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingGroups {
            get {
                return ResourceManager.GetString("Exec_DroppingGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingIndexes {
            get {
                return ResourceManager.GetString("Exec_DroppingIndexes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingIndexExtensions {
            get {
                return ResourceManager.GetString("Exec_DroppingIndexExtensions", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingPlans {
            get {
                return ResourceManager.GetString("Exec_DroppingPlans", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingRemoteServers {
            get {
                return ResourceManager.GetString("Exec_DroppingRemoteServers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingSecurityLabels {
            get {
                return ResourceManager.GetString("Exec_DroppingSecurityLabels", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingSecurityPolicies {
            get {
                return ResourceManager.GetString("Exec_DroppingSecurityPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingSequences {
            get {
                return ResourceManager.GetString("Exec_DroppingSequences", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingSpaces {
            get {
                return ResourceManager.GetString("Exec_DroppingSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingStructuredTypes {
            get {
                return ResourceManager.GetString("Exec_DroppingStructuredTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingTables_Recreation {
            get {
                return ResourceManager.GetString("Exec_DroppingTables_Recreation", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingTablesRoutines {
            get {
                return ResourceManager.GetString("Exec_DroppingTablesRoutines", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingTempSpaces {
            get {
                return ResourceManager.GetString("Exec_DroppingTempSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingTransforms {
            get {
                return ResourceManager.GetString("Exec_DroppingTransforms", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingTriggers {
            get {
                return ResourceManager.GetString("Exec_DroppingTriggers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingUserMappings {
            get {
                return ResourceManager.GetString("Exec_DroppingUserMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingUsers {
            get {
                return ResourceManager.GetString("Exec_DroppingUsers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingVariables {
            get {
                return ResourceManager.GetString("Exec_DroppingVariables", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingWorkClassSet {
            get {
                return ResourceManager.GetString("Exec_DroppingWorkClassSet", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_DroppingWrappers {
            get {
                return ResourceManager.GetString("Exec_DroppingWrappers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_CreatingSpaces {
            get {
                return ResourceManager.GetString("Exec_Hdr_CreatingSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_CreatingTempSpaces {
            get {
                return ResourceManager.GetString("Exec_Hdr_CreatingTempSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DropingHistogramTemplate {
            get {
                return ResourceManager.GetString("Exec_Hdr_DropingHistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DropingSecurityLabelComponent {
            get {
                return ResourceManager.GetString("Exec_Hdr_DropingSecurityLabelComponent", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DropingServiceClass {
            get {
                return ResourceManager.GetString("Exec_Hdr_DropingServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DropingThreshold {
            get {
                return ResourceManager.GetString("Exec_Hdr_DropingThreshold", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DropingTrustedContext {
            get {
                return ResourceManager.GetString("Exec_Hdr_DropingTrustedContext", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DropingWorkActionSets {
            get {
                return ResourceManager.GetString("Exec_Hdr_DropingWorkActionSets", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DropingWorkClassSet {
            get {
                return ResourceManager.GetString("Exec_Hdr_DropingWorkClassSet", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DropingWorkLoad {
            get {
                return ResourceManager.GetString("Exec_Hdr_DropingWorkLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingBufferpools {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingBufferpools", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingDatabase {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingDatabase", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingDBPartitionGroups {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingDBPartitionGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingEnforcedConstraints {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingEnforcedConstraints", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingEventMonitors {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingEventMonitors", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingForeignKeys {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingForeignKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingFunctionMappings {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingFunctionMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingFunctions {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingFunctions", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingIndexes {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingIndexes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingIndexExtensions {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingIndexExtensions", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingProcedures {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingProcedures", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingRemoteServers {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingRemoteServers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingSecurityPolicies {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingSecurityPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingSequences {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingSequences", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingSpaces {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingStructuredTypes {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingStructuredTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingTables_Recreation {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingTables_Recreation", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingTablesRoutines {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingTablesRoutines", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingTempSpaces {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingTempSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingTransforms {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingTransforms", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingTriggers {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingTriggers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingTypeMappings {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingTypeMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingVariables {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingVariables", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_DroppingWrappers {
            get {
                return ResourceManager.GetString("Exec_Hdr_DroppingWrappers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_MigratingDataTables {
            get {
                return ResourceManager.GetString("Exec_Hdr_MigratingDataTables", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RebindPlansPackages {
            get {
                return ResourceManager.GetString("Exec_Hdr_RebindPlansPackages", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RefreshMQTable {
            get {
                return ResourceManager.GetString("Exec_Hdr_RefreshMQTable", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RestoringEnforcedConstraints {
            get {
                return ResourceManager.GetString("Exec_Hdr_RestoringEnforcedConstraints", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RestoringForeignKeys {
            get {
                return ResourceManager.GetString("Exec_Hdr_RestoringForeignKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RunCheckData {
            get {
                return ResourceManager.GetString("Exec_Hdr_RunCheckData", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RunLoad {
            get {
                return ResourceManager.GetString("Exec_Hdr_RunLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RunMigratestats {
            get {
                return ResourceManager.GetString("Exec_Hdr_RunMigratestats", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RunReorg {
            get {
                return ResourceManager.GetString("Exec_Hdr_RunReorg", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RunRunstats {
            get {
                return ResourceManager.GetString("Exec_Hdr_RunRunstats", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_RunUnLoad {
            get {
                return ResourceManager.GetString("Exec_Hdr_RunUnLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UnloadTables {
            get {
                return ResourceManager.GetString("Exec_Hdr_UnloadTables", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingArrays {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingArrays", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingAuditPolicies {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingAuditPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingBufferpools {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingBufferpools", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingCollections {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingCollections", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingCursorTypes {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingCursorTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingDatabase {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingDatabase", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingDatatypes {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingDatatypes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingDBPartitionGroups {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingDBPartitionGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingEnforcedConstraints {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingEnforcedConstraints", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingEventMonitors {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingEventMonitors", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingForeignKeys {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingForeignKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingFunctionMappings {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingFunctionMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingFunctions {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingFunctions", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingHistogramTemplate {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingHistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingIndexes {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingIndexes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingIndexExtensions {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingIndexExtensions", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingNOStats {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingNOStats", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingPackages {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingPackages", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingPlans {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingPlans", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingProcedures {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingProcedures", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingRemoteServers {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingRemoteServers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingRoles {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingRoles", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingRowTypes {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingRowTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingSchemas {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingSchemas", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingSecurityLabelComponent {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingSecurityLabelComponent", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingSecurityLabels {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingSecurityLabels", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingSecurityPolicies {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingSecurityPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingSequences {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingSequences", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingServiceClass {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingSpaces {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingStats {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingStats", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingStorageGroups {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingStorageGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingStructuredTypes {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingStructuredTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingTablesRoutines {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingTablesRoutines", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingThreshold {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingThreshold", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingTransforms {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingTransforms", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingTriggers {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingTriggers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingTrustedContext {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingTrustedContext", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingTypeMappings {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingTypeMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingUserMappings {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingUserMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingVariables {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingVariables", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingWorkActionSets {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingWorkActionSets", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingWorkClassSet {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingWorkClassSet", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingWorkLoad {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingWorkLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_Hdr_UpdatingWrappers {
            get {
                return ResourceManager.GetString("Exec_Hdr_UpdatingWrappers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_MigratingDataTables {
            get {
                return ResourceManager.GetString("Exec_MigratingDataTables", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RebindPlansPackages {
            get {
                return ResourceManager.GetString("Exec_RebindPlansPackages", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RefreshMQTable {
            get {
                return ResourceManager.GetString("Exec_RefreshMQTable", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RestoringEnforcedConstraints {
            get {
                return ResourceManager.GetString("Exec_RestoringEnforcedConstraints", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RestoringForeignKeys {
            get {
                return ResourceManager.GetString("Exec_RestoringForeignKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RunCheckData {
            get {
                return ResourceManager.GetString("Exec_RunCheckData", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RunLoad {
            get {
                return ResourceManager.GetString("Exec_RunLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RunMigratestats {
            get {
                return ResourceManager.GetString("Exec_RunMigratestats", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RunReorg {
            get {
                return ResourceManager.GetString("Exec_RunReorg", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RunRunstats {
            get {
                return ResourceManager.GetString("Exec_RunRunstats", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_RunUnLoad {
            get {
                return ResourceManager.GetString("Exec_RunUnLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UnloadTables {
            get {
                return ResourceManager.GetString("Exec_UnloadTables", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingArrays {
            get {
                return ResourceManager.GetString("Exec_UpdatingArrays", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingAuditPolicies {
            get {
                return ResourceManager.GetString("Exec_UpdatingAuditPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingBufferpools {
            get {
                return ResourceManager.GetString("Exec_UpdatingBufferpools", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingCollections {
            get {
                return ResourceManager.GetString("Exec_UpdatingCollections", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingDatabase {
            get {
                return ResourceManager.GetString("Exec_UpdatingDatabase", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingDatatypes {
            get {
                return ResourceManager.GetString("Exec_UpdatingDatatypes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingDBPartitionGroups {
            get {
                return ResourceManager.GetString("Exec_UpdatingDBPartitionGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingEnforcedConstraints {
            get {
                return ResourceManager.GetString("Exec_UpdatingEnforcedConstraints", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingEventMonitors {
            get {
                return ResourceManager.GetString("Exec_UpdatingEventMonitors", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingForeignKeys {
            get {
                return ResourceManager.GetString("Exec_UpdatingForeignKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingFunctionMappings {
            get {
                return ResourceManager.GetString("Exec_UpdatingFunctionMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingGroups {
            get {
                return ResourceManager.GetString("Exec_UpdatingGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingHistogramTemplate {
            get {
                return ResourceManager.GetString("Exec_UpdatingHistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingIndexes {
            get {
                return ResourceManager.GetString("Exec_UpdatingIndexes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingIndexExtensions {
            get {
                return ResourceManager.GetString("Exec_UpdatingIndexExtensions", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingPackages {
            get {
                return ResourceManager.GetString("Exec_UpdatingPackages", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingPlans {
            get {
                return ResourceManager.GetString("Exec_UpdatingPlans", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingRemoteServers {
            get {
                return ResourceManager.GetString("Exec_UpdatingRemoteServers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingRoles {
            get {
                return ResourceManager.GetString("Exec_UpdatingRoles", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingSchemas {
            get {
                return ResourceManager.GetString("Exec_UpdatingSchemas", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingSecurityLabelComponent {
            get {
                return ResourceManager.GetString("Exec_UpdatingSecurityLabelComponent", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingSecurityLabels {
            get {
                return ResourceManager.GetString("Exec_UpdatingSecurityLabels", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingSecurityPolicies {
            get {
                return ResourceManager.GetString("Exec_UpdatingSecurityPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingSequences {
            get {
                return ResourceManager.GetString("Exec_UpdatingSequences", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingServiceClass {
            get {
                return ResourceManager.GetString("Exec_UpdatingServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingSpaces {
            get {
                return ResourceManager.GetString("Exec_UpdatingSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingStats {
            get {
                return ResourceManager.GetString("Exec_UpdatingStats", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingStorageGroups {
            get {
                return ResourceManager.GetString("Exec_UpdatingStorageGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingStructuredTypes {
            get {
                return ResourceManager.GetString("Exec_UpdatingStructuredTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingTablesRoutines {
            get {
                return ResourceManager.GetString("Exec_UpdatingTablesRoutines", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingThreshold {
            get {
                return ResourceManager.GetString("Exec_UpdatingThreshold", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingTransforms {
            get {
                return ResourceManager.GetString("Exec_UpdatingTransforms", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingTriggers {
            get {
                return ResourceManager.GetString("Exec_UpdatingTriggers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingTrustedContext {
            get {
                return ResourceManager.GetString("Exec_UpdatingTrustedContext", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingTypeMappings {
            get {
                return ResourceManager.GetString("Exec_UpdatingTypeMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingUserMappings {
            get {
                return ResourceManager.GetString("Exec_UpdatingUserMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingUsers {
            get {
                return ResourceManager.GetString("Exec_UpdatingUsers", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingVariables {
            get {
                return ResourceManager.GetString("Exec_UpdatingVariables", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingWorkActionSets {
            get {
                return ResourceManager.GetString("Exec_UpdatingWorkActionSets", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingWorkClassSet {
            get {
                return ResourceManager.GetString("Exec_UpdatingWorkClassSet", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingWorkLoad {
            get {
                return ResourceManager.GetString("Exec_UpdatingWorkLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Exec_UpdatingWrappers {
            get {
                return ResourceManager.GetString("Exec_UpdatingWrappers", resourceCulture);
            }
        }
        
        internal static global::System.String Execution_CommandExecError {
            get {
                return ResourceManager.GetString("Execution_CommandExecError", resourceCulture);
            }
        }
        
        internal static global::System.String Execution_CommandExecError_NoTran {
            get {
                return ResourceManager.GetString("Execution_CommandExecError_NoTran", resourceCulture);
            }
        }
        
        internal static global::System.String Execution_MessagesDuringExecHeader {
            get {
                return ResourceManager.GetString("Execution_MessagesDuringExecHeader", resourceCulture);
            }
        }
        
        internal static global::System.String FKey_CannotFindRefIdx {
            get {
                return ResourceManager.GetString("FKey_CannotFindRefIdx", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Aliases {
            get {
                return ResourceManager.GetString("Loader__Asmb_Aliases", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Completed {
            get {
                return ResourceManager.GetString("Loader__Asmb_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Datatypes {
            get {
                return ResourceManager.GetString("Loader__Asmb_Datatypes", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Indexes {
            get {
                return ResourceManager.GetString("Loader__Asmb_Indexes", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_IndexExtensions {
            get {
                return ResourceManager.GetString("Loader__Asmb_IndexExtensions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Methods {
            get {
                return ResourceManager.GetString("Loader__Asmb_Methods", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Nicknames {
            get {
                return ResourceManager.GetString("Loader__Asmb_Nicknames", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Packages {
            get {
                return ResourceManager.GetString("Loader__Asmb_Packages", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Routines {
            get {
                return ResourceManager.GetString("Loader__Asmb_Routines", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Sequences {
            get {
                return ResourceManager.GetString("Loader__Asmb_Sequences", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Synonyms {
            get {
                return ResourceManager.GetString("Loader__Asmb_Synonyms", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Tables {
            get {
                return ResourceManager.GetString("Loader__Asmb_Tables", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Transforms {
            get {
                return ResourceManager.GetString("Loader__Asmb_Transforms", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Triggers {
            get {
                return ResourceManager.GetString("Loader__Asmb_Triggers", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Variables {
            get {
                return ResourceManager.GetString("Loader__Asmb_Variables", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Asmb_Views {
            get {
                return ResourceManager.GetString("Loader__Asmb_Views", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__LoadingCompleted {
            get {
                return ResourceManager.GetString("Loader__LoadingCompleted", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Aliases {
            get {
                return ResourceManager.GetString("Loader__Read_Aliases", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_AttributesOfTrustedContexts {
            get {
                return ResourceManager.GetString("Loader__Read_AttributesOfTrustedContexts", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_AuditPolicies {
            get {
                return ResourceManager.GetString("Loader__Read_AuditPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Bufferpools {
            get {
                return ResourceManager.GetString("Loader__Read_Bufferpools", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_BufferpoolsDbPartitions {
            get {
                return ResourceManager.GetString("Loader__Read_BufferpoolsDbPartitions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Checks {
            get {
                return ResourceManager.GetString("Loader__Read_Checks", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Checks_KeySeqs {
            get {
                return ResourceManager.GetString("Loader__Read_Checks_KeySeqs", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ColAuth {
            get {
                return ResourceManager.GetString("Loader__Read_ColAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Collections {
            get {
                return ResourceManager.GetString("Loader__Read_Collections", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ColOptions {
            get {
                return ResourceManager.GetString("Loader__Read_ColOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Columns {
            get {
                return ResourceManager.GetString("Loader__Read_Columns", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ColumnsFldProc {
            get {
                return ResourceManager.GetString("Loader__Read_ColumnsFldProc", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Connecting {
            get {
                return ResourceManager.GetString("Loader__Read_Connecting", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_CursorTypes {
            get {
                return ResourceManager.GetString("Loader__Read_CursorTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Databases {
            get {
                return ResourceManager.GetString("Loader__Read_Databases", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_DatabaseSets {
            get {
                return ResourceManager.GetString("Loader__Read_DatabaseSets", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_DatabasesPaths {
            get {
                return ResourceManager.GetString("Loader__Read_DatabasesPaths", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_DatabasesTS {
            get {
                return ResourceManager.GetString("Loader__Read_DatabasesTS", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_DatabasesTSContainers {
            get {
                return ResourceManager.GetString("Loader__Read_DatabasesTSContainers", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_DatasetsTemplates {
            get {
                return ResourceManager.GetString("Loader__Read_DatasetsTemplates", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Datatypes {
            get {
                return ResourceManager.GetString("Loader__Read_Datatypes", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_DatatypesAttrs {
            get {
                return ResourceManager.GetString("Loader__Read_DatatypesAttrs", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_DBAuth {
            get {
                return ResourceManager.GetString("Loader__Read_DBAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_DBParameters {
            get {
                return ResourceManager.GetString("Loader__Read_DBParameters", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_DBPartitionGroups {
            get {
                return ResourceManager.GetString("Loader__Read_DBPartitionGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Dimensions {
            get {
                return ResourceManager.GetString("Loader__Read_Dimensions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_EventMonitors {
            get {
                return ResourceManager.GetString("Loader__Read_EventMonitors", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Events {
            get {
                return ResourceManager.GetString("Loader__Read_Events", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_EventTableColumns {
            get {
                return ResourceManager.GetString("Loader__Read_EventTableColumns", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_EventTables {
            get {
                return ResourceManager.GetString("Loader__Read_EventTables", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Exists_SNAP_GET_functions {
            get {
                return ResourceManager.GetString("Loader__Read_Exists_SNAP_GET_functions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_FKeyColumns {
            get {
                return ResourceManager.GetString("Loader__Read_FKeyColumns", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_FKeys {
            get {
                return ResourceManager.GetString("Loader__Read_FKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_FnMappingOptions {
            get {
                return ResourceManager.GetString("Loader__Read_FnMappingOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_FunctionMappings {
            get {
                return ResourceManager.GetString("Loader__Read_FunctionMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_FuncVersions {
            get {
                return ResourceManager.GetString("Loader__Read_FuncVersions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_HistogramTemplate {
            get {
                return ResourceManager.GetString("Loader__Read_HistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_IndexAuth {
            get {
                return ResourceManager.GetString("Loader__Read_IndexAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_IndexedColumns {
            get {
                return ResourceManager.GetString("Loader__Read_IndexedColumns", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Indexes {
            get {
                return ResourceManager.GetString("Loader__Read_Indexes", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_IndexExtensions {
            get {
                return ResourceManager.GetString("Loader__Read_IndexExtensions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_IndexOptions {
            get {
                return ResourceManager.GetString("Loader__Read_IndexOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_IndexParts {
            get {
                return ResourceManager.GetString("Loader__Read_IndexParts", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_IndexXMLPatterns {
            get {
                return ResourceManager.GetString("Loader__Read_IndexXMLPatterns", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_IndexXMLPatternsZOS {
            get {
                return ResourceManager.GetString("Loader__Read_IndexXMLPatternsZOS", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Keys {
            get {
                return ResourceManager.GetString("Loader__Read_Keys", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_MasksPermissions {
            get {
                return ResourceManager.GetString("Loader__Read_MasksPermissions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_MethodParams {
            get {
                return ResourceManager.GetString("Loader__Read_MethodParams", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Methods {
            get {
                return ResourceManager.GetString("Loader__Read_Methods", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ModuleAuth {
            get {
                return ResourceManager.GetString("Loader__Read_ModuleAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ModuleConditions {
            get {
                return ResourceManager.GetString("Loader__Read_ModuleConditions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ModuleCursorTypes {
            get {
                return ResourceManager.GetString("Loader__Read_ModuleCursorTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ModuleDatatypes {
            get {
                return ResourceManager.GetString("Loader__Read_ModuleDatatypes", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ModuleRoutineParams {
            get {
                return ResourceManager.GetString("Loader__Read_ModuleRoutineParams", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ModuleRoutines {
            get {
                return ResourceManager.GetString("Loader__Read_ModuleRoutines", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ModuleRowTypeFields {
            get {
                return ResourceManager.GetString("Loader__Read_ModuleRowTypeFields", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ModuleRowTypes {
            get {
                return ResourceManager.GetString("Loader__Read_ModuleRowTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Modules {
            get {
                return ResourceManager.GetString("Loader__Read_Modules", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ModuleVariables {
            get {
                return ResourceManager.GetString("Loader__Read_ModuleVariables", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Nicknames {
            get {
                return ResourceManager.GetString("Loader__Read_Nicknames", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_PackageAuth {
            get {
                return ResourceManager.GetString("Loader__Read_PackageAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Packages {
            get {
                return ResourceManager.GetString("Loader__Read_Packages", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_PackagesEnvironments {
            get {
                return ResourceManager.GetString("Loader__Read_PackagesEnvironments", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_PlanAuth {
            get {
                return ResourceManager.GetString("Loader__Read_PlanAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Plans {
            get {
                return ResourceManager.GetString("Loader__Read_Plans", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_PlansDBRMs {
            get {
                return ResourceManager.GetString("Loader__Read_PlansDBRMs", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_PlansEnvironments {
            get {
                return ResourceManager.GetString("Loader__Read_PlansEnvironments", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_PlansPkList {
            get {
                return ResourceManager.GetString("Loader__Read_PlansPkList", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_PlSqlPackage {
            get {
                return ResourceManager.GetString("Loader__Read_PlSqlPackage", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ProcFederated {
            get {
                return ResourceManager.GetString("Loader__Read_ProcFederated", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ProcOptions {
            get {
                return ResourceManager.GetString("Loader__Read_ProcOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ProcParmOptions {
            get {
                return ResourceManager.GetString("Loader__Read_ProcParmOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ProcVersions {
            get {
                return ResourceManager.GetString("Loader__Read_ProcVersions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_References {
            get {
                return ResourceManager.GetString("Loader__Read_References", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RemoteServerAuth {
            get {
                return ResourceManager.GetString("Loader__Read_RemoteServerAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ResAuth {
            get {
                return ResourceManager.GetString("Loader__Read_ResAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RoleAuth {
            get {
                return ResourceManager.GetString("Loader__Read_RoleAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Roles {
            get {
                return ResourceManager.GetString("Loader__Read_Roles", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RoutineAuth {
            get {
                return ResourceManager.GetString("Loader__Read_RoutineAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RoutinePackage {
            get {
                return ResourceManager.GetString("Loader__Read_RoutinePackage", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RoutineParams {
            get {
                return ResourceManager.GetString("Loader__Read_RoutineParams", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Routines {
            get {
                return ResourceManager.GetString("Loader__Read_Routines", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RoutineSources {
            get {
                return ResourceManager.GetString("Loader__Read_RoutineSources", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RowTypeFields {
            get {
                return ResourceManager.GetString("Loader__Read_RowTypeFields", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RowTypes {
            get {
                return ResourceManager.GetString("Loader__Read_RowTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RServerOptions {
            get {
                return ResourceManager.GetString("Loader__Read_RServerOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_RServers {
            get {
                return ResourceManager.GetString("Loader__Read_RServers", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SchemaAuth {
            get {
                return ResourceManager.GetString("Loader__Read_SchemaAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Schemas {
            get {
                return ResourceManager.GetString("Loader__Read_Schemas", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SecurityLabelAccess {
            get {
                return ResourceManager.GetString("Loader__Read_SecurityLabelAccess", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SecurityLabelComponentElements {
            get {
                return ResourceManager.GetString("Loader__Read_SecurityLabelComponentElements", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SecurityLabelComponents {
            get {
                return ResourceManager.GetString("Loader__Read_SecurityLabelComponents", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SecurityLabels {
            get {
                return ResourceManager.GetString("Loader__Read_SecurityLabels", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SecurityPolicies {
            get {
                return ResourceManager.GetString("Loader__Read_SecurityPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SecurityPoliciesDictionary {
            get {
                return ResourceManager.GetString("Loader__Read_SecurityPoliciesDictionary", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SecurityPolicyComponentRules {
            get {
                return ResourceManager.GetString("Loader__Read_SecurityPolicyComponentRules", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SequenceAuth {
            get {
                return ResourceManager.GetString("Loader__Read_SequenceAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Sequences {
            get {
                return ResourceManager.GetString("Loader__Read_Sequences", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_ServiceClass {
            get {
                return ResourceManager.GetString("Loader__Read_ServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_SetSessionUserAuth {
            get {
                return ResourceManager.GetString("Loader__Read_SetSessionUserAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Snap_Get_Tbsp {
            get {
                return ResourceManager.GetString("Loader__Read_Snap_Get_Tbsp", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Snap_Get_Tbsp_Part {
            get {
                return ResourceManager.GetString("Loader__Read_Snap_Get_Tbsp_Part", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Spaces_DbPartitionNums {
            get {
                return ResourceManager.GetString("Loader__Read_Spaces_DbPartitionNums", resourceCulture);
            }
        }

        internal static global::System.String Loader__Read_StorageGroups {
            get {
                return ResourceManager.GetString("Loader__Read_StorageGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Synonyms {
            get {
                return ResourceManager.GetString("Loader__Read_Synonyms", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TabAuth {
            get {
                return ResourceManager.GetString("Loader__Read_TabAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TablePeriods {
            get {
                return ResourceManager.GetString("Loader__Read_TablePeriods", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Tables {
            get {
                return ResourceManager.GetString("Loader__Read_Tables", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TableSources {
            get {
                return ResourceManager.GetString("Loader__Read_TableSources", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TablespaceParts {
            get {
                return ResourceManager.GetString("Loader__Read_TablespaceParts", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Tablespaces {
            get {
                return ResourceManager.GetString("Loader__Read_Tablespaces", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TablesPartExpressions {
            get {
                return ResourceManager.GetString("Loader__Read_TablesPartExpressions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TablesParts {
            get {
                return ResourceManager.GetString("Loader__Read_TablesParts", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TabOptions {
            get {
                return ResourceManager.GetString("Loader__Read_TabOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TBSpaceAuth {
            get {
                return ResourceManager.GetString("Loader__Read_TBSpaceAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Threshold {
            get {
                return ResourceManager.GetString("Loader__Read_Threshold", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Transforms {
            get {
                return ResourceManager.GetString("Loader__Read_Transforms", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Triggers {
            get {
                return ResourceManager.GetString("Loader__Read_Triggers", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TrustedContexts {
            get {
                return ResourceManager.GetString("Loader__Read_TrustedContexts", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_TypeMappings {
            get {
                return ResourceManager.GetString("Loader__Read_TypeMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_UsageLists {
            get {
                return ResourceManager.GetString("Loader__Read_UsageLists", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_UserAuth {
            get {
                return ResourceManager.GetString("Loader__Read_UserAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_UserMappings {
            get {
                return ResourceManager.GetString("Loader__Read_UserMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_UserOptions {
            get {
                return ResourceManager.GetString("Loader__Read_UserOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_UsersOfTrustedContexts {
            get {
                return ResourceManager.GetString("Loader__Read_UsersOfTrustedContexts", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_VariableAuth {
            get {
                return ResourceManager.GetString("Loader__Read_VariableAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Variables {
            get {
                return ResourceManager.GetString("Loader__Read_Variables", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Views {
            get {
                return ResourceManager.GetString("Loader__Read_Views", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_WorkAction {
            get {
                return ResourceManager.GetString("Loader__Read_WorkAction", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_WorkActionSets {
            get {
                return ResourceManager.GetString("Loader__Read_WorkActionSets", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_WorkClass {
            get {
                return ResourceManager.GetString("Loader__Read_WorkClass", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_WorkClassAttribute {
            get {
                return ResourceManager.GetString("Loader__Read_WorkClassAttribute", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_WorkClassSet {
            get {
                return ResourceManager.GetString("Loader__Read_WorkClassSet", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_WorkLoad {
            get {
                return ResourceManager.GetString("Loader__Read_WorkLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_WorkLoadAuth {
            get {
                return ResourceManager.GetString("Loader__Read_WorkLoadAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_WorkLoadConnectParams {
            get {
                return ResourceManager.GetString("Loader__Read_WorkLoadConnectParams", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_WrapOptions {
            get {
                return ResourceManager.GetString("Loader__Read_WrapOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__Read_Wrappers {
            get {
                return ResourceManager.GetString("Loader__Read_Wrappers", resourceCulture);
            }
        }
        
        internal static global::System.String Loader__WaitingForOtherThread {
            get {
                return ResourceManager.GetString("Loader__WaitingForOtherThread", resourceCulture);
            }
        }
        
        internal static global::System.String Loader_CallBack_Init {
            get {
                return ResourceManager.GetString("Loader_CallBack_Init", resourceCulture);
            }
        }
        
        internal static global::System.String Loader_cap_Assembling_Tree {
            get {
                return ResourceManager.GetString("Loader_cap_Assembling_Tree", resourceCulture);
            }
        }
        
        internal static global::System.String Loader_cap_Create_Snap {
            get {
                return ResourceManager.GetString("Loader_cap_Create_Snap", resourceCulture);
            }
        }
        
        internal static global::System.String Loader_cap_Extracting_DB {
            get {
                return ResourceManager.GetString("Loader_cap_Extracting_DB", resourceCulture);
            }
        }
        
        internal static global::System.String Loader_cap_Reading_DB {
            get {
                return ResourceManager.GetString("Loader_cap_Reading_DB", resourceCulture);
            }
        }
        
        internal static global::System.String Loader_cap_Reading_Schema {
            get {
                return ResourceManager.GetString("Loader_cap_Reading_Schema", resourceCulture);
            }
        }
        
        internal static global::System.String Loader_msg_Loading_Completed {
            get {
                return ResourceManager.GetString("Loader_msg_Loading_Completed", resourceCulture);
            }
        }

        internal static global::System.String Log__Asmb_Aliases {
            get {
                return ResourceManager.GetString("Log__Asmb_Aliases", resourceCulture);
            }
        }        
        internal static global::System.String Log__Asmb_Completed {
            get {
                return ResourceManager.GetString("Log__Asmb_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Datatypes {
            get {
                return ResourceManager.GetString("Log__Asmb_Datatypes", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Indexes {
            get {
                return ResourceManager.GetString("Log__Asmb_Indexes", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_IndexExtensions {
            get {
                return ResourceManager.GetString("Log__Asmb_IndexExtensions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Methods {
            get {
                return ResourceManager.GetString("Log__Asmb_Methods", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Nicknames {
            get {
                return ResourceManager.GetString("Log__Asmb_Nicknames", resourceCulture);
            }
        }        
        internal static global::System.String Log__Asmb_Packages {
            get {
                return ResourceManager.GetString("Log__Asmb_Packages", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Routines {
            get {
                return ResourceManager.GetString("Log__Asmb_Routines", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Sequences {
            get {
                return ResourceManager.GetString("Log__Asmb_Sequences", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Started {
            get {
                return ResourceManager.GetString("Log__Asmb_Started", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Synonyms {
            get {
                return ResourceManager.GetString("Log__Asmb_Synonyms", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Tables {
            get {
                return ResourceManager.GetString("Log__Asmb_Tables", resourceCulture);
            }
        }        
        internal static global::System.String Log__Asmb_Transforms {
            get {
                return ResourceManager.GetString("Log__Asmb_Transforms", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Triggers {
            get {
                return ResourceManager.GetString("Log__Asmb_Triggers", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Variables {
            get {
                return ResourceManager.GetString("Log__Asmb_Variables", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Asmb_Views {
            get {
                return ResourceManager.GetString("Log__Asmb_Views", resourceCulture);
            }
        }
        
        internal static global::System.String Log__DatabasesReady {
            get {
                return ResourceManager.GetString("Log__DatabasesReady", resourceCulture);
            }
        }
        
        internal static global::System.String Log__DBsListExtracted {
            get {
                return ResourceManager.GetString("Log__DBsListExtracted", resourceCulture);
            }
        }
        
        internal static global::System.String Log__DBsListReceived {
            get {
                return ResourceManager.GetString("Log__DBsListReceived", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Deserialization_Completed {
            get {
                return ResourceManager.GetString("Log__Deserialization_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Deserialization_Started {
            get {
                return ResourceManager.GetString("Log__Deserialization_Started", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Error_CanNotFindFKeySchema {
            get {
                return ResourceManager.GetString("Log__Error_CanNotFindFKeySchema", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Error_CanNotFindIndSchema {
            get {
                return ResourceManager.GetString("Log__Error_CanNotFindIndSchema", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Error_CanNotFindTypeSchema {
            get {
                return ResourceManager.GetString("Log__Error_CanNotFindTypeSchema", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ErrorCallingListDbDir {
            get {
                return ResourceManager.GetString("Log__ErrorCallingListDbDir", resourceCulture);
            }
        }        
        internal static global::System.String Log__ErrorCallingListNodes {
            get {
                return ResourceManager.GetString("Log__ErrorCallingListNodes", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ErrorCannotReadSourceSnap {
            get {
                return ResourceManager.GetString("Log__ErrorCannotReadSourceSnap", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ErrorCannotReadTargetSnap {
            get {
                return ResourceManager.GetString("Log__ErrorCannotReadTargetSnap", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ErrorConvertingPkgDegree {
            get {
                return ResourceManager.GetString("Log__ErrorConvertingPkgDegree", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ErrorConvertingPkgQueryOpt {
            get {
                return ResourceManager.GetString("Log__ErrorConvertingPkgQueryOpt", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ErrorExtractingDBList {
            get {
                return ResourceManager.GetString("Log__ErrorExtractingDBList", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ErrorExtractingNodeList {
            get {
                return ResourceManager.GetString("Log__ErrorExtractingNodeList", resourceCulture);
            }
        }        
        internal static global::System.String Log__ErrorParsingDBList {
            get {
                return ResourceManager.GetString("Log__ErrorParsingDBList", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ErrorParsingNodeList {
            get {
                return ResourceManager.GetString("Log__ErrorParsingNodeList", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ExecConnected {
            get {
                return ResourceManager.GetString("Log__ExecConnected", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ExecConnectionBroken_CanNotConnect {
            get {
                return ResourceManager.GetString("Log__ExecConnectionBroken_CanNotConnect", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ExecConnectionBroken_Connecting {
            get {
                return ResourceManager.GetString("Log__ExecConnectionBroken_Connecting", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ExecDisconnectedToExecCmd {
            get {
                return ResourceManager.GetString("Log__ExecDisconnectedToExecCmd", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ExecFileExecFinished {
            get {
                return ResourceManager.GetString("Log__ExecFileExecFinished", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ExecFileExecStarted {
            get {
                return ResourceManager.GetString("Log__ExecFileExecStarted", resourceCulture);
            }
        }        
        internal static global::System.String Log__ExecutionError {
            get {
                return ResourceManager.GetString("Log__ExecutionError", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ExecutionError_Command {
            get {
                return ResourceManager.GetString("Log__ExecutionError_Command", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ExtractionDependenciesError {
            get {
                return ResourceManager.GetString("Log__ExtractionDependenciesError", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ExtractionError {
            get {
                return ResourceManager.GetString("Log__ExtractionError", resourceCulture);
            }
        }
        
        internal static global::System.String Log__FatalReadingError {
            get {
                return ResourceManager.GetString("Log__FatalReadingError", resourceCulture);
            }
        }
        
        internal static global::System.String Log__FileNotFound {
            get {
                return ResourceManager.GetString("Log__FileNotFound", resourceCulture);
            }
        }

        internal static global::System.String Log__GettingDepObjects_Completed {
            get {
                return ResourceManager.GetString("Log__GettingDepObjects_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__GettingDepObjects_Started {
            get {
                return ResourceManager.GetString("Log__GettingDepObjects_Started", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ModelAssembling_Completed {
            get {
                return ResourceManager.GetString("Log__ModelAssembling_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ModelAssembling_Started {
            get {
                return ResourceManager.GetString("Log__ModelAssembling_Started", resourceCulture);
            }
        }
        
        internal static global::System.String Log__NodesListExtracted {
            get {
                return ResourceManager.GetString("Log__NodesListExtracted", resourceCulture);
            }
        }        
        internal static global::System.String Log__NodesListReceived {
            get {
                return ResourceManager.GetString("Log__NodesListReceived", resourceCulture);
            }
        }
        
        internal static global::System.String Log__PrjLoading_Completed {
            get {
                return ResourceManager.GetString("Log__PrjLoading_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__PrjLoading_Started {
            get {
                return ResourceManager.GetString("Log__PrjLoading_Started", resourceCulture);
            }
        }
        
        internal static global::System.String Log__PrjSaving_Completed {
            get {
                return ResourceManager.GetString("Log__PrjSaving_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__PrjSaving_Started {
            get {
                return ResourceManager.GetString("Log__PrjSaving_Started", resourceCulture);
            }
        }
        
        internal static global::System.String Log__PrjWrongFileFormat {
            get {
                return ResourceManager.GetString("Log__PrjWrongFileFormat", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Aliases {
            get {
                return ResourceManager.GetString("Log__Read_Aliases", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_AttributesOfTrustedContexts {
            get {
                return ResourceManager.GetString("Log__Read_AttributesOfTrustedContexts", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_AuditPolicies {
            get {
                return ResourceManager.GetString("Log__Read_AuditPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Bufferpools {
            get {
                return ResourceManager.GetString("Log__Read_Bufferpools", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_BufferpoolsDbPartitions {
            get {
                return ResourceManager.GetString("Log__Read_BufferpoolsDbPartitions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Checks {
            get {
                return ResourceManager.GetString("Log__Read_Checks", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_Checks_KeySeqs {
            get {
                return ResourceManager.GetString("Log__Read_Checks_KeySeqs", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ColAuth {
            get {
                return ResourceManager.GetString("Log__Read_ColAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Collections {
            get {
                return ResourceManager.GetString("Log__Read_Collections", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ColOptions {
            get {
                return ResourceManager.GetString("Log__Read_ColOptions", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_Columns {
            get {
                return ResourceManager.GetString("Log__Read_Columns", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ColumnsFldProc {
            get {
                return ResourceManager.GetString("Log__Read_ColumnsFldProc", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_CursorTypes {
            get {
                return ResourceManager.GetString("Log__Read_CursorTypes", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_Databases {
            get {
                return ResourceManager.GetString("Log__Read_Databases", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_DatabaseSets {
            get {
                return ResourceManager.GetString("Log__Read_DatabaseSets", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_DatabasesPaths {
            get {
                return ResourceManager.GetString("Log__Read_DatabasesPaths", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_DatabasesTS {
            get {
                return ResourceManager.GetString("Log__Read_DatabasesTS", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_DatabasesTSContainers {
            get {
                return ResourceManager.GetString("Log__Read_DatabasesTSContainers", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_DatasetsTemplates {
            get {
                return ResourceManager.GetString("Log__Read_DatasetsTemplates", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Datatypes {
            get {
                return ResourceManager.GetString("Log__Read_Datatypes", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_DatatypesAttrs {
            get {
                return ResourceManager.GetString("Log__Read_DatatypesAttrs", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_DBAuth {
            get {
                return ResourceManager.GetString("Log__Read_DBAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_DBParameters {
            get {
                return ResourceManager.GetString("Log__Read_DBParameters", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_DBPartitionGroups {
            get {
                return ResourceManager.GetString("Log__Read_DBPartitionGroups", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_Dimensions {
            get {
                return ResourceManager.GetString("Log__Read_Dimensions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_EventMonitors {
            get {
                return ResourceManager.GetString("Log__Read_EventMonitors", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Events {
            get {
                return ResourceManager.GetString("Log__Read_Events", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_EventTableColumns {
            get {
                return ResourceManager.GetString("Log__Read_EventTableColumns", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_EventTables {
            get {
                return ResourceManager.GetString("Log__Read_EventTables", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Exists_SNAP_GET_functions {
            get {
                return ResourceManager.GetString("Log__Read_Exists_SNAP_GET_functions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_FKeyColumns {
            get {
                return ResourceManager.GetString("Log__Read_FKeyColumns", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_FKeys {
            get {
                return ResourceManager.GetString("Log__Read_FKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_FnMappingOptions {
            get {
                return ResourceManager.GetString("Log__Read_FnMappingOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_FunctionMappings {
            get {
                return ResourceManager.GetString("Log__Read_FunctionMappings", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_FuncVersions {
            get {
                return ResourceManager.GetString("Log__Read_FuncVersions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_HistogramTemplate {
            get {
                return ResourceManager.GetString("Log__Read_HistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_IndexAuth {
            get {
                return ResourceManager.GetString("Log__Read_IndexAuth", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_IndexedColumns {
            get {
                return ResourceManager.GetString("Log__Read_IndexedColumns", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Indexes {
            get {
                return ResourceManager.GetString("Log__Read_Indexes", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_IndexExtensions {
            get {
                return ResourceManager.GetString("Log__Read_IndexExtensions", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_IndexOptions {
            get {
                return ResourceManager.GetString("Log__Read_IndexOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_IndexParts {
            get {
                return ResourceManager.GetString("Log__Read_IndexParts", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_IndexXMLPatterns {
            get {
                return ResourceManager.GetString("Log__Read_IndexXMLPatterns", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_IndexXMLPatternsZOS {
            get {
                return ResourceManager.GetString("Log__Read_IndexXMLPatternsZOS", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Keys {
            get {
                return ResourceManager.GetString("Log__Read_Keys", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_MasksPermissions {
            get {
                return ResourceManager.GetString("Log__Read_MasksPermissions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_MethodParams {
            get {
                return ResourceManager.GetString("Log__Read_MethodParams", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_Methods {
            get {
                return ResourceManager.GetString("Log__Read_Methods", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ModuleAuth {
            get {
                return ResourceManager.GetString("Log__Read_ModuleAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ModuleConditions {
            get {
                return ResourceManager.GetString("Log__Read_ModuleConditions", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_ModuleCursorTypes {
            get {
                return ResourceManager.GetString("Log__Read_ModuleCursorTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ModuleDatatypes {
            get {
                return ResourceManager.GetString("Log__Read_ModuleDatatypes", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ModuleRoutineParams {
            get {
                return ResourceManager.GetString("Log__Read_ModuleRoutineParams", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_ModuleRoutines {
            get {
                return ResourceManager.GetString("Log__Read_ModuleRoutines", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ModuleRowTypeFields {
            get {
                return ResourceManager.GetString("Log__Read_ModuleRowTypeFields", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ModuleRowTypes {
            get {
                return ResourceManager.GetString("Log__Read_ModuleRowTypes", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_Modules {
            get {
                return ResourceManager.GetString("Log__Read_Modules", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ModuleVariables {
            get {
                return ResourceManager.GetString("Log__Read_ModuleVariables", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Nicknames {
            get {
                return ResourceManager.GetString("Log__Read_Nicknames", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_PackageAuth {
            get {
                return ResourceManager.GetString("Log__Read_PackageAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Packages {
            get {
                return ResourceManager.GetString("Log__Read_Packages", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_PackagesEnvironments {
            get {
                return ResourceManager.GetString("Log__Read_PackagesEnvironments", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_PlanAuth {
            get {
                return ResourceManager.GetString("Log__Read_PlanAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Plans {
            get {
                return ResourceManager.GetString("Log__Read_Plans", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_PlansDBRMs {
            get {
                return ResourceManager.GetString("Log__Read_PlansDBRMs", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_PlansEnvironments {
            get {
                return ResourceManager.GetString("Log__Read_PlansEnvironments", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_PlansPkList {
            get {
                return ResourceManager.GetString("Log__Read_PlansPkList", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_PlSqlPackage {
            get {
                return ResourceManager.GetString("Log__Read_PlSqlPackage", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_ProcFederated {
            get {
                return ResourceManager.GetString("Log__Read_ProcFederated", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ProcOptions {
            get {
                return ResourceManager.GetString("Log__Read_ProcOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ProcParmOptions {
            get {
                return ResourceManager.GetString("Log__Read_ProcParmOptions", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_ProcVersions {
            get {
                return ResourceManager.GetString("Log__Read_ProcVersions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_References {
            get {
                return ResourceManager.GetString("Log__Read_References", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_RemoteServerAuth {
            get {
                return ResourceManager.GetString("Log__Read_RemoteServerAuth", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_ResAuth {
            get {
                return ResourceManager.GetString("Log__Read_ResAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Roles {
            get {
                return ResourceManager.GetString("Log__Read_Roles", resourceCulture);
            }
        }      

        internal static global::System.String Log__Read_RoutineAuth {
            get {
                return ResourceManager.GetString("Log__Read_RoutineAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_RoutinePackage {
            get {
                return ResourceManager.GetString("Log__Read_RoutinePackage", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_RoutineParams {
            get {
                return ResourceManager.GetString("Log__Read_RoutineParams", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Routines {
            get {
                return ResourceManager.GetString("Log__Read_Routines", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_RoutineSources {
            get {
                return ResourceManager.GetString("Log__Read_RoutineSources", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_RowTypeFields {
            get {
                return ResourceManager.GetString("Log__Read_RowTypeFields", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_RowTypes {
            get {
                return ResourceManager.GetString("Log__Read_RowTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_RServerOptions {
            get {
                return ResourceManager.GetString("Log__Read_RServerOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_RServers {
            get {
                return ResourceManager.GetString("Log__Read_RServers", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_SchemaAuth {
            get {
                return ResourceManager.GetString("Log__Read_SchemaAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Schemas {
            get {
                return ResourceManager.GetString("Log__Read_Schemas", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_SecurityLabelAccess {
            get {
                return ResourceManager.GetString("Log__Read_SecurityLabelAccess", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_SecurityLabelComponentElements {
            get {
                return ResourceManager.GetString("Log__Read_SecurityLabelComponentElements", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_SecurityLabelComponents {
            get {
                return ResourceManager.GetString("Log__Read_SecurityLabelComponents", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_SecurityLabels {
            get {
                return ResourceManager.GetString("Log__Read_SecurityLabels", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_SecurityPolicies {
            get {
                return ResourceManager.GetString("Log__Read_SecurityPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_SecurityPoliciesDictionary {
            get {
                return ResourceManager.GetString("Log__Read_SecurityPoliciesDictionary", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_SecurityPolicyComponentRules {
            get {
                return ResourceManager.GetString("Log__Read_SecurityPolicyComponentRules", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_SequenceAuth {
            get {
                return ResourceManager.GetString("Log__Read_SequenceAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Sequences {
            get {
                return ResourceManager.GetString("Log__Read_Sequences", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_ServiceClass {
            get {
                return ResourceManager.GetString("Log__Read_ServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Snap_Get_Tbsp {
            get {
                return ResourceManager.GetString("Log__Read_Snap_Get_Tbsp", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Snap_Get_Tbsp_Part {
            get {
                return ResourceManager.GetString("Log__Read_Snap_Get_Tbsp_Part", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Spaces_DBPartitionNums {
            get {
                return ResourceManager.GetString("Log__Read_Spaces_DBPartitionNums", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_StorageGroups {
            get {
                return ResourceManager.GetString("Log__Read_StorageGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Synonyms {
            get {
                return ResourceManager.GetString("Log__Read_Synonyms", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TabAuth {
            get {
                return ResourceManager.GetString("Log__Read_TabAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TablePeriods {
            get {
                return ResourceManager.GetString("Log__Read_TablePeriods", resourceCulture);
            }
        }        
        internal static global::System.String Log__Read_Tables {
            get {
                return ResourceManager.GetString("Log__Read_Tables", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TableSources {
            get {
                return ResourceManager.GetString("Log__Read_TableSources", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TablespaceParts {
            get {
                return ResourceManager.GetString("Log__Read_TablespaceParts", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Tablespaces {
            get {
                return ResourceManager.GetString("Log__Read_Tablespaces", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TablesPartExpressions {
            get {
                return ResourceManager.GetString("Log__Read_TablesPartExpressions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TablesParts {
            get {
                return ResourceManager.GetString("Log__Read_TablesParts", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TabOptions {
            get {
                return ResourceManager.GetString("Log__Read_TabOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TBSpaceAuth {
            get {
                return ResourceManager.GetString("Log__Read_TBSpaceAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Threshold {
            get {
                return ResourceManager.GetString("Log__Read_Threshold", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Transforms {
            get {
                return ResourceManager.GetString("Log__Read_Transforms", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Triggers {
            get {
                return ResourceManager.GetString("Log__Read_Triggers", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TrustedContexts {
            get {
                return ResourceManager.GetString("Log__Read_TrustedContexts", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_TypeMappings {
            get {
                return ResourceManager.GetString("Log__Read_TypeMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_UsageLists {
            get {
                return ResourceManager.GetString("Log__Read_UsageLists", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_UserAuth {
            get {
                return ResourceManager.GetString("Log__Read_UserAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_UserMappings {
            get {
                return ResourceManager.GetString("Log__Read_UserMappings", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_UserOptions {
            get {
                return ResourceManager.GetString("Log__Read_UserOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_UsersOfTrustedContexts {
            get {
                return ResourceManager.GetString("Log__Read_UsersOfTrustedContexts", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_VariableAuth {
            get {
                return ResourceManager.GetString("Log__Read_VariableAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Variables {
            get {
                return ResourceManager.GetString("Log__Read_Variables", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Views {
            get {
                return ResourceManager.GetString("Log__Read_Views", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_WorkAction {
            get {
                return ResourceManager.GetString("Log__Read_WorkAction", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_WorkActionSets {
            get {
                return ResourceManager.GetString("Log__Read_WorkActionSets", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_WorkClass {
            get {
                return ResourceManager.GetString("Log__Read_WorkClass", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_WorkClassSet {
            get {
                return ResourceManager.GetString("Log__Read_WorkClassSet", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_WorkLoad {
            get {
                return ResourceManager.GetString("Log__Read_WorkLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_WorkLoadAuth {
            get {
                return ResourceManager.GetString("Log__Read_WorkLoadAuth", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_WorkLoadConnectParams {
            get {
                return ResourceManager.GetString("Log__Read_WorkLoadConnectParams", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_WrapOptions {
            get {
                return ResourceManager.GetString("Log__Read_WrapOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Read_Wrappers {
            get {
                return ResourceManager.GetString("Log__Read_Wrappers", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Reading_Completed {
            get {
                return ResourceManager.GetString("Log__Reading_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Reading_Error {
            get {
                return ResourceManager.GetString("Log__Reading_Error", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Reading_Started {
            get {
                return ResourceManager.GetString("Log__Reading_Started", resourceCulture);
            }
        }
        
        internal static global::System.String Log__RefObjAddError {
            get {
                return ResourceManager.GetString("Log__RefObjAddError", resourceCulture);
            }
        }
        
        internal static global::System.String Log__RootCreated {
            get {
                return ResourceManager.GetString("Log__RootCreated", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptExecution_Completed {
            get {
                return ResourceManager.GetString("Log__ScriptExecution_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptExecution_Started {
            get {
                return ResourceManager.GetString("Log__ScriptExecution_Started", resourceCulture);
            }
        }

        internal static global::System.String Log__ScriptGeneration_Completed {
            get {
                return ResourceManager.GetString("Log__ScriptGeneration_Completed", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptGeneration_Started {
            get {
                return ResourceManager.GetString("Log__ScriptGeneration_Started", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingAuditPolicies {
            get {
                return ResourceManager.GetString("Log__ScriptingAuditPolicies", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingDatabase {
            get {
                return ResourceManager.GetString("Log__ScriptingDatabase", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingDatabaseSet {
            get {
                return ResourceManager.GetString("Log__ScriptingDatabaseSet", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingDatatypes {
            get {
                return ResourceManager.GetString("Log__ScriptingDatatypes", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingDBpartitionGroups {
            get {
                return ResourceManager.GetString("Log__ScriptingDBpartitionGroups", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingError {
            get {
                return ResourceManager.GetString("Log__ScriptingError", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingForeignKeys {
            get {
                return ResourceManager.GetString("Log__ScriptingForeignKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingHistogramTemplate {
            get {
                return ResourceManager.GetString("Log__ScriptingHistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingIndexes {
            get {
                return ResourceManager.GetString("Log__ScriptingIndexes", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingIndexExtensions {
            get {
                return ResourceManager.GetString("Log__ScriptingIndexExtensions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingPackages {
            get {
                return ResourceManager.GetString("Log__ScriptingPackages", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingProcedures {
            get {
                return ResourceManager.GetString("Log__ScriptingProcedures", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingRoles {
            get {
                return ResourceManager.GetString("Log__ScriptingRoles", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingRoutines_Recreation {
            get {
                return ResourceManager.GetString("Log__ScriptingRoutines_Recreation", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingSequences {
            get {
                return ResourceManager.GetString("Log__ScriptingSequences", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingServiceClass {
            get {
                return ResourceManager.GetString("Log__ScriptingServiceClass", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingSpaces {
            get {
                return ResourceManager.GetString("Log__ScriptingSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingStorageGroups {
            get {
                return ResourceManager.GetString("Log__ScriptingStorageGroups", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingStructuredTypes {
            get {
                return ResourceManager.GetString("Log__ScriptingStructuredTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingTables_Recreation {
            get {
                return ResourceManager.GetString("Log__ScriptingTables_Recreation", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingTablesRoutines {
            get {
                return ResourceManager.GetString("Log__ScriptingTablesRoutines", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingThreshold {
            get {
                return ResourceManager.GetString("Log__ScriptingThreshold", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingTransforms {
            get {
                return ResourceManager.GetString("Log__ScriptingTransforms", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingTriggers {
            get {
                return ResourceManager.GetString("Log__ScriptingTriggers", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingTrustedContext {
            get {
                return ResourceManager.GetString("Log__ScriptingTrustedContext", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingWorkActionSets {
            get {
                return ResourceManager.GetString("Log__ScriptingWorkActionSets", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ScriptingWorkClassSet {
            get {
                return ResourceManager.GetString("Log__ScriptingWorkClassSet", resourceCulture);
            }
        }        
        internal static global::System.String Log__ScriptingWorkLoad {
            get {
                return ResourceManager.GetString("Log__ScriptingWorkLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Serialization_Completed {
            get {
                return ResourceManager.GetString("Log__Serialization_Completed", resourceCulture);
            }
        }

        internal static global::System.String Log__Serialization_Started {
            get {
                return ResourceManager.GetString("Log__Serialization_Started", resourceCulture);
            }
        }        
        internal static global::System.String Log__SerializationError {
            get {
                return ResourceManager.GetString("Log__SerializationError", resourceCulture);
            }
        }
        
        internal static global::System.String Log__Server_VersionType {
            get {
                return ResourceManager.GetString("Log__Server_VersionType", resourceCulture);
            }
        }
        
        internal static global::System.String Log__ServersAndCollectionsReady {
            get {
                return ResourceManager.GetString("Log__ServersAndCollectionsReady", resourceCulture);
            }
        }
        
        internal static global::System.String Log__SetSourceServer_Completed {
            get {
                return ResourceManager.GetString("Log__SetSourceServer_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__SetSourceServer_ConnectionOptions {
            get {
                return ResourceManager.GetString("Log__SetSourceServer_ConnectionOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__SetSourceServer_ICNSConnection {
            get {
                return ResourceManager.GetString("Log__SetSourceServer_ICNSConnection", resourceCulture);
            }
        }
        
        internal static global::System.String Log__SetTargetServer_Completed {
            get {
                return ResourceManager.GetString("Log__SetTargetServer_Completed", resourceCulture);
            }
        }
        
        internal static global::System.String Log__SetTargetServer_ConnectionOptions {
            get {
                return ResourceManager.GetString("Log__SetTargetServer_ConnectionOptions", resourceCulture);
            }
        }
        
        internal static global::System.String Log__SetTargetServer_ICNSConnection {
            get {
                return ResourceManager.GetString("Log__SetTargetServer_ICNSConnection", resourceCulture);
            }
        }
        
        internal static global::System.String Log__WrongSnapshotFormat {
            get {
                return ResourceManager.GetString("Log__WrongSnapshotFormat", resourceCulture);
            }
        }
        
        internal static global::System.String Log_Server_Version {
            get {
                return ResourceManager.GetString("Log_Server_Version", resourceCulture);
            }
        }
        
        internal static global::System.String Log_Thread2CatalogExtr_Started {
            get {
                return ResourceManager.GetString("Log_Thread2CatalogExtr_Started", resourceCulture);
            }
        }
        
        internal static global::System.String Log_ThreadBroadcast_Started {
            get {
                return ResourceManager.GetString("Log_ThreadBroadcast_Started", resourceCulture);
            }
        }
        
        internal static global::System.String Log_ThreadCatalogExtr_Started {
            get {
                return ResourceManager.GetString("Log_ThreadCatalogExtr_Started", resourceCulture);
            }
        }
        
        internal static global::System.String LogExc_CannotFindParentColumn {
            get {
                return ResourceManager.GetString("LogExc_CannotFindParentColumn", resourceCulture);
            }
        }
        
        internal static global::System.String LogExc_CannotFindParentObject {
            get {
                return ResourceManager.GetString("LogExc_CannotFindParentObject", resourceCulture);
            }
        }
        
        internal static global::System.String LogExc_CannotFindRefTable {
            get {
                return ResourceManager.GetString("LogExc_CannotFindRefTable", resourceCulture);
            }
        }
        
        internal static global::System.String LogExc_UnableToAssemblePair {
            get {
                return ResourceManager.GetString("LogExc_UnableToAssemblePair", resourceCulture);
            }
        }
        
        internal static global::System.String MigrConf_ConflictMsg {
            get {
                return ResourceManager.GetString("MigrConf_ConflictMsg", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_AliasTargetEmpty {
            get {
                return ResourceManager.GetString("Msg_AliasTargetEmpty", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_ConstraintTableNameEmpty {
            get {
                return ResourceManager.GetString("Msg_ConstraintTableNameEmpty", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_FkeyRefTableNameEmpty {
            get {
                return ResourceManager.GetString("Msg_FkeyRefTableNameEmpty", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_IndexTableNameEmpty {
            get {
                return ResourceManager.GetString("Msg_IndexTableNameEmpty", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_LowerDB2Version {
            get {
                return ResourceManager.GetString("Msg_LowerDB2Version", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_ObjColumnsCollectionEmpty {
            get {
                return ResourceManager.GetString("Msg_ObjColumnsCollectionEmpty", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_ObjTextEmpty {
            get {
                return ResourceManager.GetString("Msg_ObjTextEmpty", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_RoutineLangIncorrect {
            get {
                return ResourceManager.GetString("Msg_RoutineLangIncorrect", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_RoutineTrueNameUndefined {
            get {
                return ResourceManager.GetString("Msg_RoutineTrueNameUndefined", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_SysObjectsExcluded {
            get {
                return ResourceManager.GetString("Msg_SysObjectsExcluded", resourceCulture);
            }
        }
        
        internal static global::System.String Msg_TriggerTableNameEmpty {
            get {
                return ResourceManager.GetString("Msg_TriggerTableNameEmpty", resourceCulture);
            }
        }
        
        internal static global::System.String Node_Check_ObjNameEmpty {
            get {
                return ResourceManager.GetString("Node_Check_ObjNameEmpty", resourceCulture);
            }
        }
        
        internal static global::System.String Node_Check_ObjTypeUnknown {
            get {
                return ResourceManager.GetString("Node_Check_ObjTypeUnknown", resourceCulture);
            }
        }
        
        internal static global::System.String Package_CannotBindTrig {
            get {
                return ResourceManager.GetString("Package_CannotBindTrig", resourceCulture);
            }
        }
        
        internal static global::System.String Package_CannotDropTrig {
            get {
                return ResourceManager.GetString("Package_CannotDropTrig", resourceCulture);
            }
        }
        
        internal static global::System.String Package_IsSQL_NoScript {
            get {
                return ResourceManager.GetString("Package_IsSQL_NoScript", resourceCulture);
            }
        }
        
        internal static global::System.String Packages_DDL_NotShowed {
            get {
                return ResourceManager.GetString("Packages_DDL_NotShowed", resourceCulture);
            }
        }
        
        internal static global::System.String PackageUDB_Comment {
            get {
                return ResourceManager.GetString("PackageUDB_Comment", resourceCulture);
            }
        }
        
        internal static global::System.String PackageUDB_SQL_Comment {
            get {
                return ResourceManager.GetString("PackageUDB_SQL_Comment", resourceCulture);
            }
        }
        
        internal static global::System.String PackageZOS_TRG_Comment {
            get {
                return ResourceManager.GetString("PackageZOS_TRG_Comment", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_CantInsertEmptyDataToNotNull {
            get {
                return ResourceManager.GetString("PrintSQL_CantInsertEmptyDataToNotNull", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_ContainsCommitForConstraintZOS {
            get {
                return ResourceManager.GetString("PrintSQL_ContainsCommitForConstraintZOS", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_ContainsCommitForIndexUDB {
            get {
                return ResourceManager.GetString("PrintSQL_ContainsCommitForIndexUDB", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_ContainsCommitForIndexZOS {
            get {
                return ResourceManager.GetString("PrintSQL_ContainsCommitForIndexZOS", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_ContainsCommitForReorg {
            get {
                return ResourceManager.GetString("PrintSQL_ContainsCommitForReorg", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_ContainsCommitForTablespacesLUW {
            get {
                return ResourceManager.GetString("PrintSQL_ContainsCommitForTablespacesLUW", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_ContainsCommitForTablespacesLUW2 {
            get {
                return ResourceManager.GetString("PrintSQL_ContainsCommitForTablespacesLUW2", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_ContainsCommitForTablespacesZOS {
            get {
                return ResourceManager.GetString("PrintSQL_ContainsCommitForTablespacesZOS", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_DataFromMQTWontBeRestored {
            get {
                return ResourceManager.GetString("PrintSQL_DataFromMQTWontBeRestored", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_EnforcingIndexNotFoundForConstraintZOS {
            get {
                return ResourceManager.GetString("PrintSQL_EnforcingIndexNotFoundForConstraintZOS", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_Header {
            get {
                return ResourceManager.GetString("PrintSQL_Header", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_HeaderCompare {
            get {
                return ResourceManager.GetString("PrintSQL_HeaderCompare", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_HeaderDDLWizard {
            get {
                return ResourceManager.GetString("PrintSQL_HeaderDDLWizard", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_HeaderMigrator {
            get {
                return ResourceManager.GetString("PrintSQL_HeaderMigrator", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_NewTablespaceForTargetTableZOS {
            get {
                return ResourceManager.GetString("PrintSQL_NewTablespaceForTargetTableZOS", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_NoDataRestoreForInvalidTables {
            get {
                return ResourceManager.GetString("PrintSQL_NoDataRestoreForInvalidTables", resourceCulture);
            }
        }
        
        internal static global::System.String PrintSQL_TransactionWillBeDisabled {
            get {
                return ResourceManager.GetString("PrintSQL_TransactionWillBeDisabled", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_cap_ScriptExecution {
            get {
                return ResourceManager.GetString("Progress_cap_ScriptExecution", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_cap_ScriptGeneration {
            get {
                return ResourceManager.GetString("Progress_cap_ScriptGeneration", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_des_GenerationError {
            get {
                return ResourceManager.GetString("Progress_des_GenerationError", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_DropExistingOn {
            get {
                return ResourceManager.GetString("Progress_msg_DropExistingOn", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_Finishing {
            get {
                return ResourceManager.GetString("Progress_msg_Finishing", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_Generate {
            get {
                return ResourceManager.GetString("Progress_msg_Generate", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_GenerationError {
            get {
                return ResourceManager.GetString("Progress_msg_GenerationError", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_GettingDependentObjects {
            get {
                return ResourceManager.GetString("Progress_msg_GettingDependentObjects", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_Init {
            get {
                return ResourceManager.GetString("Progress_msg_Init", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptengCompleted {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptengCompleted", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingAuditPolicies {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingAuditPolicies", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingDatabase {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingDatabase", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingDatabaseSet {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingDatabaseSet", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingDatatypes {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingDatatypes", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingDBpartitionGroups {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingDBpartitionGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingForeignKeys {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingForeignKeys", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingHistogramTemplate {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingHistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingIndexes {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingIndexes", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingIndexExtensions {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingIndexExtensions", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingPackages {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingPackages", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingProcedure {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingProcedure", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingRoles {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingRoles", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingSequences {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingSequences", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingServiceClass {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingSpaces {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingSpaces", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingStorageGroups {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingStorageGroups", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingStructuredTypes {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingStructuredTypes", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingTables_Recreation {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingTables_Recreation", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingTablesRoutines {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingTablesRoutines", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingThreshold {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingThreshold", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingTransforms {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingTransforms", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingTriggers {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingTriggers", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingTrustedContext {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingTrustedContext", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingVariables {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingVariables", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingWorkActionSets {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingWorkActionSets", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingWorkClassSet {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingWorkClassSet", resourceCulture);
            }
        }
        
        internal static global::System.String Progress_msg_ScriptingWorkLoad {
            get {
                return ResourceManager.GetString("Progress_msg_ScriptingWorkLoad", resourceCulture);
            }
        }
        
        internal static global::System.String Routine_Friendly_0Param {
            get {
                return ResourceManager.GetString("Routine_Friendly_0Param", resourceCulture);
            }
        }
        
        internal static global::System.String Routine_Friendly_1Param {
            get {
                return ResourceManager.GetString("Routine_Friendly_1Param", resourceCulture);
            }
        }
        
        internal static global::System.String Routine_Friendly_Params {
            get {
                return ResourceManager.GetString("Routine_Friendly_Params", resourceCulture);
            }
        }
        
        internal static global::System.String Routine_NoBodyLoaded {
            get {
                return ResourceManager.GetString("Routine_NoBodyLoaded", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Alias {
            get {
                return ResourceManager.GetString("SQLObject_Alias", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_ArrayDataType {
            get {
                return ResourceManager.GetString("SQLObject_ArrayDataType", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_AuditPolicy {
            get {
                return ResourceManager.GetString("SQLObject_AuditPolicy", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Bufferpool {
            get {
                return ResourceManager.GetString("SQLObject_Bufferpool", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Charset {
            get {
                return ResourceManager.GetString("SQLObject_Charset", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Check {
            get {
                return ResourceManager.GetString("SQLObject_Check", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Cluster {
            get {
                return ResourceManager.GetString("SQLObject_Cluster", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Collation {
            get {
                return ResourceManager.GetString("SQLObject_Collation", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Collection {
            get {
                return ResourceManager.GetString("SQLObject_Collection", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_CollectionType {
            get {
                return ResourceManager.GetString("SQLObject_CollectionType", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Column {
            get {
                return ResourceManager.GetString("SQLObject_Column", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Constraint {
            get {
                return ResourceManager.GetString("SQLObject_Constraint", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Constraints {
            get {
                return ResourceManager.GetString("SQLObject_Constraints", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_CursorType {
            get {
                return ResourceManager.GetString("SQLObject_CursorType", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Database {
            get {
                return ResourceManager.GetString("SQLObject_Database", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_DatabaseSet {
            get {
                return ResourceManager.GetString("SQLObject_DatabaseSet", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Datatype {
            get {
                return ResourceManager.GetString("SQLObject_Datatype", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_DBLink {
            get {
                return ResourceManager.GetString("SQLObject_DBLink", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_DBPartitionGroup {
            get {
                return ResourceManager.GetString("SQLObject_DBPartitionGroup", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Dimension {
            get {
                return ResourceManager.GetString("SQLObject_Dimension", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Engine {
            get {
                return ResourceManager.GetString("SQLObject_Engine", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_EventMonitor {
            get {
                return ResourceManager.GetString("SQLObject_EventMonitor", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Field {
            get {
                return ResourceManager.GetString("SQLObject_Field", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Function {
            get {
                return ResourceManager.GetString("SQLObject_Function", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_FunctionMapping {
            get {
                return ResourceManager.GetString("SQLObject_FunctionMapping", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Group {
            get {
                return ResourceManager.GetString("SQLObject_Group", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_HistogramTemplate {
            get {
                return ResourceManager.GetString("SQLObject_HistogramTemplate", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Index {
            get {
                return ResourceManager.GetString("SQLObject_Index", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_IndexExtension {
            get {
                return ResourceManager.GetString("SQLObject_IndexExtension", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_JavaSource {
            get {
                return ResourceManager.GetString("SQLObject_JavaSource", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Job {
            get {
                return ResourceManager.GetString("SQLObject_Job", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_KeyForeign {
            get {
                return ResourceManager.GetString("SQLObject_KeyForeign", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_KeyPrimary {
            get {
                return ResourceManager.GetString("SQLObject_KeyPrimary", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_KeyUnique {
            get {
                return ResourceManager.GetString("SQLObject_KeyUnique", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Library {
            get {
                return ResourceManager.GetString("SQLObject_Library", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Mask {
            get {
                return ResourceManager.GetString("SQLObject_Mask", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_MaterializedView {
            get {
                return ResourceManager.GetString("SQLObject_MaterializedView", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_MaterializedViewLog {
            get {
                return ResourceManager.GetString("SQLObject_MaterializedViewLog", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Method {
            get {
                return ResourceManager.GetString("SQLObject_Method", resourceCulture);
            }
        }

        internal static global::System.String SQLObject_Module {
            get {
                return ResourceManager.GetString("SQLObject_Module", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Nickname {
            get {
                return ResourceManager.GetString("SQLObject_Nickname", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Package {
            get {
                return ResourceManager.GetString("SQLObject_Package", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Parameter {
            get {
                return ResourceManager.GetString("SQLObject_Parameter", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Permission {
            get {
                return ResourceManager.GetString("SQLObject_Permission", resourceCulture);
            }
        }          
        
        internal static global::System.String SQLObject_Plan {
            get {
                return ResourceManager.GetString("SQLObject_Plan", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_PlSqlPackage {
            get {
                return ResourceManager.GetString("SQLObject_PlSqlPackage", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Policy {
            get {
                return ResourceManager.GetString("SQLObject_Policy", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_PolicyGroup {
            get {
                return ResourceManager.GetString("SQLObject_PolicyGroup", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Procedure {
            get {
                return ResourceManager.GetString("SQLObject_Procedure", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Queue {
            get {
                return ResourceManager.GetString("SQLObject_Queue", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Reference {
            get {
                return ResourceManager.GetString("SQLObject_Reference", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_ReferenceExternal {
            get {
                return ResourceManager.GetString("SQLObject_ReferenceExternal", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_RefreshGroup {
            get {
                return ResourceManager.GetString("SQLObject_RefreshGroup", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_RemoteServer {
            get {
                return ResourceManager.GetString("SQLObject_RemoteServer", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Role {
            get {
                return ResourceManager.GetString("SQLObject_Role", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_RowPermission {
            get {
                return ResourceManager.GetString("SQLObject_RowPermission", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_RowType {
            get {
                return ResourceManager.GetString("SQLObject_RowType", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_SchedulerJob {
            get {
                return ResourceManager.GetString("SQLObject_SchedulerJob", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_SchedulerProgram {
            get {
                return ResourceManager.GetString("SQLObject_SchedulerProgram", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_SchedulerSchedule {
            get {
                return ResourceManager.GetString("SQLObject_SchedulerSchedule", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Schema {
            get {
                return ResourceManager.GetString("SQLObject_Schema", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_SecurityLabel {
            get {
                return ResourceManager.GetString("SQLObject_SecurityLabel", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_SecurityLabelAccess {
            get {
                return ResourceManager.GetString("SQLObject_SecurityLabelAccess", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_SecurityLabelComponent {
            get {
                return ResourceManager.GetString("SQLObject_SecurityLabelComponent", resourceCulture);
            }
        }        
        
        internal static global::System.String SQLObject_SecurityPolicy {
            get {
                return ResourceManager.GetString("SQLObject_SecurityPolicy", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Sequence {
            get {
                return ResourceManager.GetString("SQLObject_Sequence", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Server {
            get {
                return ResourceManager.GetString("SQLObject_Server", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_ServiceClass {
            get {
                return ResourceManager.GetString("SQLObject_ServiceClass", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_StorageGroup {
            get {
                return ResourceManager.GetString("SQLObject_StorageGroup", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_StructuredType {
            get {
                return ResourceManager.GetString("SQLObject_StructuredType", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Synonym {
            get {
                return ResourceManager.GetString("SQLObject_Synonym", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Table {
            get {
                return ResourceManager.GetString("SQLObject_Table", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Tablespace {
            get {
                return ResourceManager.GetString("SQLObject_Tablespace", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_TablespacePath {
            get {
                return ResourceManager.GetString("SQLObject_TablespacePath", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Threshold {
            get {
                return ResourceManager.GetString("SQLObject_Threshold", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Transform {
            get {
                return ResourceManager.GetString("SQLObject_Transform", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Trigger {
            get {
                return ResourceManager.GetString("SQLObject_Trigger", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_TrustedContext {
            get {
                return ResourceManager.GetString("SQLObject_TrustedContext", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_TypeMapping {
            get {
                return ResourceManager.GetString("SQLObject_TypeMapping", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Unknown {
            get {
                return ResourceManager.GetString("SQLObject_Unknown", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_UsageList {
            get {
                return ResourceManager.GetString("SQLObject_UsageList", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_User {
            get {
                return ResourceManager.GetString("SQLObject_User", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_UserMapping {
            get {
                return ResourceManager.GetString("SQLObject_UserMapping", resourceCulture);
            }
        }        
        internal static global::System.String SQLObject_Variable {
            get {
                return ResourceManager.GetString("SQLObject_Variable", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_VCAT {
            get {
                return ResourceManager.GetString("SQLObject_VCAT", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Versioning {
            get {
                return ResourceManager.GetString("SQLObject_Versioning", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_View {
            get {
                return ResourceManager.GetString("SQLObject_View", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_WorkActionSet {
            get {
                return ResourceManager.GetString("SQLObject_WorkActionSet", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_WorkClassSet {
            get {
                return ResourceManager.GetString("SQLObject_WorkClassSet", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_WorkLoad {
            get {
                return ResourceManager.GetString("SQLObject_WorkLoad", resourceCulture);
            }
        }
        
        internal static global::System.String SQLObject_Wrapper {
            get {
                return ResourceManager.GetString("SQLObject_Wrapper", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_AttentionMsg {
            get {
                return ResourceManager.GetString("SyncMessage_AttentionMsg", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Column_CanNotCastDatatype {
            get {
                return ResourceManager.GetString("SyncMessage_Column_CanNotCastDatatype", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Column_CastOnlyForUnicodeDatabases {
            get {
                return ResourceManager.GetString("SyncMessage_Column_CastOnlyForUnicodeDatabases", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_DatabasePartNumNotContain {
            get {
                return ResourceManager.GetString("SyncMessage_DatabasePartNumNotContain", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_DatabaseSet_NotExistsInSource {
            get {
                return ResourceManager.GetString("SyncMessage_DatabaseSet_NotExistsInSource", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_ErrorMsg {
            get {
                return ResourceManager.GetString("SyncMessage_ErrorMsg", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_ImplicitTsCannotBeRecreated {
            get {
                return ResourceManager.GetString("SyncMessage_ImplicitTsCannotBeRecreated", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_NativeSQLRestriction {
            get {
                return ResourceManager.GetString("SyncMessage_NativeSQLRestriction", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_NonNullColumnWithoutDefault {
            get {
                return ResourceManager.GetString("SyncMessage_NonNullColumnWithoutDefault", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Object_Invalid {
            get {
                return ResourceManager.GetString("SyncMessage_Object_Invalid", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Object_WillBeRecreated {
            get {
                return ResourceManager.GetString("SyncMessage_Object_WillBeRecreated", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Package_PathNotSpecified {
            get {
                return ResourceManager.GetString("SyncMessage_Package_PathNotSpecified", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_PageSizeOfTableSpaceWillBeChange {
            get {
                return ResourceManager.GetString("SyncMessage_PageSizeOfTableSpaceWillBeChange", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_PartitioningIsNotSupported {
            get {
                return ResourceManager.GetString("SyncMessage_PartitioningIsNotSupported", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_PLSQLRestriction {
            get {
                return ResourceManager.GetString("SyncMessage_PLSQLRestriction", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Procedure_SQLBodyNotFound {
            get {
                return ResourceManager.GetString("SyncMessage_Procedure_SQLBodyNotFound", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_RefByOtherSchema {
            get {
                return ResourceManager.GetString("SyncMessage_RefByOtherSchema", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_RefToOtherSchema {
            get {
                return ResourceManager.GetString("SyncMessage_RefToOtherSchema", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_RemoteServer_NotExistsInSource {
            get {
                return ResourceManager.GetString("SyncMessage_RemoteServer_NotExistsInSource", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_RestrictionMsg {
            get {
                return ResourceManager.GetString("SyncMessage_RestrictionMsg", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_SourcedProcedureRestriction {
            get {
                return ResourceManager.GetString("SyncMessage_SourcedProcedureRestriction", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_SpacesIgnoredBecauseOfSameServer {
            get {
                return ResourceManager.GetString("SyncMessage_SpacesIgnoredBecauseOfSameServer", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Table_RestrictOnDrop_CannotSync {
            get {
                return ResourceManager.GetString("SyncMessage_Table_RestrictOnDrop_CannotSync", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Table_WillBeDropped {
            get {
                return ResourceManager.GetString("SyncMessage_Table_WillBeDropped", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Tablespace_NotExistsInSource {
            get {
                return ResourceManager.GetString("SyncMessage_Tablespace_NotExistsInSource", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Tablespace_WillBeSelfCreated {
            get {
                return ResourceManager.GetString("SyncMessage_Tablespace_WillBeSelfCreated", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_TablespacePathAreNotCompared {
            get {
                return ResourceManager.GetString("SyncMessage_TablespacePathAreNotCompared", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_Type_CanNotCreate_SchemaNameTooLong {
            get {
                return ResourceManager.GetString("SyncMessage_Type_CanNotCreate_SchemaNameTooLong", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_UDT_CastingCanCauseErrors {
            get {
                return ResourceManager.GetString("SyncMessage_UDT_CastingCanCauseErrors", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_UDT_CastingCanCauseErrorsForNonunicodeDBs {
            get {
                return ResourceManager.GetString("SyncMessage_UDT_CastingCanCauseErrorsForNonunicodeDBs", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_WarningMsg {
            get {
                return ResourceManager.GetString("SyncMessage_WarningMsg", resourceCulture);
            }
        }
        
        internal static global::System.String SyncMessage_WrnSchemaEqual {
            get {
                return ResourceManager.GetString("SyncMessage_WrnSchemaEqual", resourceCulture);
            }
        }
        
        internal static global::System.String Table_NoBodyLoaded {
            get {
                return ResourceManager.GetString("Table_NoBodyLoaded", resourceCulture);
            }
        }
    }
}

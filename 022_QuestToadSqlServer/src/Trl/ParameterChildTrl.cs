/*
 * Describes one parameter of a SQL Server routine as a declaration TRL, holding values taken from
 * a ChildParam when it is constructed. Besides plain properties it reports column facts: the
 * parameter always allows nulls, is never a primary key, and has a default only when it is a CLR
 * parameter that has one. It links a table-typed parameter to its type TRL and builds a sample
 * literal for the parameter's type for use in script templates.
 */
using System;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Parser;
using Quest.Toad.Trl;
using Quest.Toad.SqlServer.Trl.Uddts;
using Quest.Toad.SqlServer.Common;

namespace Quest.Toad.SqlServer.Trl
{
    internal class ParameterChildTrl : Quest.Toad.Trl.DeclarationTrl, ITrlObjectLink, ITrlColumn, ITrlDatatype,ITrlDatatypeTemplatable
    {
        /// <summary>
        /// These fields are filled from the ChildParam in the constructor; the public setters
        /// change only these fields.
        /// </summary>
        private int pos;
        private string paramName;
        private string typeSchema;
        private string genericType;	// e.g. int, char, varchar, ...
        private int length;
        private int precision;
        private int scale;
        private bool isTableType;
        private string baseType;	// e.g. int, char, varchar, ...
        private string type;	// description
        private bool cLRHasDefaultValue;
        private string cLRDefaultValue;
        private bool isReadOnly;
        private bool isCLRType;
        private bool isUDDT;

        /// <summary>
        /// The base receives BaseType, Description and the direction. Datatype is set from
        /// DatatypeBrowsable, not from Type.
        /// </summary>
        public ParameterChildTrl(string location, IConnection connection, ChildParam param, ParameterDirection direction) : base(location, connection, param.BaseType, param.Description, direction)
        {
            this.pos = param.Pos;
            this.paramName = param.Name;
            this.typeSchema = param.TypeSchema;
            this.genericType = param.GenericType;
            this.length = param.Length;
            this.precision = param.Precision;
            this.scale = param.Scale;
            this.type = param.Type;
            this.baseType = param.BaseType;
            this.Datatype = param.DatatypeBrowsable;
            this.isTableType = param.IsTableType;
            this.cLRHasDefaultValue = param.CLRHasDefaultValue;
            this.cLRDefaultValue = param.CLRDefaultValue;
            this.isReadOnly = param.IsReadOnly;
            this.isCLRType = param.IsCLRType;
            this.isUDDT = param.IsUDDT;
        }

        public int Pos { get { return this.pos; } set { this.pos = value; } }
        public string ParamName { get { return this.paramName; } set { this.paramName = value; } }
        public string TypeSchema { get { return this.typeSchema; } set { this.typeSchema = value; } }
        public string GenericType { get { return this.genericType; } set { this.genericType = value; } }
        public int Length { get { return this.length; } set { this.length = value; } }
        public int Precision { get { return this.precision; } set { this.precision = value; } }
        public int Scale { get { return this.scale; } set { this.scale = value; } }
        public string Type { get { return this.type; } set { this.type = value; } }
        public string BaseType { get { return this.baseType; } set { this.baseType = value; } }
        public bool IsTableType { get { return this.isTableType; } set { this.isTableType = value; } }
        public bool CLRHasDefaultValue { get { return this.cLRHasDefaultValue; } set { this.cLRHasDefaultValue = value; } }
        public string CLRDefaultValue { get { return this.cLRDefaultValue; } set { this.cLRDefaultValue = value; } }
        public bool ReadOnly { get { return this.isReadOnly; } set { this.isReadOnly = value; } }
        public bool IsCLRType { get { return this.isCLRType; } set { this.isCLRType = value; } }
        public bool IsUDDT { get { return this.isUDDT; } set { this.isUDDT = value; } }

        /// <summary>
        /// Only table-typed parameters link to anything, and every other parameter returns null.
        /// For a table type, the UDDT TRL is looked up in Parser.Schema with Parser.Extra[1] as the
        /// owner and Datatype as the type name, so Parser.Extra needs at least two elements.
        /// </summary>
        public ITrl GetLinkObjectTrl()
        {
            return this.isTableType ? UddtTrl.GetUddtTrl(this.Connection, Parser.Schema, Parser.Extra[1], this.Datatype) : null;
        }

        #region ITrlColumn Members

        public bool AllowNulls
        {
            get { return true; }
        }

        public bool PrimaryKey
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the CLR default only when the parameter is a CLR parameter and has a default.
        /// Otherwise it returns null, even if CLRDefaultValue holds text.
        /// </summary>
        public object DefaultValue
        {
            get
            {
                return (this.isCLRType && this.cLRHasDefaultValue) ? this.cLRDefaultValue : null;
            }
        }

        #endregion

        #region ITrlDatatypeTemplatable Members

        /// <summary>
        /// Chooses a sample literal from the lowercased GenericType, so "INT" and "int" match the
        /// same case, and GenericType must not be null. Types not listed, such as varbinary, give
        /// an empty string. Some templates read the clock: at 14:05:09.427, time gives '14:5:9'
        /// with no zero padding, numeric types give 427, and money types give 427.99.
        /// </summary>
        public String ValueTemplate
        {
            get
            {
                String valueTemplate = String.Empty;
                switch (this.GenericType.ToLower())
                {
                    case "datetime2":
                    case "datetime":
                    case "smalldatetime":
                    case "datetimeoffset":
                        valueTemplate = "GETDATE()";
                        break;

                    case "date":
                        valueTemplate = "GETDATE()";
                        break;

                    case "time":
                        valueTemplate = String.Format(@"'{0}:{1}:{2}'", DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                        break;

                    case "uniqueidentifier":
                        valueTemplate = "NEWID()";
                        break;

                    case "int":
                    case "decimal":
                    case "numeric":
                    case "bigint":
                    case "smallint":
                    case "tinyint":
                    case "float":
                    case "real":
                        valueTemplate = string.Format("{0}", DateTime.Now.Millisecond);
                        break;

                    case "smallmoney":
                    case "money":
                        valueTemplate = string.Format("{0}.99", DateTime.Now.Millisecond);
                        break;

                    case "bit":
                        valueTemplate = "'1'";
                        break;

                    case "xml":
                        valueTemplate = "'<ROOT></ROOT>'";
                        break;

                    case "char":
                        valueTemplate = "''";
                        break;

                    case "varchar":
                    case "text":
                        valueTemplate = "'text'";
                        break;

                    case "nchar":
                        valueTemplate = "''";
                        break;

                    case "nvarchar":
                    case "ntext":
                        valueTemplate = "N'text'";
                        break;

                    case "hierarchyid":
                        valueTemplate = string.Format("hierarchyid::Parse('{0}')", "/2/");
                        break;
                }
                return valueTemplate;
            }
        }

        /// <summary>
        /// Always null; a parameter offers no categories.
        /// </summary>
        public String[] Categories
        {
            get
            {
                return null;
            }
        }
        #endregion
    }
}

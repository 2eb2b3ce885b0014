using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>The DB2 model's names for the object kinds of its constraint collections and a few others.</summary>
    public static class DB2SQLObject
    {
        public const SQLObject CONSTRAINTS = SQLObject.Constraint;
        public const SQLObject REFCONSTRCOL = SQLObject.ForeignKey;
        public const SQLObject UPRIKEYCONSTROL = SQLObject.PrimaryKey;
        public const SQLObject NOTNULLCONSTROL = SQLObject.NotNullConstraint;
        public const SQLObject CONSTROL = SQLObject.CheckConstraint;
        public const SQLObject SYNONYM = SQLObject.Synonym;
        public const SQLObject WORKACTIONSET = SQLObject.WorkActionSet;
    }
}

using Quest.DataCompare.PL.Enumerators;

namespace Quest.DataCompare.PL
{
    /// <summary>
    /// A column of a compared table or view: what the loader read about it and what the compare
    /// needs to know (type family, whether it can be a key, how to select and order it).
    /// </summary>
    public abstract class ObjectColumn : DatabaseEntity
    {
        public override SQLObject ItemType
        {
            get { return SQLObject.Column; }
        }

        public virtual int Length { get; set; }
        public bool IsNullable { get; set; }
        /// <summary>The column's DEFAULT text, used for a missing value of a NOT NULL column.</summary>
        public string DataDefault { get; set; }
        public bool HasIndex { get; set; }
        public bool Unique { get; set; }
        public bool IsInPrimaryKey { get; set; }
        public bool IsInForeignKey { get; set; }

        /// <summary>The column's type as the server writes it in DDL.</summary>
        public abstract string NativeTypeName { get; }

        public abstract bool IsTypeSupported { get; }

        public abstract CommonDatatype GetCompatibleType();

        public virtual bool CanUseAsKeyColumn() { return true; }
        public virtual bool IsTypeBlob() { return false; }
        public virtual bool IsTypeTimestamp() { return false; }
        public virtual bool IsTypeGUID() { return false; }
        public virtual bool IsActualForIgnoreCase() { return false; }
        public virtual bool IsActualForIgnoreWhitespace() { return false; }
        public virtual bool IsActualForIgnoreIdentity() { return false; }

        /// <summary>The column in the compare's SELECT list, under the unique name the compare reads it by.</summary>
        public virtual string GetStringForSelect(string uniqueName)
        {
            return NameQuoted + " AS " + uniqueName;
        }

        /// <summary>The column in the compare's ORDER BY, converted when the other side's key has another type.</summary>
        public virtual string GetStringForOrderBy(string uniqueName, CommonDatatype targetColumnDataType)
        {
            return uniqueName;
        }
    }
}

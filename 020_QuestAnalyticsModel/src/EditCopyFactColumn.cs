/*
 * Names the editable properties of a fact column and declares the callbacks used when a fact
 * column, calculated column or hierarchy column is edited or updated.
 */
using System;

namespace Quest.Analytics.Model
{
    public enum FactColumnProperties
    {
        IsCalculatedColumn,
        CalcType,
        ParentFactName,
        InternalName,
        Name,
        ColumnType,
        DataType,
        Properties,
        Expression,
        FriendlyName,
        EditableName,
        MappedDomainColumn
    }

    public delegate void UpdateCalColumn(FactColumn fc, string VFFName);

    public delegate void FactColumnEditedDelegate(Object sender, CalculatedColumnsEventArgs args);
    public delegate void HierarchyColumnUpdatedDelegate(object sender, HierarchyColumnsEventArgs args);
}

/*
 * Fills property-grid drop-down lists for a FunctionMappingFunctionProperty. GetStandardValues
 * queries that object's connection for schema, module or function names.
 * GetStandardValuesExclusive decides whether typed text outside the list is accepted. The module
 * and function lists are built from the FuncSchema currently set on the same object.
 */
using System;

using System.ComponentModel;

using DevExpress.XtraEditors.Repository;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Module;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.FunctionMapping
{
    class StringListConverter : StringConverter 
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// FuncSchema and FuncModule must be picked from the list, while FuncName also accepts free
        /// text. Any other property name falls back to exclusive.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            switch (context.PropertyDescriptor.Name)
            {
                case "FuncSchema":
                case "FuncModule":
                    return true;

                case "FuncName":
                    return false;

            }// switch 
            return true;
        }// GetStandardValuesExclusive

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // context.Instance is expected to be a FunctionMappingFunctionProperty. Its Connection
            // serves every query below.
            FunctionMappingFunctionProperty property = context.Instance as FunctionMappingFunctionProperty;

            Db.IConnection connection = property.Connection;

            System.Collections.ArrayList standardValues = new System.Collections.ArrayList();

            // The empty first entry lets the user clear the value. Property names other than the
            // three below get only this entry.
            standardValues.Add(String.Empty);

            switch (context.PropertyDescriptor.Name)
            {
                case "FuncSchema":
                    {
                        SchemaListTrl trl = new SchemaListTrl(connection.TypeTrl.Location + "QUEST_SCHEMA_PLACE_HOLDER", connection);

                        foreach (FastData.FastRow row in trl.FastTable.Rows)
                        {
                            standardValues.Add(row[0]);
                        }// foreach
                    }// block
                    break;

                case "FuncModule":
                    {
                        // The module list is filtered by the FuncSchema currently set, so it
                        // changes whenever the schema does.
                        ModuleListTrl trl = new ModuleListTrl(connection, property.FuncSchema);

                        foreach (FastData.FastRow row in trl.FastTable.Rows)
                        {
                            standardValues.Add(row[0]);
                        }// foreach
                    }// block
                    break;

                case "FuncName":
                    {
                        SubroutineListTrl trl = new SubroutineListTrl(connection.TypeTrl.Location + "FUNCTION/" + property.FuncSchema, connection);

                        // The other two lists take column 0 of each row, but function names come
                        // from each child item's DisplayName.
                        foreach (ITrl item in trl.GetTrls())
                        {
                            standardValues.Add(item.DisplayName());
                        }// foreach
                    }// block
                    break;

            }// switch 


            return new StandardValuesCollection(standardValues);
        }// GetStandardValues

    }// StringListConverter class
}

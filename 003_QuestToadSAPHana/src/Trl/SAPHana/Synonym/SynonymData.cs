/*
 * Holds one synonym's name and schema, plus the schema, name and type of the object it points to,
 * read from a synonyms row by column name.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Synonym
{
    public sealed class SynonymData : TrlEntityData
    {
        public SynonymData() { }

        public SynonymData(FastRow row)
        {
            Name = GetStringFromFastRow(row, "synonym_name");
            Owner = GetStringFromFastRow(row, "schema_name");
            
               if (row!=null)
                {
                    
                    ObjectName = GetStringFromFastRow(row, "object_name");                   
                    ObjectSchema = GetStringFromFastRow(row, "object_schema");
                    
                    Owner = GetStringFromFastRow(row, "schema_name");
                    try
                    {
                        // An empty object_type means TABLE. Otherwise Enum.Parse, which is
                        // case-sensitive here, must match an ObjectType member name. Any
                        // exception, such as for an unknown or lower-case name like view, also
                        // falls back to TABLE.
                        ObjectType = GetStringFromFastRow(row, "object_type").Length == 0 ? ObjectType.TABLE :
                          (ObjectType)Enum.Parse(typeof(ObjectType), GetStringFromFastRow(row, "object_type"));
                    }
                    catch
                    {
                        ObjectType = ObjectType.TABLE;
                    }                
              } 
        }

        #region Properties

        public string ObjectName { set; get; }
        public string ObjectSchema { set; get; }
        public ObjectType ObjectType { set; get; }
        public string Name { set; get; }
        public string Owner { set; get; }


        #endregion
    }
}

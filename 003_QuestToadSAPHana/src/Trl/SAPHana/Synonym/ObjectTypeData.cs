/*
 * Pairs a display name with an ObjectType value and an image index. GetObjectTypeList builds a new
 * list on each call with five entries, table, view, procedure, function and sequence, in that
 * order. The sequence entry uses the same image index as SequenceTrl.
 */
using System;
using System.Collections.Generic;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Synonym
{
    public class ObjectTypeData
    {
        public ObjectTypeData() { }

        public ObjectTypeData(string name, ObjectType type, int iconIndex)
        {
            Name = name;
            Type = type;
            IconIndex = iconIndex;
        }

        public static System.Collections.Generic.IList<ObjectTypeData> GetObjectTypeList()
        {
            return
               new List<ObjectTypeData>
                {
                  new ObjectTypeData("Table", ObjectType.TABLE, 810),
                  new ObjectTypeData("View",ObjectType.VIEW,115),
                  new ObjectTypeData("Procedure",ObjectType.PROCEDURE,96),
                  new ObjectTypeData("Function",ObjectType.FUNCTION,87),
                  new ObjectTypeData("Sequence",ObjectType.SEQUENCE,106),
                };
        }

        public string Name { set; get; }

        public ObjectType Type { set; get; }

        public int IconIndex { set; get; }


    }
}

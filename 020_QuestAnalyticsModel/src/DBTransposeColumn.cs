using Quest.Analytics.Model.Enums;
using System;
using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// The key or value column of a transpose pair. It has no source value of its own: a reader
    /// fills it from the pair's source columns, one row per source column.
    /// </summary>
    public class DBTransposeColumn : DBColumn
    {
        public Guid TransposePairGuid { get; set; }
        public TransposeColumnType TransposeType { get; set; }
        public List<Guid> SourceColumnsGuids { get; set; }

        public override DBColumn CloneCopy()
        {
            DBTransposeColumn copy = (DBTransposeColumn)base.CloneCopy();
            copy.SourceColumnsGuids = new List<Guid>(SourceColumnsGuids);
            return copy;
        }
    }
}

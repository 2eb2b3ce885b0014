// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData.RowRead.Columns
{
    /// <summary>A column reader that hands on to another one.</summary>
    public abstract partial class RowReaderColumnWrapper : IRowReaderColumn
    {
        protected RowReaderColumnWrapper(IRowReaderColumn baseColumn) { BaseColumn = baseColumn; }
        public IRowReaderColumn BaseColumn { get; private set; }
        public virtual object GetValue() { return BaseColumn.GetValue(); }
    }
}

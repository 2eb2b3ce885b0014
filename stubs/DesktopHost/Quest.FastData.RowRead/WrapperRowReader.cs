// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData.RowRead
{
    /// <summary>A row reader that adds to another one's rows.</summary>
    public abstract partial class WrapperRowReader : BaseWrapperRowReader
    {
        protected WrapperRowReader(IRowReader baseRowReader) : base(baseRowReader) { }

        /// <summary>Gets each row the base reader read (null at the end) and may change it.</summary>
        protected virtual object[] HandleResult(object[] result) { return result; }

        public override object[] ReadRow()
        {
            return HandleResult(base.ReadRow());
        }
    }
}

// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
namespace DevExpress.Data.Filtering
{
    public enum FunctionOperatorType { None, Custom, Iif, IsNull, IsNullOrEmpty, Trim, Len, Substring, Upper, Lower, Concat, Abs, Round, Now, Today }
}

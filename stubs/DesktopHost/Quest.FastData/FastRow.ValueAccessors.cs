// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastRow
    {
        public object GetValue(int index) { return this[index]; }
        public void SetValue(object value, int index) { this[index] = value; }
    }
}

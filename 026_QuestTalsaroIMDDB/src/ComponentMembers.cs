namespace Quest.Talsaro.IMDDB
{
    // The IComponentXML member the interface declares and had no body for.
    public partial class IMDDBInterface
    {
        public object GetComponentType() { return GetType(); }
    }
}

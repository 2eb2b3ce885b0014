namespace Quest.Toad.SAP
{
    /// <summary>The SQL Anywhere/IQ node images in the global image list.</summary>
    public static class IconHelper
    {
        public enum SybaseImage
        {
            ObjectIndex = 88,
            FunctionIndex = 245,
            GroupIndex = 246
        }
    }
}

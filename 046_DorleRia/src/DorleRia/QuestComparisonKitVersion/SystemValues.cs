// Own code: the version the comparison kit's assemblies are stamped with.
namespace DorleRia.QuestComparisonKitVersion
{
    public static class SystemValues
    {
        public const string AssemblyVersion = "1.0.0.0";
        public const string AssemblyFileVersion = "1.0.0.0";
    }
}

/*
 * Holds one static parameterless method that returns at once without any effect.
 */
namespace Quest.Analytics.Utils

{
    public static class ResourceCleaner
    {



        public static void CleanTempFiles()
        {

        }

    }

}

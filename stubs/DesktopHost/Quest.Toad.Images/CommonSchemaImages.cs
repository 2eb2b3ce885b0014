// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Images
{
    /// <summary>Indexes of the schema-level pictures in the application's image list.</summary>
    public enum CommonSchemaImages
    {
        Schema = 100
    }
}

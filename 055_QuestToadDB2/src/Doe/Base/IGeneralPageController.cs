namespace Quest.Toad.DB2.Doe.Base
{
    /// <summary>The controller of an editor's general page.</summary>
    public interface IGeneralPageController
    {
    }
}

namespace Quest.Toad.DB2.Doe.Base
{
    /// <summary>The controller of an editor page showing a grid of items and the chosen item's properties.</summary>
    public interface IGridWithPropertyGridController
    {
    }
}

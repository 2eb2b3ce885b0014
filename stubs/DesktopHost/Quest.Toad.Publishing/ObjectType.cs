// Stand-in for the desktop host's publishing: what is published to the hub.
namespace Quest.Toad.Publishing
{
    // The values are the publishing wizard's type-list positions (its code sets SelectedIndex = (int)ObjectType and
    // back): 0 snapshot, 1 view, 2 data set, 3 file slot (artifact, automation script, project), 4 dimensional data
    // set; 007's reports store 2 for a data set. The upper-case and file names are the same values under the
    // callers' other names.
    public enum ObjectType
    {
        Snapshot = 0, SNAPSHOT = 0,
        View = 1, VIEW = 1,
        Dataset = 2, DATASET = 2,
        File = 3, Artifact = 3, GenericFile = 3, Automation = 3, Project = 3,
        DimDataset = 4, DataSetDims = 4, DimensionalDataset = 4,
        Table = 5,
        // hub client (019):
        VirtualView, PACKAGE, DimContainer
    }
}

// Stand-in for the desktop host's publishing: what is published to the hub.
namespace Quest.Toad.Publishing
{
    public enum ObjectType
    {
        Dataset,
        View,
        Snapshot,
        Table,
        File,
        // hub client (019):
        Artifact, GenericFile, DimensionalDataset, Automation, DimDataset, DataSetDims, VIEW, SNAPSHOT, Project, DATASET, VirtualView, PACKAGE, DimContainer
    }
}

using Quest.Toad.Doe.Base;

namespace Quest.Toad.DB2.Doe.Table
{
    /// <summary>The LUW table editor's page of range partitions.</summary>
    public class TableEditorPartitionsPage : DoePageControl
    {
    }

    /// <summary>The LUW table editor's page of the distribution (hash) key.</summary>
    public class TableEditorDistributionPage : DoePageControl
    {
    }

    /// <summary>The LUW table editor's page of the multi-dimensional clustering dimensions.</summary>
    public class TableEditorMdcPage : DoePageControl
    {
    }

    /// <summary>The LUW table editor's page of row and column access control.</summary>
    public class TableEditorRcPage : DoePageControl
    {
    }
}

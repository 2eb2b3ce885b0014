namespace Quest.Toad.DB2.Doe.PackageLUW
{
    /// <summary>REPLVER: the version of the package the bind replaces.</summary>
    public sealed class VersionPropertyControl : TextPropertyControl
    {
    }

    /// <summary>DEGREE: 1, ANY or a degree of parallelism.</summary>
    public sealed class DegreePropertyControl : TextPropertyControl
    {
        public DegreePropertyControl()
            : base("1", "ANY")
        {
        }
    }

    /// <summary>FEDERATED_ASYNCHRONY: ANY or a number of asynchrony table queues.</summary>
    public sealed class FederatedAsyncPropertyControl : TextPropertyControl
    {
        public FederatedAsyncPropertyControl()
            : base("ANY")
        {
        }
    }

    /// <summary>GRANT: the users, groups or roles given EXECUTE on the package.</summary>
    public sealed class GrantPropertyControl : ObjectPropertyControl
    {
    }
}

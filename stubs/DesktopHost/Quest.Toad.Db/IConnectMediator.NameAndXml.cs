// Stand-in for the desktop host's connection description: the members the workflow engine calls.
using System;

namespace Quest.Toad.Db
{
    public partial interface IConnectMediator : ICloneable
    {
        string Name { get; set; }
        string Xml { get; }
        void ConvertPassword(string oldKey, string newKey);
        bool IsEqual(IConnectMediator mediator);
        string ProviderType { get; }
    }
}

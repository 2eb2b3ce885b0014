/*
 * Old and new tablespace definitions with change state, the tables they hold and a comparison
 * against another tablespace state. Also carries per-template member lookup, the LOB flag, a
 * settable load-replace choice, encoding, partition count with per-partition counters, and
 * separate source and target template node lists.
 */
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2Utility
{
    public interface ITablespaceState : IState<ITablespaceParms>, ITypedObject, IProcessibleObject
    {
        IList<ITableState> Tables {get;}
        bool IsEqual(ITablespaceState iTbSpace);
        IDictionary<string, string> GetMemberTemplateMember(string templateName);
        bool LOB {get;}
        bool UseLoadReplace {get; set;}
        DB2EncodingTypeInd Encoding {get;}
        int PartitionCount {get;}
        IList<int> PartitionCounter {get;}
        IList<ICNSNode> TemplatesSource {get;}
        IList<ICNSNode> TemplatesTarget {get;}
    }
}

/*
 * Old and new index definitions with change state, owning table state, and per-template member
 * lookup.
 */
using System.Collections.Generic;

namespace Quest.Toad.DB2Utility
{
	public interface IIndexState : IState<IIndexParms>, ITypedObject, IProcessibleObject
    {
        IDictionary<string, string> GetMemberTemplateMember(string templateName);
        ITableState Table {get;}
    }
}

using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Oracle.Proxy
{
	/// <summary>
	/// Parameters of an IOraDbCommand: the raw provider collection's members, enumerated as the
	/// wrapped IOraDataParameter objects.
	/// </summary>
	public interface IOraDataParameterCollection : IDataParameterCollection, IEnumerable<IOraDataParameter>
	{
	}
}

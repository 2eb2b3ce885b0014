/*
 * Tag data holding an on-shown callback and a trl to notify.
 */
using System;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe
{
	public class SybaseDoeCustomTagArgs : DoeCustomTagArgs
	{
		public Action<SybaseBaseDoeForm> OnShownAction;
		public ITrl TrlToRefresh;
	}
}

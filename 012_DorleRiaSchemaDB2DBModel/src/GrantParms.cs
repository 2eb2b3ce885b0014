/*
 * Pairs a grant kind with a name and renders them as "kind name" text for LUW scripts. A RevokeAll
 * pair renders as an empty string.
 */
namespace DorleRia.Schema.DB2.DBModel
{
	#region GrantParms

	public struct GrantParms
	{
		public GrantInd Grant;
		public string	Name;

		public GrantParms(GrantInd grant, string name)
		{
			Grant	= grant;
			Name	= name;
		}

		public string GetLUWGrantStr()
		{
			string retval = string.Empty;
			if (Grant != GrantInd.RevokeAll)				// revoke all - skip it
			{
				// The enum value is formatted by its member name.
				retval = string.Format("{0} {1}", Grant, Name);
			}
			return retval;
		}
	}

	#endregion

}

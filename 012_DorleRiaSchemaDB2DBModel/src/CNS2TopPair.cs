namespace DorleRia.Schema.DB2.DBModel
{
	#region inclusions

	using System.Collections.Generic;

	using DorleRia.Schema.Common.PlInterfaces;

	#endregion

	/// <inheritdoc />
	/// <summary>CNS2 container for containers</summary>
	/// <typeparam name="TNode">Node holding</typeparam>
	/// <typeparam name="TParent">Parent</typeparam>
	public abstract class CNS2TopPair<TNode, TParent> : CNS2Pair<TNode, TParent>
		where TNode : CNS2Node
		where TParent : ICNSPair
	{
		/// <summary>Fills the pair and its permissions</summary>
		public override void Fill()
		{
			// Permissions are filled after the base fill, once the pair's nodes are in place.
			base.Fill();

			FillPermissions();
		}

		/// <summary>Adding sync messages</summary>
		/// <param name="bDirection">Direction</param>
		/// <param name="lMessages">List of the sync messages</param>
		protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
		{
			// Adds nothing of its own and passes straight to the base.
			base.AddSyncMessages(bDirection, lMessages);
		}
	}

	/// <inheritdoc />
	/// <summary>CNS2 container for containers</summary>
	public abstract class CNS2TopPair : CNS2TopPair<CNS2Node, CNSPair>
	{
	}
}

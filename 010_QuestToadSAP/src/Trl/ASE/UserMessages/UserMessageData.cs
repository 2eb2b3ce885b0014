namespace Quest.Toad.SAP.Trl.ASE.UserMessages {
	/// <summary>
	/// Data that defines a special user message like a
	/// foreign key or constraint violation
	/// </summary>
	public sealed class UserMessageData
	{
		public string Owner {get;set;}
		public string ErrorId {get;set;}
		public string Description{get;set;}
		public string Language{get;set;}
		public string Dlevel{get;set;}
		
		/// <summary>
		/// Only the exact text "128" counts as logged. Empty or other values mean no log.
		/// </summary>
		public bool WithLog{
        	get{
        		return Dlevel == "128";
        	}
        }
	}
}

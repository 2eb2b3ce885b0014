namespace ToadBIIdentityService
{
	/// <summary>
	/// What the app server remembers of a user who has called it: the key the user logged in
	/// with, or why the user was refused.
	/// </summary>
	public class UserCredential
	{
		public string Username { get; set; }

		/// <summary>
		/// The password of a hub user; empty for a Windows user.
		/// </summary>
		public string UserKey { get; set; }

		public bool IsWinAuth { get; set; }

		public bool IsUnauthorized { get; set; }

		public string ErrorMessage { get; set; }
	}
}

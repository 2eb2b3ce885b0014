/*
 * Group to be created, with optional AD account credentials.
 */
using System.Runtime.Serialization;
using RALLEREXService.Common.Encryption;

namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class NewGroup : GroupEntity
	{
		[DataMember(Name = "ad_username", EmitDefaultValue = false)]
		public string ADUsername { get; set; }

		private string _adUserKey;
		[DataMember(Name = "ad_password", EmitDefaultValue = false)]
		public string ADUserKey
		{
			// The key is stored encrypted with SimpleAES and decrypted on every read, so callers
			// and serialization see the decrypted value.
			get
			{
				return SimpleAES.SimpleAesDecrypt(this._adUserKey);
			}
			set
			{
			   this._adUserKey = SimpleAES.SimpleAesEncrypt(value);
			}
		}

		public bool HasADCredential()
		{
			// Only the username is checked, so a username without a key still counts.
			return !string.IsNullOrEmpty(ADUsername);
		}
	}
}

using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// This enum is defined to verified in which field security data should be stored like: Email, Token, URL etc
    /// </summary>
    public enum SecurityInfoType
	{
		/// <summary>
		/// The field that holds the stored security data.
		/// </summary>
		value,
		SecurityToken,
		RefreshToken
	}

}

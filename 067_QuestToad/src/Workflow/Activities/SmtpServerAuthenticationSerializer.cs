/*
 * Workflow markup serializer that writes a SmtpServerAuthentication as one comma-separated string
 * of Tag=value pairs and reads it back. SerializeToString emits the version, the method, the
 * optional user name, the optional DES-encrypted password and the SSL flag. DeserializeFromString
 * splits the string, matches each token by tag prefix in any order, and applies version-specific
 * defaults. Both password directions use the static provider created in the static constructor.
 * GetSerializer hands out this instance only for SmtpServerAuthentication.
 */
using System;
using System.Text;
using System.ComponentModel.Design.Serialization;
using System.Security.Cryptography;
using System.Workflow.ComponentModel.Serialization;

using Quest.Toad.Util;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Serializer for SmtpServerAuthentication type.  The default serializer doesn't know how to serialize it.
	/// </summary>
	public class SmtpServerAuthenticationSerializer : WorkflowMarkupSerializer, IDesignerSerializationProvider
	{
		/// <summary>
		/// SerializationVersion of 1 is when UseSSL was serialized.
		/// </summary>
		public const int SerializationVersion = 2;
		private const string VersionTag = "Version=";
		private const string AuthenticationMethodTag = "AuthenticationMethod=";
		private const string UserNameTag = "UserName=";
		private const string PasswordTag = "Password=";
		private const string IsSecureSSLTag = "IsSecureSSL=";
		/// <summary>
		/// Upper bound for Split in DeserializeFromString: at most five tokens are produced, and
		/// any further commas stay joined in the last token.
		/// </summary>
		private const int NumTags = 5;
		private const string Delim = ",";
		/// <summary>
		/// Shared by every encrypt and decrypt call. It stays null if the static constructor fails.
		/// </summary>
		private static readonly DESCryptoServiceProvider CryptoProvider;
    
		static SmtpServerAuthenticationSerializer()
		{
			// A failure while creating the provider is shown to the user instead of thrown, so
			// type initialisation still completes.
			try
			{
				CryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
				CryptoProvider.Key = System.Text.Encoding.ASCII.GetBytes("KEY_HERE");
				CryptoProvider.IV = System.Text.Encoding.ASCII.GetBytes("IV__HERE");
			}
			catch (Exception ex)
			{
				Quest.Toad.Util.Global.DisplayMessage("Automation", ex);
			}
		}

		/// <summary>
		/// Determines whether the given object can be serialized to a string.
		/// </summary>
		/// <param name="serializationManager">The serialization manager.</param>
		/// <param name="value">The object to serialize.</param>
		/// <returns>True if object can be serialized to a string.</returns>
		protected override bool CanSerializeToString(WorkflowMarkupSerializationManager serializationManager, object value)
		{
			// Only SmtpServerAuthentication values are written as an attribute string.
			return value is SmtpServerAuthentication;
		}

		/// <summary>
		/// Serialize the authentication method to string
		/// </summary>
		/// <param name="serializationManager">The serialization manager.</param>
		/// <param name="value">The authentication method value to be serialized.</param>
		/// <returns>A string representation of the argument</returns>
		protected override string SerializeToString(WorkflowMarkupSerializationManager serializationManager, object value)
		{
			SmtpServerAuthentication auth = value as SmtpServerAuthentication;

			if (auth == null)
			{
				// Null is written as the XAML null markup extension, which DeserializeFromString
				// recognises by its "x:Null" substring.
				return "{x:Null}";
			}

			StringBuilder serializedRepresenatation = new StringBuilder();

			//Write serialization version to string
			serializedRepresenatation.Append(VersionTag);
			// Version 2 is always written. Readers treat 1 as the older format without the SSL
			// field.
			serializedRepresenatation.Append(SerializationVersion);
			serializedRepresenatation.Append(Delim);

			//Serialize AuthenticationMethod
			serializedRepresenatation.Append(AuthenticationMethodTag);
			// The enum is written by name through ToString, and Enum.Parse reverses it
			// case-insensitively on read.
			serializedRepresenatation.Append(auth.AuthenticationMethod);
			serializedRepresenatation.Append(Delim);

			// An empty user name or password is omitted entirely, so on read it stays at its
			// default null.
			if (string.IsNullOrEmpty(auth.UserName) == false)
			{
				serializedRepresenatation.Append(UserNameTag);
				serializedRepresenatation.Append(auth.UserName);
				serializedRepresenatation.Append(Delim);
			}

			if (string.IsNullOrEmpty(auth.Password) == false)
			{
				serializedRepresenatation.Append(PasswordTag);
				// The password is stored encrypted with the shared DES provider, never as plain
				// text.
				serializedRepresenatation.Append(Obfuscate(auth.Password));
				serializedRepresenatation.Append(Delim);
			}

			//Serialized the isWiteSSL property
			serializedRepresenatation.Append(IsSecureSSLTag);
			serializedRepresenatation.Append(auth.IsSecureSSL);
			serializedRepresenatation.Append(Delim);
			
			//Remove last char ("delim")
			serializedRepresenatation.Remove(serializedRepresenatation.Length-1,1);
			
			return serializedRepresenatation.ToString();
		}

		/// <summary>
		/// Reconstruct an authentication method instance from its serialized string representation.
		/// </summary>
		/// <param name="serializationManager">The serialization manager.</param>
		/// <param name="propertyType">The requested type of the deserialized object.</param>
		/// <param name="value">The string representing the serialized object.</param>
		/// <returns>The reconstructed SmtpServerAuthentication instance</returns>
		protected override object DeserializeFromString(WorkflowMarkupSerializationManager serializationManager, Type propertyType, string value)
		{
			SmtpServerAuthentication auth = null;

			// Any string containing "x:Null" yields null.
			if (!value.Contains("x:Null"))
			{
				string[] tokens = value.Split(Delim.ToCharArray(), NumTags);

				// Split always returns at least one element here, so this branch runs for any
				// string that is not the null marker.
				if (tokens.Length != 0)
				{
					auth = new SmtpServerAuthentication();
					// Marks the result as loaded rather than newly created.
					auth.IsNewInstance = false;
					// Stays false unless a version-2 tag is seen, so a string with no Version
					// token is treated like version 1.
					bool hasIsWiteSSL = false;
					foreach (string token in tokens)
					{
						string tag = token.Trim();
						// Tokens are trimmed and then matched by prefix, ignoring case. Tokens
						// that match no tag are skipped.
						if (tag.StartsWith(VersionTag, StringComparison.OrdinalIgnoreCase))
						{
							string s = tag.Substring(VersionTag.Length);
							int serVersion;

							if (int.TryParse(s, out serVersion) == false)
							{
								throw new ApplicationException("Automation: Could not parse SMTP authentication serialization version.");
							}

							// Versions 1 and 2 are accepted. Any other number, such as 3, is
							// treated as written by a newer release and rejected.
							if (serVersion == 1)
							{
								hasIsWiteSSL = false;
							}
							else if (serVersion == SerializationVersion)
							{
								hasIsWiteSSL = true;
							}
							else if (serVersion != SerializationVersion)
							{
								throw new ApplicationException("Automation: SMTP authentication appears to have been serialized with a newer version of Toad.");
							}
						}
						else if (tag.StartsWith(AuthenticationMethodTag, StringComparison.OrdinalIgnoreCase))
						{
							string s = tag.Substring(AuthenticationMethodTag.Length);
							// Enum.Parse throws on an unknown name, so an invalid method stops
							// deserialization.
							auth.AuthenticationMethod = (AuthenticationMethod)Enum.Parse(typeof(AuthenticationMethod), s, true);
						}
						else if (tag.StartsWith(UserNameTag, StringComparison.OrdinalIgnoreCase))
						{
							string s = tag.Substring(UserNameTag.Length);
							auth.UserName = s;
						}
						else if (tag.StartsWith(PasswordTag, StringComparison.OrdinalIgnoreCase))
						{
							string s = tag.Substring(PasswordTag.Length);
							auth.Password = DeObfuscate(s);
						}
						else if (tag.StartsWith(IsSecureSSLTag, StringComparison.OrdinalIgnoreCase))
						{
							string s = tag.Substring(IsSecureSSLTag.Length);
							// Boolean.Parse accepts True or False in any case and throws on
							// anything else.
							auth.IsSecureSSL = Boolean.Parse(s);
						}
					}
					// For version-1 data, or data without a version, IsSecureSSL is forced to
					// true, overriding any IsSecureSSL token that was read.
					if (hasIsWiteSSL == false)
					{
						auth.IsSecureSSL = true;
					}
				}
			}
			return auth;
		}

		/// <summary>
		/// Empty input maps to empty output without touching the provider. Otherwise
		/// Encryption.Encrypt uses the shared DES provider.
		/// </summary>
		private static string Obfuscate(string valueToObfuscate)
		{
			if (string.IsNullOrEmpty(valueToObfuscate))
			{
				return string.Empty;
			}
			return Encryption.Encrypt(valueToObfuscate, CryptoProvider);
		}

		/// <summary>
		/// Reverse of the encrypt helper, so an empty stored password reads back as empty.
		/// </summary>
		private static string DeObfuscate(string valueToDeobfuscate)
		{
			if (string.IsNullOrEmpty(valueToDeobfuscate))
			{
				return string.Empty;
			}
			return Encryption.Decrypt(valueToDeobfuscate, CryptoProvider);
		}

		#region IDesignerSerializationProvider Members

		/// <summary>
		/// Gets the serializer for the object-specific object.
		/// </summary>
		/// <param name="manager">The designer serialization manager.</param>
		/// <param name="objectType">The type of object for which a serializer is returned.</param>
		/// <param name="serializerType">The type of serializer to retrieve.</param>
		public object GetSerializer(IDesignerSerializationManager manager, object currentSerializer, Type objectType, Type serializerType)
		{
			// Returns this serializer only for SmtpServerAuthentication and null for every other
			// type, leaving those types to other providers.
			return objectType != typeof(SmtpServerAuthentication) ? null : this;
		}

		#endregion
	}
}

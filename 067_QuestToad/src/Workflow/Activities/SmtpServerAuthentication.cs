/*
 * Login settings for an SMTP server, shown in the property grid as an expandable entry ordered by
 * PropertyOrder. They are persisted in workflow markup by SmtpServerAuthenticationSerializer.
 * ToString gives the collapsed summary and masks the password with one asterisk per character.
 * Clone copies all four settings into a fresh instance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Security.Cryptography;

using Quest.Toad.Util;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// to display AuthenticationMethod
	/// </summary>
	[Serializable()]
	[TypeConverterAttribute(typeof(PropertySorter))]
	[Description("Expand to see login and authentication options for the SMTP server.")]
	[DesignerSerializer(typeof(SmtpServerAuthenticationSerializer), typeof(System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializer))]
	public sealed class SmtpServerAuthentication
	{
		/// <summary>
		/// Starts true. The serializer sets it false on every deserialized instance, which
		/// separates loaded objects from new ones. Clone does not copy it, so a clone is always
		/// marked new.
		/// </summary>
		internal bool IsNewInstance = true;
		private AuthenticationMethod authenticationMethod;
		private string userName;
		private string password;
		private bool isSecureSSL;

		public override string ToString()
		{
			// When the method is None, the summary shows no credentials even if they are set.
			if (authenticationMethod == AuthenticationMethod.None)
				return "None";

			// Only the length is kept, so a 6-character password shows as "******". A null
			// password and a null user name both print as empty.
			string pwd = (this.password == null) ? string.Empty : new string('*', this.password.Length);
			string usr = this.userName ?? string.Empty;
			return Global.GetString("Login: user={0}, pwd={1}", usr, pwd);
		}

		/// <summary>
		/// The authentication method used to login to the server.
		/// </summary>
		[DefaultValue(AuthenticationMethod.None)]
		[Description("The authentication method used to login to the server.")]
		[TypeConverter(typeof(SmtpAuthenticationMethodConverter))]
		[DisplayName("Method")]
		[PropertyOrder(1)]
		public AuthenticationMethod AuthenticationMethod
		{
			get { return this.authenticationMethod; }
			set { this.authenticationMethod = value; }
		}

		/// <summary>
		/// The user name
		/// </summary>
		[Description("The user name.")]
		[DisplayName("User Name")]
		[PropertyOrder(2)]
		public string UserName
		{
			get { return this.userName; }
			set { this.userName = value; }
		}

		/// <summary>
		/// The password
		/// </summary>
		[Description("The password.")]
		[PasswordPropertyText(true)]
		[PropertyOrder(3)]
		public string Password
		{
			get { return this.password; }
			set { this.password = value; }
		}

		/// <summary>
		/// with SSL Startup option sample "Current User - Negotiate SSL/TLS" (2014/01/30)
		/// </summary>
		[Description("SSL Startup mode (SSL / TLS)")]
		[DisplayName("SSL Startup mode")]
		[PropertyOrder(4)]
		public bool IsSecureSSL
		{
			get { return this.isSecureSSL; }
			set { this.isSecureSSL = value; }
		}

		/// <summary>
		///  clone the SmtpServerAuthentication object
		/// </summary>
		public object Clone()
		{
			// String fields share references with the source, because strings are immutable.
			SmtpServerAuthentication cloneObj = new SmtpServerAuthentication();
			cloneObj.UserName = this.UserName;
			cloneObj.Password = this.Password;
			cloneObj.AuthenticationMethod = this.AuthenticationMethod;
			cloneObj.IsSecureSSL = this.IsSecureSSL;
			return cloneObj;
		}

	}
}

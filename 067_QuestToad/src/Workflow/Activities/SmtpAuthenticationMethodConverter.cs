/*
 * Type converter that shows the two AuthenticationMethod values in the property grid as "None" and
 * "Authenticate" and turns those labels back into enum values. ConvertTo and ConvertFrom are
 * inverses for these two pairs. Any other enum member, label or source type throws
 * NotSupportedException with a localized message. The label match is case-sensitive, so strings
 * must match exactly.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Quest.Toad.Util;
using Quest.Toad.Workflow.Activities.Base;


namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// AuthenticationMethod type converter
	/// </summary>
	public class SmtpAuthenticationMethodConverter : EnumConverter
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SmtpAuthenticationMethodConverter() : base(typeof(AuthenticationMethod))
		{
		}
		
		/// <summary>
		/// When overridden in a derived class, returns whether the type converter
		/// can convert an object to the specified type.
		/// </summary>
		/// <param name="context">An object that provides the format context.</param>
		/// <param name="destinationType">Type to convert to</param>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Returns true only for the enum type itself. Any other destination, string included,
			// returns false.
			if (destinationType == typeof(AuthenticationMethod))
				return true;
		    return false;
		}

		/// <summary>
		/// When overridden in a derived class, 
		/// returns whether this converter can convert an object of the given type to the type of this converter.
		/// </summary>
		/// <param name="context">An object that provides the format context</param>
		/// <param name="sourceType">Type to convert from</param>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Only strings are accepted as input, matching what ConvertFrom handles.
			if (sourceType == typeof(string))
				return true;
		    return false;
		}

		/// <summary>
		/// When overridden in a derived class, converts the given value object to the specified type.
		/// </summary>
		/// <param name="context">An object that provides the format context</param>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{

			// The destination must be string and the value an AuthenticationMethod. Any other
			// combination, or an enum member other than the two below, falls through to the
			// exception.
			if (destinationType == typeof(string) && value is AuthenticationMethod)
			{
				AuthenticationMethod authMethod = (AuthenticationMethod)value;

				switch (authMethod)
				{
					case AuthenticationMethod.None:
						return "None";
					case AuthenticationMethod.AutomaticWithSSLOnConnect:
						return "Authenticate";
				}
			}
		    throw new NotSupportedException(Global.GetString("SmtpServerAuthenticationConverter cannot convert {0} to a {1}.", value, destinationType.Name));
		}

		/// <summary>
		/// When overridden in a derived class, converts the given value to the type of this converter.
		/// </summary>
		/// <param name="context">An object that provides the format context</param>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{

			if (value is string)
			{
				string authenString = value as string;
			   
				// Equals here is ordinal and case-sensitive, so "none" is rejected and throws.
				if (authenString.Equals("None"))
					return AuthenticationMethod.None;
				if (authenString.Equals("Authenticate"))
					return AuthenticationMethod.AutomaticWithSSLOnConnect;
			}

		    // Reached for null, for non-string input and for any unknown label.
		    throw new NotSupportedException(Global.GetString("SmtpServerAuthenticationConverter cannot convert {0} to an AuthenticationMethod.", value));
		}
	}
}

using System;
using System.Runtime.Serialization;
using Quest.Toad.Settings;

namespace Quest.Toad.SAP
{
	/// <summary>
	/// Settings of the provider.
	/// </summary>
	[Serializable]
	public sealed class SybaseProviderSettings : ModuleSettings
	{
        /// <summary>
        /// Key that identifies this settings module.
        /// </summary>
        public const string SettingId = "SybaseProvider";

		private string defaultOdbcDriver;
		private bool isDefaultODBC64Bit;

		/// <summary>
		/// Gets/sets the default ODBC driver.
		/// </summary>
		public string DefaultOdbcDriver
		{
			get { return defaultOdbcDriver; }
			set { defaultOdbcDriver = value; }
		}

		/// <summary>
		/// Gets/sets whether the default ODBC driver is 64-bit.
		/// </summary>
		public bool IsDefaultODBC64Bit
		{
			get { return isDefaultODBC64Bit; }
			set { isDefaultODBC64Bit = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SybaseProviderSettings"/> class.
		/// </summary>
		public SybaseProviderSettings()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SybaseProviderSettings"/> class.
		/// </summary>
		/// <param name="sinfo">Serialization info.</param>
		/// <param name="sc">Context.</param>
		public SybaseProviderSettings(SerializationInfo sinfo, StreamingContext sc)
			: base(sinfo, sc)
		{
		}

		public static SybaseProviderSettings Instance
		{
			get
			{
				// Returns the shared instance kept by ModuleSettings for this type.
				return (SybaseProviderSettings)GetInstance(typeof(SybaseProviderSettings));
			}
		}
	}
}

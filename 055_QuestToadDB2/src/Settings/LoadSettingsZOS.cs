/*
 * Holds the settings for a z/OS load: template names for the sort input and output, discard, error
 * and map data sets, plus four image-copy switches (primary and secondary, local and remote), each
 * with its own template name. The parameterless constructor starts every property at its declared
 * default, and serialization in both directions hands this instance to ModuleSettings.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Settings
{
	[Serializable]
	public sealed class LoadSettingsZOS : ISerializable
	{
		/// <summary>
		/// DefaultValue attributes assign nothing themselves, so these assignments must be kept in
		/// step with them.
		/// </summary>
		public LoadSettingsZOS()
		{
			SortInputTemplate = "QCSORTIN";
			SortOutputTemplate = "QCSORTO";
			DiscardOutputTemplate = "QCDISC";
			ErrorOutputTemplate = "QCERROR";
			MapOutputTemplate = "QCMAP";
			PerformPrimaryLocalImageCopy = false;
			PrimaryLocalTemplate = "QCCPY1";
			PerformSecondaryLocalImageCopy = false;
			SecondaryLocalTemplate = "QCCPY2";
			PerformPrimaryRemoteImageCopy = false;
			PrimaryRemoteTemplate = "QCRCPY1";
			PerformSecondaryRemoteImageCopy = false;
			SecondaryRemoteTemplate = "QCRCPY1";
		}

		/// <summary>
		/// The parameterless constructor does not run here, so values come only from
		/// CustomDeserializer.
		/// </summary>
		public LoadSettingsZOS(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}

		[DefaultValue("QCSORTIN")]
		public string SortInputTemplate { get; set; }

		[DefaultValue("QCSORTO")]
		public string SortOutputTemplate { get; set; }

		[DefaultValue("QCDISC")]
		public string DiscardOutputTemplate { get; set; }

		[DefaultValue("QCERROR")]
		public string ErrorOutputTemplate { get; set; }

		[DefaultValue("QCMAP")]
		public string MapOutputTemplate { get; set; }

		/// <summary>
		/// Each Perform flag starts false, while its paired template still holds a name.
		/// </summary>
		[DefaultValue(false)]
		public bool PerformPrimaryLocalImageCopy { get; set; }

		[DefaultValue("QCCPY1")]
		public string PrimaryLocalTemplate { get; set; }

		[DefaultValue(false)]
		public bool PerformSecondaryLocalImageCopy { get; set; }

		[DefaultValue("QCCPY2")]
		public string SecondaryLocalTemplate { get; set; }

		[DefaultValue(false)]
		public bool PerformPrimaryRemoteImageCopy { get; set; }

		[DefaultValue("QCRCPY1")]
		public string PrimaryRemoteTemplate { get; set; }

		[DefaultValue(false)]
		public bool PerformSecondaryRemoteImageCopy { get; set; }

		[DefaultValue("QCRCPY1")]
		public string SecondaryRemoteTemplate { get; set; }
	}
}

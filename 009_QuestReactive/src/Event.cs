/*
 * Defines the event record that is serialized to JSON with Newtonsoft's default settings, plus
 * string constants for keys in its AddValues dictionary and a plain class of license values. The
 * EventType enum is not written directly: it is hidden from JSON and emitted as its name through
 * the read-only Type property. The key classes only hold constant strings; nothing here links a
 * constant to a property or fills AddValues.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quest.Reactive
{
    /// <summary>
    /// Marks the type for binary-style serializers; JSON output below goes through Newtonsoft
    /// instead and does not depend on this attribute.
    /// </summary>
    [Serializable]
    public class Event
    {
        public Guid SubProductToken  { get; set; }

        public Guid SessionId { get; set; }

        public string UserHash { get; set; }

        public Guid MachineId { get; set; }

        /// <summary>
        /// Excluded from JSON; the enum's name appears under "Type" instead, so deserializing
        /// leaves EventType at its default value.
        /// </summary>
        [JsonIgnore]
        public EventType EventType { get; set; }

        /// <summary>
        /// Getter-only, so Newtonsoft writes it but ignores it when reading JSON back. For example,
        /// an EventType member named Start serializes as "Type":"Start".
        /// </summary>
        public string Type
        {
            get
            {
                return this.EventType.ToString();
            }
        }

        /// <summary>
        /// Kept as a string, so no time format is enforced here.
        /// </summary>
        public string Time { get; set; }

        public string Text { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// May be null; the default serializer settings then write "AddValues":null rather than
        /// omitting it.
        /// </summary>
        public Dictionary<string, string> AddValues { get; set; }

        public string ToJson()
        {
            // Default settings keep declared property names and include null values.
            return JsonConvert.SerializeObject(this);
        }
    }

    public class EventDictionaryKeys
    {
        public const string CLIENT_VERSION_KEY = "ClientVersion";

        // What tier the hit event originates from: Client(Visualization)/Remote(Server)/Data(Repository).
        public const string TIER_KEY = "Tier";
    }

    /// <summary>
    /// Keys for feature-related entries in AddValues; the values themselves are strings, so
    /// durations and changed values are carried as text.
    /// </summary>
    public class FeatureEventDictionaryKeys
    {
        public const string FEATURE_CATEGORY = "Category";
        public const string FEATURE_DURATION_KEY = "Duration";
        public const string FEATURE_VALUE_CHANGED_FROM_KEY = "FeatureOldItemValue";
        public const string FEATURE_VALUE_CHANGED_TO_KEY = "FeatureNewItemValue";
    }

    public class TargetSystemProfileEventDictionaryKeys
    {
        public const string TARGET_SYSTEM_TYPE_NAME_KEY = "TargetSystemTypeName";
        public const string TARGET_SYSTEM_NAME_KEY = "TargetSystemName";
        public const string TARGET_SYSTEM_VERSION_KEY = "TargetSystemVersion";
    }

    public class QuestKeyLicenseEventDictionaryKeys
    {
        public const string QUESTKEY_LICENSE_VERSION_KEY = "QuestKeyVersion";
        public const string QUESTKEY_LICENSE_EXPIRY_KEY = "QuestKeyExpiry";
        public const string QUESTKEY_LICENSE_DATEDTRIAL_KEY = "QuestKeyDatedTrial";
        public const string QUESTKEY_LICENSE_TRIAL_LIMIT_OVERRIDE_KEY = "QuestKeyTrialLimitOverride";
        public const string QUESTKEY_LICENSE_SYSDATE_TRIAL_KEY = "QuestKeySysDateTrial";
        public const string QUESTKEY_LICENSE_TERM_KEY = "QuestKeyTerm";
        public const string QUESTKEY_LICENSE_ENTERPRISE_KEY = "QuestKeyEnterprise";
        public const string QUESTKEY_LICENSE_TRIAL_LIMIT_KEY = "QuestKeyTrialLimit";
        public const string QUESTKEY_LICENSE_FREEWARE_KEY = "QuestKeyFreeware";
        public const string QUESTKEY_LICENSE_SITE_KEY = "QuestKeySite";
        public const string QUESTKEY_LICENSE_SYSDATE_TRIAL_LENGTH_KEY = "QuestKeyTrialLength";
        public const string QUESTKEY_LICENSE_MAGNITUDE_KEY = "QuestKeyMagnitude";
        public const string QUESTKEY_LICENSE_UOM_KEY = "QuestKeyUOM";
    }

    /// <summary>
    /// Values are typed here, but AddValues holds only strings, so they would need converting to
    /// text to travel in an event. Property names do not always mirror the key strings, for example
    /// SysDateTrialLength versus "QuestKeyTrialLength".
    /// </summary>
    public class QuestKeyLicenseProperties
    {
        public string Version { get; set; }
        public DateTime Expiry { get; set; }
        public bool DatedTrial { get; set; }
        public bool TrialLimitOverride { get; set; }
        public bool SysDateTrial { get; set; }
        public bool Term { get; set; }
        public bool Enterprise { get; set; }
        public int TrialLimit { get; set; }
        public bool Freeware { get; set; }
        public bool Site { get; set; }
        public int SysDateTrialLength { get; set; }
        public int Magnitude { get; set; }
        public string UOM { get; set; }
    }
}

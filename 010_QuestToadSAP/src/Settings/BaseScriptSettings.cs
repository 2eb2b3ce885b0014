/*
 * Holds a set of independent boolean switches that choose what generated scripts include, plus one
 * flag for whether an options panel is shown expanded. Each property only reads or writes its own
 * backing field, with no validation and no rule linking one flag to another.
 */
using System;

namespace Quest.Toad.SAP.Settings
{
    /// <summary>
    /// Marked serializable so instances can be saved and restored as a whole; every flag starts
    /// false on a new instance.
    /// </summary>
    [Serializable]
    public class BaseScriptSettings
    {
        private bool _includeHeader;
        private bool _includeComments;
        private bool _includeDrop;
        private bool _checkExists;
        /// <summary>
        /// Records UI layout state rather than script content, yet it is saved along with the other
        /// flags.
        /// </summary>
        private bool _optionsExpanded;
        private bool _includeDefaults;
        private bool _includePrintStatements;
        private bool _includeGrants;
        private bool _includeDatabaseOptions;
        private bool _includeIndexes;
        private bool _includeRules;
        private bool _includeForeignKeys;
        private bool _includeExecutionMode;
        private bool _enableSetUser;

        public bool OptionsExpanded
        {
            get { return _optionsExpanded; }
            set { _optionsExpanded = value; }
        }

        public bool IncludeHeader
        {
            get { return _includeHeader; }
            set { _includeHeader = value; }
        }

        public bool IncludeComments
        {
            get { return _includeComments; }
            set { _includeComments = value; }
        }

        public bool IncludeDrop
        {
            get { return _includeDrop; }
            set { _includeDrop = value; }
        }

        /// <summary>
        /// Independent of IncludeDrop; the class lets either one be set without the other.
        /// </summary>
        public bool CheckExists
        {
            get { return _checkExists; }
            set { _checkExists = value; }
        }

        public bool IncludeDefaults
        {
            get { return _includeDefaults; }
            set { _includeDefaults = value; }
        }

        public bool IncludePrintStatements
        {
            get { return _includePrintStatements; }
            set { _includePrintStatements = value; }
        }

        public bool IncludeGrants
        {
            get { return _includeGrants; }
            set { _includeGrants = value; }
        }

        public bool IncludeDatabaseOptions
        {
            get { return _includeDatabaseOptions; }
            set { _includeDatabaseOptions = value; }
        }

        /// <summary>
        /// Only stores the choice; nothing in this class acts on it.
        /// </summary>
        public bool EnableSetUser
        {
            get { return _enableSetUser; }
            set { _enableSetUser = value; }
        }

        public bool IncludeIndexes
        {
            get { return _includeIndexes; }
            set { _includeIndexes = value; }
        }

        public bool IncludeRules
        {
            get { return _includeRules; }
            set { _includeRules = value; }
        }

        public bool IncludeForeignKeys
        {
            get { return _includeForeignKeys; }
            set { _includeForeignKeys = value; }
        }

        public bool IncludeExecutionMode
        {
            get { return _includeExecutionMode; }
            set { _includeExecutionMode = value; }
        }

    }
}

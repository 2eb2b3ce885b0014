using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Common.ExtendedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// Script tab of an object: the derived class builds the object's script from its editor
    /// object (GetScriptFromDoeObject); this base puts the USE line in front, keeps the text, and
    /// serves it as the node's source and in a read-only script viewer.
    /// </summary>
    public abstract class BaseObjectScriptTrl : BaseTrl, ITrlSourceAsynchronous, ITrlShowExtended
    {
        private string _script;

        protected BaseObjectScriptTrl(string trlPath, IConnection conn)
            : base(trlPath, conn)
        {
            Name = Global.GetString("Script");
        }

        /// <summary>The object the script is for.</summary>
        public abstract ITrl BaseTrl { get; }

        public abstract ToadObjectType ObjectType { get; }

        public abstract ExtendedPropsObjectInfo ExtendedPropInfo { get; }

        /// <summary>The database the script runs in (null: none, e.g. a login).</summary>
        public virtual string DatabaseName
        {
            get { return Parser.Schema; }
        }

        public virtual bool? IsCLR
        {
            get { return null; }
        }

        public virtual bool? IsEncrypted
        {
            get { return null; }
        }

        /// <summary>Whether the object's description (MS_Description) is scripted after it.</summary>
        protected virtual bool IsNeedDescriptionScript
        {
            get { return false; }
        }

        protected abstract ScriptClass GetScriptFromDoeObject(ScriptOptions scriptOptions);

        /// <summary>Loads what the script is built from; true when it is ready.</summary>
        protected virtual bool InitDoeObject(ScriptOptions scriptOptions, bool bBackgroundIfCan)
        {
            return true;
        }

        /// <summary>The IF EXISTS test a drop-and-create script puts in front of the DROP (none by default).</summary>
        protected virtual StringBuilder GetIfExistsClause(StringBuilder sb)
        {
            return sb;
        }

        /// <summary>The script of the object with the given options.</summary>
        public string GetScript(ScriptOptions scriptOptions)
        {
            InitDoeObject(scriptOptions, false);
            ScriptClass script = GetScriptFromDoeObject(scriptOptions);
            StringBuilder sb = new StringBuilder();
            if (!scriptOptions.ScriptForScriptPage && !string.IsNullOrEmpty(DatabaseName))
            {
                sb.Append("USE [").Append(DatabaseName.Replace("]", "]]")).AppendLine("]");
                sb.AppendLine(SqlServerSettings.Instance.BatchSeparator);
            }
            sb.Append(script == null ? string.Empty : script.ToString());
            return sb.ToString();
        }

        /// <summary>Drops the kept script, so the next read builds it again.</summary>
        public void Update()
        {
            _script = null;
        }

        public static string GetObjectScriptTrlLocation(string trlBaseObject)
        {
            return trlBaseObject + "/SCRIPT";
        }

        #region ITrlSourceAsynchronous

        public bool IsReady
        {
            get { return _script != null; }
        }

        public void StartSourcesPreparation(EventArgs eventArgs)
        {
            ScriptOptions options = ScriptOptions.GetScriptOptionsForRecreateSource(Connection);
            try
            {
                _script = GetScript(options);
            }
            catch (Exception ex)
            {
                Exception = ex;
                _script = "-- " + ex.Message;
            }
            EventHandler handler = SourcesReady;
            if (handler != null)
                handler(this, eventArgs ?? EventArgs.Empty);
        }

        public event EventHandler SourcesReady;

        public string Source
        {
            get
            {
                if (!IsReady)
                    StartSourcesPreparation(EventArgs.Empty);
                return _script;
            }
        }

        public string RecreateSource
        {
            get { return Source; }
        }

        #endregion

        #region ITrlShowExtended

        public Control Show(Control previous)
        {
            ScriptControl control = previous as ScriptControl ?? new ScriptControl();
            control.Trl = this;
            control.LoadString(Source);
            return control;
        }

        public Control Show()
        {
            return Show(null);
        }

        #endregion
    }
}

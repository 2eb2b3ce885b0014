/*
 * Wraps a recovery callback as a script action that adds no script lines: GetScript runs the
 * callback, keeps the path it returns and returns an empty list. Messages depends on that call and
 * yields two notes only after GetScript has stored a non-empty path.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class RecoveryAction:IScriptAction
    {
        private string _path;

        public RecoveryAction(Func<string> recovery)
        {
            _recovery = recovery;
        }

        private readonly Func<string> _recovery;

        #region Implementation of IScriptAction

        public ICNSPair Pair => null;

        public IList<string> GetScript()
        {
            this._path = _recovery();
            return new List<string>();
        }

        public IEnumerable<string> Messages
        {
            get
            {
                // The iterator reads _path when it is enumerated, not when the property is read.
                if (!string.IsNullOrEmpty(_path))
                {
                    yield return $"Recovery script generated to: {_path}";
                    yield return "Note for recovery purposes keep the exported file around";
                }
            }
        }

        public ScriptActionType ActionType => ScriptActionType.Recovery;

        #endregion
    }
}

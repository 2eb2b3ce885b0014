/*
 * Exposes the script source of a SQL Server schema object through the asynchronous source
 * interface by handing the work to source objects that a subclass creates. Sources live in a
 * holder that is created on first use. StartSourcesPreparation creates a source, hooks its
 * SourcesReady event to RaiseSourcesReady and starts it. The relay then passes completion on to
 * handlers kept in the component's Events list. Source and RecreateSource read the holder's last
 * source and register a new one first when not ready, while InvalidateCache and Dispose detach and
 * drop the held sources.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Doe;
using Quest.Toad.SqlServer.Treeview;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl
{
    public abstract class LhsSqlObjectInSchemaTrl : LhsObjectInSchemaTrl, ITrlSourceAsynchronous
    {
        #region fields

        /// <summary>
        /// Key under which SourcesReady handlers are stored in the Events list; because it is
        /// static, every instance uses the same key object.
        /// </summary>
        private static readonly object s_oSourcesReadyEvent = new object();
        /// <summary>
        /// Holder of the sources produced by CreateTrlSource. It stays null until ObjectScriptTrls
        /// is first read, and Dispose sets it back to null.
        /// </summary>
        private TrlSourcesHolder _trlSourcesHolderObjectScriptTrls;

        #endregion

        #region abstract methods

        // return null if has not source
        protected abstract ITrlSourceAsynchronous CreateTrlSource();

        #endregion

        #region constructor and destructor

        protected LhsSqlObjectInSchemaTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        protected LhsSqlObjectInSchemaTrl(ITrlParser parser, IConnection conn) : base(parser, conn)
        {
        }

        #endregion

        #region public methods

        /// <summary>
        /// Held sources are detached and dropped before the base cache is invalidated, so a later
        /// read builds a fresh source instead of reusing old script.
        /// </summary>
        public override void InvalidateCache()
        {
            ClearObjectScriptTrls();
            base.InvalidateCache();
        }

        #endregion

        #region ITrlSourceAsynchronous implementation

        /// <summary>
        /// True only when the holder has at least one non-null source and every non-null source
        /// reports ready. An empty holder, or one holding only nulls, gives false, and the loop
        /// stops at the first source that is not ready.
        /// </summary>
        public bool IsReady
        {
            get
            {
                bool bResult = false;
                foreach (ITrlSourceAsynchronous trlSourceAsynchronous in ObjectScriptTrls)
                {
                    if (trlSourceAsynchronous != null)
                    {
                        bResult = trlSourceAsynchronous.IsReady;
                        if (!bResult)
                            break;
                    }
                }
                return bResult;
            }
        }

        /// <summary>
        /// Sources that are already ready are detached and dropped first. The id comes from a
        /// TrlAsynchronousEventArgs when one is passed and is otherwise a new Guid; it is stored
        /// with the source in the holder. The handler is attached before StartSourcesPreparation,
        /// so a source that completes during that call still reaches RaiseSourcesReady. When the
        /// lookup yields null, nothing is started and no event follows.
        /// </summary>
        public void StartSourcesPreparation(EventArgs eventArgs)
        {
            if (IsReady)
                ClearObjectScriptTrls();

            // generate new unique ID
            TrlAsynchronousEventArgs trlAsynchronousEventArgs = eventArgs as TrlAsynchronousEventArgs;
            ITrlSourceAsynchronous trlSourceAsynchronous = CreateTrlSource(trlAsynchronousEventArgs == null ? Guid.NewGuid() : trlAsynchronousEventArgs.Id);
            if (trlSourceAsynchronous != null)
            {
                trlSourceAsynchronous.SourcesReady += RaiseSourcesReady;
                trlSourceAsynchronous.StartSourcesPreparation(eventArgs);
            }
        }

        /// <summary>
        /// Handlers are combined into the Events list under s_oSourcesReadyEvent while a lock on
        /// this instance is held. If Events is null, the add or remove is skipped without error.
        /// </summary>
        public event EventHandler SourcesReady
        {
            add
            {
                lock (this)
                {
                    EventHandlerList events = Events;
                    if (events != null)
                    {
                        EventHandler eventHandler = (EventHandler) events[s_oSourcesReadyEvent];
                        eventHandler += value;
                        events[s_oSourcesReadyEvent] = eventHandler;
                    }
                }
            }
            remove
            {
                lock (this)
                {
                    EventHandlerList events = Events;
                    if (events != null)
                    {
                        EventHandler eventHandler = (EventHandler) events[s_oSourcesReadyEvent];
                        eventHandler -= value;
                        events[s_oSourcesReadyEvent] = eventHandler;
                    }
                }
            }
        }

        /// <summary>
        /// ITrlSource implementation, get sourece from last SourceTrl.
        /// If it is called outside the this DB Object Trl it will Preparation of Source syncronously.
        /// Use it only in Reverse
        /// </summary>
        public string Source
        {
            // When not ready, a new source is created and registered but not started here. The
            // value then comes from whichever source the holder reports as last, or is null when
            // there is none.
            get
            {
                if (!IsReady)
                    CreateTrlSource(Guid.NewGuid());

                ITrlSourceAsynchronous trlSource = ObjectScriptTrls.GetLastSource();
                return trlSource == null ? null : trlSource.Source;
            }
        }

        /// <summary>
        /// It help us to get current source from last SourceTrl.
        /// Use it only in Reverse
        /// </summary>
        public string RecreateSource
        {
            // Uses the same not-ready handling as Source but returns the last source's
            // RecreateSource text, or null when the holder has no last source.
            get
            {
                if (!IsReady)
                    CreateTrlSource(Guid.NewGuid());

                ITrlSourceAsynchronous trlSource = ObjectScriptTrls.GetLastSource();
                return trlSource == null ? null : trlSource.RecreateSource;
            }
        }

        #endregion

        #region overriden methods

        /// <summary>
        /// The work happens only for a managed dispose while a holder exists. Handlers are detached
        /// and the holder emptied before it is disposed, and the field is then reset to null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _trlSourcesHolderObjectScriptTrls != null)
            {
                ClearObjectScriptTrls();
                _trlSourcesHolderObjectScriptTrls.Dispose();
                Interlocked.Exchange(ref _trlSourcesHolderObjectScriptTrls, null);
            }
            base.Dispose(disposing);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Creates the holder on first read, so callers never see null. Interlocked.Exchange writes
        /// the new holder atomically.
        /// </summary>
        private TrlSourcesHolder ObjectScriptTrls
        {
            get
            {
                // Exchange is safer assignment for multi-thread enviroment
                if (_trlSourcesHolderObjectScriptTrls == null)
                    Interlocked.Exchange(ref _trlSourcesHolderObjectScriptTrls, new TrlSourcesHolder());
                return _trlSourcesHolderObjectScriptTrls;
            }
        }

        /// <summary>
        /// Wraps the subclass factory: its result, even when null, is passed with the id to
        /// SetTrlSource, and the holder's last source is returned rather than the raw factory
        /// result.
        /// </summary>
        private ITrlSourceAsynchronous CreateTrlSource(Guid guidId)
        {
            ITrlSourceAsynchronous trlSource = CreateTrlSource();
            ObjectScriptTrls.SetTrlSource(trlSource, guidId);
            return ObjectScriptTrls.GetLastSource();
        }

        /// <summary>
        /// Detaches itself from the sender on the first notification, so each source reports to
        /// this object at most once. The handler list is copied under the lock and invoked after
        /// the lock is released, with this object as sender and the source's event args passed
        /// through unchanged.
        /// </summary>
        private void RaiseSourcesReady(object oSender, EventArgs e)
        {
            ((ITrlSourceAsynchronous) oSender).SourcesReady -= RaiseSourcesReady;

            EventHandler eventHandler = null;
            lock (this)
            {
                EventHandlerList events = Events;
                if (events != null)
                    eventHandler = (EventHandler) events[s_oSourcesReadyEvent];
            }
            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>
        /// Unhooks RaiseSourcesReady from every non-null source before emptying the holder, so
        /// sources that were dropped can no longer raise this object's SourcesReady.
        /// </summary>
        private void ClearObjectScriptTrls()
        {
            foreach (ITrlSourceAsynchronous trlSourceAsynchronous in ObjectScriptTrls)
            {
                if (trlSourceAsynchronous != null)
                    trlSourceAsynchronous.SourcesReady -= RaiseSourcesReady;
            }
            ObjectScriptTrls.Clear();
        }

        #endregion
    }
}

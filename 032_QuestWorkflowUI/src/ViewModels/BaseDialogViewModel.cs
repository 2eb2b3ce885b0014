/*
 * Abstract base for dialog view models. CloseCommand raises a private event whose only handler,
 * attached in the constructor, runs the view's close action and then detaches itself. As a result
 * the close action runs at most once, and later executions of CloseCommand find no handler.
 * Disposal is routed to the virtual OnDispose.
 */
using System;
using System.Windows.Input;
using Quest.Toad.WPFCommon;

namespace Quest.WorkflowUI.ViewModels
{
    public abstract class BaseDialogViewModel : BaseViewModel, IDisposable
    {
        private ICommand _closeCommand;

        public ICommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    // Created lazily on first read and reused after that; the command parameter is
                    // ignored.
                    _closeCommand = new VMCommand(param =>
                    {
                        OnCloseRequested();
                    });
                }
                return _closeCommand;
            }
        }

        event EventHandler _closeRequested;

        public BaseDialogViewModel(Action closeViewAction)
        {
            if (closeViewAction == null)
            {
                // A null action is rejected up front, so the close handler never calls null.
                throw new ArgumentNullException("closeViewAction");
            }

            // Declared as null first so the lambda can refer to itself when unsubscribing.
            EventHandler closeHandler = null;

            closeHandler = (d, e) =>
            {
                closeViewAction();

                _closeRequested -= closeHandler;
            };

            _closeRequested += closeHandler;
        }


        private void OnCloseRequested()
        {
            if (_closeRequested != null)
            {
                _closeRequested(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Explicit interface implementation: callers must cast to IDisposable, and derived classes
        /// add cleanup by overriding OnDispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            OnDispose();
        }
        protected virtual void OnDispose()
        {
            //NOP
        }
    }
}

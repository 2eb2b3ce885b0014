using System;
using System.Windows.Input;
using Quest.Toad.WPFCommon;
using Quest.WorkflowInterface;

namespace Quest.WorkflowUI.ViewModels
{
    /// <summary>
    /// An item of an expander list (a share e-mail, a schedule, a variable). Removing it asks the
    /// owning list, through RemoveRequested, to take it out.
    /// </summary>
    public abstract class BaseExpanderItemViewModel : WorkflowElementViewModel
    {
        private ICommand removeItemCommand;

        protected BaseExpanderItemViewModel(IWorkflowElement element)
            : base(element)
        {
        }

        public event EventHandler RemoveRequested;

        public ICommand RemoveItemCommand
        {
            get
            {
                if (removeItemCommand == null)
                {
                    removeItemCommand = new VMCommand(p => RemoveItem());
                }
                return removeItemCommand;
            }
        }

        protected virtual void RemoveItem()
        {
            EventHandler handler = RemoveRequested;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

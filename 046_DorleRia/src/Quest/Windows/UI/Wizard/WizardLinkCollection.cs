/*
 * Stores WizardLink entries in order and finds them by link object, by step reference or by step
 * name. Step lookups compare references with ==, and name lookups use case-sensitive string
 * equality. Each lookup stops at the first match, so with duplicates only the earliest entry is
 * found or removed.
 */
namespace Quest.Windows.UI.Wizard
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class WizardLinkCollection : CollectionBase
    {
        public int Add(WizardLink value) => 
            base.List.Add(value);

        /// <summary>
        /// Wraps the step in a new WizardLink that has no link controls and LinkCreated false.
        /// </summary>
        public int Add(IWizardStepControl value) => 
            base.List.Add(new WizardLink(value));

        public int IndexOf(WizardLink value) => 
            base.List.IndexOf(value);

        /// <summary>
        /// Returns the position of the first link whose step is this exact instance, or -1.
        /// </summary>
        public int IndexOf(IWizardStepControl value)
        {
            foreach (WizardLink link in base.List)
            {
                if (link.Control == value)
                {
                    return base.List.IndexOf(link);
                }
            }
            return -1;
        }

        /// <summary>
        /// Every stored link needs a non-null Control, because StepName is read from it.
        /// </summary>
        public int IndexOf(string name)
        {
            foreach (WizardLink link in base.List)
            {
                if (link.Control.StepName == name)
                {
                    return base.List.IndexOf(link);
                }
            }
            return -1;
        }

        public void Insert(int index, WizardLink value)
        {
            base.List.Insert(index, value);
        }

        public void Insert(int index, IWizardStepControl value)
        {
            base.List.Insert(index, new WizardLink(value));
        }

        public void Remove(WizardLink value)
        {
            base.List.Remove(value);
        }

        public void Remove(IWizardStepControl value)
        {
            foreach (WizardLink link in base.List)
            {
                if (link.Control == value)
                {
                    // The break matters: carrying on with the enumeration after removing an item
                    // would throw InvalidOperationException.
                    base.List.Remove(link);
                    break;
                }
            }
        }

        public void Remove(string name)
        {
            foreach (WizardLink link in base.List)
            {
                if (link.Control.StepName == name)
                {
                    base.List.Remove(link);
                    break;
                }
            }
        }

        public bool Contains(WizardLink value) => 
            base.List.Contains(value);

        public bool Contains(IWizardStepControl value)
        {
            foreach (WizardLink link in base.List)
            {
                if (link.Control == value)
                {
                    return true;
                }
            }
            return false;
        }

        public bool Contains(string name)
        {
            foreach (WizardLink link in base.List)
            {
                if (link.Control.StepName == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// These hooks do nothing extra when items are inserted, removed or replaced.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
        }

        protected override void OnRemove(int index, object value)
        {
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Needs an exact type match, so subclasses of WizardLink are rejected; a null value fails
        /// at GetType.
        /// </summary>
        protected override void OnValidate(object value)
        {
            if (value.GetType() != Type.GetType("Quest.Windows.UI.Wizard.WizardLink"))
            {
                throw new ArgumentException("value must be of type Quest.Windows.UI.Wizard.WizardLink.", "value");
            }
        }

        public WizardLink this[int index]
        {
            get
            {
                // A negative index such as the -1 from IndexOf yields null. An index past the end
                // still throws ArgumentOutOfRangeException.
                return (WizardLink) ((index >= 0) ? base.List[index] : null);
            }
            set
            {
                base.List[index] = value;
            }
        }

        /// <summary>
        /// Returns the first link whose step has exactly this name, or null.
        /// </summary>
        public WizardLink this[string name]
        {
            get
            {
                foreach (WizardLink link in base.List)
                {
                    if (link.Control.StepName == name)
                    {
                        return link;
                    }
                }
                return null;
            }
        }
    }
}

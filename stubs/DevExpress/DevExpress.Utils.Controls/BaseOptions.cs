// Stand-in for DevExpress Utils (not served): a group of options that can copy another group and tells when
// one of them changes.
namespace DevExpress.Utils.Controls
{
    public partial class BaseOptions
    {
        public event BaseOptionChangedEventHandler Changed;

        public virtual void Assign(BaseOptions options) { }

        protected virtual void OnChanged(BaseOptionChangedEventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }
    }

    public delegate void BaseOptionChangedEventHandler(object sender, BaseOptionChangedEventArgs e);

    public partial class BaseOptionChangedEventArgs : System.EventArgs
    {
        public BaseOptionChangedEventArgs(string name, object oldValue, object newValue)
        {
            Name = name;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string Name { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastRow
    {
        private object[] original;

        /// <summary>Whether values were changed since the last AcceptChanges.</summary>
        public bool HasChanged
        {
            get
            {
                if (original == null)
                    return false;
                if (original.Length != items.Length)
                    return true;
                for (int i = 0; i < items.Length; i++)
                    if (!Equals(original[i], items[i]))
                        return true;
                return false;
            }
        }

        /// <summary>Keeps the current values as the originals, so later changes can be told and undone.</summary>
        public void BeginEdit()
        {
            if (original == null)
                original = (object[])items.Clone();
        }

        /// <summary>Ends an edit, keeping the changes (still undoable until AcceptChanges).</summary>
        public void EndEdit()
        {
        }

        /// <summary>Makes the current values the originals.</summary>
        public void AcceptChanges()
        {
            original = null;
        }

        /// <summary>Puts back the values from before the edit.</summary>
        public void RejectChanges()
        {
            if (original != null)
                items = (object[])original.Clone();
            original = null;
        }

        /// <summary>The values from before the edit (the current ones when unchanged).</summary>
        public object[] GetOriginalRow()
        {
            return (object[])(original ?? items).Clone();
        }
    }
}

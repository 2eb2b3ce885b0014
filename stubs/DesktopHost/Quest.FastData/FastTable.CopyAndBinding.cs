// Stand-in for the desktop host's FastData table: the members the workflow engine calls (output index, copies, spool files, data binding).
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Quest.FastData
{
    public partial class FastTable : IListSource
    {
        /// <summary>The position of the table among a step's outputs.</summary>
        public int TableIndex { get; set; }

        /// <summary>A copy with its own columns and rows.</summary>
        public FastTable FastCopy()
        {
            FastTable copy = Clone(true);
            copy.TableIndex = TableIndex;
            foreach (FastRow row in Rows)
                copy.AddRowAccepted((object[])row.ItemArray.Clone());
            return copy;
        }

        /// <summary>Writes the table to a spool file next to a project.</summary>
        public void SaveWithSpool(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                SaveToStream(fs);
        }

        /// <summary>Reads a table written by SaveWithSpool.</summary>
        public static FastTable LoadWithSpool(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                return new FastTable(fs);
        }

        bool IListSource.ContainsListCollection { get { return false; } }

        IList IListSource.GetList()
        {
            return ToDataTable().DefaultView;
        }
    }
}

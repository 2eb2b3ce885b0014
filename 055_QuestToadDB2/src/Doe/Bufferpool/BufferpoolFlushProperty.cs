/*
 * Holds the single flush option, All, that the grid edits. The connection constructor defaults it
 * to Yes, while the parameterless one leaves it at the enum's default value.
 */
using System.Windows.Forms;
using System.Drawing.Design;

using Quest.Toad.DB2.Common;

using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Bufferpool {
    public sealed class BufferPoolFlushProperty : BaseObjectProperties {
        private YesNoEnum all;

        public BufferPoolFlushProperty(IConnection connection) {
            Connection = connection;
            this.all = YesNoEnum.Yes;
        }

        public BufferPoolFlushProperty() {

        }

        [GlobalizedName("Flush local and global bufferpools")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(0)]
        public YesNoEnum All {
            get {
                return all;
            }
            set {
                all = value;
            }
        }
    }
}

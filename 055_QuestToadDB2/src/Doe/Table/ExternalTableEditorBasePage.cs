/*
 * Base class for the pages of an ExternalTableEditorLUW. Each protected accessor reads editor
 * state (alter or create-like mode, table properties, connection) from the hosting form, so the
 * page must already sit on that form.
 */
using System.Windows.Forms;

using Quest.Toad.Util;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Doe.Table;


namespace Quest.Toad.DB2.Doe.Table
{
    public class ExternalTableEditorBasePage : UserControl
    {
        /// <summary>
        /// Hides the base ParentForm with a typed cast. This property throws on a different form
        /// type, and with no parent form the accessors below throw.
        /// </summary>
        protected new ExternalTableEditorLUW ParentForm
        {
            get
            {
                return (ExternalTableEditorLUW)base.ParentForm;
            }
        }

        protected bool IsAlter
        {
            get { return this.ParentForm.IsAlter; }
        }

        protected bool IsCreateLike
        {
            get { return this.ParentForm.IsCreateLike; }
        }// IsCreateLike

        protected LuwExternalTableProperties TableProperties
        {
            get { return this.ParentForm.TableProperties; }
        }

        protected Db.IConnection Connection
        {
            get { return this.ParentForm.Connection; }
        }
 
        /// <summary>
        /// Does nothing here; subclasses can override it.
        /// </summary>
        internal virtual void PageSelected()
        {
        }// PageSelected 
    }// ExternalTableEditorBasePage class 
} // namespace

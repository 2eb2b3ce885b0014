/*
 * Holds the state of a synonym being created or altered and turns it into CREATE, DROP or
 * DROP-then-CREATE SQL. The owner schema is the parent object's schema, while the target schema
 * and object come from the base selection data built over a schema list on the same connection.
 * Property setters raise change notifications so bound editors stay in sync, and validation adds a
 * name check to the base errors.
 */
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.SAPHana.Doe.Base;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.Trl;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Quest.Toad.SAPHana.Doe.SAPHana.Synonym
{
    public class SynonymEditData : ObjectSelectionData
    {
        private string name;
        private bool isPublic;
        private string ownerSchema;

        public SynonymEditData(ITrl parentTrl)
            : base(new SchemaListTrl(parentTrl.Connection))
        {
            // The synonym is created in the parent's schema; this is separate from
            // SelectedSchemaTrl, which is the schema of the object the synonym points to.
            this.ownerSchema = parentTrl.Parser.Schema;
        }

        /// <summary>
        /// The public flag as loaded; the drop statement uses it, so an alter drops the existing
        /// synonym in its old form even if the user toggles IsPublic.
        /// </summary>
        public bool IsPublicOriginal
        {
            get;
            set;
        }

        public bool IsPublic
        {
            get
            {
                return this.isPublic;
            }

            set
            {
                this.isPublic = value;
                // The notification lets bindings that use OnPropertyChanged mode refresh at once.
                this.OnPropertyChanged("IsPublic");
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public override IEnumerable<ErrorInfo> GetErrorMessageList()
        {
            List<ErrorInfo> list = new List<ErrorInfo>();
            list.AddRange(base.GetErrorMessageList());

            // Both null and empty names give the same error, keyed to "Name" so the form can
            // attach it to the name editor.
            if (string.IsNullOrEmpty(this.Name))
            {
                list.Add(new ErrorInfo { PropertyName = "Name", Title = "Missing synonym name", Message = "You need to enter a synonym name." });
            }

            return list;
        }

        public override string GetCreateSql()
        {
            SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(this.SelectedSchemaTrl.Connection);
            return builder.CreateSynonym(this.ownerSchema, this.Name, this.SelectedSchemaTrl.Name, this.SelectedObjectTrl.Name, this.IsPublic);
        }

        /// <summary>
        /// There is no in-place change: the SQL drops the old synonym and recreates it, the two
        /// statements joined by ";\n".
        /// </summary>
        public override string GetAlterSql()
        {
            SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(this.SelectedSchemaTrl.Connection);
            StringBuilder sb = new StringBuilder();
            
            sb.Append(this.GetDropSql());
            sb.Append(";\n");
            sb.Append(builder.CreateSynonym(this.ownerSchema, this.Name, this.SelectedSchemaTrl.Name, this.SelectedObjectTrl.Name, this.IsPublic));

            return sb.ToString();
        }

        public override string GetDropSql()
        {
            SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(this.SelectedSchemaTrl.Connection);
            return builder.DropSynonym(this.ownerSchema, this.Name, this.IsPublicOriginal);
        }
    }
}

/*
 * Holds the settings for creating synonyms: an owner schema on top of the inherited object search
 * fields, with PropertyFilter deciding which rows the grid shows.
 */
using Quest.Toad.GlobalizedProperties;
using System.ComponentModel;

namespace Quest.Toad.Oracle.Doe.Synonyms
{
    public sealed class CreateSynonymProperties : ObjectSearchParameters
    {
        private Toad.Trl.ITrl _synonymSchema;

        public CreateSynonymProperties(Db.IConnection connection) : base(connection)
        { }

        [TrlEditor("SchemaList"), RequiredAttribute(typeof(TrlEditor)),
       Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor)),
       GlobalizedCategory(" Synonyms Parameter"),
       GlobalizedName("Synonyms Owner"),
          PropertyOrder(1),
      GlobalizedDescription( "The schema that will own the synomyms." )]
        public Toad.Trl.ITrl SynonymSchema
        {
            get
            {
                return _synonymSchema;
            }
            set
            {
                _synonymSchema = value;
            }
        }

        /// <summary>
        /// The owner row is hidden when the object schema is named PUBLIC, and the current object
        /// row is always hidden; all other properties are shown.
        /// </summary>
        protected override bool PropertyFilter( PropertyDescriptor oProp )
        {
            if ( oProp.Name == "SynonymSchema" ) {
                return _objectSchema.Name != "PUBLIC";
            }
            if ( oProp.Name == "CurrentObjectName" ) {
                return false;
            }

            return true;
        }
    }
}

using System;
using System.ComponentModel;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Trl.Views;
using System.Drawing.Design;

// This will be what is shown in the possible object owner editor.  This object just has
// 'owner' and 'object name' attributes.  Not to be confused with NameOwnerAttrs.

namespace Quest.Toad.Oracle.Doe.View
{
	public sealed class ViewNameOwnerAttrs : Quest.Toad.GlobalizedProperties.GlobalizedObject, ICloneable 
	{
		#region Locals
		// members set by constructor
		private Quest.Toad.Db.IConnection _connection;

		// local
		private Quest.Toad.Trl.ITrl _schema;
		private ITrl _itrl;
		private string _viewName = "";
		#endregion

		#region Constructor
		public ViewNameOwnerAttrs( ITrl itrl, bool newView )
		{
			_itrl = itrl;
			_connection = _itrl.Connection;
			Quest.Toad.Trl.TrlParser idParser = new Quest.Toad.Trl.TrlParser(_itrl);
			Quest.Toad.Trl.TrlParser schemaParser = new Quest.Toad.Trl.TrlParser(_itrl.Connection.SchemaTrl);
			// Only the schema part of the view's trl is kept, rebuilt as a schema trl on the same
			// connection.
			schemaParser.Schema = idParser.Schema;
			_schema = schemaParser.CreateTrl(_connection);

			if( newView == false )	// fill in the name from the existing view
			{
				// Cast holds only when newView is false; a trl of any other type throws
				// InvalidCastException here.
				ViewTrl viewTrl = (ViewTrl)_itrl;

				this._viewName = viewTrl.Name;
			}
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public ITrl SchemaContext
		{
			// Root for the schema picker, always the connection's schema list, not the chosen
			// schema.
			get{ return _connection.SchemaTrl; }
		}

		[GlobalizedCategory("View Attributes"),
		GlobalizedName("Schema:"),
		TrlEditor("SchemaContext", TrlDisplayType.Database), 
		Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ITrl Schema
		{
			get{ return _schema; }
			set{ _schema = value; }
		}

		[GlobalizedCategory("View Attributes"),
		GlobalizedName("View Name:")]
		public string ViewName
		{
			get{ return _viewName; }
			set	{ _viewName = value;	}
		}
		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// Passing true skips the cast to ViewTrl; the name is copied over afterwards. The
			// schema is copied over as well, so a Schema set through the property is carried
			// into the clone.
			ViewNameOwnerAttrs newAttrs = new ViewNameOwnerAttrs(_itrl, true);
			newAttrs.ViewName = _viewName;
			newAttrs.Schema = _schema;
			return newAttrs;
		}
		#endregion
	}
}

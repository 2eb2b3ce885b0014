/*
 * Represents one job scheduler template as a tree node and defines the data objects that the
 * template list's InitTemplate fills from XML. JobJSTemplateTrl holds the JsTemplate by reference,
 * shows it through two ScheduleJobTab child tabs, and builds drop and rename SQL from the
 * template's numeric ID. JsTemplateparameter is the editable view of one template parameter for a
 * globalized property grid: its setters raise OnPropertiesUpdated on change, and whether Choices
 * is shown follows whether the GUI data type is EnumInt. JsTemplateCommand and
 * JsTemplateGuiDataType are plain field holders.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using System.Text;
using System.Collections.Generic;

namespace Quest.Toad.SAP.Trl.ASE.ScheduledJobs
{
	internal class JobJSTemplateTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlRename
	{
		private string _subFolder;
		private readonly string _name;
		private readonly string _owner;
		private JsTemplate m_Template;
		public JsTemplate Template
		{
			get { return m_Template; }
		}

		public JobJSTemplateTrl(string database, IConnection conn, string name,  string owner, object template)
			: base(TrlStrings.CreateNewStringTrl(typeof(JobJSTemplateTrl), database, name, null, template, conn), conn)
		{
			_name = name;
			_owner = owner;
			// The direct cast accepts null but throws InvalidCastException for any object that is
			// not a JsTemplate.
			m_Template = (JsTemplate)template;
		}

		public override string Name
		{
			get { return _name; }
		}

		public string Owner
		{
			get { return _owner; }
		}

		/// <summary>
		/// Returns two tabs in order, the template tab and then the template property tab, both
		/// built by ScheduleJobTab from this node.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			TrlCollection col = new TrlCollection();
			col.Add(ScheduleJobTab.CreateJobJSTempalteTrl(this, Connection));
			col.Add(ScheduleJobTab.CreateJSTemplateProtertyTrl(this, Connection));

			return col;
		}

		public override bool InSchema
		{
			get { return false; }
		}

		public override string ParentDescription
		{
			get { return null; }
		}

		public override string SubFolder
		{
			get
			{
				// A template whose Creator equals the fixed creator string is placed under the
				// localized System Template folder whatever _subFolder holds; any other template
				// uses the last value given to the setter, null by default.
				if (Template.Creator == "Sybase")
					return Global.GetString("System Template");
				return _subFolder;
			}
			set {_subFolder = value;}
		}

		#region ImageIndex

		public override int ImageIndex { get { return 90; } }
		public override int SelectedImageIndex { get { return 90; } }
		public override int StateImageIndex { get { return -1; } }

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// The clone uses Parser.Schema as its database and refers to the same JsTemplate
			// object as this node.
			return new JobJSTemplateTrl(Parser.Schema, Connection, _name, _owner, m_Template); ;
		}

		#endregion

		#region ITrlDrop Members

		public string GetDropSql(object options)
		{
			// The drop statement is keyed on the template's numeric ID, not its name, with Batch
			// off and no database switch.
			AseSqlBuilder sb = new AseSqlBuilder(Connection) { Batch = false };
			sb.DropJobJsTemplate(Template.ID);
			return sb.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		#endregion

		#region ITrlSource Members

		public string Source { get { return RecreateSource; } }

		#endregion

		#region IRecreatable Members

		public string RecreateSource { get { return "";} }


		#endregion



		#region ITrlRename Members

		public string GetRenameSQL(string newName)
		{
			// Unlike the drop SQL, rename turns Batch on and first emits Use(Parser.Schema) so the
			// rename runs in this node's database; the builder gets the ID plus both the old and
			// new names.
			AseSqlBuilder sbuilder = new AseSqlBuilder(Connection) { Batch = true };

			sbuilder.Use(Parser.Schema);
			sbuilder.RenameJobTemplateNameObject(m_Template.ID, _name, newName);
			return sbuilder.ToString();
		}

		public ITrl GetRenamedTrl(string newName)
		{
			SybaseTrlParser parser = new SybaseTrlParser(Parser.ToString());
			// The renamed node keeps the owner and the same JsTemplate object, whose Name property
			// still holds the name parsed from the XML.
			return new JobJSTemplateTrl(Parser.Schema, Connection, newName,  _owner, m_Template);
		}

		#endregion
	}

	/// <summary>
	/// InitTemplate fills this from the template XML except ID, which comes from the list row and
	/// is what the drop and rename SQL use; Command and Parameters are plain fields that
	/// InitTemplate creates before parsing.
	/// </summary>
	public class JsTemplate
	{
		public JsTemplateCommand Command;
		public int ID
		{
			get;
			set;
		}
		public string Name
		{
			get;
			set;
		}
		public string Version
		{
			get;
			set;
		}
		public string DateModified
		{
			get;
			set;
		}
		public string Creator
		{
			get;
			set;
		}
		public string  Group
		{
			get;
			set;
		}
		public string ShortDocumentation
		{
			get;
			set;
		}
		public string Documentation
		{
			get;
			set;
		}
		public string JobType
		{
			get;
			set;
		}
		public List<JsTemplateparameter> Parameters;
	}
	public class JsTemplateparameter
		: Toad.GlobalizedProperties.GlobalizedObject, ICloneable
	{
		private string m_name;
		private string m_documentation;
		private string m_order;
		private string m_label;
		private string m_required;
		/// <summary>
		/// Records whether Choices should be shown; PropertyFilter recomputes it from the GUI data
		/// type each time Choices is filtered, and the GuiTypeName setter updates it as well.
		/// </summary>
		private bool m_choiceVisable;
		private JsTemplateGuiDataType m_guiDataType;
		private string m_tdsDataType;
		private string m_defaultValue;

		[System.ComponentModel.Browsable(false)]
		public bool ChoiceVisable
		{
			get { return m_choiceVisable; }
			set { m_choiceVisable = value; }
		}

		public JsTemplateparameter()
			: base()
		{
			m_choiceVisable = false;
		}

		[Toad.GlobalizedProperties.GlobalizedName("Name")]
		[Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Toad.GlobalizedProperties.PropertyOrder(1)]
		[Toad.GlobalizedProperties.GlobalizedDescription("The name of the template.")]
		public string Name
		{
			get
			{ return m_name; }
			set
			{
				// Each setter of this pattern raises OnPropertiesUpdated only when the value
				// actually changes, so assigning the same value twice notifies once.
				if (m_name != value)
				{
					m_name = value;
					OnPropertiesUpdated(this, null);
				}
			}
		}

		[Toad.GlobalizedProperties.GlobalizedName("Documentation")]
		[Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Toad.GlobalizedProperties.PropertyOrder(2)]
		[Toad.GlobalizedProperties.GlobalizedDescription("The documentation of the template.")]
		public string Documentation
		{
			get
			{ return m_documentation; }
			set
			{
				if (m_documentation != value)
				{
					m_documentation = value;
					OnPropertiesUpdated(this, null);
				}
			}
		}

		[Toad.GlobalizedProperties.GlobalizedName("Order")]
		[Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Toad.GlobalizedProperties.PropertyOrder(3)]
		[Toad.GlobalizedProperties.GlobalizedDescription("The Order of the template.")]
		public string Order
		{
			get
			{ return m_order; }
			set
			{
				if (m_order != value)
				{
					m_order = value;
					OnPropertiesUpdated(this, null);
				}
			}
		}

		[Toad.GlobalizedProperties.GlobalizedName("Label")]
		[Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Toad.GlobalizedProperties.PropertyOrder(4)]
		[Toad.GlobalizedProperties.GlobalizedDescription("The Label of the template.")]
		public string Label
		{
			get
			{ return m_label; }
			set
			{
				if (m_label != value)
				{
					m_label = value;
					OnPropertiesUpdated(this, null);
				}
			}
		}

		[Toad.GlobalizedProperties.GlobalizedName("Required")]
		[Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Toad.GlobalizedProperties.PropertyOrder(5)]
		[Toad.GlobalizedProperties.GlobalizedDescription("The Required of the template.")]
		public string Required
		{
			get
			{ return m_required; }
			set
			{
				if (m_required != value)
				{
					m_required = value;
					OnPropertiesUpdated(this, null);
				}
			}
		}
		[System.ComponentModel.Browsable(false)]
		public JsTemplateGuiDataType GuiDataType
		{
			get { return m_guiDataType; }
			set
			{
				// Because m_guiDataType is replaced before the next two assignments, their setters
				// see equal values and do nothing; the net effect is a single OnPropertiesUpdated
				// with a new EventArgs.
				if (m_guiDataType != value)
				{
					m_guiDataType = value;
					GuiTypeName = m_guiDataType.Gtype;
					Choices = m_guiDataType.Choices;
					OnPropertiesUpdated(this, new EventArgs());
				}
			}
		}
		[Toad.GlobalizedProperties.GlobalizedName("GuiDataType")]
		[Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Toad.GlobalizedProperties.PropertyOrder(6)]
		[Toad.GlobalizedProperties.GlobalizedDescription("The GuiDataType of the template.")]
		public GType GuiTypeName
		{
			// Reads and writes go straight into the held JsTemplateGuiDataType, so GuiDataType has
			// to be set before this property is used.
			get
			{ return m_guiDataType.Gtype; }
			set
			{
				if (m_guiDataType.Gtype != value)
				{
					m_guiDataType.Gtype = value;
					OnPropertiesUpdated(this, null);
					// Setting EnumInt makes Choices visible, and any other type hides it.
					m_choiceVisable = (value == GType.EnumInt)?true:false;
				}
			}
		}
		[Toad.GlobalizedProperties.GlobalizedName("Choices")]
		[Toad.GlobalizedProperties.GlobalizedCategory("Choices")]
		[Toad.GlobalizedProperties.PropertyOrder(6)]
		[Toad.GlobalizedProperties.GlobalizedDescription("The Choices of the GuiDataType.")]
		public string[]  Choices
		{
			get
			{ return m_guiDataType.Choices; }
			set
			{
				// The comparison is by array reference, so a different array holding the same
				// strings still counts as a change.
				if (m_guiDataType.Choices != value)
				{
					m_guiDataType.Choices = value;
					OnPropertiesUpdated(this, null);
				}
			}
		}

		[Toad.GlobalizedProperties.GlobalizedName("tdsDataType")]
		[Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Toad.GlobalizedProperties.PropertyOrder(7)]
		[Toad.GlobalizedProperties.GlobalizedDescription("The tdsDataType of the template.")]
		public string tdsDataType
		{
			get
			{ return m_tdsDataType; }
			set
			{
				// Unlike the other setters, this one stores the value without raising
				// OnPropertiesUpdated.
				if (m_tdsDataType != value)
				{
					m_tdsDataType = value;
				}
			}
		}

		[Toad.GlobalizedProperties.GlobalizedName("DefaultValue")]
		[Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Toad.GlobalizedProperties.PropertyOrder(8)]
		[Toad.GlobalizedProperties.GlobalizedDescription("The defaultValue of the template.")]
		public string defaultValue
		{
			get
			{ return m_defaultValue; }
			set
			{
				if (m_defaultValue != value)
				{
					m_defaultValue = value;
					OnPropertiesUpdated(this, null);
				}
			}
		}

		/// <summary>
		/// Controls if a property is readonly or not - cleaner than checking in the
		/// PropertyFilter but does not change the visibility of the property.
		/// </summary>
		/// <param name="oProp">PropertyDescriptor to check</param>
		/// <returns>true if the property should be readonly</returns>
		protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
		{
			string propName = oProp.Name;
			// Only the default case exists, so every property stays editable.
			switch (propName)
			{
				default: return false;
			}
		}
		/// <summary>
		/// Controls if a property is visible or not
		/// </summary>
		/// <param name="oProp">PropertyDescriptor to check</param>
		/// <returns>false to hide the property</returns>
		protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
		{
			string propName = oProp.Name;
			switch (propName)
			{
				// Choices is shown only while the GUI data type is EnumInt; every other property
				// is always shown.
				case "Choices": m_choiceVisable = ChoiceRequired();
								return m_choiceVisable;
				default: return true;
			}
		}
		private bool ChoiceRequired()
		{
			return ( m_guiDataType.Gtype == GType.EnumInt) ?true:false;
		}

		/// <summary>
		/// Called only by Clone; it goes through the public setters, so each value that differs
		/// from the current one raises OnPropertiesUpdated as it is stored.
		/// </summary>
		private JsTemplateparameter(string name, string order, string label,
		string required, JsTemplateGuiDataType guiDataType,string tdsDataType, string defaultValue,string doc)
		{
			Name =name;
			Order = order;
			Label = label;
			Required = required;
			GuiDataType = guiDataType;
			this.tdsDataType = tdsDataType;
			this.defaultValue = defaultValue;
			Documentation = doc;
		}
		public object Clone()
		{
			// The clone gets its own copy of the JsTemplateGuiDataType and Choices array.
			JsTemplateGuiDataType guiType = m_guiDataType == null ? null : new JsTemplateGuiDataType { Gtype = m_guiDataType.Gtype, Choices = m_guiDataType.Choices == null ? null : (string[])m_guiDataType.Choices.Clone() };
			return new JsTemplateparameter(Name,Order,Label,Required,guiType,tdsDataType,defaultValue,Documentation);
		}


	}
	/// <summary>
	/// Holds the command element's documentation, procsUsed and text values as InitTemplate reads
	/// them.
	/// </summary>
	public class JsTemplateCommand{
		public string Documentation;
		public string  ProcsUsed;
		public string  Text;

	}
	/// <summary>
	/// Holds a parameter's GUI data type: Gtype from the gtype attribute and Choices from the
	/// choice children.
	/// </summary>
	public class JsTemplateGuiDataType{
		public GType Gtype;
		public string[] Choices;
	}

}

/*
 * Creates grid-style Trls for type-specific object tables and the child Trls for their rows.
 * CreateTrl builds the Trl by reflection with CreateControl as its control callback. It then names
 * the Trl from the caption and stores the parsed database object, schema, class name and caption
 * as its Parameters. CreateControl reuses or creates a BaseDataTableViewControl and hands it
 * CreateChildTrl, which turns a grid row into a table, view, procedure, function, type, rule,
 * default or sequence Trl.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Data.SqlClient;

using Quest.FastData;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Dov;

using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Dov;

namespace Quest.Toad.SqlServer.Trl
{
	/// <summary>
	/// Base class for a set of type-specific data tables.
	/// This class is an implementation of ITrl interface.
	/// </summary>
	public abstract class BaseDataTableTrl : BaseObjectModelTrl, ITrlShow, ITrlShowExtended
	{
		//=================================
		#region Constructor

        protected BaseDataTableTrl(string trl, Quest.Toad.Db.IConnection conn, ControlCreationCallback baseDataTableCallback, object parentObjectRef)
            : base(trl, conn, "", baseDataTableCallback, parentObjectRef)
		{
		}

		protected BaseDataTableTrl(string trl, Quest.Toad.Db.IConnection conn, ControlCreationCallback baseDataTableCallback)
            : base(trl, conn, "", baseDataTableCallback)
		{
		}

		#endregion
    
		//=================================
		#region CreateTrl

		public static Quest.Toad.Trl.ITrl CreateTrl( string uri, Quest.Toad.Db.IConnection conn, Type trlClass, string caption)
		{
            // The caption becomes the last path segment of the new Trl, while the parser below
            // reads the uri without it.
            BaseDataTableTrl ret = CreateObjectTrl(uri + "/" +  caption, conn, trlClass);

            TrlParser parser = new TrlParser(uri);

            ret.Name = Utils.TrlRhsTabNameToDisplayName(caption);

			ret.Parameters = new object[] {
                parser.DatabaseObject,
                parser.Schema,
				trlClass.Name,
				caption
			};

			return ret;
		}

        private static BaseDataTableTrl CreateObjectTrl(string uri, Quest.Toad.Db.IConnection conn, Type trlClass)
        {
            // Only a constructor taking exactly (string, Connection, ControlCreationCallback) is
            // looked up; if trlClass has none, null is returned.
            ConstructorInfo constructorInfo = trlClass.GetConstructor(new Type[] { typeof(string), typeof(Quest.Toad.Db.Connection), typeof(ControlCreationCallback) });
            BaseDataTableTrl btdt = null;
            if (constructorInfo != null)
            {
                ControlCreationCallback bdtvcc = new ControlCreationCallback(CreateControl);
                btdt = (BaseDataTableTrl)constructorInfo.Invoke(new object[] { uri, conn, bdtvcc });
            }

            return btdt;
        }


        /// <summary>
        /// row[0] holds the display text of the object type, row[1] the object name, and row[2] the
        /// value placed at Extra[1], with Extra[0] empty. The parser starts from the parent's Trl,
        /// so only these parts and Type change. A type text that matches none of the Strings
        /// constants yields null.
        /// </summary>
        public static Quest.Toad.Trl.ITrl CreateChildTrl(Quest.Toad.Trl.ITrl parent, FastRow row)
		{
            Quest.Toad.Trl.TrlParser parser = new Quest.Toad.Trl.TrlParser(parent);
			parser.DatabaseObject = row[1].ToString();
			parser.Extra = new string[] {string.Empty, row[2].ToString() };

			if (row[0].ToString() == Strings.displayTable)
			{
				// Type is set before parser.Trl is read, so the generated path carries this type.
				parser.Type = "TABLE";
				return  new Tables.TableTrl(parser.Trl, parent.Connection);
			}
			else if (row[0].ToString() == Strings.displayView)
			{
				parser.Type = "VIEW";
				return new Views.ViewTrl(parser.Trl, parent.Connection);
			}
			else if (row[0].ToString() == Strings.displayStoredProc)
			{
				parser.Type = "STOREDPROC";
                return new StoredProcs.StoredProcTrl(parser.Trl, parent.Connection);
			}
            else if (row[0].ToString() == Strings.displayUDF)
			{
                parser.Type = "UDF";
                return new Udfs.UdfTrl(parser.Trl, parent.Connection);
			}
			else if (row[0].ToString() == Strings.displayUDDT)
			{
                parser.Type = "UDDT";
                return new Uddts.UddtTrl(parser.Trl, parent.Connection);
			}
			else if (row[0].ToString()==Strings.displayRule)
			{
                parser.Type = "RULE";
                return new Rules.RuleTrl(parser.Trl, parent.Connection);
			}
			else if (row[0].ToString() == Strings.displayDefault)
			{
                parser.Type = "DEFAULT";
                return new Defaults.DefaultTrl(parser.Trl, parent.Connection);
			}
            else if (row[0].ToString() == Strings.displaySequence)
            {
                parser.Type = "SEQUENCE";
                return new Sequences.SequenceTrl(parser.Trl, parent.Connection);
            }
            return null;
		}

		#endregion

		// ITrlShow Methods
		//=================================
		#region ITrlShow Methods

		private static Control CreateControl(BaseObjectModelTrl trl, Control old)
		{
			// An existing BaseDataTableViewControl is rebound to the new Trl instead of being
			// rebuilt; any other old control, or null, leads to a new one.
			BaseDataTableViewControl control = old as BaseDataTableViewControl;
            if (control == null)
            {
                control = new BaseDataTableViewControl(trl, new Quest.Toad.Trl.CreateTrlCallback(CreateChildTrl));           
            }
            else
            {
                control.Trl = trl;
            }
			return control;
		}

		#endregion

	}
}

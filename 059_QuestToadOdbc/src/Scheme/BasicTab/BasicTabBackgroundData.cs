/*
 * Base for tabs that load their data in the background and keep it in two caches: the inherited
 * cache and a persistent store keyed by the tab's Location. Show builds or reuses a property view
 * or a grid, depending on the definition's CardView flag. Only a newly created control gets the
 * column-order handler and a SimpleExtensible. Grid_ColumnsPopulated applies the definition's
 * column order and visibility to the grid and to the card view. GetTrls turns each row of loaded
 * FastTable data into a child through the callback. A miss in the plain cache falls back to the
 * persistent store, and CacheData writes to both.
 */
using DevExpress.XtraGrid.Columns;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using System;
using System.Windows.Forms;

namespace Quest.Toad.Odbc.Scheme.BasicTab
{
	[Serializable]
	public abstract class BasicTabBackgroundData : BackgroundCachedTrl, ITrlShowExtended, ITrlShow, ITrlList, ITrlSchemeDefinition, ITrlHelpTopic
	{
		/// <summary>
		/// Builds one child per data row; when it is null, GetTrls returns an empty collection.
		/// </summary>
		internal CreateTrlCallback _createTrlCallback;
		internal BasicTabDefinition _definition;

		public BasicTabBackgroundData(BasicTabDefinition definition, string location, IConnection connection) : this(definition, location, connection, null)
		{
			_definition = definition;
		}

		public BasicTabBackgroundData(BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createtrlCallback)
			: base(location, connection)
		{
			_definition = definition;
			_createTrlCallback = createtrlCallback;
			Name = definition.Name;
		}

		public BaseTrlDefinition Definition
		{
			get { return _definition; }
		}

		#region HelpTopics

		public string HelpTopic
		{
			get { return "Database_Browser\\Database_Browser.htm"; }
		}

		public string HelpFile
		{
			get { return "Toad.chm"; }
		}

		#endregion

		#region ITrl Members

		public Control Show(Control previous)
		{
			if (_definition.CardView)
			{
				var trl = BasePropertyViewControl.CheckControl(this, previous);
				trl.Trl = this;
				// CheckControl may hand back the previous control; the extra setup below runs only
				// when it returns a different one.
				if (trl != previous)
				{
					new SimpleExtensible(trl, Connection);
				}
				return trl;
			}
			else
			{
				var trl = BaseGridViewControl.CheckControl(this, previous, _createTrlCallback);
				if (trl != previous)
				{
					trl.Grid.ColumnsPopulated += new EventHandler(Grid_ColumnsPopulated);
				}
				trl.Trl = this;
				if (trl != previous)
				{
					new SimpleExtensible(trl, Connection);
				}
				return trl;
			}
		}

		public Control Show()
		{
			return Show(null);
		}

		/// <summary>
		/// The sender is the grid that raised the event. The loop climbs the Parent chain until it
		/// reaches the enclosing BaseGridViewControl.
		/// </summary>
		internal static void Grid_ColumnsPopulated(object sender, EventArgs e)
		{
			//Find the control container for the grid
			for (Control c = sender as Control; c != null; c = c.Parent)
			{
				var baseGrid = c as BaseGridViewControl;
				if (baseGrid != null)
				{
					//If we have a definition use it to set the column order
					if (baseGrid.Trl is ITrlSchemeDefinition)
					{
						ITrlSchemeDefinition definitionTrl = (ITrlSchemeDefinition)baseGrid.Trl;
						if (definitionTrl.Definition is BasicTabDefinition)
						{
							BasicTabDefinition def = (BasicTabDefinition)definitionTrl.Definition;

							// Each view has its own counter because a name may exist in one view
							// and not the other. With order { A, B } and a grid holding only B, B
							// gets grid index 0, while the card view may give B index 1.
							int gridIndex = 0;
							int cardIndex = 0;
							foreach (string name in def.ColumnOrder)
							{
								//Display the information in both tables in case the Trl has two implementation.
								GridColumn column = baseGrid.Grid.GridView.Columns.ColumnByFieldName(name);
								if (column != null)
								{
									column.VisibleIndex = gridIndex;
									gridIndex++;
								}

								column = baseGrid.Grid.CardView.Columns.ColumnByFieldName(name);
								if (column != null)
								{
									column.VisibleIndex = cardIndex;
									cardIndex++;
								}
							}

							if (def.OnlyShowSpecifiedColumns)
							{
								// Columns are hidden only if at least one ordered name matched a
								// column. An order that matches nothing leaves every column
								// visible instead of blanking the view.
								if (gridIndex > 0 || cardIndex > 0)
								{
									//If there is an order, hide any columns not in the order.

									foreach (GridColumn col in baseGrid.Grid.GridView.Columns)
									{
										if (!def.ColumnOrder.Contains(col.FieldName))
										{
											col.Visible = false;
										}
									}

									foreach (GridColumn col in baseGrid.Grid.CardView.Columns)
									{
										if (!def.ColumnOrder.Contains(col.FieldName))
										{
											col.Visible = false;
										}
									}
								}
							}
						}
					}
					// The search stops at the first BaseGridViewControl, whether or not it had a
					// usable definition.
					break;
				}
			}
		}

		#region ISchemeList Members

		public TrlCollection GetTrls()
		{
			TrlCollection childTrls = new TrlCollection();
			if (_createTrlCallback != null)
			{
				// When Data is not a FastTable, no children are built.
				if (Data is FastTable)
				{
					FastTable table = (FastTable)Data;
					foreach (FastRow row in table.Rows)
					{
						ITrl trl = _createTrlCallback(this, row);
						if (trl != null)
						{
							childTrls.Add(trl);
						}
					}
				}
			}
			return childTrls;
		}

		#endregion

		#endregion

		protected override object GetCacheData(bool filtered)
		{
			// The plain cache is tried first. On a miss the persistent store is read by Location.
			// A hit there goes through base.CacheData, not this class's override, so it fills only
			// the plain cache and is not written back to the persistent store.
			var data = base.GetCacheData(filtered);
			if (data == null)
			{
				data = GetPersistentData(this);
				if (data != null)
				{
					//Recache it to just the plain old cache
					base.CacheData(data);
				}
			}
			return data;
		}

		public override void CacheData(object data)
		{
			// Writes to the plain cache first, then to the persistent store under the tab's
			// Location.
			base.CacheData(data);
			CachePersistentData(this, data);
		}

		internal static void CachePersistentData(ITrl trl, object data)
		{
			// Null data is never written to the persistent store.
			if (data == null)
			{
				return;
			}
			OdbcPersistentCache.CachePersistentData(trl.Location, data);
		}

		internal static object GetPersistentData(ITrl trl)
		{
			return OdbcPersistentCache.GetPersistentData(trl.Location);
		}

		private static object fileCacheList = new object();
	}
}

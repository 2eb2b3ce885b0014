/*
 * Holds a basic tab's settings: its data definition, the card-view flag, the only-show-specified
 * flag and the hidden and ordered column names. It is loaded from the CardView and OnlyOrdered
 * attributes and the HiddenColumn and ColumnOrder child elements, and saved back in the same
 * shape. The copy constructor refills both lists so a clone can be edited on its own. CanHandle
 * reports whether the data definition has a version for the given connection.
 */
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Specialized;
using System.Xml;

namespace Quest.Toad.Odbc.Scheme.BasicTab
{
	public class BasicTabDefinition : BaseTrlDefinition
	{
		DataDefinition definition;
		bool cardView;
		readonly StringCollection hiddenColumns = new StringCollection();
		readonly StringCollection columnOrder = new StringCollection();
		/// <summary>
		/// Defaults to true; XML without an OnlyOrdered attribute keeps it true.
		/// </summary>
		bool onlyShowSpecifiedColumns = true;

		public DataDefinition Definition
		{
			get { return definition; }
			set { definition = value; }
		}

		public bool CardView
		{
			get { return cardView; }
			set { cardView = value; }
		}

		public bool OnlyShowSpecifiedColumns
		{
			get { return onlyShowSpecifiedColumns; }
			set { onlyShowSpecifiedColumns = value; }
		}

		public System.Collections.Specialized.StringCollection HiddenColumns
		{
			get { return hiddenColumns; }
		}

		public System.Collections.Specialized.StringCollection ColumnOrder
		{
			get { return columnOrder; }
		}

		public BasicTabDefinition(Facility facility)
			: base(facility)
		{
			definition = new DataDefinition();
		}

		public BasicTabDefinition(Facility facility, XmlElement root)
			: base(facility, root)
		{
			definition = new DataDefinition(root);

			if (root != null)
			{
				// Only the exact text "True" turns card view on.
				if (root.HasAttribute("CardView") && root.GetAttribute("CardView") == "True")
				{
					cardView = true;
				}
				if (root.HasAttribute("OnlyOrdered"))
				{
					// The comparison is exact, so "true" gives false.
					onlyShowSpecifiedColumns = root.GetAttribute("OnlyOrdered") == "True";
				}
				// Child elements are read in document order, which becomes the display order of
				// ColumnOrder.
				foreach (XmlNode node in root.ChildNodes)
				{
					if (node.Name == "HiddenColumn")
					{
						hiddenColumns.Add(node.InnerText);
					}
					else if (node.Name == "ColumnOrder")
					{
						columnOrder.Add(node.InnerText);
					}
				}
			}
		}

		public BasicTabDefinition(BasicTabDefinition copy)
			: base(copy)
		{
			// A new DataDefinition is built from the source's, and the lists are refilled, so
			// edits to the clone's lists leave the source untouched.
			definition = new DataDefinition(copy.definition);
			cardView = copy.cardView;
			onlyShowSpecifiedColumns = copy.onlyShowSpecifiedColumns;
			foreach (string name in copy.hiddenColumns)
			{
				hiddenColumns.Add(name);
			}
			foreach (string name in copy.columnOrder)
			{
				columnOrder.Add(name);
			}
		}

		public override void SaveDefinition(XmlElement rootElement)
		{
			base.SaveDefinition(rootElement);

			definition.Save(rootElement);
			// CardView is written only when true; the loader treats a missing attribute as false.
			if (cardView)
			{
				rootElement.SetAttribute("CardView", "True");
			}
			// OnlyOrdered is always written, so a false value survives the true default when the
			// XML is read back.
			rootElement.SetAttribute("OnlyOrdered", onlyShowSpecifiedColumns ? "True" : "False");
			foreach (string name in hiddenColumns)
			{
				XmlElement element = rootElement.OwnerDocument.CreateElement("HiddenColumn");
				element.InnerText = name;
				rootElement.AppendChild(element);
			}
			foreach (string name in columnOrder)
			{
				XmlElement element = rootElement.OwnerDocument.CreateElement("ColumnOrder");
				element.InnerText = name;
				rootElement.AppendChild(element);
			}
		}

		public override bool CanHandle(IConnection connection)
		{
			return definition.GetVersion(connection) != null;
		}

		public override object Clone()
		{
			return new BasicTabDefinition(this);
		}

	}
}

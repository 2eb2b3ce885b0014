/*
 * Fills one list from two sources: Activity types found by reflection in its own assembly, tagged
 * with their Type, and *.xml snippet files in SnippetsDirectory, tagged with their path. A
 * double-click turns the selected tag into an activity, names it, and adds it to the designer
 * host's root inside component change notifications. SaveSnippet writes a file whose name includes
 * the snippet class name, and CreateActivity reads that name back to pick the class that loads the
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using Quest.Toad.Workflow.Activities;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// Lists the activities (with a toolbox caption) and the saved snippets; double-clicking one
	/// adds it to the script on the design surface.
	/// </summary>
	public class Toolbox : UserControl, ISnippetManagerService
	{
		private readonly ListView listView = new ListView();
		private readonly ImageList activityImages = new ImageList();
		private string snippetsDirectory = string.Empty;

		public Toolbox()
		{
			listView.Dock = DockStyle.Fill;
			listView.View = System.Windows.Forms.View.List;
			listView.SmallImageList = activityImages;
			listView.DoubleClick += listView_DoubleClick;
			Controls.Add(listView);
			SelectedCategory = string.Empty;
			// Only activity types appear until SnippetsDirectory is set.
			Fill();
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IServiceProvider ServiceProvider { get; set; }

		public string SelectedCategory { get; set; }

		public ImageList ActivityImages
		{
			get { return activityImages; }
		}

		public string SnippetsDirectory
		{
			get { return snippetsDirectory; }
			set
			{
				// Null is stored as empty, and every assignment reloads the list at once.
				snippetsDirectory = value ?? string.Empty;
				RefreshSnippets();
			}
		}

		/// <summary>The activity types of the toolbox, in their toolbox order.</summary>
		public static List<Type> ActivityTypes()
		{
			List<KeyValuePair<int, Type>> types = new List<KeyValuePair<int, Type>>();
			foreach (Type type in typeof(Toolbox).Assembly.GetTypes())
			{
				// Only concrete Activity types with ToolboxCaptionAttribute qualify. A type
				// without ToolBoxOrderAttribute sorts as int.MaxValue, after all ordered types.
				if (!type.IsAbstract && typeof(Activity).IsAssignableFrom(type) && type.GetCustomAttributes(typeof(ToolboxCaptionAttribute), false).Length > 0)
				{
					object[] order = type.GetCustomAttributes(typeof(ToolBoxOrderAttribute), false);
					types.Add(new KeyValuePair<int, Type>(order.Length > 0 ? ((ToolBoxOrderAttribute)order[0]).Order : int.MaxValue, type));
				}
			}
			// Equal orders fall back to ordinal name order; for example, B(2), A(unset) and C(2)
			// sort as B, C, A.
			types.Sort((a, b) => a.Key != b.Key ? a.Key.CompareTo(b.Key) : string.CompareOrdinal(a.Value.Name, b.Value.Name));
			return types.ConvertAll(p => p.Value);
		}

		private void Fill()
		{
			// Clearing also drops snippet items, which is why RefreshSnippets re-adds them after
			// calling Fill.
			listView.Items.Clear();
			foreach (Type type in ActivityTypes())
			{
				ToolboxCaptionAttribute caption = (ToolboxCaptionAttribute)type.GetCustomAttributes(typeof(ToolboxCaptionAttribute), false)[0];
				ListViewItem item = new ListViewItem(caption.Caption);
				item.Tag = type;
				listView.Items.Add(item);
			}
		}

		/// <summary>Reads the snippet files (*.xml) of the snippets folder into the list.</summary>
		public void RefreshSnippets()
		{
			Fill();
			if (string.IsNullOrEmpty(snippetsDirectory) || !Directory.Exists(snippetsDirectory))
			{
				return;
			}
			// Only the top folder is searched, and the item text drops just the last extension, so
			// Daily.XSnippet.xml shows as Daily.XSnippet.
			foreach (string file in Directory.GetFiles(snippetsDirectory, "*.xml"))
			{
				ListViewItem item = new ListViewItem(Path.GetFileNameWithoutExtension(file));
				item.Tag = file;
				listView.Items.Add(item);
			}
		}

		public void SaveSnippet(Activity activity, string name)
		{
			BaseActivity baseActivity = activity as BaseActivity;
			Type snippetType = baseActivity != null ? baseActivity.SnippetType() : null;
			// Nothing is saved unless the activity is a BaseActivity with a SnippetType and a
			// folder is set; the folder is created when it does not exist.
			if (snippetType == null || string.IsNullOrEmpty(snippetsDirectory))
			{
				return;
			}
			Directory.CreateDirectory(snippetsDirectory);
			Snippet snippet = (Snippet)Activator.CreateInstance(snippetType);
			snippet.PopulateSnippet(activity);
			// The snippet class name becomes a middle extension, as in name.ClassName.xml, which
			// CreateActivity parses back.
			snippet.FileName = Path.Combine(snippetsDirectory, name + "." + snippetType.Name + ".xml");
			snippet.Save();
			RefreshSnippets();
		}

		/// <summary>A new activity of the item's type, or the activity of the item's snippet file.</summary>
		private static Activity CreateActivity(object tag)
		{
			Type type = tag as Type;
			if (type != null)
			{
				return (Activity)Activator.CreateInstance(type);
			}
			string file = tag as string;
			if (file != null)
			{
				// Strips .xml, then takes the remaining extension as the class name, so
				// Daily.XSnippet.xml gives XSnippet; a file without that middle part matches no
				// Snippet type and yields null.
				string typeName = Path.GetExtension(Path.GetFileNameWithoutExtension(file)).TrimStart('.');
				foreach (Type t in typeof(Toolbox).Assembly.GetTypes())
				{
					if (t.Name == typeName && typeof(Snippet).IsAssignableFrom(t))
					{
						// The Snippet type needs a constructor taking the file path, or
						// CreateInstance throws.
						Snippet snippet = (Snippet)Activator.CreateInstance(t, file);
						return snippet.Load();
					}
				}
			}
			return null;
		}

		private void listView_DoubleClick(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 0 || ServiceProvider == null)
			{
				return;
			}
			IDesignerHost host = ServiceProvider.GetService(typeof(IDesignerHost)) as IDesignerHost;
			CompositeActivity root = host != null ? host.RootComponent as CompositeActivity : null;
			Activity activity = CreateActivity(listView.SelectedItems[0].Tag);
			// Without a host, a composite root or a creatable activity, the double-click changes
			// nothing.
			if (root == null || activity == null)
			{
				return;
			}
			// a new activity is named by its type's instance name base (Copy_1, Copy_2...), unique in the script
			object[] nameBase = activity.GetType().GetCustomAttributes(typeof(InstanceNameBaseAttribute), false);
			// A name loaded from a snippet is kept; an empty name becomes the base plus 1, for
			// example Email_1 for SendEmailActivity.
			if (string.IsNullOrEmpty(activity.Name) && nameBase.Length > 0)
			{
				activity.Name = ((InstanceNameBaseAttribute)nameBase[0]).BaseName + "1";
			}
			IIdentifierCreationService identifiers = host.GetService(typeof(IIdentifierCreationService)) as IIdentifierCreationService;
			if (identifiers != null)
			{
				// Uniqueness is settled before the add, so the container below registers the final
				// name.
				identifiers.EnsureUniqueIdentifiers(root, new Activity[] { activity });
			}
			IComponentChangeService changeService = host.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (changeService != null)
			{
				// Changing and Changed bracket the add, so change listeners see one change to the
				// root.
				changeService.OnComponentChanging(root, null);
			}
			root.Activities.Add(activity);
			host.Container.Add(activity, activity.Name);
			if (changeService != null)
			{
				changeService.OnComponentChanged(root, null, null, null);
			}
		}
	}
}

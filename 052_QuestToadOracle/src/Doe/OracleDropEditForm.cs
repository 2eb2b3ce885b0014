/*
 * Builds the drop script for the objects listed in the form's image list box. Initialize fills
 * that list with one item per Trl, labelled schema-qualified, and selects the first item.
 * GetScript later walks the same items and produces one Dropped notification per droppable object.
 * Each notification holds the object's drop SQL, then any option clauses chosen in the property
 * grid, then a terminator and a newline.
 */
using System;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Trl.Synonyms;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe
{
    public sealed class OracleDropEditForm : DropEditForm
    {
        public OracleDropEditForm()
        {
        }

        #region Drop

        /// <summary>
        /// Items whose Trl does not implement ITrlDrop are skipped, so the script can hold fewer
        /// notifications than the list has items. An empty list gives an empty ScriptInfo.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            var scriptInfo = new ScriptInfo();
            foreach (DropListItem item in imageListBoxControl.Items)
            {
                var trl = item.Trl as ITrlDrop;

                if (trl != null)
                {
                    var notificationInformation = new NotificationInfo(ObjectActivity.Dropped, item.Trl);

                    // For example, "DROP TABLE X;" with CascadeConstraints and Purge set becomes
                    // "DROP TABLE X", then " CASCADE CONSTRAINTS ", " PURGE ", ";" and "\n" are
                    // appended in that order.
                    var dropSql = trl.GetDropSql(item.Options);
                    if (dropSql.EndsWith(";"))
                    {
                        dropSql = dropSql.Substring(0, dropSql.Length - 1);
                    }
                    notificationInformation.Append(dropSql);

                    // Only the first options type that matches adds clauses. Any other options
                    // type adds none.
                    if (item.Options is TableDropOptions)
                    {
                        var dropOptions = item.Options as TableDropOptions;
                        if (dropOptions.CascadeConstraints)
                        {
                            notificationInformation.Append(" CASCADE CONSTRAINTS ");
                        }

                        if (dropOptions.Purge)
                        {
                            notificationInformation.Append(" PURGE ");
                        }
                    }
                    else if (item.Options is SynonymDropOption)
                    {
                        var dropOptions = item.Options as SynonymDropOption;
                        if (dropOptions.Force)
                        {
                            notificationInformation.Append(" FORCE ");
                        }
                    }
                    else if (item.Options is UserDropOptions)
                    {
                        var dropOptions = item.Options as UserDropOptions;
                        if (dropOptions.Cascade)
                        {
                            notificationInformation.Append(" CASCADE");
                        }
                    }

                    // A trailing ";" from GetDropSql is removed before the option clauses, so the
                    // terminator is added here, after any option clause.
                    if (!dropSql.EndsWith(";"))
                    {
                        notificationInformation.Append(";");
                    }
                    if (!dropSql.EndsWith("\n"))
                    {
                        notificationInformation.Append("\n");
                    }

                    scriptInfo.NotificationInfo.Add(notificationInformation);
                }
            }
            return scriptInfo;
        }

        #endregion
  
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleDropEditForm));
            doePageControl.SuspendLayout();
            imageListBoxControl.BeginInit();
            SuspendLayout();

            helpTopicProvider.SetHelpFile(doePageControl, "");
            helpTopicProvider.SetHelpTopic(doePageControl, "");
            resources.ApplyResources(doePageControl, "doePageControl");
            helpTopicProvider.SetHelpFile(collapsibleSplitter, "");
            helpTopicProvider.SetHelpTopic(collapsibleSplitter, "");
            resources.ApplyResources(collapsibleSplitter, "collapsibleSplitter");
            helpTopicProvider.SetHelpFile(propertyGrid, "");
            helpTopicProvider.SetHelpTopic(propertyGrid, "");
            resources.ApplyResources(propertyGrid, "propertyGrid");
            helpTopicProvider.SetHelpFile(imageListBoxControl, "");
            helpTopicProvider.SetHelpTopic(imageListBoxControl, "");
            resources.ApplyResources(imageListBoxControl, "imageListBoxControl");
            helpTopicProvider.SetHelpFile(pageLabel, "");
            helpTopicProvider.SetHelpTopic(pageLabel, "");
            resources.ApplyResources(pageLabel, "pageLabel");
            resources.ApplyResources(this, "$this");
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "OracleDropEditForm";
            doePageControl.ResumeLayout(false);
            imageListBoxControl.EndInit();
            ResumeLayout(false);

        }
    
        protected override void Initialize()
        {
            // Each Trl gets one list item, even when it has no drop options.
            foreach (ITrl orcTrl in Trls)
            {
                TrlParser parser = new TrlParser(orcTrl.Location);

                var objListItm = CreateDropListItem(orcTrl);
                // Schema SCOTT with object EMP gives "SCOTT.EMP". A null DatabaseObject leaves the
                // schema alone.
                objListItm.Value = parser.Schema + (parser.DatabaseObject != null ? "." + parser.DatabaseObject : "");

                imageListBoxControl.Items.Add(objListItm);
                // The splitter and property grid are shown once any item carries options. Nothing
                // here hides them again.
                if (objListItm.Options != null)
                {
                    collapsibleSplitter.Show();
                    propertyGrid.Show();
                }
            
                // Only the first item added becomes selected, so the property grid starts on it.
                if (imageListBoxControl.SelectedItem == null)
                {
                    imageListBoxControl.SelectedItem = objListItm;
                }
            }
        }
    }
}

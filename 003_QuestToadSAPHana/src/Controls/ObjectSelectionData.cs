/*
 * Holds the schema, object type and object selection behind ObjectSelectionControl, and raises
 * PropertyChanged so data bindings stay in step. When object refresh is enabled, setting the
 * schema or type reloads the object list for that pair from the schema's connection and pushes the
 * new list to the ObjectTrlCollectionChanged callback. The name setters look up a matching Trl by
 * name and then go through the Trl setters. GetErrorMessageList reports missing selections, and
 * the virtual SQL methods return empty strings here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.SAPHana.Doe.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Controls
{
    public class ObjectSelectionData : INotifyPropertyChanged, IDoeOperation {
        private readonly ITrl parentTrl;
        private ITrl selectedSchemaTrl;
        private TrlCollection objectTrlCollection;
        private ObjectType objectType;
        private ITrl selectedObjectTrl;
        private string selectedSchemaName;
        private string selectedObjectName;
        /// <summary>
        /// When false, schema and type changes never reload objects, and a missing object is not
        /// reported as an error.
        /// </summary>
        private readonly bool enableObjectRefresh = true;

        public ObjectSelectionData(ITrl parentTrl) {
            this.parentTrl = parentTrl;
        }

        public ObjectSelectionData(ITrl parentTrl, bool enableObjectRefresh) : this(parentTrl) {
            this.enableObjectRefresh = enableObjectRefresh;
        }

        /// <summary>
        /// Each ErrorInfo's PropertyName is the name of the property at fault, which the control
        /// uses to find the combo to flag; an empty list means the selection is complete.
        /// </summary>
        public virtual IEnumerable<ErrorInfo> GetErrorMessageList() {
            List<ErrorInfo> errorInfos = new List<ErrorInfo>();
            if (selectedSchemaTrl == null) {
                errorInfos.Add(new ErrorInfo() {PropertyName = "SelectedSchemaTrl", Title = "Missing Schema", Message = "You need to choose a schema."});
            }
            if (selectedObjectTrl == null && enableObjectRefresh) {
                errorInfos.Add(new ErrorInfo() {PropertyName = "SelectedObjectTrl", Title = "Missing Object", Message = "You need to choose a object."});
            }
            return errorInfos;
        }

        public virtual string GetCreateSql() {
            return string.Empty;
        }
        
        public virtual string GetAlterSql() {
            return string.Empty;
        }
       
        public virtual string GetDropSql() {
            return string.Empty;
        }
         
        public Action<TrlCollection> ObjectTrlCollectionChanged { get; set; }

		public ITrl SelectedSchemaTrl {
			get { return selectedSchemaTrl; }
			set {
				// The refresh runs before PropertyChanged, so listeners already see the new object
				// list; a null schema makes the refresh return early and keep the previous list.
				selectedSchemaTrl = value;
				if (enableObjectRefresh) {
					RefreshObjectTrlCollecton();
				}
				OnPropertyChanged("SelectedSchemaTrl");
			}
		}

        public string SelectedSchemaName {
            get { return selectedSchemaName; }
            set {
                selectedSchemaName = value;
                // Matching uses ordinal string equality; if several schemas share the name the
                // last one wins, and no match stores the name but leaves SelectedSchemaTrl
                // unchanged.
                if (!string.IsNullOrEmpty(value)) {
                    foreach (var trl in SchemaCollection) {
                        if (trl.Name == value)
                            SelectedSchemaTrl = trl;
                    }
                }
            }
        }

        public TrlCollection SchemaCollection {
            // Each read calls GetTrls again and returns a fresh collection; a null parent gives an
            // empty one.
            get { return parentTrl == null ? new TrlCollection() : parentTrl.GetTrls(); }
        }

        public TrlCollection ObjectTrlCollection {
            get { return objectTrlCollection; }
            set {
                objectTrlCollection = value;
                // The callback runs before PropertyChanged and also receives null when the list is
                // set to null.
                if (ObjectTrlCollectionChanged != null)
                    ObjectTrlCollectionChanged(value);
                OnPropertyChanged("ObjectTrlCollection");
            }
        }

		public ObjectType ObjectType {
			get { return objectType; }
			set {
				objectType = value;
				if (enableObjectRefresh) {
					RefreshObjectTrlCollecton();
				}
				OnPropertyChanged("ObjectType");
			}
		}

		/// <summary>
		/// Example: schema "S" with TABLE builds TableListTrl("S", connection) and stores its
		/// GetTrls result; an ObjectType not listed in the switch leaves the current list as it is.
		/// </summary>
		protected virtual void RefreshObjectTrlCollecton() {
			if (selectedSchemaTrl == null) {
				return;
			}
			switch (ObjectType) {
				case ObjectType.TABLE:
					ObjectTrlCollection = new TableListTrl(selectedSchemaTrl.Name, selectedSchemaTrl.Connection).GetTrls();
					break;
				case ObjectType.VIEW:
					ObjectTrlCollection = new ViewListTrl(selectedSchemaTrl.Name, selectedSchemaTrl.Connection).GetTrls();
					break;
				case ObjectType.PROCEDURE:
					ObjectTrlCollection = new ProcedureListTrl(selectedSchemaTrl.Name, selectedSchemaTrl.Connection).GetTrls();
					break;
				case ObjectType.FUNCTION:
					ObjectTrlCollection = new FunctionListTrl(selectedSchemaTrl.Name, selectedSchemaTrl.Connection).GetTrls();
					break;
				case ObjectType.SEQUENCE:
					ObjectTrlCollection = new SequenceListTrl(selectedSchemaTrl.Name, selectedSchemaTrl.Connection).GetTrls();
					break;
			}
		}

		public ITrl SelectedObjectTrl {
			get { return selectedObjectTrl; }
			set {
				selectedObjectTrl = value;
				// Unlike the schema and type setters, this triggers no reload.
				OnPropertyChanged("SelectedObjectTrl");
			}
		}

        /// <summary>
        /// Looks only in the current ObjectTrlCollection, so set the schema and the type first.
        /// Setting it before any refresh has run only stores the name, because the collection is still null.
        /// </summary>
        public string SelectedObjectName {
            get { return selectedObjectName; }
            set {
                selectedObjectName = value;
                // PropertyChanged for the name is raised before the lookup, so listeners see the
                // name before SelectedObjectTrl changes.
                OnPropertyChanged("SelectedObjectName");
                if (!string.IsNullOrEmpty(value) && ObjectTrlCollection != null) {
                    foreach (var trl in ObjectTrlCollection) {
                        if (trl.Name == value)
                            SelectedObjectTrl = trl;
                    }
                }
            }
        }

        public string SelectedObjectFullName {
            // Empty string when no object is chosen, otherwise the name TrlScheme builds from the
            // Trl.
            get { return selectedObjectTrl == null ? string.Empty : TrlScheme.ObjectName(selectedObjectTrl); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            // Copying the delegate to a local keeps a handler that unsubscribes between the null
            // check and the call from causing a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

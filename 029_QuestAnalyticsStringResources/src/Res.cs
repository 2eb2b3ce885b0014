/*
 * Lazily builds one shared ResourceManager over the "Quest.Analytics.StringResources.Resources"
 * resources embedded in the assembly that holds Res, and exposes each entry as a static string
 * property. Every property getter passes a fixed key to GetResource, which forwards it to the
 * shared ResourceManager property. That property creates the manager on first use under a lock on
 * _synch, then hands back the same instance on every later call. The lookup uses the calling
 * thread's CurrentUICulture at the moment of the read, so the same property can return different
 * text after the UI culture changes. Key matching ignores letter case, and a key that is found in
 * no culture yields null rather than an exception.
 */
using System.Resources;
using System.Reflection;

namespace Quest.Analytics.StringResources
{
    /// <summary>
    /// Static holder with no instance state: the manager in _rm and the lock object _synch are the
    /// only fields, and both are shared by every caller on every thread.
    /// </summary>
    public static class Res
    {
        /// <summary>
        /// Null until the ResourceManager getter first runs; after that it keeps the one manager
        /// for the life of the AppDomain and is never reassigned or cleared.
        /// </summary>
        static ResourceManager _rm;
        /// <summary>
        /// Single entry point for every named property below and for callers that hold a key as a
        /// string. The name goes to ResourceManager.GetString with no culture argument, so the
        /// current UI culture decides which satellite resources are read. If no culture in the
        /// fallback chain has the key, GetString returns null, and that null is passed straight
        /// back. Example: GetResource("AppName") and GetResource("appname") return the same text,
        /// because IgnoreCase is set when the manager is built. A null name makes GetString throw
        /// ArgumentNullException.
        /// </summary>
        public static string GetResource(string name)
        {
            // Reading the property rather than _rm guarantees the manager exists before the
            // lookup. If the neutral resources cannot be found at all, GetString throws
            // MissingManifestResourceException instead of returning null.
            return ResourceManager.GetString(name);
        }
        /// <summary>
        /// Public so callers can use the manager directly, for example with an explicit
        /// CultureInfo. That manager is the same instance GetResource uses, so changes made to it,
        /// such as IgnoreCase, affect every property in this class.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager
        {
            // Double-checked creation. The outer test keeps the lock off the common path, and the
            // inner test stops a second thread from building another manager after it has waited
            // on the lock.
            get
            {
                // Once _rm is set, this test fails and the getter goes straight to the return
                // without touching _synch.
                if (_rm == null)
                {
                    // _synch is a static readonly field with an initializer. It is assigned before
                    // any static member of Res runs, even though it is declared at the end of the
                    // class, so it is never null here.
                    lock (_synch)
                    {
                        // A thread that was blocked on the lock while another thread built the
                        // manager finds _rm set here and skips creating a second one.
                        if (_rm == null)
                        {
                            // The base name must match the manifest name of the embedded
                            // .resources, and the assembly comes from typeof(Res), so lookups read
                            // this assembly and its satellite assemblies whichever assembly the
                            // caller is in. A wrong base name causes no failure here: the first
                            // GetString call throws MissingManifestResourceException.
                            _rm = new System.Resources.ResourceManager("Quest.Analytics.StringResources.Resources", System.Reflection.Assembly.GetAssembly(typeof(Res)));
                            // Makes every key lookup case-insensitive. Example: a property passing
                            // "IDS_ERROR" would also match an entry stored as "ids_error". Two
                            // entries whose keys differ only in case cannot be told apart after
                            // this.
                            _rm.IgnoreCase = true;
                        }
                    }
                }

                // Returns the cached manager. ResourceManager also keeps the resource sets it has
                // loaded for each culture, so repeated reads do not reload the resources.
                return _rm;
            }
        }

        /// <summary>
        /// Pattern shared by every property below: no field caches the string, so each read calls
        /// GetResource again and reflects the current UI culture at that moment. Apart from the
        /// properties noted individually, each passes a key spelled the same as the property name,
        /// so a rename needs the matching resource entry renamed as well.
        /// </summary>
        public static string RALLEREX_win_user_already_exists
        {
            get
            {
                // The key literal is matched character for character apart from letter case.
                // Editing it here without editing the resource entry makes the getter return null.
                return GetResource("RALLEREX_win_user_already_exists");
            }
        }
        
        
        /// <summary>
        /// Like every getter here, it returns null, not an empty string, when the key is missing
        /// from all cultures. Code that formats or measures the result must allow for that.
        /// </summary>
        public static string RALLEREX_unable_to_connect_to_host
        {
            get
            {
                return GetResource("RALLEREX_unable_to_connect_to_host");
            }
        }
        
        
        /// <summary>
        /// A missing translation does not produce null by itself: the manager falls back through
        /// parent cultures to the neutral resources. Example: under CurrentUICulture "fr-CA" it
        /// checks "fr-CA", then "fr", then the neutral set.
        /// </summary>
        public static string RALLEREX_domain_not_accessible
        {
            get
            {
                return GetResource("RALLEREX_domain_not_accessible");
            }
        }
        
        
        public static string RALLEREX_domain_trust_issue
        {
            get
            {
                return GetResource("RALLEREX_domain_trust_issue");
            }
        }
        
        
        /// <summary>
        /// The key keeps the spelling of the property name, so this lookup only succeeds while the
        /// resource entry uses the same letters.
        /// </summary>
        public static string RALLEREX_domain_not_avaialable_to_server
        {
            get
            {
                return GetResource("RALLEREX_domain_not_avaialable_to_server");
            }
        }
        
        
        public static string RALLEREX_not_on_any_domain
        {
            get
            {
                return GetResource("RALLEREX_not_on_any_domain");
            }
        }
        
        
        public static string RALLEREX_user_disabled
        {
            get
            {
                return GetResource("RALLEREX_user_disabled");
            }
        }
        
        
        public static string RALLEREX_user_not_registered
        {
            get
            {
                return GetResource("RALLEREX_user_not_registered");
            }
        }
        
        
        public static string RALLEREX_user_access_denied
        {
            get
            {
                return GetResource("RALLEREX_user_access_denied");
            }
        }
        
        
        public static string RALLEREX_user_not_connected_to_domain
        {
            get
            {
                return GetResource("RALLEREX_user_not_connected_to_domain");
            }
        }
        
        
        /// <summary>
        /// Each property is an independent lookup. Getters do not depend on one another, so the
        /// order in which callers read them does not matter.
        /// </summary>
        public static string RALLEREX_does_not_support_windows_authentication
        {
            get
            {
                return GetResource("RALLEREX_does_not_support_windows_authentication");
            }
        }
        
        
        /// <summary>
        /// Distinct from RALLEREX_win_user_already_exists: the two keys differ by "_native", so
        /// each needs its own resource entry.
        /// </summary>
        public static string RALLEREX_win_user_native_already_exists
        {
            get
            {
                return GetResource("RALLEREX_win_user_native_already_exists");
            }
        }
        
        
        /// <summary>
        /// The first read of any property, this one included, is what triggers creation of the
        /// shared manager. Reading any other property first has the same effect.
        /// </summary>
        public static string Chart_Calc_Column_Warning
        {
            get
            {
                return GetResource("Chart_Calc_Column_Warning");
            }
        }
        
        
        public static string Column_Alias_Error
        {
            get
            {
                return GetResource("Column_Alias_Error");
            }
        }
        
        
        public static string Change_chart_type_not_allowed
        {
            get
            {
                return GetResource("Change_chart_type_not_allowed");
            }
        }
        
        
        public static string OBIEE_no_discovered_columns_from_query
        {
            get
            {
                return GetResource("OBIEE_no_discovered_columns_from_query");
            }
        }
        
        
        /// <summary>
        /// Getters take no arguments. Text that needs values filled in has to be combined by the
        /// caller after the string is returned.
        /// </summary>
        public static string Incorrect_login_details
        {
            get
            {
                return GetResource("Incorrect_login_details");
            }
        }
        
        
        public static string ValueGroupManager_err_can_not_add_edit_other_group
        {
            get
            {
                return GetResource("ValueGroupManager_err_can_not_add_edit_other_group");
            }
        }
        
        
        /// <summary>
        /// The value comes only from the resources. There is no hard-coded fallback text in this
        /// class, so an absent entry always surfaces to the caller as null.
        /// </summary>
        public static string Unable_to_open_view_without_data
        {
            get
            {
                return GetResource("Unable_to_open_view_without_data");
            }
        }
        
        
        public static string RALLEREX_dataset_not_supported_in_version
        {
            get
            {
                return GetResource("RALLEREX_dataset_not_supported_in_version");
            }
        }
        
        
        public static string Source_data_not_found
        {
            get
            {
                return GetResource("Source_data_not_found");
            }
        }
        
        
        public static string RALLEREX_connection_lost
        {
            get
            {
                return GetResource("RALLEREX_connection_lost");
            }
        }
        
        
        /// <summary>
        /// Test_connection_successful and Test_connection_failed below are separate keys. Neither
        /// is derived from the other.
        /// </summary>
        public static string Test_connection_successful
        {
            get
            {
                return GetResource("Test_connection_successful");
            }
        }
        
        
        public static string Test_connection_failed
        {
            get
            {
                return GetResource("Test_connection_failed");
            }
        }
        
        
        public static string RALLEREX_Win_Auth_Help
        {
            get
            {
                return GetResource("RALLEREX_Win_Auth_Help");
            }
        }
        
        
        /// <summary>
        /// Returns whatever text the resource entry holds for the current culture. This class does
        /// not trim, escape or otherwise change the string.
        /// </summary>
        public static string MessageBoxDialogue_Save
        {
            get
            {
                return GetResource("MessageBoxDialogue_Save");
            }
        }
        
        
        public static string Annotation_delete_massage
        {
            get
            {
                return GetResource("Annotation_delete_massage");
            }
        }
        
        
        /// <summary>
        /// PrintChart_InternalError and PrintChart_publicError further down are separate keys, even
        /// though the names differ only in the last word.
        /// </summary>
        public static string PrintChart_InternalError
        {
            get
            {
                return GetResource("PrintChart_InternalError");
            }
        }
        
        
        public static string DataPreparation_raise_exception_message
        {
            get
            {
                return GetResource("DataPreparation_raise_exception_message");
            }
        }
        
        
        public static string ExpressionEditor_circulardependency_error
        {
            get
            {
                return GetResource("ExpressionEditor_circulardependency_error");
            }
        }
        
        
        public static string ExpressionEditor_ExpressionEmpty_error
        {
            get
            {
                return GetResource("ExpressionEditor_ExpressionEmpty_error");
            }
        }
        
        
        /// <summary>
        /// Separate from DataSetWorkSheetUC_info_referenced_dataset and
        /// DataSetFactUC_info_referenced_dataset. The three names share words but look up three
        /// different entries.
        /// </summary>
        public static string DataSetWorkSheetUC_info_referenced_domain
        {
            get
            {
                return GetResource("DataSetWorkSheetUC_info_referenced_domain");
            }
        }
        
        
        public static string RefreshFlow_invalid_column_configured
        {
            get
            {
                return GetResource("RefreshFlow_invalid_column_configured");
            }
        }
        
        
        public static string RefreshSingleDsConnectionInvalid
        {
            get
            {
                return GetResource("RefreshSingleDsConnectionInvalid");
            }
        }
        
        
        /// <summary>
        /// The AddEditDomainColumns_err_add_domain_column properties below each append a suffix to
        /// this key. Every suffixed variant is its own entry and does not fall back to this one
        /// when missing.
        /// </summary>
        public static string AddEditDomainColumns_err_add_domain_column
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_add_domain_column");
            }
        }
        
        
        public static string AddEditDomainColumns_err_add_domain_column_contains_keywords
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_add_domain_column_contains_keywords");
            }
        }
        
        
        public static string AddEditDomainColumns_err_add_domain_column_conversion
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_add_domain_column_conversion");
            }
        }
        
        
        public static string AddEditDomainColumns_err_Same_column_Present_In_View
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_Same_column_Present_In_View");
            }
        }
        
        
        public static string AddEditDomainColumns_err_add_domain_column_link
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_add_domain_column_link");
            }
        }
        
        
        public static string AddEditDomainColumns_err_add_domain_column_not_selected
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_add_domain_column_not_selected");
            }
        }
        
        
        public static string AddEditDomainColumns_err_add_domain_column_rule
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_add_domain_column_rule");
            }
        }
        
        
        public static string AddEditDomainColumns_err_add_domain_column_rule_invalid
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_add_domain_column_rule_invalid");
            }
        }
        
        
        public static string AddEditDomainColumns_err_circularDependencies_in_dueto_NewCol
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_circularDependencies_in_dueto_NewCol");
            }
        }
        
        
        public static string AddEditDomainColumns_err_source_exp_empty
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_source_exp_empty");
            }
        }
        
        
        public static string AddEditDomainColumns_info_Useof_Own_name_in_Calculation
        {
            get
            {
                return GetResource("AddEditDomainColumns_info_Useof_Own_name_in_Calculation");
            }
        }
        
        
        /// <summary>
        /// The key keeps the property name's spelling exactly. Because matching ignores only case,
        /// any other spelling in the resources would not be found.
        /// </summary>
        public static string AddEditDomianColumnExpressionChange
        {
            get
            {
                return GetResource("AddEditDomianColumnExpressionChange");
            }
        }
        
        
        public static string AddEditGlobalVariable_info_empty_variable_value
        {
            get
            {
                return GetResource("AddEditGlobalVariable_info_empty_variable_value");
            }
        }
        
        
        public static string AddEditGlobalVariable_info_error
        {
            get
            {
                return GetResource("AddEditGlobalVariable_info_error");
            }
        }
        
        
        public static string AddEditGlobalVariable_info_invalid_variable_name
        {
            get
            {
                return GetResource("AddEditGlobalVariable_info_invalid_variable_name");
            }
        }
        
        
        public static string AddEditGlobalVariable_info_invalid_variable_value
        {
            get
            {
                return GetResource("AddEditGlobalVariable_info_invalid_variable_value");
            }
        }
        
        
        public static string AddEditGlobalVariable_info_variable_name_already_present
        {
            get
            {
                return GetResource("AddEditGlobalVariable_info_variable_name_already_present");
            }
        }
        
        
        /// <summary>
        /// AppName, AppShortName and AppWorkbookExtension come from the same resources as the
        /// messages, so their values can also vary with the current UI culture if satellite
        /// resources define them.
        /// </summary>
        public static string AppName
        {
            get
            {
                return GetResource("AppName");
            }
        }
        
        
        public static string AppShortName
        {
            get
            {
                return GetResource("AppShortName");
            }
        }
        
        
        /// <summary>
        /// The value is returned as stored. The class adds no leading dot and checks no format.
        /// </summary>
        public static string AppWorkbookExtension
        {
            get
            {
                return GetResource("AppWorkbookExtension");
            }
        }
        
        
        public static string ChartControlUC_Scatetr_Dimensional_Analysis_One_axis
        {
            get
            {
                return GetResource("ChartControlUC_Scatetr_Dimensional_Analysis_One_axis");
            }
        }
        
        
        public static string Data_Table_Row_Limit
        {
            get
            {
                return GetResource("Data_Table_Row_Limit");
            }
        }
        
        
        public static string ChartExceedMaxSeriesNo
        {
            get
            {
                return GetResource("ChartExceedMaxSeriesNo");
            }
        }
        
        
        public static string ChartExceedMaxSegmentNo
        {
            get
            {
                return GetResource("ChartExceedMaxSegmentNo");
            }
        }
        
        
        public static string ChartLargeData
        {
            get
            {
                return GetResource("ChartLargeData");
            }
        }
        
        
        public static string Swap_Axis_Invalid
        {
            get
            {
                return GetResource("Swap_Axis_Invalid");
            }
        }
        
        
        public static string UndoRedo_ActionUndoable
        {
            get
            {
                return GetResource("UndoRedo_ActionUndoable");
            }
        }
        
        
        public static string Undo_Error
        {
            get
            {
                return GetResource("Undo_Error");
            }
        }
        
        
        public static string Redo_Error
        {
            get
            {
                return GetResource("Redo_Error");
            }
        }
        
        
        /// <summary>
        /// The ChartMarksUC_ group below has one getter whose key does not follow its property
        /// name. Search the keys, not only the property names, when matching getters to resource
        /// entries.
        /// </summary>
        public static string ChartMarksUC_info_AggregateType_None
        {
            get
            {
                return GetResource("ChartMarksUC_info_AggregateType_None");
            }
        }
        
        
        /// <summary>
        /// The property name and the key it reads differ. Renaming the property leaves the lookup
        /// unchanged, and the resources must hold an entry named TrendLine_in_Stack.
        /// </summary>
        public static string ChartMarksUC_Stack_Not_applicable_in_trendline
        {
            get
            {
                // Key for the getter above. A search for
                // "ChartMarksUC_Stack_Not_applicable_in_trendline" among the resource keys will
                // not find it.
                return GetResource("TrendLine_in_Stack");
            }
        }
        
        
        public static string ChartMarksUC_info_Aggregate_None_TrendLine
        {
            get
            {
                return GetResource("ChartMarksUC_info_Aggregate_None_TrendLine");
            }
        }
        
        
        public static string ChartMarksUC_info_Color_series_already_present
        {
            get
            {
                return GetResource("ChartMarksUC_info_Color_series_already_present");
            }
        }
        
        
        /// <summary>
        /// Not the same entry as the trend-line getter above: this key is spelled as its own
        /// property name, including "applicble" and "clc".
        /// </summary>
        public static string ChartMarksUC_Stack_Not_applicble_in_clc
        {
            get
            {
                return GetResource("ChartMarksUC_Stack_Not_applicble_in_clc");
            }
        }
        
        
        public static string ChartSortingOrderDialog_CustomSort_largeData
        {
            get
            {
                return GetResource("ChartSortingOrderDialog_CustomSort_largeData");
            }
        }
        
        
        public static string ChartUC_Cannot_add_duplicate_ref_line
        {
            get
            {
                return GetResource("ChartUC_Cannot_add_duplicate_ref_line");
            }
        }
        
        
        public static string ChartUC_SortingNotApplicableInPoP
        {
            get
            {
                return GetResource("ChartUC_SortingNotApplicableInPoP");
            }
        }
        
        
        public static string ChartUC_CountOfRowsCanNotTreatAsDim
        {
            get
            {
                return GetResource("ChartUC_CountOfRowsCanNotTreatAsDim");
            }
        }
        
        
        /// <summary>
        /// The key is matched exactly as written apart from case, so the entry in the resources
        /// must use the same letters.
        /// </summary>
        public static string ChartUC_InvalidDropArae
        {
            get
            {
                return GetResource("ChartUC_InvalidDropArae");
            }
        }
        
        
        public static string ChartUC_CreateGroup_ScatterPlot
        {
            get
            {
                return GetResource("ChartUC_CreateGroup_ScatterPlot");
            }
        }
        
        
        public static string ChartUC_dropColumn_close
        {
            get
            {
                return GetResource("ChartUC_dropColumn_close");
            }
        }
        
        
        public static string ChartUC_Not_Able_To_Clipboard
        {
            get
            {
                return GetResource("ChartUC_Not_Able_To_Clipboard");
            }
        }
        
        
        public static string ChartUC_Not_Able_To_Print
        {
            get
            {
                return GetResource("ChartUC_Not_Able_To_Print");
            }
        }
        
        
        public static string ChartUC_QuickCalc_Add_to_AddSection
        {
            get
            {
                return GetResource("ChartUC_QuickCalc_Add_to_AddSection");
            }
        }
        
        
        public static string ChartUC_QuickCalc_Replace_Existing_AddSection
        {
            get
            {
                return GetResource("ChartUC_QuickCalc_Replace_Existing_AddSection");
            }
        }
        
        
        public static string ChartUC_ScatterPlot_Print_Limit
        {
            get
            {
                return GetResource("ChartUC_ScatterPlot_Print_Limit");
            }
        }
        
        
        public static string ChartUC_Unable_to_Drop_Column_in_scatter_plot
        {
            get
            {
                return GetResource("ChartUC_Unable_to_Drop_Column_in_scatter_plot");
            }
        }
        
        
        public static string ChartUC_Use_Year_Component
        {
            get
            {
                return GetResource("ChartUC_Use_Year_Component");
            }
        }
        
        
        public static string ChartUC_Change_To_Scatter
        {
            get
            {
                return GetResource("ChartUC_Change_To_Scatter");
            }
        }
        
        
        public static string ChartUC_Add_Dual_Columns_Removed
        {
            get
            {
                return GetResource("ChartUC_Add_Dual_Columns_Removed");
            }
        }
        
        
        public static string ChartUC_cannot_replace_group_column_on_shared
        {
            get
            {
                return GetResource("ChartUC_cannot_replace_group_column_on_shared");
            }
        }
        
        
        /// <summary>
        /// ColumnSelection_info_delete_column and ColumnSelection_info_delete_column_header below
        /// are separate keys. Reading one never supplies the other, so both must exist for code
        /// that shows both.
        /// </summary>
        public static string ColumnSelection_info_delete_column
        {
            get
            {
                return GetResource("ColumnSelection_info_delete_column");
            }
        }
        
        
        public static string ColumnSelection_info_delete_column_header
        {
            get
            {
                return GetResource("ColumnSelection_info_delete_column_header");
            }
        }
        
        
        public static string ColumnSelection_info_Normalized_added_only_once
        {
            get
            {
                return GetResource("ColumnSelection_info_Normalized_added_only_once");
            }
        }
        
        
        public static string ColumnSelection_info_reset_columns
        {
            get
            {
                return GetResource("ColumnSelection_info_reset_columns");
            }
        }
        
        
        public static string ColumnSelection_info_reset_columns_header
        {
            get
            {
                return GetResource("ColumnSelection_info_reset_columns_header");
            }
        }
        
        
        public static string ColumnSelectionUC_Duplicate_column_name
        {
            get
            {
                return GetResource("ColumnSelectionUC_Duplicate_column_name");
            }
        }
        
        
        public static string ColumnSelectionUC_invalid_column_name
        {
            get
            {
                return GetResource("ColumnSelectionUC_invalid_column_name");
            }
        }
        
        
        /// <summary>
        /// Configuring_DataSet_StatusMessage_Start, DataSet_Refresh_StatusMessage_Finish and
        /// DataSet_Refresh_StatusMessage_Start are independent keys. Nothing here pairs a start
        /// entry with a finish entry.
        /// </summary>
        public static string Configuring_DataSet_StatusMessage_Start
        {
            get
            {
                return GetResource("Configuring_DataSet_StatusMessage_Start");
            }
        }
        
        
        public static string DataSet_Refresh_StatusMessage_Finish
        {
            get
            {
                return GetResource("DataSet_Refresh_StatusMessage_Finish");
            }
        }
        
        
        public static string DataSet_Refresh_StatusMessage_Start
        {
            get
            {
                return GetResource("DataSet_Refresh_StatusMessage_Start");
            }
        }
        
        
        public static string DataSet_Validation_StatusMessage
        {
            get
            {
                return GetResource("DataSet_Validation_StatusMessage");
            }
        }
        
        
        /// <summary>
        /// The DataSetFactConfig_Wizard_ getters use the prefix "DataSetFactConfig_Wizard_", and
        /// later ones use "DataSetFactConfigWizard_" without the underscore. The keys differ by
        /// that character, and case-insensitive matching does not join them.
        /// </summary>
        public static string DataSetFactConfig_Wizard_cancel_wizard
        {
            get
            {
                return GetResource("DataSetFactConfig_Wizard_cancel_wizard");
            }
        }
        
        
        public static string DataSetFactConfig_Wizard_columns_deleted_from_excelsheet
        {
            get
            {
                return GetResource("DataSetFactConfig_Wizard_columns_deleted_from_excelsheet");
            }
        }
        
        
        public static string DataSetFactConfig_Wizard_dataset_name_length
        {
            get
            {
                return GetResource("DataSetFactConfig_Wizard_dataset_name_length");
            }
        }
        
        
        public static string ForecastDataset_err_unrefreshed_sourcedataset
        {
            get
            {
                return GetResource("ForecastDataset_err_unrefreshed_sourcedataset");
            }
        }
        
        
        public static string DataSetFactConfig_Wizard_delete_invalid_column
        {
            get
            {
                return GetResource("DataSetFactConfig_Wizard_delete_invalid_column");
            }
        }
        
        
        public static string DataSetFactConfig_Wizard_duplicate_dataset_name
        {
            get
            {
                return GetResource("DataSetFactConfig_Wizard_duplicate_dataset_name");
            }
        }
        
        
        public static string DataSetFactConfig_Wizard_empty_dataset_name
        {
            get
            {
                return GetResource("DataSetFactConfig_Wizard_empty_dataset_name");
            }
        }
        
        
        /// <summary>
        /// Prefix without the underscore between "Config" and "Wizard". Compare the keys exactly
        /// with the resource entries.
        /// </summary>
        public static string DataSetFactConfigWizard_reset_previous_selection
        {
            get
            {
                return GetResource("DataSetFactConfigWizard_reset_previous_selection");
            }
        }
        
        
        public static string DataSetFactConfigWizard_single_row_selection
        {
            get
            {
                return GetResource("DataSetFactConfigWizard_single_row_selection");
            }
        }
        
        
        public static string DataSetFactStep_info_DeleteStep
        {
            get
            {
                return GetResource("DataSetFactStep_info_DeleteStep");
            }
        }
        
        
        public static string DataSetFactStep_info_invalid_step
        {
            get
            {
                return GetResource("DataSetFactStep_info_invalid_step");
            }
        }
        
        
        /// <summary>
        /// DataSetFactStep_info_invalid_step and DataSetFactStep_info_invalid_steps are two entries
        /// that differ by the final "s". Each must be present for its own getter to return text.
        /// </summary>
        public static string DataSetFactStep_info_invalid_steps
        {
            get
            {
                return GetResource("DataSetFactStep_info_invalid_steps");
            }
        }
        
        
        public static string DataSetFactUC_info_incorrectPassword
        {
            get
            {
                return GetResource("DataSetFactUC_info_incorrectPassword");
            }
        }
        
        
        public static string DataSetFactUC_info_referenced_dataset
        {
            get
            {
                return GetResource("DataSetFactUC_info_referenced_dataset");
            }
        }
        
        
        public static string DatasetJoinSettings_info_select_dataset
        {
            get
            {
                return GetResource("DatasetJoinSettings_info_select_dataset");
            }
        }
        
        
        public static string DataSetUC_Column_Name_Change
        {
            get
            {
                return GetResource("DataSetUC_Column_Name_Change");
            }
        }
        
        
        /// <summary>
        /// The DatasetValidationWizard_info_ getters below each read their own key. None of them
        /// shares or falls back to another's entry.
        /// </summary>
        public static string DatasetValidationWizard_info_boolean_sourceexpression
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_boolean_sourceexpression");
            }
        }
        
        
        public static string DatasetValidationWizard_info_Create_proper_rule
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_Create_proper_rule");
            }
        }
        
        
        public static string DatasetValidationWizard_info_empty_maxValue
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_empty_maxValue");
            }
        }
        
        
        public static string DatasetValidationWizard_info_empty_minValue
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_empty_minValue");
            }
        }
        
        
        public static string DatasetValidationWizard_info_empty_NewValue
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_empty_NewValue");
            }
        }
        
        
        public static string DatasetValidationWizard_info_empty_numericValue
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_empty_numericValue");
            }
        }
        
        
        public static string DatasetValidationWizard_info_incorrect_CSVFilePath
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_incorrect_CSVFilePath");
            }
        }
        
        
        public static string DatasetValidationWizard_info_incorrect_maxValue
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_incorrect_maxValue");
            }
        }
        
        
        public static string DatasetValidationWizard_info_incorrect_minValue
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_incorrect_minValue");
            }
        }
        
        
        public static string DatasetValidationWizard_info_incorrect_NewValue
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_incorrect_NewValue");
            }
        }
        
        
        public static string DatasetValidationWizard_info_incorrect_ValueExpression
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_incorrect_ValueExpression");
            }
        }
        
        
        public static string DatasetValidationWizard_info_invalid_expression_type
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_invalid_expression_type");
            }
        }
        
        
        public static string DatasetValidationWizard_info_invalid_sourceexpression
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_invalid_sourceexpression");
            }
        }
        
        
        public static string DatasetValidationWizard_info_select_Action
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_select_Action");
            }
        }
        
        
        public static string DatasetValidationWizard_info_select_Column_To_Update
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_select_Column_To_Update");
            }
        }
        
        
        public static string DatasetValidationWizard_info_validation_rule_already_present
        {
            get
            {
                return GetResource("DatasetValidationWizard_info_validation_rule_already_present");
            }
        }
        
        
        public static string DataSetWorkSheet_info_delete_dataSet
        {
            get
            {
                return GetResource("DataSetWorkSheet_info_delete_dataSet");
            }
        }
        
        
        public static string DataSetWorkSheet_info_want_to_create_a_new_dataset
        {
            get
            {
                return GetResource("DataSetWorkSheet_info_want_to_create_a_new_dataset");
            }
        }
        
        
        public static string DataSetWorkSheetUC_info_delete_dataSets
        {
            get
            {
                return GetResource("DataSetWorkSheetUC_info_delete_dataSets");
            }
        }
        
        
        public static string DataSetWorkSheetUC_info_referenced_dataset
        {
            get
            {
                return GetResource("DataSetWorkSheetUC_info_referenced_dataset");
            }
        }
        
        
        public static string DataSetWorkSheetUC_info_used_dataset
        {
            get
            {
                return GetResource("DataSetWorkSheetUC_info_used_dataset");
            }
        }
        
        
        public static string DimensionalViewData_info_WantTo_Use_sharedColumn
        {
            get
            {
                return GetResource("DimensionalViewData_info_WantTo_Use_sharedColumn");
            }
        }
        
        
        public static string DimensionBrowserUC_info_add_DimTable_inView
        {
            get
            {
                return GetResource("DimensionBrowserUC_info_add_DimTable_inView");
            }
        }
        
        
        /// <summary>
        /// The double underscore is part of the key. Collapsing it to one underscore here or in the
        /// resources would break the match, and TabularViewUC__err_refresh below uses the same
        /// form.
        /// </summary>
        public static string DimensionTableNewUC__err_refresh
        {
            get
            {
                return GetResource("DimensionTableNewUC__err_refresh");
            }
        }
        
        
        public static string TabularViewUC__err_refresh
        {
            get
            {
                return GetResource("TabularViewUC__err_refresh");
            }
        }
        
        
        public static string DimensionTableNewUC_Edit_ungrouped_date_field
        {
            get
            {
                return GetResource("DimensionTableNewUC_Edit_ungrouped_date_field");
            }
        }
        
        
        public static string DimensionTableNewUC_info_drop_column_in_multipleDatasetsView
        {
            get
            {
                return GetResource("DimensionTableNewUC_info_drop_column_in_multipleDatasetsView");
            }
        }
        
        
        public static string DimensionTableNewUC_info_No_shared_drop_column_left
        {
            get
            {
                return GetResource("DimensionTableNewUC_info_No_shared_drop_column_left");
            }
        }
        
        
        public static string DimensionTableNewUC_info_No_shared_drop_column_left_Replace
        {
            get
            {
                return GetResource("DimensionTableNewUC_info_No_shared_drop_column_left_Replace");
            }
        }
        
        
        public static string DimensionTableNewUC_info_select_values
        {
            get
            {
                return GetResource("DimensionTableNewUC_info_select_values");
            }
        }
        
        
        public static string DimensionTreeUC_info_already_exist_group
        {
            get
            {
                return GetResource("DimensionTreeUC_info_already_exist_group");
            }
        }
        
        
        public static string DimensionTreeUC_info_Delete_field
        {
            get
            {
                return GetResource("DimensionTreeUC_info_Delete_field");
            }
        }
        
        
        public static string DimensionTreeUC_info_Delete_hierarchy
        {
            get
            {
                return GetResource("DimensionTreeUC_info_Delete_hierarchy");
            }
        }
        
        
        public static string DimensionTreeUC_info_Delete_referenced_field
        {
            get
            {
                return GetResource("DimensionTreeUC_info_Delete_referenced_field");
            }
        }
        
        
        public static string DomainColumnList_info_Delete_Domain_Column
        {
            get
            {
                return GetResource("DomainColumnList_info_Delete_Domain_Column");
            }
        }
        
        
        public static string DomainColumns_Datatype_Change
        {
            get
            {
                return GetResource("DomainColumns_Datatype_Change");
            }
        }
        
        
        public static string DropColumnUC_FiledOnColor
        {
            get
            {
                return GetResource("DropColumnUC_FiledOnColor");
            }
        }
        
        
        public static string EditInputBox_info_Edit_Value_Name
        {
            get
            {
                return GetResource("EditInputBox_info_Edit_Value_Name");
            }
        }
        
        
        public static string EditInputBox_info_valid_Date_value
        {
            get
            {
                return GetResource("EditInputBox_info_valid_Date_value");
            }
        }
        
        
        public static string EditInputBox_info_valid_Numeric_value
        {
            get
            {
                return GetResource("EditInputBox_info_valid_Numeric_value");
            }
        }
        
        
        public static string Enter_Valid_Filter_Expression
        {
            get
            {
                return GetResource("Enter_Valid_Filter_Expression");
            }
        }
        
        
        /// <summary>
        /// The ExcelDataSetConfig_ getters come in pairs: a key and the same key with "_header".
        /// Each half is looked up on its own and either one can be null independently.
        /// </summary>
        public static string ExcelDataSetConfig_err_blank_workbook
        {
            get
            {
                return GetResource("ExcelDataSetConfig_err_blank_workbook");
            }
        }
        
        
        /// <summary>
        /// Separate lookup from ExcelDataSetConfig_err_blank_workbook. If only the unsuffixed entry
        /// exists, this getter returns null.
        /// </summary>
        public static string ExcelDataSetConfig_err_blank_workbook_header
        {
            get
            {
                return GetResource("ExcelDataSetConfig_err_blank_workbook_header");
            }
        }
        
        
        public static string ExcelDataSetConfig_err_editstep_file_doesnotexist
        {
            get
            {
                return GetResource("ExcelDataSetConfig_err_editstep_file_doesnotexist");
            }
        }
        
        
        public static string ExcelDataSetConfig_err_empty_sheet
        {
            get
            {
                return GetResource("ExcelDataSetConfig_err_empty_sheet");
            }
        }
        
        
        public static string ExcelDataSetConfig_err_empty_sheet_header
        {
            get
            {
                return GetResource("ExcelDataSetConfig_err_empty_sheet_header");
            }
        }
        
        
        public static string ExcelDataSetConfig_err_incorrect_filepath
        {
            get
            {
                return GetResource("ExcelDataSetConfig_err_incorrect_filepath");
            }
        }
        
        
        public static string ExcelDataSetConfig_info_correct_password
        {
            get
            {
                return GetResource("ExcelDataSetConfig_info_correct_password");
            }
        }
        
        
        public static string ExcelDataSetConfig_info_empty_columns
        {
            get
            {
                return GetResource("ExcelDataSetConfig_info_empty_columns");
            }
        }
        
        
        public static string ExcelDataSetConfig_info_empty_columns_header
        {
            get
            {
                return GetResource("ExcelDataSetConfig_info_empty_columns_header");
            }
        }
        
        
        public static string ExcelDataSetConfig_info_incorrect_password
        {
            get
            {
                return GetResource("ExcelDataSetConfig_info_incorrect_password");
            }
        }
        
        
        public static string ExcelDataSetConfigUC_info_excel_sheet_not_found
        {
            get
            {
                return GetResource("ExcelDataSetConfigUC_info_excel_sheet_not_found");
            }
        }
        
        
        /// <summary>
        /// Another key-and-"_header" pair. Both reads go through the same manager and culture, but
        /// through separate entries.
        /// </summary>
        public static string ExcelFileHandler_info_same_column_name
        {
            get
            {
                return GetResource("ExcelFileHandler_info_same_column_name");
            }
        }
        
        
        public static string ExcelFileHandler_info_same_column_name_header
        {
            get
            {
                return GetResource("ExcelFileHandler_info_same_column_name_header");
            }
        }
        
        
        public static string ExpressionEditor_err_calculated_value
        {
            get
            {
                return GetResource("ExpressionEditor_err_calculated_value");
            }
        }
        
        
        public static string ExpressionEditor_info_duplicate_column_name
        {
            get
            {
                return GetResource("ExpressionEditor_info_duplicate_column_name");
            }
        }
        
        
        public static string ExpressionEditor_info_empty_column_name
        {
            get
            {
                return GetResource("ExpressionEditor_info_empty_column_name");
            }
        }
        
        
        public static string Filter_DataSet_StatusMessage
        {
            get
            {
                return GetResource("Filter_DataSet_StatusMessage");
            }
        }
        
        
        /// <summary>
        /// The FilterDialogNumeric_info_ keys are read exactly as written, including "blanck" in
        /// the key below. The resource entries must use the same spelling, ignoring only case.
        /// </summary>
        public static string FilterDialogNumeric_info_apply_aggregate_function
        {
            get
            {
                return GetResource("FilterDialogNumeric_info_apply_aggregate_function");
            }
        }
        
        
        public static string FilterDialogNumeric_info_blanck_filter_value
        {
            get
            {
                return GetResource("FilterDialogNumeric_info_blanck_filter_value");
            }
        }
        
        
        public static string FilterDialogNumeric_info_empty_max_value
        {
            get
            {
                return GetResource("FilterDialogNumeric_info_empty_max_value");
            }
        }
        
        
        public static string FilterDialogNumeric_info_empty_min_value
        {
            get
            {
                return GetResource("FilterDialogNumeric_info_empty_min_value");
            }
        }
        
        
        public static string FilterDialogNumeric_info_enter_custom_values
        {
            get
            {
                return GetResource("FilterDialogNumeric_info_enter_custom_values");
            }
        }
        
        
        public static string FilterDialogNumeric_info_LOV_not_present
        {
            get
            {
                return GetResource("FilterDialogNumeric_info_LOV_not_present");
            }
        }
        
        
        public static string FilterDialogNumeric_info_select_item_from_list
        {
            get
            {
                return GetResource("FilterDialogNumeric_info_select_item_from_list");
            }
        }
        
        
        public static string FilterDialogNumeric_info_select_operator
        {
            get
            {
                return GetResource("FilterDialogNumeric_info_select_operator");
            }
        }
        
        
        public static string FilterDialogString_info_add_quick_expression
        {
            get
            {
                return GetResource("FilterDialogString_info_add_quick_expression");
            }
        }
        
        
        public static string FilterDialogString_info_enter_text_in_textbox
        {
            get
            {
                return GetResource("FilterDialogString_info_enter_text_in_textbox");
            }
        }
        
        
        public static string FilterDialogString_info_No_matching_element
        {
            get
            {
                return GetResource("FilterDialogString_info_No_matching_element");
            }
        }
        
        
        public static string FilterDialogString_info_Select_expression_from_list
        {
            get
            {
                return GetResource("FilterDialogString_info_Select_expression_from_list");
            }
        }
        
        
        public static string FilterDialogString_info_Select_item_from_list
        {
            get
            {
                return GetResource("FilterDialogString_info_Select_item_from_list");
            }
        }
        
        
        public static string FilterPaneUC_info_No_filter_apply
        {
            get
            {
                return GetResource("FilterPaneUC_info_No_filter_apply");
            }
        }
        
        
        public static string FilterStepDialog_info_No_filter_for_dataset
        {
            get
            {
                return GetResource("FilterStepDialog_info_No_filter_for_dataset");
            }
        }
        
        
        /// <summary>
        /// The getters return text only. Any limit or value the text mentions is not checked or
        /// supplied by this class.
        /// </summary>
        public static string FilterStepDialog_info_provide_valid_k_value
        {
            get
            {
                return GetResource("FilterStepDialog_info_provide_valid_k_value");
            }
        }
        
        
        public static string FilterStepDialog_info_provide_valid_sample_size
        {
            get
            {
                return GetResource("FilterStepDialog_info_provide_valid_sample_size");
            }
        }
        
        
        public static string FixedSingleCellColumn_empty_columnNmae_Cell_range
        {
            get
            {
                return GetResource("FixedSingleCellColumn_empty_columnNmae_Cell_range");
            }
        }
        
        
        public static string FixedSingleCellColumn_info_single_cell_selection
        {
            get
            {
                return GetResource("FixedSingleCellColumn_info_single_cell_selection");
            }
        }
        
        
        public static string GlobalVariableList_Delete_variables
        {
            get
            {
                return GetResource("GlobalVariableList_Delete_variables");
            }
        }
        
        
        public static string GlobalVariableList_Delete_Referenced_variables
        {
            get
            {
                return GetResource("GlobalVariableList_Delete_Referenced_variables");
            }
        }
        
        
        public static string GlobalVariableList_Edited_variable
        {
            get
            {
                return GetResource("GlobalVariableList_Edited_variable");
            }
        }
        
        
        public static string GroupColumnValuesList_info_select_cell_values
        {
            get
            {
                return GetResource("GroupColumnValuesList_info_select_cell_values");
            }
        }
        
        
        public static string GroupListBox_info_select_group
        {
            get
            {
                return GetResource("GroupListBox_info_select_group");
            }
        }
        
        
        public static string Guardian_info_data_services_connection
        {
            get
            {
                return GetResource("Guardian_info_data_services_connection");
            }
        }
        
        
        /// <summary>
        /// The IDS_ getters below use mostly upper-case keys. Because IgnoreCase is set, an entry
        /// with the same letters in any case still matches.
        /// </summary>
        public static string IDS_ADD_MORE_COLUMNS
        {
            get
            {
                return GetResource("IDS_ADD_MORE_COLUMNS");
            }
        }
        
        
        public static string IDS_CONFIRM_EDIT_VALUE
        {
            get
            {
                return GetResource("IDS_CONFIRM_EDIT_VALUE");
            }
        }
        
        
        public static string IDS_CONFIRM_HIERAR_DELETION
        {
            get
            {
                return GetResource("IDS_CONFIRM_HIERAR_DELETION");
            }
        }
        
        
        public static string IDS_CONFIRM_ROW_DEL
        {
            get
            {
                return GetResource("IDS_CONFIRM_ROW_DEL");
            }
        }
        
        
        public static string IDS_ERR_CELLVALUEGROUP
        {
            get
            {
                return GetResource("IDS_ERR_CELLVALUEGROUP");
            }
        }
        
        
        public static string IDS_ERR_VALUE_GROUP_NAME_EXIST
        {
            get
            {
                return GetResource("IDS_ERR_VALUE_GROUP_NAME_EXIST");
            }
        }
        
        
        public static string IDS_ERROR
        {
            get
            {
                return GetResource("IDS_ERROR");
            }
        }
        
        
        public static string IDS_GROUPNAME_EXIST
        {
            get
            {
                return GetResource("IDS_GROUPNAME_EXIST");
            }
        }
        
        
        /// <summary>
        /// IDS_HiearachyName_EXIST and IDS_HIERARCHY_ADD_TO_EXIST use different spellings of the
        /// same word, so they are not case variants of one key and need separate entries.
        /// </summary>
        public static string IDS_HiearachyName_EXIST
        {
            get
            {
                return GetResource("IDS_HiearachyName_EXIST");
            }
        }
        
        
        public static string IDS_HiearachyName_Blank
        {
            get
            {
                return GetResource("IDS_HiearachyName_Blank");
            }
        }
        
        
        public static string IDS_HIERARCHY_ADD_TO_EXIST
        {
            get
            {
                return GetResource("IDS_HIERARCHY_ADD_TO_EXIST");
            }
        }
        
        
        public static string IDS_HIERARCHY_REMOVE_FROM_EXIST
        {
            get
            {
                return GetResource("IDS_HIERARCHY_REMOVE_FROM_EXIST");
            }
        }
        
        
        public static string IDS_NAME
        {
            get
            {
                return GetResource("IDS_NAME");
            }
        }
        
        
        public static string IDS_REMOVE_GROUP
        {
            get
            {
                return GetResource("IDS_REMOVE_GROUP");
            }
        }
        
        
        public static string IDS_ROW_DEL_MSG
        {
            get
            {
                return GetResource("IDS_ROW_DEL_MSG");
            }
        }
        
        
        /// <summary>
        /// The IDS_TITAL_ keys below are matched as spelled. Changing the spelling on only one
        /// side, here or in the resources, makes the getter return null.
        /// </summary>
        public static string IDS_TITAL_ADDTO_CELLVALUEGROUP
        {
            get
            {
                return GetResource("IDS_TITAL_ADDTO_CELLVALUEGROUP");
            }
        }
        
        
        public static string IDS_TITAL_CELLVALUEGROUP
        {
            get
            {
                return GetResource("IDS_TITAL_CELLVALUEGROUP");
            }
        }
        
        
        public static string IDS_TITAL_CREATE_HIERARCHY
        {
            get
            {
                return GetResource("IDS_TITAL_CREATE_HIERARCHY");
            }
        }
        
        
        public static string IDS_TITAL_EDIT_HIERARCHY
        {
            get
            {
                return GetResource("IDS_TITAL_EDIT_HIERARCHY");
            }
        }
        
        
        public static string IDS_TITAL_RENAME_HIERARCHY
        {
            get
            {
                return GetResource("IDS_TITAL_RENAME_HIERARCHY");
            }
        }
        
        
        public static string IDS_VALUE_CHG_MSG
        {
            get
            {
                return GetResource("IDS_VALUE_CHG_MSG");
            }
        }
        
        
        public static string DimensionTableNewUC_info_Edit_values
        {
            get
            {
                return GetResource("DimensionTableNewUC_info_Edit_values");
            }
        }
        
        
        public static string Invalid_Operation
        {
            get
            {
                return GetResource("Invalid_Operation");
            }
        }
        
        
        /// <summary>
        /// The MainMirandaConsole_ getters below are all plain lookups. Each one goes through
        /// GetResource, with no per-group handling.
        /// </summary>
        public static string MainMirandaConsole_err_add_datasetfact
        {
            get
            {
                return GetResource("MainMirandaConsole_err_add_datasetfact");
            }
        }
        
        
        public static string MainMirandaConsole_err_chart_view
        {
            get
            {
                return GetResource("MainMirandaConsole_err_chart_view");
            }
        }
        
        
        public static string MainMirandaConsole_err_dashboard_view
        {
            get
            {
                return GetResource("MainMirandaConsole_err_dashboard_view");
            }
        }
        
        
        public static string MainMirandaConsole_err_close_app
        {
            get
            {
                return GetResource("MainMirandaConsole_err_close_app");
            }
        }
        
        
        public static string MainMirandaConsole_err_create_workbook
        {
            get
            {
                return GetResource("MainMirandaConsole_err_create_workbook");
            }
        }
        
        
        public static string MainMirandaConsole_err_create_storyboard
        {
            get
            {
                return GetResource("MainMirandaConsole_err_create_storyboard");
            }
        }
        
        
        public static string MainMirandaConsole_err_open_storyboard
        {
            get
            {
                return GetResource("MainMirandaConsole_err_open_storyboard");
            }
        }
        
        
        public static string MainMirandaConsole_err_save_storyboard
        {
            get
            {
                return GetResource("MainMirandaConsole_err_save_storyboard");
            }
        }
        
        
        public static string MainMirandaConsole_err_domain_column
        {
            get
            {
                return GetResource("MainMirandaConsole_err_domain_column");
            }
        }
        
        
        public static string MainMirandaConsole_err_open_dimensional_view
        {
            get
            {
                return GetResource("MainMirandaConsole_err_open_dimensional_view");
            }
        }
        
        
        public static string MainMirandaConsole_err_open_tabular_view
        {
            get
            {
                return GetResource("MainMirandaConsole_err_open_tabular_view");
            }
        }
        
        
        public static string MainMirandaConsole_err_open_wizard
        {
            get
            {
                return GetResource("MainMirandaConsole_err_open_wizard");
            }
        }
        
        
        public static string MainMirandaConsole_err_open_workbook
        {
            get
            {
                return GetResource("MainMirandaConsole_err_open_workbook");
            }
        }
        
        
        /// <summary>
        /// Reads a key that keeps the "RALLEREX" token in the middle. Matching ignores case only,
        /// so the token must appear in the resource key exactly as written.
        /// </summary>
        public static string MainMirandaConsole_info_RALLEREX_WB_already_open
        {
            get
            {
                return GetResource("MainMirandaConsole_info_RALLEREX_WB_already_open");
            }
        }
        
        
        public static string MainMirandaConsole_err_open_workbook_unsupported_file
        {
            get
            {
                return GetResource("MainMirandaConsole_err_open_workbook_unsupported_file");
            }
        }
        
        
        public static string MainMirandaConsole_err_refresh
        {
            get
            {
                return GetResource("MainMirandaConsole_err_refresh");
            }
        }
        
        
        /// <summary>
        /// The key is matched as written, so the resource entry must use the same letters
        /// ("loacked").
        /// </summary>
        public static string MainMirandaConsole_err_save_file_loacked
        {
            get
            {
                return GetResource("MainMirandaConsole_err_save_file_loacked");
            }
        }
        
        
        public static string MainMirandaConsole_err_save_workbook
        {
            get
            {
                return GetResource("MainMirandaConsole_err_save_workbook");
            }
        }
        
        
        public static string MainMirandaConsole_err_saveas_workbook
        {
            get
            {
                return GetResource("MainMirandaConsole_err_saveas_workbook");
            }
        }
        
        
        public static string MainMirandaConsole_err_unable_to_print_view
        {
            get
            {
                return GetResource("MainMirandaConsole_err_unable_to_print_view");
            }
        }
        
        
        public static string MainMirandaConsole_err_unable_to_selectDatasheet
        {
            get
            {
                return GetResource("MainMirandaConsole_err_unable_to_selectDatasheet");
            }
        }
        
        
        public static string MainMirandaConsole_err_unable_to_send_data_to_chart_view
        {
            get
            {
                return GetResource("MainMirandaConsole_err_unable_to_send_data_to_chart_view");
            }
        }
        
        
        public static string MainMirandaConsole_err_unable_to_send_data_to_dim_view
        {
            get
            {
                return GetResource("MainMirandaConsole_err_unable_to_send_data_to_dim_view");
            }
        }
        
        
        public static string MainMirandaConsole_err_unable_to_send_data_to_tab_view
        {
            get
            {
                return GetResource("MainMirandaConsole_err_unable_to_send_data_to_tab_view");
            }
        }
        
        
        public static string MainMirandaConsole_err_unable_to_send_data_to_Excel
        {
            get
            {
                return GetResource("MainMirandaConsole_err_unable_to_send_data_to_Excel");
            }
        }
        
        
        public static string MainMirandaConsole_err_validate_refresh_steps
        {
            get
            {
                return GetResource("MainMirandaConsole_err_validate_refresh_steps");
            }
        }
        
        
        public static string MainMirandaConsole_file_not_exist
        {
            get
            {
                return GetResource("MainMirandaConsole_file_not_exist");
            }
        }
        
        
        public static string MainMirandaConsole_info_add_only_one_filterstep
        {
            get
            {
                return GetResource("MainMirandaConsole_info_add_only_one_filterstep");
            }
        }
        
        
        public static string MainMirandaConsole_info_adding_filterstep_need_dataset_refresh
        {
            get
            {
                return GetResource("MainMirandaConsole_info_adding_filterstep_need_dataset_refresh");
            }
        }
        
        
        public static string MainMirandaConsole_info_beta_version_expired
        {
            get
            {
                return GetResource("MainMirandaConsole_info_beta_version_expired");
            }
        }
        
        
        /// <summary>
        /// The MDV_ getters below are separate keys. No lookup here combines the MDV_ strings.
        /// </summary>
        public static string MDV_No_Shared_Columns
        {
            get
            {
                return GetResource("MDV_No_Shared_Columns");
            }
        }
        
        
        public static string MDV_unable_to_replace_dataset
        {
            get
            {
                return GetResource("MDV_unable_to_replace_dataset");
            }
        }
        
        
        public static string MDV_select_required_shared_columns
        {
            get
            {
                return GetResource("MDV_select_required_shared_columns");
            }
        }
        
        
        public static string MDV_unable_to_delete_dataset
        {
            get
            {
                return GetResource("MDV_unable_to_delete_dataset");
            }
        }
        
        
        public static string MDV_Display_grid_inconsistent
        {
            get
            {
                return GetResource("MDV_Display_grid_inconsistent");
            }
        }
        
        
        public static string Merge_DataSet_StatusMessage
        {
            get
            {
                return GetResource("Merge_DataSet_StatusMessage");
            }
        }
        
        
        public static string MergeDatasetFactWizard_info_Dataset_does_not_exist
        {
            get
            {
                return GetResource("MergeDatasetFactWizard_info_Dataset_does_not_exist");
            }
        }
        
        
        public static string MergeDatasetFactWizard_info_delete_keycolumn
        {
            get
            {
                return GetResource("MergeDatasetFactWizard_info_delete_keycolumn");
            }
        }
        
        
        public static string MergeDatasetFactWizard_info_last_step_of_merged_column_not_configured
        {
            get
            {
                return GetResource("MergeDatasetFactWizard_info_last_step_of_merged_column_not_configured");
            }
        }
        
        
        public static string MergeDatasetFactWizard_info_mismatch_datatype_of_selected_columns
        {
            get
            {
                return GetResource("MergeDatasetFactWizard_info_mismatch_datatype_of_selected_columns");
            }
        }
        
        
        /// <summary>
        /// Placed among the MergeDatasetFactWizard getters but reading an AddEditDomainColumns_
        /// key. The order of properties in the class has no effect on lookups.
        /// </summary>
        public static string AddEditDomainColumns_err_add_domain_column_blank
        {
            get
            {
                return GetResource("AddEditDomainColumns_err_add_domain_column_blank");
            }
        }
        
        
        public static string DomainColumns_Already_In_Use
        {
            get
            {
                return GetResource("DomainColumns_Already_In_Use");
            }
        }
        
        
        public static string MergeDatasetFactWizard_info_no_column_with_same_nmae_and_datatype
        {
            get
            {
                return GetResource("MergeDatasetFactWizard_info_no_column_with_same_nmae_and_datatype");
            }
        }
        
        
        public static string MergeDatasetFactWizard_info_No_Independent_Dataset_exist
        {
            get
            {
                return GetResource("MergeDatasetFactWizard_info_No_Independent_Dataset_exist");
            }
        }
        
        
        public static string MergeDatasetFactWizard_info_no_same_keycolumns
        {
            get
            {
                return GetResource("MergeDatasetFactWizard_info_no_same_keycolumns");
            }
        }
        
        
        public static string MergeDatasetFactWizard_info_select_dataset_to_merge
        {
            get
            {
                return GetResource("MergeDatasetFactWizard_info_select_dataset_to_merge");
            }
        }
        
        
        public static string MergeDatasetFactWizard_info_select_same_datatype_keycolumn
        {
            get
            {
                return GetResource("MergeDatasetFactWizard_info_select_same_datatype_keycolumn");
            }
        }
        
        
        public static string NamedFilterDatasetListBox_info_filter_name
        {
            get
            {
                return GetResource("NamedFilterDatasetListBox_info_filter_name");
            }
        }
        
        
        public static string NamedFilterDatasetListBox_info_select_dataset
        {
            get
            {
                return GetResource("NamedFilterDatasetListBox_info_select_dataset");
            }
        }
        
        
        /// <summary>
        /// Distinct from PrintChart_InternalError above. The two keys are separate entries even
        /// though the property names share the "PrintChart_" prefix.
        /// </summary>
        public static string PrintChart_publicError
        {
            get
            {
                return GetResource("PrintChart_publicError");
            }
        }
        
        
        public static string Program_info_Application_error
        {
            get
            {
                return GetResource("Program_info_Application_error");
            }
        }
        
        
        public static string QuickCalcNotApplicableInStackChart
        {
            get
            {
                return GetResource("QuickCalcNotApplicableInStackChart");
            }
        }
        
        
        public static string RefrenceLineWindow_info_invalid_input
        {
            get
            {
                return GetResource("RefrenceLineWindow_info_invalid_input");
            }
        }
        
        
        /// <summary>
        /// RefreshDataset and RefreshDatasetViews are separate keys, and the first is not a prefix
        /// lookup of the second. ResourceManager matches whole keys only.
        /// </summary>
        public static string RefreshDataset
        {
            get
            {
                return GetResource("RefreshDataset");
            }
        }
        
        
        public static string RefreshDatasetViews
        {
            get
            {
                return GetResource("RefreshDatasetViews");
            }
        }
        
        
        public static string Dataset_Not_Refresh_SnapShot
        {
            get
            {
                return GetResource("Dataset_Not_Refresh_SnapShot");
            }
        }
        
        
        public static string TaskProgressLogCtrl_info_error
        {
            get
            {
                return GetResource("TaskProgressLogCtrl_info_error");
            }
        }
        
        
        /// <summary>
        /// The ToadProjectForm_ getters below each map to one key of the same name and add nothing
        /// to the text they read.
        /// </summary>
        public static string ToadProjectForm_err_close_tab
        {
            get
            {
                return GetResource("ToadProjectForm_err_close_tab");
            }
        }
        
        
        public static string ToadProjectForm_err_delete_dataset
        {
            get
            {
                return GetResource("ToadProjectForm_err_delete_dataset");
            }
        }
        
        
        public static string ToadProjectForm_err_opening_excel_file
        {
            get
            {
                return GetResource("ToadProjectForm_err_opening_excel_file");
            }
        }
        
        
        public static string ToadProjectForm_error_RenameTabPage
        {
            get
            {
                return GetResource("ToadProjectForm_error_RenameTabPage");
            }
        }
        
        
        public static string ToadProjectForm_info_can_not_add_new_step
        {
            get
            {
                return GetResource("ToadProjectForm_info_can_not_add_new_step");
            }
        }
        
        
        public static string ToadProjectForm_info_deleteView
        {
            get
            {
                return GetResource("ToadProjectForm_info_deleteView");
            }
        }
        
        
        public static string ToadProjectForm_info_max_rename_length
        {
            get
            {
                return GetResource("ToadProjectForm_info_max_rename_length");
            }
        }
        
        
        public static string ToadProjectForm_info_no_column_in_chart_view
        {
            get
            {
                return GetResource("ToadProjectForm_info_no_column_in_chart_view");
            }
        }
        
        
        public static string ToadProjectForm_info_no_column_in_dim_view
        {
            get
            {
                return GetResource("ToadProjectForm_info_no_column_in_dim_view");
            }
        }
        
        
        public static string ToadProjectForm_SendTo_only_CountOfRows_column
        {
            get
            {
                return GetResource("ToadProjectForm_SendTo_only_CountOfRows_column");
            }
        }
        
        
        public static string ToadProjectForm_info_no_column_in_tab_view
        {
            get
            {
                return GetResource("ToadProjectForm_info_no_column_in_tab_view");
            }
        }
        
        
        /// <summary>
        /// The "_forecast" variants below are separate entries from the unsuffixed
        /// ToadProjectForm_info_no_column_in_*_view keys and do not fall back to them.
        /// </summary>
        public static string ToadProjectForm_info_no_column_in_chart_view_forecast
        {
            get
            {
                return GetResource("ToadProjectForm_info_no_column_in_chart_view_forecast");
            }
        }
        
        
        public static string ToadProjectForm_info_no_column_in_dim_view_forecast
        {
            get
            {
                return GetResource("ToadProjectForm_info_no_column_in_dim_view_forecast");
            }
        }
        
        
        public static string ToadProjectForm_info_no_column_in_tab_view_forecast
        {
            get
            {
                return GetResource("ToadProjectForm_info_no_column_in_tab_view_forecast");
            }
        }
        
        
        public static string ToadProjectForm_info_no_filter_in_existing_browser
        {
            get
            {
                return GetResource("ToadProjectForm_info_no_filter_in_existing_browser");
            }
        }
        
        
        public static string ToadProjectForm_info_renameDataViewBlankName
        {
            get
            {
                return GetResource("ToadProjectForm_info_renameDataViewBlankName");
            }
        }
        
        
        public static string ToadProjectForm_info_renameDataViewDuplicateDatasheetName
        {
            get
            {
                return GetResource("ToadProjectForm_info_renameDataViewDuplicateDatasheetName");
            }
        }
        
        
        public static string ToadProjectForm_info_View_newly_created_file
        {
            get
            {
                return GetResource("ToadProjectForm_info_View_newly_created_file");
            }
        }
        
        
        public static string ToadProjectForm_InValidTabPageName
        {
            get
            {
                return GetResource("ToadProjectForm_InValidTabPageName");
            }
        }
        
        
        public static string ToadProjectForm_NoDataForSendToExcel
        {
            get
            {
                return GetResource("ToadProjectForm_NoDataForSendToExcel");
            }
        }
        
        
        /// <summary>
        /// ToadProjectForm_NoDataForSendTo_Server, ToadProjectForm_NoDataForSendTo_Server_from_dim
        /// and ToadProjectForm_NoDataForSendTo are three independent keys, even though one name is
        /// a prefix of the others.
        /// </summary>
        public static string ToadProjectForm_NoDataForSendTo_Server
        {
            get
            {
                return GetResource("ToadProjectForm_NoDataForSendTo_Server");
            }
        }
        
        
        public static string ToadProjectForm_NoDataForSendTo_Server_from_dim
        {
            get
            {
                return GetResource("ToadProjectForm_NoDataForSendTo_Server_from_dim");
            }
        }
        
        
        public static string ToadProjectForm_NoDataForSendTo
        {
            get
            {
                return GetResource("ToadProjectForm_NoDataForSendTo");
            }
        }
        
        
        public static string ToadProjectForm_No_Dim_Table_data_ForSendTo
        {
            get
            {
                return GetResource("ToadProjectForm_No_Dim_Table_data_ForSendTo");
            }
        }
        
        
        public static string ToadProjectForm_View_is_disabled_ForSendTo
        {
            get
            {
                return GetResource("ToadProjectForm_View_is_disabled_ForSendTo");
            }
        }
        
        
        public static string ToadProjectForm_RenameTabPage
        {
            get
            {
                return GetResource("ToadProjectForm_RenameTabPage");
            }
        }
        
        
        public static string View_InvalidColumnDragDrop
        {
            get
            {
                return GetResource("View_InvalidColumnDragDrop");
            }
        }
        
        
        public static string ToadProjectForm_save_changes
        {
            get
            {
                return GetResource("ToadProjectForm_save_changes");
            }
        }
        
        
        public static string Transform_DataSet_StatusMessage
        {
            get
            {
                return GetResource("Transform_DataSet_StatusMessage");
            }
        }
        
        
        public static string Transpose_Select_column_to_transpose
        {
            get
            {
                return GetResource("Transpose_Select_column_to_transpose");
            }
        }
        
        
        public static string TransposeColumn_err_key_value_column_cannot_empty
        {
            get
            {
                return GetResource("TransposeColumn_err_key_value_column_cannot_empty");
            }
        }
        
        
        public static string TransposeColumn_err_key_value_column_same_name
        {
            get
            {
                return GetResource("TransposeColumn_err_key_value_column_same_name");
            }
        }
        
        
        public static string TransposeColumn_info_column_name_exist
        {
            get
            {
                return GetResource("TransposeColumn_info_column_name_exist");
            }
        }
        
        
        /// <summary>
        /// The ValueGroupManagerNumeric_ getters below follow the same one-key-per-property rule as
        /// the rest of the class.
        /// </summary>
        public static string ValueGroupManagerNumeric_err_in_value_grouping
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_err_in_value_grouping");
            }
        }
        
        
        public static string ValueGroupManagerNumeric_info_enter_group_name
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_info_enter_group_name");
            }
        }
        
        
        public static string ValueGroupManagerNumeric_info_no_rows_found
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_info_no_rows_found");
            }
        }
        
        
        public static string ValueGroupManagerNumeric_info_no_values_found
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_info_no_values_found");
            }
        }
        
        
        public static string ValueGroupManagerNumeric_info_remove_group
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_info_remove_group");
            }
        }
        
        
        public static string ValueGroupManagerNumeric_info_select_cell_values_to_add_group
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_info_select_cell_values_to_add_group");
            }
        }
        
        
        public static string ValueGroupManagerNumeric_info_select_operator_to_search
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_info_select_operator_to_search");
            }
        }
        
        
        public static string ValueGroupManagerNumeric_info_select_values_to_add_group
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_info_select_values_to_add_group");
            }
        }
        
        
        public static string ValueGroupManagerNumeric_info_ungroup
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_info_ungroup");
            }
        }
        
        
        public static string ValueGroupManagerNumeric_info_values_already_added_in_existing_group
        {
            get
            {
                return GetResource("ValueGroupManagerNumeric_info_values_already_added_in_existing_group");
            }
        }
        
        
        public static string ValueMappingRuleUC_info_enter_custom_value
        {
            get
            {
                return GetResource("ValueMappingRuleUC_info_enter_custom_value");
            }
        }
        
        
        public static string ValueMappingRuleUC_info_enter_value_for
        {
            get
            {
                return GetResource("ValueMappingRuleUC_info_enter_value_for");
            }
        }
        
        
        public static string ValueMappingRuleUC_info_greatermin_valuethan_max
        {
            get
            {
                return GetResource("ValueMappingRuleUC_info_greatermin_valuethan_max");
            }
        }
        
        
        public static string WorkBook_Ready_StatusMessage
        {
            get
            {
                return GetResource("WorkBook_Ready_StatusMessage");
            }
        }
        
        
        public static string WorkbookCreate_info_dataset_update
        {
            get
            {
                return GetResource("WorkbookCreate_info_dataset_update");
            }
        }
        
        
        public static string WorkbookCreate_info_fact_column_added
        {
            get
            {
                return GetResource("WorkbookCreate_info_fact_column_added");
            }
        }
        
        
        public static string WorkbookCreate_info_fact_column_removed
        {
            get
            {
                return GetResource("WorkbookCreate_info_fact_column_removed");
            }
        }
        
        
        /// <summary>
        /// The key is matched as spelled, "dependancies" included, apart from letter case.
        /// </summary>
        public static string AddEditGlobalVariable_info_Expression_contains_circular_dependancies
        {
            get
            {
                return GetResource("AddEditGlobalVariable_info_Expression_contains_circular_dependancies");
            }
        }
        
        
        public static string Chart_MDV_add_column
        {
            get
            {
                return GetResource("Chart_MDV_add_column");
            }
        }
        
        
        public static string View_Message_Use_FixedJoin
        {
            get
            {
                return GetResource("View_Message_Use_FixedJoin");
            }
        }
        
        
        public static string Chart_drop_Column
        {
            get
            {
                return GetResource("Chart_drop_Column");
            }
        }
        
        
        public static string Chart_required_parameters
        {
            get
            {
                return GetResource("Chart_required_parameters");
            }
        }
        
        
        public static string Chart_pivot_invalid_drop_column
        {
            get
            {
                return GetResource("Chart_pivot_invalid_drop_column");
            }
        }
        
        
        public static string Chart_ScatterPlot_invalid_drop_on_color
        {
            get
            {
                return GetResource("Chart_ScatterPlot_invalid_drop_on_color");
            }
        }
        
        
        public static string Chart_ScatterPlot_invalid_drop_column
        {
            get
            {
                return GetResource("Chart_ScatterPlot_invalid_drop_column");
            }
        }
        
        
        /// <summary>
        /// The "_1" suffix makes this a different key from Chart_pivot_invalid_drop_column. The two
        /// are not versions of one entry.
        /// </summary>
        public static string Chart_pivot_invalid_drop_column_1
        {
            get
            {
                return GetResource("Chart_pivot_invalid_drop_column_1");
            }
        }
        
        
        public static string InvalidaDateTimeFormat
        {
            get
            {
                return GetResource("InvalidaDateTimeFormat");
            }
        }
        
        
        public static string Error_saving_grid_layout
        {
            get
            {
                return GetResource("Error_saving_grid_layout");
            }
        }
        
        
        public static string GroupErrorFetchingInformation
        {
            get
            {
                return GetResource("GroupErrorFetchingInformation");
            }
        }
        
        
        public static string ErrorOpeningViewTab
        {
            get
            {
                return GetResource("ErrorOpeningViewTab");
            }
        }
        
        
        public static string Error_loading_grid_layout
        {
            get
            {
                return GetResource("Error_loading_grid_layout");
            }
        }
        
        
        /// <summary>
        /// Lower-case keys such as this one would also match entries stored in any other case,
        /// because the shared manager ignores case.
        /// </summary>
        public static string unable_to_export_dataset
        {
            get
            {
                return GetResource("unable_to_export_dataset");
            }
        }
        
        
        public static string Invalid_Filter_condition
        {
            get
            {
                return GetResource("Invalid_Filter_condition");
            }
        }
        
        
        public static string Remove_dataset_warning
        {
            get
            {
                return GetResource("Remove_dataset_warning");
            }
        }
        
        
        public static string Incorrect_file_format_csv
        {
            get
            {
                return GetResource("Incorrect_file_format_csv");
            }
        }
        
        
        public static string Incorrect_file_format_excel
        {
            get
            {
                return GetResource("Incorrect_file_format_excel");
            }
        }
        
        
        public static string Excel_wizard_error
        {
            get
            {
                return GetResource("Excel_wizard_error");
            }
        }
        
        
        public static string WorkbookNameExist
        {
            get
            {
                return GetResource("WorkbookNameExist");
            }
        }
        
        
        public static string DimensionTableNewUC_No_shared_column_to_join
        {
            get
            {
                return GetResource("DimensionTableNewUC_No_shared_column_to_join");
            }
        }
        
        
        public static string QuickFilterPaneDateToFromDateError
        {
            get
            {
                return GetResource("QuickFilterPaneDateToFromDateError");
            }
        }
        
        
        public static string ToadProjectForm_UnableToSendToChart
        {
            get
            {
                return GetResource("ToadProjectForm_UnableToSendToChart");
            }
        }
        
        
        public static string ToadProjectForm_UnableToSendToClipboard
        {
            get
            {
                return GetResource("ToadProjectForm_UnableToSendToClipboard");
            }
        }
        
        
        public static string DimensionTableNewUC_Delete_cell_unsuccessful
        {
            get
            {
                return GetResource("DimensionTableNewUC_Delete_cell_unsuccessful");
            }
        }
        
        
        public static string DomainSelection_set_source_expression_properties
        {
            get
            {
                return GetResource("DomainSelection_set_source_expression_properties");
            }
        }
        
        
        public static string FolderUC_name_cannot_be_blank
        {
            get
            {
                return GetResource("FolderUC_name_cannot_be_blank");
            }
        }
        
        
        public static string FolderUC_valid_characters
        {
            get
            {
                return GetResource("FolderUC_valid_characters");
            }
        }
        
        
        /// <summary>
        /// Each getter reads exactly one entry. Related prompts, such as the HUBSourceDataConfigUC_
        /// strings below, are not combined here.
        /// </summary>
        public static string HUBSourceDataConfigUC_Please_select_valid_row
        {
            get
            {
                return GetResource("HUBSourceDataConfigUC_Please_select_valid_row");
            }
        }
        
        
        public static string HUBSourceDataConfigUC_Please_enter_valid_query
        {
            get
            {
                return GetResource("HUBSourceDataConfigUC_Please_enter_valid_query");
            }
        }
        
        
        public static string HUBSourceDataConfigUC_Key_not_configured
        {
            get
            {
                return GetResource("HUBSourceDataConfigUC_Key_not_configured");
            }
        }
        
        
        public static string ODBCDataSetConfigUC_login_failed
        {
            get
            {
                return GetResource("ODBCDataSetConfigUC_login_failed");
            }
        }
        
        
        public static string TeamServerConnectionDialog_PasswordNotMatching
        {
            get
            {
                return GetResource("TeamServerConnectionDialog_PasswordNotMatching");
            }
        }
        
        
        public static string TeamServerConnectionDialog_UserNameValidation
        {
            get
            {
                return GetResource("TeamServerConnectionDialog_UserNameValidation");
            }
        }
        
        
        public static string TeamServerConnectionDialog_ValidEmail
        {
            get
            {
                return GetResource("TeamServerConnectionDialog_ValidEmail");
            }
        }
        
        
        public static string SimpleInputBox_please_enter_value
        {
            get
            {
                return GetResource("SimpleInputBox_please_enter_value");
            }
        }
        
        
        public static string SimpleInputBox_please_enter_Unique_value
        {
            get
            {
                return GetResource("SimpleInputBox_please_enter_Unique_value");
            }
        }
        
        
        public static string QuickCalculations_InvalidExpression
        {
            get
            {
                return GetResource("QuickCalculations_InvalidExpression");
            }
        }
        
        
        /// <summary>
        /// Same lookup path as the other getters: GetResource, then the shared manager and
        /// GetString under the current UI culture.
        /// </summary>
        public static string MainMirandaConsole_InstallMSOutlook
        {
            get
            {
                return GetResource("MainMirandaConsole_InstallMSOutlook");
            }
        }
        
        
        public static string MainMirandaConsole_SaveWBBeforeMailSend
        {
            get
            {
                return GetResource("MainMirandaConsole_SaveWBBeforeMailSend");
            }
        }
        
        
        public static string MainMirandaConsole_SaveWBBeforePublish
        {
            get
            {
                return GetResource("MainMirandaConsole_SaveWBBeforePublish");
            }
        }
        
        
        public static string MainMirandaConsole_UnsavedWB
        {
            get
            {
                return GetResource("MainMirandaConsole_UnsavedWB");
            }
        }
        
        
        public static string MainMirandaConsole_TDPServerUnableToStart
        {
            get
            {
                return GetResource("MainMirandaConsole_TDPServerUnableToStart");
            }
        }
        
        
        public static string MainMirandaConsole_UnableToConnectSelectedICServer
        {
            get
            {
                return GetResource("MainMirandaConsole_UnableToConnectSelectedICServer");
            }
        }
        
        
        public static string MainMirandaConsole_UnableToRefrehCheckErrorLog
        {
            get
            {
                return GetResource("MainMirandaConsole_UnableToRefrehCheckErrorLog");
            }
        }
        
        
        public static string MainMirandaConsole_PublishError
        {
            get
            {
                return GetResource("MainMirandaConsole_PublishError");
            }
        }
        
        
        public static string AddEditDomainColumns_ValueMappingKeyValueNotSame
        {
            get
            {
                return GetResource("AddEditDomainColumns_ValueMappingKeyValueNotSame");
            }
        }
        
        
        public static string BoardBackgroundPublishFrm_NoSlidestoPublish
        {
            get
            {
                return GetResource("BoardBackgroundPublishFrm_NoSlidestoPublish");
            }
        }
        
        
        public static string DatasetValidationWizard_AggFunctionNotAllowedInExpression
        {
            get
            {
                return GetResource("DatasetValidationWizard_AggFunctionNotAllowedInExpression");
            }
        }
        
        
        public static string FilterDialogDate_InvalidBusinessFilterExpression
        {
            get
            {
                return GetResource("FilterDialogDate_InvalidBusinessFilterExpression");
            }
        }
        
        
        public static string MainMirandaConsole_PublishDone
        {
            get
            {
                return GetResource("MainMirandaConsole_PublishDone");
            }
        }
        
        
        public static string DataSetUC_Unable_Change_Column_Name
        {
            get
            {
                return GetResource("DataSetUC_Unable_Change_Column_Name");
            }
        }
        
        
        public static string PublishFolderUC_Folder_Invalid
        {
            get
            {
                return GetResource("PublishFolderUC_Folder_Invalid");
            }
        }
        
        
        public static string PublishFolderUC_error_leading_trailing_space_not_allowed
        {
            get
            {
                return GetResource("PublishFolderUC_error_leading_trailing_space_not_allowed");
            }
        }
        
        
        public static string PublishFolderUC_object_already_exist
        {
            get
            {
                return GetResource("PublishFolderUC_object_already_exist");
            }
        }
        
        
        public static string MultipleLabelDropDownUC_Valid_Tag_Name
        {
            get
            {
                return GetResource("MultipleLabelDropDownUC_Valid_Tag_Name");
            }
        }
        
        
        public static string MultipleLabelDropDownUC_Valid_Tag_Name_Length
        {
            get
            {
                return GetResource("MultipleLabelDropDownUC_Valid_Tag_Name_Length");
            }
        }
        
        
        public static string MainMirandaConsole_Local_PublishDone
        {
            get
            {
                return GetResource("MainMirandaConsole_Local_PublishDone");
            }
        }
        
        
        public static string MainMirandaConsole_Local_PublishError
        {
            get
            {
                return GetResource("MainMirandaConsole_Local_PublishError");
            }
        }
        
        
        /// <summary>
        /// The lower-case "dashboard_" keys below match their entries without regard to case, like
        /// every other key here.
        /// </summary>
        public static string dashboard_container_remove_message
        {
            get
            {
                return GetResource("dashboard_container_remove_message");
            }
        }
        
        
        public static string dashboard_No_view_sharing_message
        {
            get
            {
                return GetResource("dashboard_No_view_sharing_message");
            }
        }
        
        
        public static string Chart_print_pdf_view_error
        {
            get
            {
                return GetResource("Chart_print_pdf_view_error");
            }
        }
        
        
        public static string RemoteServerPublishDlg_UnableToRALLEREXServer
        {
            get
            {
                return GetResource("RemoteServerPublishDlg_UnableToRALLEREXServer");
            }
        }
        
        
        public static string TeamServerConnectionDialog_uname_already_exists
        {
            get
            {
                return GetResource("TeamServerConnectionDialog_uname_already_exists");
            }
        }
        
        
        /// <summary>
        /// Returns only the stored text. This class does not raise or handle any error.
        /// </summary>
        public static string STSDBColumnCacheFull_OOM_Error
        {
            get
            {
                return GetResource("STSDBColumnCacheFull_OOM_Error");
            }
        }
        
        
        public static string Chart_ScatterPlot_invalid_mark_on_shape
        {
            get
            {
                return GetResource("Chart_ScatterPlot_invalid_mark_on_shape");
            }
        }
        
        
        public static string AnalyticalApp_EnableCaseSensitivity
        {
            get
            {
                return GetResource("AnalyticalApp_EnableCaseSensitivity");
            }
        }
        
        
        public static string Storyboard_publish_err_no_connection
        {
            get
            {
                return GetResource("Storyboard_publish_err_no_connection");
            }
        }
        
        
        public static string Exp_Builder_Caption_Calculated
        {
            get
            {
                return GetResource("Exp_Builder_Caption_Calculated");
            }
        }
        
        
        public static string Exp_Builder_Caption_Grid_Calculated
        {
            get
            {
                return GetResource("Exp_Builder_Caption_Grid_Calculated");
            }
        }
        
        
        public static string Local_Publish_Folder_Exists
        {
            get
            {
                return GetResource("Local_Publish_Folder_Exists");
            }
        }
        
        
        /// <summary>
        /// The RALLEREX_ getters below are read through the same shared manager as the earlier
        /// RALLEREX_ ones. Their position in the file has no effect.
        /// </summary>
        public static string RALLEREX_Cannot_Publish
        {
            get
            {
                return GetResource("RALLEREX_Cannot_Publish");
            }
        }
        
        
        public static string RALLEREX_Incompatible_Version
        {
            get
            {
                return GetResource("RALLEREX_Incompatible_Version");
            }
        }
        
        
        public static string RALLEREX_Max_User_Reached
        {
            get
            {
                return GetResource("RALLEREX_Max_User_Reached");
            }
        }
        
        
        public static string RALLEREX_Licensing_Warning_AppName
        {
            get
            {
                return GetResource("RALLEREX_Licensing_Warning_AppName");
            }
        }
        
        
        public static string RALLEREX_No_Server_Configured
        {
            get
            {
                return GetResource("RALLEREX_No_Server_Configured");
            }
        }
        
        
        /// <summary>
        /// The RibbonBtnRefresh_Supertooltip_ getters below are five separate keys, and each must
        /// exist for its own getter to return text.
        /// </summary>
        public static string RibbonBtnRefresh_Supertooltip_on_Datasheet
        {
            get
            {
                return GetResource("RibbonBtnRefresh_Supertooltip_on_Datasheet");
            }
        }
        
        
        public static string RibbonBtnRefresh_Supertooltip_on_views
        {
            get
            {
                return GetResource("RibbonBtnRefresh_Supertooltip_on_views");
            }
        }
        
        
        public static string RibbonBtnRefresh_Supertooltip_on_dashboard
        {
            get
            {
                return GetResource("RibbonBtnRefresh_Supertooltip_on_dashboard");
            }
        }
        
        
        public static string RibbonBtnRefresh_Supertooltip_on_storydashboard
        {
            get
            {
                return GetResource("RibbonBtnRefresh_Supertooltip_on_storydashboard");
            }
        }
        
        
        public static string RibbonBtnRefresh_Supertooltip_on_storydashboard_gallery
        {
            get
            {
                return GetResource("RibbonBtnRefresh_Supertooltip_on_storydashboard_gallery");
            }
        }
        
        
        public static string RibbonBtnAnnotate_Supertooltip_for_specificview
        {
            get
            {
                return GetResource("RibbonBtnAnnotate_Supertooltip_for_specificview");
            }
        }
        
        
        public static string Storyboard_delete_confirmation_popup
        {
            get
            {
                return GetResource("Storyboard_delete_confirmation_popup");
            }
        }
        
        
        public static string Single_Storyboard_delete_confirmation_popup
        {
            get
            {
                return GetResource("Single_Storyboard_delete_confirmation_popup");
            }
        }
        
        
        public static string DatasetJoinSetting_MDV_Selection_issue
        {
            get
            {
                return GetResource("DatasetJoinSetting_MDV_Selection_issue");
            }
        }
        
        
        public static string ToadProjectForm_SendTo_tabularview_confirmation
        {
            get
            {
                return GetResource("ToadProjectForm_SendTo_tabularview_confirmation");
            }
        }
        
        
        public static string dashboard_addcontent_nolegend
        {
            get
            {
                return GetResource("dashboard_addcontent_nolegend");
            }
        }
        
        
        public static string dashboard_container_reached_minimum_size
        {
            get
            {
                return GetResource("dashboard_container_reached_minimum_size");
            }
        }
        
        
        public static string dashboard_layout_error
        {
            get
            {
                return GetResource("dashboard_layout_error");
            }
        }
        
        
        public static string dashboard_fixedlayout_render_error
        {
            get
            {
                return GetResource("dashboard_fixedlayout_render_error");
            }
        }
        
        
        public static string ToadProjectForm_NoDataFor_Sanpshot
        {
            get
            {
                return GetResource("ToadProjectForm_NoDataFor_Sanpshot");
            }
        }
        
        
        public static string dashboard_no_view_available
        {
            get
            {
                return GetResource("dashboard_no_view_available");
            }
        }
        
        
        public static string dashboard_invalid_image_format
        {
            get
            {
                return GetResource("dashboard_invalid_image_format");
            }
        }
        
        
        public static string dashboard_no_special_characters
        {
            get
            {
                return GetResource("dashboard_no_special_characters");
            }
        }
        
        
        public static string dashboard_server_error
        {
            get
            {
                return GetResource("dashboard_server_error");
            }
        }
        
        
        public static string PieChart_replace_measure
        {
            get
            {
                return GetResource("PieChart_replace_measure");
            }
        }
        
        
        public static string PieChart_replace_dim
        {
            get
            {
                return GetResource("PieChart_replace_dim");
            }
        }
        
        
        public static string dashboard_print_not_allowed_fluid_layout
        {
            get
            {
                return GetResource("dashboard_print_not_allowed_fluid_layout");
            }
        }
        
        
        public static string print_fail
        {
            get
            {
                return GetResource("print_fail");
            }
        }
        
        
        public static string dashboard_preview
        {
            get
            {
                return GetResource("dashboard_preview");
            }
        }
        
        
        public static string chart_preview
        {
            get
            {
                return GetResource("chart_preview");
            }
        }
        
        
        public static string dashboard_globalLegend_container_exists
        {
            get
            {
                return GetResource("dashboard_globalLegend_container_exists");
            }
        }
        
        
        /// <summary>
        /// Each getter returns text for the current UI culture only. It does not check any
        /// installed driver or service.
        /// </summary>
        public static string OracleDataSetConfigUC_No_Oracle_Drivers_Found
        {
            get
            {
                return GetResource("OracleDataSetConfigUC_No_Oracle_Drivers_Found");
            }
        }
        
        
        public static string MSAccess_driver_needed
        {
            get
            {
                return GetResource("MSAccess_driver_needed");
            }
        }
        
        
        /// <summary>
        /// Like every getter in the class, it returns the stored text for the current culture
        /// unchanged.
        /// </summary>
        public static string SalesforceDatasetConfig_info_help
        {
            get
            {
                return GetResource("SalesforceDatasetConfig_info_help");
            }
        }
        
        
        public static string SalesforceSSOAuthorizePageUC_Authorization_Error
        {
            get
            {
                return GetResource("SalesforceSSOAuthorizePageUC_Authorization_Error");
            }
        }
        
        
        public static string SalesforceSSOAuthorizePageUC_Invalid_URL_Error
        {
            get
            {
                return GetResource("SalesforceSSOAuthorizePageUC_Invalid_URL_Error");
            }
        }
        
        
        public static string SalesforceSSOAuthorizePageUC_Login_Error
        {
            get
            {
                return GetResource("SalesforceSSOAuthorizePageUC_Login_Error");
            }
        }
        
        
        public static string GoogleAnalyticsDatasetConfig_info_help
        {
            get
            {
                return GetResource("GoogleAnalyticsDatasetConfig_info_help");
            }
        }
        
        
        public static string Salesforce_Hub_No_Sample_Data
        {
            get
            {
                return GetResource("Salesforce_Hub_No_Sample_Data");
            }
        }
        
        
        public static string Salesforce_Hub_Column_Size_Limit
        {
            get
            {
                return GetResource("Salesforce_Hub_Column_Size_Limit");
            }
        }
        
        
        /// <summary>
        /// The property name ends in "blank" but the key it reads ends in "blanck". Renaming the
        /// property does not change the lookup, and the resources must hold the "blanck" key for
        /// this to return text.
        /// </summary>
        public static string DataSetFactConfigWizard_key_column_can_not_be_blank
        {
            get
            {
                // Key for the getter above, which differs in spelling from its property name. A
                // search for the property name among the resource keys will not find the entry.
                return GetResource("DataSetFactConfigWizard_key_column_can_not_be_blanck");
            }
        }
        
        
        public static string MainMirandaConsole_OverwriteWorkbook
        {
            get
            {
                return GetResource("MainMirandaConsole_OverwriteWorkbook");
            }
        }
        
        
        public static string MainMirandaConsole_OverwriteDataset
        {
            get
            {
                return GetResource("MainMirandaConsole_OverwriteDataset");
            }
        }
        
        
        /// <summary>
        /// PublishWorkbook_Cannot_overwrite and PublishDataset_Cannot_overwrite below are separate
        /// entries. Neither getter falls back to the other.
        /// </summary>
        public static string PublishWorkbook_Cannot_overwrite
        {
            get
            {
                return GetResource("PublishWorkbook_Cannot_overwrite");
            }
        }
        
        
        public static string PublishWorkbook_workbook_exist
        {
            get
            {
                return GetResource("PublishWorkbook_workbook_exist");
            }
        }
        
        
        public static string OpenPublishedWb_No_Workbook_found
        {
            get
            {
                return GetResource("OpenPublishedWb_No_Workbook_found");
            }
        }
        
        
        public static string PublishDataset_Cannot_overwrite
        {
            get
            {
                return GetResource("PublishDataset_Cannot_overwrite");
            }
        }
        
        
        public static string SQL_Global_Variable_Not_Supported
        {
            get
            {
                return GetResource("SQL_Global_Variable_Not_Supported");
            }
        }
        
        
        /// <summary>
        /// The key is matched as spelled ("coversion"), and Worrkbook_conversion_cannot below
        /// likewise keeps its spelling. Each entry must match its key letter for letter, ignoring
        /// case.
        /// </summary>
        public static string Workbook_coversion
        {
            get
            {
                return GetResource("Workbook_coversion");
            }
        }
        
        
        public static string Worrkbook_conversion_cannot
        {
            get
            {
                return GetResource("Worrkbook_conversion_cannot");
            }
        }
        
        
        /// <summary>
        /// Last of the string getters. The class ends with the lock object used when the manager is
        /// built.
        /// </summary>
        public static string Newer_RALLEREX_Server
        {
            get
            {
                return GetResource("Newer_RALLEREX_Server");
            }
        }
        /// <summary>
        /// Lock used only while the shared manager is first created. Its static initializer runs
        /// before any static member of Res is used, so it is already set when the ResourceManager
        /// getter locks on it, despite being declared after that getter.
        /// </summary>
        static readonly object _synch = new object();
    }
}

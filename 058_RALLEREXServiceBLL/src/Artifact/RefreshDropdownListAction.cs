/*
 * Re-runs a stored dropdown list's query and saves the new values. Validate loads the entity by
 * key into _list. DoProcess rebuilds ValueList from the query, sorting it by the stored OrderBy,
 * and writes it back. Any failure during the refresh is logged and rethrown as InternalServerError
 * naming the list.
 */
using ToadBIIdentityService;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;
using log4net;
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;

namespace RALLEREXService.BLL.Artifact
{
    public class RefreshDropdownListAction : DropdownListBaseAction
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string _key;

        #region constructor
        [InjectionConstructor]
        public RefreshDropdownListAction(IDropdownListDAL dropdownListDal)
            : base(dropdownListDal)
        {
        }
        #endregion
        #region Public Functions
        public void InitActionParameters(string key)
        {
            _key = key;
        }
        #endregion
        protected override void DoProcess()
        {
            try
            {
                // BuildValueList appends to this list, so it must exist. Any values already on the
                // loaded entity stay ahead of the query results.
                if(_list.ValueList == null)
                {
                    _list.ValueList = new List<string>();
                }
                // Passing null forces BuildValueList into its query branch, whatever values the
                // list was created with.
                if (!this.BuildValueList(null))//build the values again by using db
                {
                    return;
                }
                // Only ID, MaxRows and ValueList carry data; every other field is sent as null.
                DropdownListDal.UpdateDropdownList(new DropdownList
                {
                    ID = _list.ID,
                    Name = null,
                    QueryText = null,
                    DisplayQueryText = null,
                    OrderBy = null,
                    MaxRows = _list.MaxRows,
                    ValueList = _list.ValueList
                });

            }
            catch (Exception ex)
            {
                log.Error(ex);
                // An exception already raised by BuildValueList for a failing query is wrapped
                // again here, so callers see InternalServerError for every failure.
                throw new RALLEREXException("Failed to refresh DropdownList '" + _list.Name + "'. " + ex.Message, HttpStatusCode.InternalServerError);
            }
        }

        protected override bool Validate()
        {
           return RetrieveDropdownList(_key);
        
        }
    }
}

/*
 * Creates a new dropdown list and returns its generated id. InitActionParameters stores the entity
 * and the raw initial values, and shares the entity with the base class through _list. Validate
 * rejects a missing name, a bad order flag, a non-positive row limit, a name already in use, and a
 * list with neither values nor a query. DoProcess builds the value list, assigns a new GUID as the
 * id, inserts the rows, and puts the id into Result as a UTF-8 stream, which DropdownListBLL casts
 * to Stream. InitActionParameters must run before either Validate or DoProcess, because both read
 * _list without a null check.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class CreateDropdownListAction : DropdownListBaseAction
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Raw comma-separated text, which may contain quoted items; when it is blank,
        /// BuildValueList takes the values from the list's query text instead.
        /// </summary>
        private string _initValues;

        #region constructor
        [InjectionConstructor]
        public CreateDropdownListAction(IDropdownListDAL dropdownListDal)
            : base(dropdownListDal)
        {
        }
        #endregion

        #region Public Functions
        public void InitActionParameters(DropdownList entity, string initValues)
        {
            _list = entity;
            _initValues = initValues;
            // BuildValueList appends to ValueList in place, so the list must exist. Any items
            // already on the entity are kept ahead of the parsed values.
            if (_list.ValueList == null)
            {
                _list.ValueList = new List<string>();
            }
        }

        /// <summary>
        /// get all string values build from initValues or query result
        /// </summary>
        /// <returns></returns>
        public List<string> GetValueList()
        {
            return _list.ValueList;
        }

        #endregion
        protected override void DoProcess()
        {
            if (this.BuildValueList(_initValues))
            {
                // The id is set on the entity before the insert, so the stored rows and the
                // returned stream carry the same value.
                string id = Guid.NewGuid().ToString();
                this._list.ID = id;
                // InsertValues either returns true or throws, so Result is set whenever the insert
                // does not throw.
                if (InsertValues(id))
                {
                    this.Result = new MemoryStream(Encoding.UTF8.GetBytes(id));
                }
            }
        }

        protected bool InsertValues(string guid)
        {
            try
            {
                DropdownListDal.InsertValues(guid, _list);
            }
            catch (Exception ex)
            {
                // The list is deleted by its name before the error is raised. If that delete
                // throws, its exception propagates instead of the wrapped one.
                DropdownListDal.DeleteDropdownList(_list.Name);
                throw new RALLEREXException("Failed to create DropdownList object. " + ex.Message, HttpStatusCode.Unauthorized);
            }
            return true;
        }

        protected override bool Validate()
        {
            if (string.IsNullOrWhiteSpace(_list.Name))
            {
                throw new RALLEREXException(string.Format("Required field '{0}' is missing from the DropdownList object.", "name"), HttpStatusCode.BadRequest);
            }
            // OrderBy may be blank, or asc or desc in any letter case. For example "DESC" passes,
            // while "descending" is rejected.
            if(!string.IsNullOrWhiteSpace(_list.OrderBy) && 
                !string.Equals(_list.OrderBy, "asc", StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(_list.OrderBy, "desc", StringComparison.OrdinalIgnoreCase))
            {
                throw new RALLEREXException(string.Format("Parameter of 'order_by' must be asc or desc if not empty."), HttpStatusCode.BadRequest);
            }
            // A null MaxRows skips this check; 0 or any negative value is rejected.
            if(_list.MaxRows != null && (int)_list.MaxRows < 1)
            {
                throw new RALLEREXException(string.Format("Parameter of 'max_rows' must greater than 0."), HttpStatusCode.BadRequest);
            }
            // Names must be unique: if a lookup by the name finds any entity, the request fails.
            if (DropdownListDal.GetDropdownListEntity(_list.Name) != null)
            {
                throw new RALLEREXException(string.Format("There is DropdownList with name '{0}' exists.", _list.Name), HttpStatusCode.BadRequest);
            }
            // At least one source of values is required. When both are given, BuildValueList uses
            // initValues and never runs the query.
            if (string.IsNullOrWhiteSpace(this._initValues) && string.IsNullOrWhiteSpace(this._list.QueryText))
            {
                throw new RALLEREXException("Either initValues or query_text in DropdownList object can not be empty.", HttpStatusCode.BadRequest);
            }
            // A query always needs its display query text as well. Initial values alone need
            // neither.
            if (!string.IsNullOrWhiteSpace(_list.QueryText) && string.IsNullOrWhiteSpace(this._list.DisplayQueryText))
            {
                throw new RALLEREXException("display_query_text can not be empty when query_text is not empty in DropdownList object.", HttpStatusCode.BadRequest);
            }

            return true;
        }
    }
}

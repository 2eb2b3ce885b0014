/*
 * Shared base for the dropdown list actions. It holds the list entity in _list, holds the
 * data-access object, and offers two helpers. RetrieveDropdownList loads an entity by key into
 * _list. BuildValueList fills _list.ValueList either from a literal string of values or from the
 * list's query, then sorts it when OrderBy asks for that. Validate and DoProcess do nothing here,
 * so derived actions override them.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Net;
using System.Globalization;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class DropdownListBaseAction : BaseAction<object>
    {
        /// <summary>
        /// Set by the create action's InitActionParameters or by RetrieveDropdownList. Both helpers
        /// below dereference it without a null check.
        /// </summary>
        protected DropdownList _list;

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected IDropdownListDAL DropdownListDal
        {
            get; set;
        }

        #region constructor
        [InjectionConstructor]
        public DropdownListBaseAction(IDropdownListDAL dropdownListDal)
        {
            DropdownListDal = dropdownListDal;
        }
        #endregion

        #region Protected Functions


        protected bool BuildValueList(string initValues)
        {
            // Values are appended to the existing list object, so callers must create it first.
            List<string> list = _list.ValueList;
            if (!string.IsNullOrWhiteSpace(initValues))
            {
                // Matches one double-quoted or single-quoted item. Group 2 holds the double-quoted
                // text and group 4 the single-quoted text.
                string pattern = @"(""(.*?)"")|('(.*?)')";
                string str = initValues;
                MatchCollection matches = Regex.Matches(str, pattern);

                for (int i = 0; i < matches.Count; i++)
                {
                    // Example: for "a, b",'c',d the quoted pass adds "a, b" and "c", and the later
                    // split adds "d". All quoted items come before unquoted ones whatever their
                    // position, and empty quoted items are skipped.
                    string secondParm = matches[i].Groups[2].Value.Trim();
                    string fourthParm = matches[i].Groups[4].Value.Trim();
                    if (!string.IsNullOrEmpty(secondParm))
                    {
                        list.Add(secondParm);
                    }
                    if (!string.IsNullOrEmpty(fourthParm))
                    {
                        list.Add(fourthParm);
                    }
                }

                // Removing the quoted items first stops commas inside quotes from being split
                // again. In the example above, the remaining text ",,d" yields only "d".
                str = Regex.Replace(str, pattern, "");
                string[] strArray = str.Split(new char[] { ',' });
                foreach (string item in strArray)//save all the value without double quotes
                {
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        list.Add(item.Trim());
                    }
                }
            }
            else
            {
                try
                {
                    // With no literal values, the list's query is run through the data layer. Only
                    // TICDBException is translated here; other exceptions pass through unchanged.
                    list.AddRange(DropdownListDal.GetValueList(_list.QueryText));
                }
                catch (TICDBException ex)
                {
                    throw new RALLEREXException("There is exception when run the query_text: " + ex.Message, HttpStatusCode.Unauthorized);
                }
            }
            // Sorting uses the default string comparer. An OrderBy that is neither asc nor desc
            // leaves the order unchanged. Without OrderBy, ValueList already holds the appended
            // values, because list is the same object.
            if (list.Count > 0 && !string.IsNullOrEmpty(_list.OrderBy))
            {
                if (string.Equals(_list.OrderBy, "asc", System.StringComparison.OrdinalIgnoreCase)) {
                    list = list.OrderBy(x => x).ToList();
                } else if (string.Equals(_list.OrderBy, "desc", StringComparison.OrdinalIgnoreCase)) {
                    list = list.OrderByDescending(x => x).ToList();
                }
                _list.ValueList = list;
            }
            // Always returns true; failures surface only as exceptions.
            return true;
        }

        protected bool RetrieveDropdownList(string key)
        {
            DropdownList r = DropdownListDal.GetDropdownListEntity(key);
            if (r == null)
            {
                // A missing entity throws BadRequest instead of returning false, so callers never
                // receive false from this helper.
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "There is no DropdownList with id/name like '{0}'.", key), HttpStatusCode.BadRequest);
            }
            _list = r;
            return true;
        }

        #endregion

        #region BaseAction's functions
        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
        }
        #endregion
    }
}

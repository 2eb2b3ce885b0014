/*
 * Replaces the parameter list of a view or automation script. Validate checks, in order, the JSON
 * content type, a non-null body, the base action's checks, that no script is running, and that
 * every parameter has a name and type. DoProcess then converts Params to a JSON array and writes
 * each entry through the DAL, choosing view calls or script variable calls by objectType, and
 * records the modification once at the end. Params is parsed with JArray.FromObject in both
 * methods.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class SaveParametersAction : BaseArtifactAction<object>
    {
        /// <summary>
        /// Set by InitActionParameters; Validate rejects a null value before DoProcess reads
        /// Params.
        /// </summary>
        protected ObjectParams objectParams;
        private string contentType;

        [InjectionConstructor]
        public SaveParametersAction(
            IUserContext userContext,
            IArtifactDAL artifactDal
            ) : base(userContext, null, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey, ObjectParams objParams, string contentType)
        {
            InitBaseActionParameters(artifactKey);
            this.objectParams = objParams;
            this.contentType = contentType;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string> { "VIEW", "SCRIPT" };
        }

        protected override void DoProcess()
        {
            //  参数解析
            var parms = JArray.FromObject(objectParams.Params);
            // Case-insensitive. Any type other than VIEW takes the else branch, whose rows are
            // keyed by owner rather than databaseName.
            if (objectType.Equals("VIEW", StringComparison.OrdinalIgnoreCase))
            {
                for (var i = 0; i < parms.Count; i++)
                {
                    // An entry's children are its properties, read by key with JsonUtils. For
                    // example, {"name":"p1","type":"int","value":"5"} yields one view parameter
                    // row and no dropdown link.
                    var item = parms[i].Children();
                    var name = JsonUtils.GetJsonValue(item, "name");
                    var description = JsonUtils.GetJsonValue(item, "description");
                    var type = JsonUtils.GetJsonValue(item, "type");
                    var value = JsonUtils.GetJsonValue(item, "value");


                    HubViewSetParameterEntity hubViewSetParameter = new HubViewSetParameterEntity
                    {
                        DatabaseName = databaseName,
                        ObjectName = objectName,
                        ParamName = name,
                        ParamDesc = description,
                        ParamType = type,
                        ParamValue = value
                    };
                    ArtifactDal.HubViewSetParameter(hubViewSetParameter);

                    // A dropdown link is written in addition to the parameter row only when
                    // dropdown_list_id is non-empty. It repeats the same name, description, type
                    // and value.
                    var dropdownListId = JsonUtils.GetJsonValue(item, "dropdown_list_id");
                    if (!string.IsNullOrEmpty(dropdownListId))
                    {
                        //插入下拉列表
                        HubDropdownListLinkEntity hubDropdownListLink = new HubDropdownListLinkEntity
                        {
                            DatabaseName = databaseName,
                            ObjectName = objectName,
                            ParamName = name,
                            ParamDesc = description,
                            ParamType = type,
                            ParamValue = value,
                            DropdownListId = dropdownListId
                        };
                        ArtifactDal.HubDropdownListLink(hubDropdownListLink);
                    }
                }
            }
            else
            {
                for (var i = 0; i < parms.Count; i++)
                {
                    var item = parms[i].Children();
                    var name = JsonUtils.GetJsonValue(item, "name");
                    var description = JsonUtils.GetJsonValue(item, "description");
                    var type = JsonUtils.GetJsonValue(item, "type");
                    var value = JsonUtils.GetJsonValue(item, "value");

                    ToadAutoAddVariableEntity toadAutoAddVariable = new ToadAutoAddVariableEntity
                    {
                        Owner = owner,
                        ObjectName = objectName,
                        ParamName = name,
                        ParamDesc = description,
                        ParamType = type,
                        ParamValue = value
                    };
                    ArtifactDal.ToadAutoAddVariable(toadAutoAddVariable);
                }
            }
            // Runs once after the loop, even when Params is empty.
            ArtifactDal.UpdateModifiedInfomation(databaseName, objectName);
        }

        protected override bool Validate()
        {
            //  更新必须使用 Json 格式
            if (!Utils.VerifyContentType(contentType, "application/json"))
            {
                throw new RALLEREXException(
                    "Request ContentType must be 'application/json'",
                    HttpStatusCode.BadRequest);
            }
            //  此 API 属于全量更新操作， body 不能为空
            if (objectParams == null)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }

            // Base validation runs only after the request-shape checks, so a bad content type or
            // an empty body is reported before any artifact check.
            if (!base.Validate())
            {
                return false;
            }

            //  鉴于这是个更新操作，当脚本在运行中时，不允许更新
            if (this.IsScriptRunning)
            {
                // IsScriptRunning is an inherited property; a running script gives 403 rather than
                // 400.
                throw new RALLEREXException("Automation script is running", HttpStatusCode.Forbidden);
            }

            //  参数解析
            var parms = JArray.FromObject(objectParams.Params);
            // Only name and type are required here; description and value may be missing.
            for (var i = 0; i < parms.Count; i++)
            {
                var item = parms[i].Children();
                var name = JsonUtils.GetJsonValue(item, "name");
                var type = JsonUtils.GetJsonValue(item, "type");
                
                // IsRequestParameterNotNull throws a 400 itself for an empty or whitespace value,
                // so validation stops at the first bad parameter.
                if (!IsRequestParameterNotNull(name) || !IsRequestParameterNotNull(type))
                {
                    throw new RALLEREXException("The Name or Type can NOT be empty.", HttpStatusCode.Forbidden);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true or throws; it never returns false. Whitespace-only input counts as missing.
        /// </summary>
        private static bool IsRequestParameterNotNull(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new RALLEREXException(
                    string.Format("Request parameter '{0}' must be specified", name),
                    HttpStatusCode.BadRequest);
            }
            return true;
        }
    }
}

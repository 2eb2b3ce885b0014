/*
 * Exposes JSON endpoints for a user's folder tree: move, create, drop, rename, update properties,
 * and read one folder or the whole structure. Each delegates to FolderRepository with the caller's
 * Credential. Only MoveFolder handles an error itself, turning a conflict into a readable message;
 * other failures propagate out of the actions.
 */
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using log4net;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Util;

namespace RALLEREX.Web.Controllers
{
    public class FolderController : BaseController
    {
        private static readonly ILog log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private FolderRepository _folderRepository = new FolderRepository();

        [HttpPost]
        public JsonResult MoveFolder([FromBody] [Bind("")] MoveFolderParam param)
        {
            try
            {
                _folderRepository.MoveFolder(param.Folder, param.TargetFolder, Credential);
            }
            catch (CustomException ex)
            {
                // A Conflict status means the target already holds a folder with that name; any
                // other CustomException is rethrown.
                if (ex.StatusCode == HttpStatusCode.Conflict)
                {
                    // For Folder "a/reports" and TargetFolder "x/y/reports", folderName is
                    // "reports" and folderPath is the target text before its last occurrence,
                    // "x/y/". The message then reads "... in folder '/x/y/'".
                    var folderName = param.Folder.Substring(param.Folder.LastIndexOf('/') + 1);
                    var folderPath = param.TargetFolder.Substring(0, param.TargetFolder.LastIndexOf(folderName));
                    return Json(new
                    {
                        Success = false,
                        ErrorMessage = $"A folder named '{folderName}' already exists in folder '/{folderPath}'."
                    });
                }

                throw ex;
            }

            return Json(new {Success = true});
        }

        [HttpPost]
        public JsonResult CreateFolder([FromBody] [Bind("")] CreateFolderParam folder)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.CreateFolder", UserName);
            // folders_data arrives as a JSON string inside the body, so it is deserialized here
            // into the list of folder details.
            var folderDatas = JsonConvert.DeserializeObject<List<RALLEREXFolder>>(folder.folders_data);
            _folderRepository.CreateFolder(folder.Folders, folderDatas, Credential);
            // The folder is read back after creation so the response carries what the repository
            // stored rather than the request values.
            var rallerexFolder = _folderRepository.GetFolder(folder.Folders, Credential);
            return Json(new {Success = true, Folder = rallerexFolder});
        }

        [HttpGet]
        public ActionResult GetCreationType()
        {
            var type = _folderRepository.GetFolderCreationType(Credential);
            return Json(new {Success = true, Type = type});
        }

        [HttpPost]
        public JsonResult DropFolder([FromBody] [Bind("")] DropFolderParam param)
        {
            _folderRepository.DropFolder(param.Folder, Credential);
            return Json(new {Success = true});
        }

        [HttpPost]
        public JsonResult UpdateFolderProperties([FromBody] [Bind("")] RALLEREXFolder folder)
        {
            _folderRepository.UpdateFolderProperties(folder, Credential);
            return Json(new {Success = true});
        }

        [HttpGet]
        public JsonResult GetSingleFolder(int folderId)
        {
            // The repository takes the id as a string, so the bound int is converted; a missing
            // query value binds as 0.
            var folder = _folderRepository.GetSingleFolder(folderId.ToString(), Credential);
            return Json(new {Success = true, Folder = folder});
        }

        [HttpGet]
        public ActionResult GetAllFoldersOfUser()
        {
            var folder = _folderRepository.GetFolderStructure(Credential);
            return Json(new {Structure = folder});
        }

        [HttpPost]
        public JsonResult RenameFolder([FromBody] [Bind("")] RenameFolderParam param)
        {
            _folderRepository.RenameFolder(param.FolderId, param.FolderName, Credential);
            return Json(new {Success = true});
        }

        /// <summary>
        /// JsonProperty maps the snake_case body fields folder_id and folder_name onto these
        /// properties.
        /// </summary>
        public class RenameFolderParam
        {
            [JsonProperty("folder_id")]
            public string FolderId { get; set; }
            [JsonProperty("folder_name")]
            public string FolderName { get; set; }
        }
    }

    public class MoveFolderParam
    {
        public string Folder { get; set; }
        public string TargetFolder { get; set; }
    }

    public class CreateFolderParam
    {
        public string[] Folders { get; set; }
        /// <summary>
        /// Holds JSON text rather than objects; its snake_case name matches the request field
        /// directly.
        /// </summary>
        public string folders_data { get; set; }
    }

    public class DropFolderParam
    {
        public string Folder { get; set; }
    }
}

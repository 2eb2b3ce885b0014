/*
 * Returns the folder creation type that the DAL reports for the user; the action takes no
 * parameters, so Validate always passes.
 */
using RALLEREXService.Entity.Folder;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Folder
{
    public class GetFolderCreationTypeAction : BaseAction<FolderCreationType>
    {
        private IFolderDAL FolderDal { get; set; }

        [InjectionConstructor]
        public GetFolderCreationTypeAction(IFolderDAL folderDal)
        {
            FolderDal = folderDal;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            Result = FolderDal.GetUserOfFolderCreationType();
        }
    }
}

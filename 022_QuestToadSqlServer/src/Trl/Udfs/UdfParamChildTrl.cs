/*
 * A UDF parameter node. An output parameter is treated as the function's return value, with
 * ReturnValue direction and the output icon; any other parameter is Input with the input icon. Its
 * description is the localized direction label.
 */
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.Trl;
using Global = Quest.Toad.Util.Global;
using IConnection = Quest.Toad.Db.IConnection;

namespace Quest.Toad.SqlServer.Trl.Udfs
{
    sealed internal class UdfParamChildTrl : ParameterChildTrl
    {
        public UdfParamChildTrl(string location, IConnection connection, ChildParam param)
            : base(location, connection, param, param.IsOutput ? ParameterDirection.ReturnValue : ParameterDirection.Input)
        {
            // The icon index is the base parameter image plus the NO_OVERLAY offset.
            ImageIndex = param.IsOutput ?
                         (int)SqlServer.Common.ImageIndex.OUTPARAMETER + (int)SqlServer.Common.ImageIndex.NO_OVERLAY :
                         (int)SqlServer.Common.ImageIndex.INPARAMETER + (int)SqlServer.Common.ImageIndex.NO_OVERLAY;
        }
        public override string Description
        {
            get
            {
                switch (Direction)
                {
                    case ParameterDirection.Input:
                        return Global.GetString("Input");
                    case ParameterDirection.ReturnValue: //in Sql Server Return Value is output from UDF
                        return Global.GetString("Return value");
                    // Any direction other than Input or ReturnValue gets an empty description.
                    default:
                        return string.Empty;

                }
            }
        }
    }
}

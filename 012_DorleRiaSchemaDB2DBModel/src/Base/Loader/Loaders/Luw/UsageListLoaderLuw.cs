/*
 * Loads DB2 LUW usage lists from SYSCAT.USAGELISTS, for servers that IsBetween accepts against
 * Version10. Each row becomes a CNS2UsageList node under its schema. The node gets a target object
 * id built from the object schema, the object name and a type code, plus the size, full-list and
 * auto-start settings.
 */
using System;
using System.Data;
using PlInterfaces = DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
    class UsageListLoaderLuw : AbstractLoaderLuw
    {
        public override CNS2Loader.QueryInd[] Keys => new CNS2Loader.QueryInd[] {
            CNS2Loader.QueryInd.UsageLists,
        };

        public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, PlInterfaces.ICNSVersion version)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.UsageLists:
                    return IsBetween(version, Version10, null) ? new CNS2Loader.QueryParms(key,
@"
SELECT
    usagelistname, sysibm.rtrim(usagelistschema) AS usagelistschema,
    sysibm.rtrim(objectschema) AS objectschema, objectname, objecttype,
    status, maxlistsize, whenfull, autostart, activeduration, remarks

FROM syscat.usagelists
WHERE 1=1
--#>ClauseExtension
  AND usagelistschema = {0}
--#<ClauseExtension
FOR FETCH ONLY WITH UR", SchemaName) : null;

                default:
                    throw QueryNotSupported();
            }
        }

        public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.UsageLists:
                    return new ExtractRecord(UsageListsExtractor);
                default:
                    throw QueryNotSupported();
            }
        }

        private void UsageListsExtractor(IDataRecord row)
        {
            PlInterfaces.NodeId ulId = PlInterfaces.NodeId.Create(
                Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["USAGELISTSCHEMA"]), PlInterfaces.SQLObject.Schema,
                Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["USAGELISTNAME"]), PlInterfaces.SQLObject.UsageList);

            CNS2UsageList ul = (CNS2UsageList)DB.CreateAddNode(ulId);
            // OBJECTTYPE 'I' maps to Index and 'T' maps to Table. Any other first letter leaves
            // the enum's default value 0, and the target id is still built with that value.
            PlInterfaces.SQLObject targetType = 0;
            switch (((string)row["OBJECTTYPE"])[0])
            {
                case 'I':
                    targetType = PlInterfaces.SQLObject.Index;
                    break;
                case 'T':
                    targetType = PlInterfaces.SQLObject.Table;
                    break;
            }
            // The target id is the object schema plus the object name, typed with the kind chosen
            // above.
            ul.TargetObject = PlInterfaces.NodeId.Create(
                Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["OBJECTSCHEMA"]), PlInterfaces.SQLObject.Schema,
                Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["OBJECTNAME"]), targetType);

            // MAXLISTSIZE is unboxed directly, so it must arrive as a 32-bit int.
            ul.MaxListSize = (int)row["MAXLISTSIZE"];
            // Example: WHENFULL 'D' sets WhenFullDeactivate to true, and any other first character
            // sets it to false. AUTOSTART 'Y' sets OnStartActive the same way.
            ul.WhenFullDeactivate = ((string)row["WHENFULL"])[0] == 'D';
            ul.OnStartActive = ((string)row["AUTOSTART"])[0] == 'Y';
            ul.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
        }
    }
}

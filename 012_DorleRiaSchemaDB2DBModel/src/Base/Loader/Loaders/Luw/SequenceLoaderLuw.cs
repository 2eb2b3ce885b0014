/*
 * Loads DB2 LUW sequences of a schema into the database model. GetQuery returns the catalog SQL
 * for the single Sequences key, and GetExtractor returns the method that maps each row to a
 * CNS2Sequence_UDB node, filling bounds, cache, flags, data type and comments.
 */
using System;
using System.Data;
using PlInterfaces = DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
    class SequenceLoaderLuw : AbstractLoaderLuw
    {
        public override CNS2Loader.QueryInd[] Keys => new CNS2Loader.QueryInd[] {
            CNS2Loader.QueryInd.Sequences,
        };

        public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, PlInterfaces.ICNSVersion version)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.Sequences:
                    // CHAR(value,'.') turns the decimal start, increment and bounds into text with
                    // '.' as separator, and SeqDecStr then reads that text. Rows with SEQTYPE 'A'
                    // are excluded. The datatypes join matches on type id alone, and TYPEISSYSTEM
                    // is 1 only for metatype 'S'.
                    return new CNS2Loader.QueryParms(key,
@"SELECT sysibm.rtrim(se.seqschema)seqschema, se.seqname, se.definer, se.owner, se.seqid,
  char( se.increment,'.' ) AS increment,
  char( se.start,'.' ) AS start,
  char( se.maxvalue,'.' ) AS maxvalue,
  char( se.minvalue,'.' ) AS minvalue,
  se.cycle, se.cache, se.order, se.datatypeid, se.precision, se.origin, c.remarks, SYSIBM.RTRIM(dt.typeschema) as typeschema, dt.typename,
--#>v97part  
  dt.typemodulename,
--#<v97part
  CASE WHEN dt.metatype = 'S' THEN 1 ELSE 0 END AS typeissystem, dt.sourcetypeid

FROM sysIBM.syssequences se
LEFT OUTER JOIN syscat.datatypes dt ON dt.typeid = se.datatypeid 
LEFT OUTER JOIN sysIBM.SYSCOMMENTS c ON se.SEQID = c.OBJECTID 
--#>v9part
and c.OBJECTTYPE = 'Q' 
--#<v9part
WHERE se.seqtype<>'A'
--#>SystemObjects
  AND se.seqtype = 'S'
--#<SystemObjects
--#>ClauseExtension
  AND se.seqschema = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR"
                    , SchemaName);

                default:
                    throw QueryNotSupported();
            }
        }

        public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.Sequences:
                    return new ExtractRecord(SequencesExtractor);
                default:
                    throw QueryNotSupported();
            }
        }

        private void SequencesExtractor(IDataRecord row)
        {
            PlInterfaces.NodeId seqId = PlInterfaces.NodeId.Create(
                Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["SEQSCHEMA"]), PlInterfaces.SQLObject.Schema,
                Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["SEQNAME"]), PlInterfaces.SQLObject.SequenceLuw);

            CNS2Sequence_UDB seq = (CNS2Sequence_UDB)DB.CreateAddNode(seqId);
            seq.Start = CNS2Loader.SeqDecStr(row["START"]);
            seq.Increment = CNS2Loader.SeqDecStr(row["INCREMENT"]);
            seq.Cache = Convert.ToInt32(row["CACHE"]);
            seq.MinValue = CNS2Loader.SeqDecStr(row["MINVALUE"]);
            seq.MaxValue = CNS2Loader.SeqDecStr(row["MAXVALUE"]);
            // Only the first character is tested, so 'Y' gives true and any other letter gives
            // false; ORDER is read the same way.
            seq.Cycled = ((string)row["CYCLE"])[0] == 'Y';
            seq.Ordered = ((string)row["ORDER"])[0] == 'Y';
            // System types map DATATYPEID through s_dictTypesUDB. Other types become distinct
            // types whose base is mapped from SOURCETYPEID.
            if (Convert.ToInt32(row["TYPEISSYSTEM"]) == 1)
            {
                seq.Datatype.TypeInd = CNS2Loader.s_dictTypesUDB[Convert.ToInt32(row["DATATYPEID"])];
            }
            else
            {
                seq.Datatype.TypeInd = PlInterfaces.DataTypeInd.DistinctType;
                seq.Datatype.BaseTypeInd = CNS2Loader.s_dictTypesUDB[Convert.ToInt32(row["SOURCETYPEID"])];
                // The version test comes first, so TYPEMODULENAME is read only when the server
                // version is at least Version97. A module-level type gets a three-part id of
                // schema, module and type name.
                if (DB.Connection.ServerVersion.CompareTo(Version97) >= 0 && !object.Equals(row["TYPEMODULENAME"], DBNull.Value))
                {
                    seq.Datatype.Custom = PlInterfaces.NodeId.Create(
                        Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["TYPESCHEMA"]), PlInterfaces.SQLObject.Schema,
                        Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["TYPEMODULENAME"]), PlInterfaces.SQLObject.Module,
                        Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["TYPENAME"]), PlInterfaces.SQLObject.DataType);
                }
                else
                {
                    // Without a module, the custom type is named by schema and type name only.
                    seq.Datatype.SetCustom((string)row["TYPESCHEMA"], (string)row["TYPENAME"]);
                }
            }
            // Precision is set after both branches, so it applies to built-in and distinct types
            // alike.
            seq.Datatype.Precision = Convert.ToInt32(row["PRECISION"]);
            seq.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
        }
    }
}

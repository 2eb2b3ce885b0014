/*
 * Holds the return type of a z/OS subroutine and renders it as the text of a type clause: a type
 * name, optional length or precision and scale, FOR … DATA, CCSID, an optional CAST FROM part and
 * AS LOCATOR. Type choices are Trl objects bound to an IConnection. Scalar settings such as
 * length, precision, scale, unit, subtype and CCSID sit beside them for both the return side and
 * the cast side. The ReturnTypeTrl and CastTypeTrl setters reset and then seed those scalars from
 * the chosen type. The precision and scale setters keep DECIMAL and DECFLOAT values consistent.
 * ReturnTypeTrl must be set, by InitReturnInfo or the property, before RetLength, RetScale or
 * ToString are used, since each of them dereferences it.
 */
using System;
using System.Collections.Specialized;
using System.Xml.Serialization;

using Quest.FastData;

using Quest.Toad.Db;
using Quest.Toad.Trl;

using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.ArrayType;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.PLType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Doe.Plan;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    /// <summary>
    /// Clone gives a copy whose Trl members are rebuilt from their Location on the same connection
    /// through the private constructor, rather than shared with this instance.
    /// </summary>
    public sealed class ReturnInfo: ICloneable
    {
        /// <summary>
        /// Leaves owner, connection and the return type null, so InitReturnInfo or the properties
        /// must be used before ToString. XmlSerializer needs a public parameterless constructor.
        /// </summary>
        public ReturnInfo() {}
        
        public ReturnInfo(SubroutineZOSProperties owner, IConnection
                          connection)
        {
            InitReturnInfo(owner, connection);
        }
        
        /// <summary>
        /// Stores owner and connection, lists the parameter types under the connection's type
        /// location, and picks the entry named "INTEGER" as the starting return type. The field is
        /// assigned directly, bypassing the ReturnTypeTrl setter, so no length or precision
        /// defaults are seeded: retLength stays 1 and retPrecision stays 0. If no entry is named
        /// INTEGER, returnTypeTrl keeps whatever it held before, which is null on a fresh instance.
        /// </summary>
        public void InitReturnInfo(SubroutineZOSProperties owner, IConnection connection)
        {        
            this.owner = owner;
            this.connection = connection;
            
            SubroutineParamTypeListTrl trlList;
            trlList = new SubroutineParamTypeListTrl(
                connection.TypeTrl.Location
                + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER",
                connection);
                // Table-like types are left out of the list and array types are kept in it.
                trlList.IncludeTableLike = false;
            trlList.IncludeArrayType = true;
            foreach( ITrl trl in trlList.GetTrls() )
            {
                if( trl.Name == "INTEGER" )
                {
                    // break keeps the first match when several entries share the name.
                    returnTypeTrl = (SubroutineParamTypeTrl)trl;
                    break;
                }             
            }
        }

        /// <summary>
        /// Called only by Clone. Each non-null Trl is re-created from its Location against the
        /// given connection. All scalars are assigned to the fields directly, so none of the
        /// setters' resets, clamps or length syncing run. Owner and the location strings are not
        /// taken over, so a clone has a null Owner and null locations.
        /// </summary>
        private ReturnInfo(
            IConnection connection,
            bool castFrom,
            SubroutineParamTypeTrl returnTypeTrl,
            SchemaTrl retDistinctSchemaTrl,
            ITrl retDataTypeTrl,
            int retLength,
            SizeTypeEnum retSizeType,
            int retPrecision,
            int retScale,
            SubTypeEnum retSubType,
            CCSIDEnum retCCSID,
            bool retAsLocator,
            SubroutineParamTypeTrl castTypeTrl,
            SchemaTrl castDistinctSchemaTrl,
            DistinctTypeTrl castDistinctTypeTrl,
            int castLength,
            SizeTypeEnum castSizeType,
            int castPrecision,
            int castScale,
            SubTypeEnum castSubType,
            CCSIDEnum castCCSID)
        {
            this.connection = connection;
            
            SubroutineParamTypeTrl trlClone;
            DistinctTypeTrl typeTrlClone;
            
            this.castFrom = castFrom;
            
            if (returnTypeTrl != null)
            {
                // Supports is passed along as well as Location, because the RetDistinctTypeTrl
                // setter may have replaced Supports on the return type after the type was loaded.
                trlClone = new SubroutineParamTypeTrl(
                    returnTypeTrl.Supports,
                    returnTypeTrl.Location,
                    connection);
                this.returnTypeTrl = trlClone;
            }
            
            if (retDistinctSchemaTrl != null)      
            {
                SchemaTrl rtrlClone = new SchemaTrl(
                    retDistinctSchemaTrl.Location,
                    connection);          
                this.retDistinctSchemaTrl = rtrlClone;
            }
            
            // Only DistinctTypeTrl and ArrayTypeTrl are recognised. Any other ITrl held here
            // leaves the clone's retDataTypeTrl null.
            if (retDataTypeTrl != null)
            {
                if (retDataTypeTrl is DistinctTypeTrl)
                {
                    typeTrlClone = new DistinctTypeTrl(
                        retDataTypeTrl.Location,
                        connection);         
                    this.retDataTypeTrl = typeTrlClone;
                }
                else if (retDataTypeTrl is ArrayTypeTrl)
                {
                    ArrayTypeTrl arrayClone = new ArrayTypeTrl(
                        retDataTypeTrl.Location,
                        connection);
                    this.retDataTypeTrl = arrayClone;
                }
            }
            
            // Copied as they stand; the RetLength and RetPrecision setters would rewrite each
            // other's field if they were used here.
            this.retLength = retLength;
            this.retSizeType = retSizeType;
            this.retPrecision = retPrecision;
            this.retScale = retScale;
            this.retSubType = retSubType;
            this.retCCSID = retCCSID;
            this.retAsLocator = retAsLocator;

            // CAST FROM
            if (castTypeTrl != null)
            {
                trlClone = new SubroutineParamTypeTrl(
                    castTypeTrl.Supports,
                    castTypeTrl.Location,
                    connection);
                this.castTypeTrl= trlClone;
            }
            
            if (castDistinctSchemaTrl != null)
            {
                SchemaTrl strlClone = new SchemaTrl(
                    castDistinctSchemaTrl.Location,
                    connection);
                this.castDistinctSchemaTrl = strlClone;
            }
            
            if (castDistinctTypeTrl != null)
            {
                typeTrlClone = new DistinctTypeTrl(
                    castDistinctTypeTrl.Location,
                    connection);
                this.castDistinctTypeTrl = typeTrlClone;
            }
            
            this.castLength = castLength;
            this.castSizeType = castSizeType;
            this.castPrecision = castPrecision;
            this.castScale = castScale;
            this.castSubType = castSubType;
            this.castCCSID = castCCSID;
        }
        
        /// <summary>
        /// Hands the current field values to the private constructor. The clone shares this
        /// instance's connection object.
        /// </summary>
        public object  Clone()
        {
            ReturnInfo retVal = new ReturnInfo(
                connection,
                castFrom,
                returnTypeTrl,
                retDistinctSchemaTrl,
                retDataTypeTrl,
                retLength,
                retSizeType,
                retPrecision,
                retScale,
                retSubType,
                retCCSID,
                retAsLocator,
                castTypeTrl,
                castDistinctSchemaTrl,
                castDistinctTypeTrl,
                castLength,
                castSizeType,
                castPrecision,
                castScale,
                castSubType,
                castCCSID);
            return retVal;
        }

        /// <summary>
        /// Object's reference-based hash. This is consistent with Equals, which this class does not
        /// override.
        /// </summary>
        public override int  GetHashCode()
        {
            return base.GetHashCode();
        }
        
        /// <summary>
        /// Builds the clause in a fixed order: name, then length or precision, then subtype, CCSID,
        /// CAST FROM and AS LOCATOR. Each part appears only when the type's Supports allows it and
        /// the value is set. For example, a type whose DTName is DECIMAL, which supports precision
        /// and scale but not length, with precision 10 and scale 2, gives "DECIMAL(10, 2)".
        /// returnTypeTrl must not be null.
        /// </summary>
        public override string ToString()
        {                        
            string retVal = string.Empty;
            
            // Name
            if (returnTypeTrl.Name == "Distinct Type" 
                || returnTypeTrl.Name == "Array Type")
            {
                // Distinct and array types are written schema-qualified as quoted schema, a dot,
                // then the quoted type name. The field is read here, not the property, so the lazy
                // schema creation does not run. A null schema gives the bare type name.
                if (retDistinctSchemaTrl != null)
                {
                    retVal += DB2TrlParser.DoubleQuote(retDistinctSchemaTrl.Name) + ".";
                }
                
                if (retDataTypeTrl != null)
                {
                    retVal += DB2TrlParser.DoubleQuote(retDataTypeTrl.Name);
                }
            }
            else
            {
                // Built-in types use DTName unquoted.
                retVal += returnTypeTrl.DTName;
            }

            // Length
            if(returnTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength)
               && RetLength > 0)
            {
                // The unit is the SizeTypeEnum member name, appended right after the number with
                // no space. Column is never written.
                retVal += "(" + RetLength.ToString();
                
                // Unit
                if (returnTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit)
                    && RetSizeType != SizeTypeEnum.Column)
                {
                    retVal += RetSizeType.ToString();
                }
                retVal += ")";
            }

            // Precision
            else if(returnTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision)
                    && RetPrecision > 0)
            {
                retVal += "(" + RetPrecision.ToString();
                
                // Scale
                if (returnTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribScale)
                    && RetScale >= 0)
                {
                    retVal += ", " + RetScale.ToString();
                }
                retVal += ")";                               
            }

            // SubType
            if(returnTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribSubtype)
               && RetSubType != SubTypeEnum.None)
            {
                // The SubTypeEnum member name goes between FOR and DATA. None suppresses the
                // clause.
                retVal += " FOR " + RetSubType.ToString() + " DATA";
            }

            // CCSID
            if(returnTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID)
               && RetCCSID != CCSIDEnum.Default)
            {
                // The CCSIDEnum member name is written; Default suppresses it.
                retVal += " CCSID " + RetCCSID.ToString();
            }

            // Needs both the CastFrom flag and a cast type. The cast side follows the same
            // attribute rules as the return side. Its name is always DTName and is never
            // schema-qualified, even when a cast distinct type is set.
            if( castFrom && castTypeTrl != null )
            {
                retVal += " CAST FROM " + castTypeTrl.DTName;
    
                // Length
                if(castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength)
                   && CastLength > 0)
                {
                    retVal += "(" + CastLength.ToString();
                    
                    // Unit
                    if (castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit)
                        && CastSizeType != SizeTypeEnum.Column)
                    {
                        retVal += CastSizeType.ToString();
                    }
                    
                    retVal += ")";
                }

                // Precision
                else if(castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision)
                   && CastPrecision > 0)
                {
                    retVal += "(" + CastPrecision.ToString();
                    
                    // Scale
                    if (castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribScale)
                        && CastScale >= 0)
                    {
                        retVal += ", " + CastScale.ToString();
                    }
                    retVal += ")";
                }
    
                // SubType
                if(castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribSubtype)
                   && CastSubType != SubTypeEnum.None)
                {
                    retVal += " FOR " + CastSubType.ToString() + " DATA";
                }
    
                // CCSID
                if(castTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID)
                   && CastCCSID != CCSIDEnum.Default)
                {
                    retVal += " CCSID " + CastCCSID.ToString();
                }
            }

            // AsLocator
            if(returnTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribAslocator)
               && RetAsLocator)
            {
                // AS LOCATOR follows CAST FROM and is gated by the return type's attributes, not
                // the cast type's.
                retVal += " AS LOCATOR";
            }
    
            // Default
            // We have no support for default vaules of return types
            
            return retVal;
        }
        
        /// <summary>
        /// Read by the RetDistinctSchemaTrl getter to get the schema name; not carried into clones.
        /// </summary>
        private SubroutineZOSProperties owner;
        [XmlIgnore]
        public SubroutineZOSProperties Owner 
        {
            get { return owner; }
            set { owner = value; }
        }
        
        /// <summary>
        /// Every Trl this class creates is bound to this connection.
        /// </summary>
        private IConnection connection;
        [XmlIgnore]
        public IConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        /// <summary>
        /// Gates the whole CAST FROM part of ToString.
        /// </summary>
        private bool castFrom = false;
        public bool CastFrom
        {
            get { return castFrom; }
            set { castFrom = value; }
        }
        
        /// <summary>
        /// Never serialized; its location string lives in RetTypeLocation, which this class itself
        /// never reads.
        /// </summary>
        private SubroutineParamTypeTrl returnTypeTrl = null;
        [XmlIgnore]
        public SubroutineParamTypeTrl ReturnTypeTrl
        {
            get { return returnTypeTrl; }

            // Length, precision and unit are reset when the type is cleared, or when both old and
            // new are set and their DTLengthType differs. Going from null to a type resets
            // nothing, unlike CastTypeTrl. The type is then stored before any defaults are seeded,
            // so the RetPrecision name checks see the new type. Within an unchanged length
            // category, values that are already nonzero survive: a length of 20 stays 20 when
            // switching to another type of the same category.
            set
            {
                if (value == null 
                    || (!(returnTypeTrl == null)
                        && returnTypeTrl.DTLengthType != value.DTLengthType))
                {
                    retLength = 0;
                    retPrecision = 0;
                    retSizeType = SizeTypeEnum.Bytes;
                }

                returnTypeTrl = value;
                
                if (returnTypeTrl != null)
                {
                    if (returnTypeTrl.DTLengthType
                        == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                    {
                        // Uses the property so the DECIMAL clamp and the DECFLOAT length mapping
                        // apply to the seeded precision.
                        RetPrecision = returnTypeTrl.DTPrecision;
                    }
                    else if(returnTypeTrl.DTLengthType 
                            == SubroutineParamTypeTrl.LengthType.StrictTypes)
                    {
                        retLength = returnTypeTrl.DTLength;
                    }
                    else
                    {
                        if (returnTypeTrl.DTLengthType 
                            != SubroutineParamTypeTrl.LengthType.NA)
                        {
                            // For the remaining categories other than NA, precision is seeded if
                            // supported and still 0. Otherwise length is seeded if supported and
                            // still 0.
                            if (returnTypeTrl.SupportsAttribute(
                                    SubroutineParamTypeTrl.attribPrecision)
                                && retPrecision == 0)
                            {
                                RetPrecision = returnTypeTrl.DTPrecision;
                            }
                            else if(returnTypeTrl.SupportsAttribute(
                                        SubroutineParamTypeTrl.attribLength)
                                    && retLength == 0)
                            {
                                retLength = returnTypeTrl.DTLength;
                                retSizeType = SizeTypeEnum.Bytes;
                                if (returnTypeTrl.SupportsAttribute(
                                        SubroutineParamTypeTrl.attribUnit))
                                {
                                    // XlateLength receives the default length and overwrites both
                                    // retLength and retSizeType through its out parameters.
                                    SubroutineZOSProperties.XlateLength(retLength,
                                        out retLength, out retSizeType);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Plain string with no XmlIgnore, so XmlSerializer writes it; the same holds for the other
        /// *Location properties.
        /// </summary>
        private string retTypeLocation;
        public string RetTypeLocation
        {
            get { return retTypeLocation; }
            set { retTypeLocation = value; }
        }
        
        private SchemaTrl retDistinctSchemaTrl;
        [XmlIgnore]
        public SchemaTrl RetDistinctSchemaTrl
        {
            // Lazily creates and caches a SchemaTrl at the connection's schema location plus "/"
            // and the encoded Owner.Schema, so once Connection and Owner are set this getter does
            // not return null.
            get
            {
                if (retDistinctSchemaTrl == null)
                {
                    string schemaSchemaTrlLocation 
                        = Connection.SchemaTrl.Location
                          + "/" + TrlParser.Encode(Owner.Schema);

                    retDistinctSchemaTrl = new SchemaTrl(
                        schemaSchemaTrlLocation,connection);
                    
                }
                
                return retDistinctSchemaTrl;
            }
            
            // Changing the schema clears the chosen distinct or array type so it cannot point into
            // the previous schema. Object.Equals handles null on either side.
            set
            {
                if (!Object.Equals(retDistinctSchemaTrl, value))
                {
                    retDistinctSchemaTrl = value;
                    retDataTypeTrl = null;
                }
            }
        }
        
        private string retDistinctSchemaLocation;
        public string RetDistinctSchemaLocation
        {
            get { return retDistinctSchemaLocation; }
            set { retDistinctSchemaLocation = value; }
        }

        /// <summary>
        /// Holds a distinct or array type; exposed as RetDistinctTypeTrl.
        /// </summary>
        private ITrl retDataTypeTrl;
        
        [XmlIgnore]
        public ITrl RetDistinctTypeTrl
        {
            get
            {
                return retDataTypeTrl;
            }
            
            // On a real change to a non-null type, reads the first row of the type's PROPERTIES
            // table. If its SOURCETYPEID maps to a built-in name ending in "LOB", such as "CLOB",
            // the return type's Supports is replaced by a dictionary holding only the AS LOCATOR
            // key. Setting null, or picking a non-LOB type later, does not restore the earlier
            // Supports. returnTypeTrl must be non-null on the LOB path.
            set
            {
                if (!Object.Equals(retDataTypeTrl, value))
                {
                    retDataTypeTrl = value;
                    if (retDataTypeTrl != null)
                    {
                        DistinctTypePropertyTrl pTrl
                            = new DistinctTypePropertyTrl(retDataTypeTrl.Location + "/PROPERTIES", connection);
                        FastTable ft = pTrl.FastTable;
                        if (ft != null && ft.Rows.Count >= 1)
                        {
                            int col = ft.Columns.IndexOf("SOURCETYPEID");
                            if (col >= 0)
                            {
                                    // The cell is unboxed with (int), so it must hold a boxed int.
                                    string dtString = DBUtil.GetDB2ZOSBuiltInDT((int)ft.Rows[0][col], 0);
                                    // The length check keeps Substring from throwing on names
                                    // shorter than three characters.
                                    if (dtString.Length >= 3
                                        && dtString.Substring(dtString.Length - 3) == "LOB")
                                    {
                                        returnTypeTrl.Supports = new StringDictionary();
                                        returnTypeTrl.Supports.Add(
	                                        SubroutineParamTypeTrl.attribAslocator,
                                            null);
                                    }
                            }
                        }
                    }
                }
            }
        }
        
        private string retDistinctTypeLocation;
        public string RetDistinctTypeLocation
        {
            get { return retDistinctTypeLocation; }
            set { retDistinctTypeLocation = value; }
        }
        
        /// <summary>
        /// Starts at 1; InitReturnInfo leaves it there because it bypasses the ReturnTypeTrl
        /// setter.
        /// </summary>
        private int retLength = 1;
        public int RetLength
        {
            get { return retLength; }
            // For DECIMAL types the length is mirrored into precision without the 1–31 clamp that
            // RetPrecision applies. returnTypeTrl must be non-null here.
            set
            {
                retLength = value;
                if(returnTypeTrl.DTName.StartsWith("DECIMAL"))
                {
                    retPrecision = retLength;
                }
            }
        }
        
        private int retPrecision;
        public int RetPrecision
        {
            get { return retPrecision; }
            // Tolerates a null return type by treating its name as empty. DECFLOAT maps precision
            // 16 to length 8 and 34 to length 16, and leaves length alone for any other precision.
            // DECIMAL clamps precision to 1–31 and copies it to length, so 40 becomes 31 with
            // length 31 and 0 becomes 1. Every other type copies precision straight to length.
            set
            {
                retPrecision = value;
                string name = returnTypeTrl == null ? string.Empty : returnTypeTrl.Name;
                if (name.StartsWith("DECFLOAT"))
                {
                    if (retPrecision == 16)
                    {
                        retLength = 8;
                    }
                    else if (retPrecision == 34)
                    {
                        retLength = 16;
                    }
                }
                else if (name.StartsWith("DECIMAL"))
                {
                    if (retPrecision <= 0)
                    {
                        retPrecision = 1;
                    }
                    else if (retPrecision > 31)
                    {
                        retPrecision = 31;
                    }
                    retLength = retPrecision;
                }
                else
                {
                    retLength = retPrecision;
                }
            }
        }
        
        private SizeTypeEnum retSizeType;
        public SizeTypeEnum RetSizeType
        {
            get { return retSizeType; }
            set { retSizeType = value; }
        }
        
        private int retScale;
        public int RetScale
        {
            get { return retScale; }
            // For DECIMAL the scale is capped at the current precision, so precision 5 with scale
            // 7 stores 5. Negative values are kept. Unlike CastScale, this throws when
            // returnTypeTrl is null.
            set
            {
                string name = returnTypeTrl.Name;
                retScale = value;
                if (name.StartsWith("DECIMAL")
                    && retScale > retPrecision)
                {
                    retScale = retPrecision;
                }
            }
        }
        private SubTypeEnum retSubType = SubTypeEnum.None;
        public SubTypeEnum RetSubType
        {
            get { return retSubType; }
            set { retSubType = value; }
        }
        
        private CCSIDEnum retCCSID = CCSIDEnum.Default;
        public CCSIDEnum RetCCSID
        {
            get { return retCCSID; }
            set { retCCSID = value; }
        }
        
        /// <summary>
        /// Written only when the return type supports the locator attribute.
        /// </summary>
        private bool retAsLocator;
        public bool RetAsLocator
        {
            get { return retAsLocator; }
            set { retAsLocator = value; }
        }
        
        private SubroutineParamTypeTrl castTypeTrl;
        [XmlIgnore]
        public SubroutineParamTypeTrl CastTypeTrl
        {
            get { return castTypeTrl; }
            
            // Resets cast length, precision and unit when clearing, when no cast type was set
            // before, or when DTLengthType changes. It then stores the type and seeds defaults by
            // the same rules as ReturnTypeTrl.
            set
            {            
                if ((value == null)
                    || (castTypeTrl == null)
                    || castTypeTrl.DTLengthType != value.DTLengthType)
                {
                    castLength = 0;
                    castPrecision = 0;
                    castSizeType = SizeTypeEnum.Bytes;
                }

                castTypeTrl = value;
                
                if (castTypeTrl != null)
                {
                    if (castTypeTrl.DTLengthType
                        == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                    {
                        // Goes through CastPrecision so the DECIMAL clamp and DECFLOAT mapping
                        // apply.
                        CastPrecision = castTypeTrl.DTPrecision;
                    }
                    else if(castTypeTrl.DTLengthType 
                            == SubroutineParamTypeTrl.LengthType.StrictTypes)
                    {
                        castLength = castTypeTrl.DTLength;
                    }
                    else
                    {
                        if (castTypeTrl.DTLengthType 
                            != SubroutineParamTypeTrl.LengthType.NA)
                        {
                            if (castTypeTrl.SupportsAttribute(
	                                SubroutineParamTypeTrl.attribPrecision)
                                && castPrecision == 0)
                            {
                                CastPrecision = castTypeTrl.DTPrecision;
                            }
                            else if(castTypeTrl.SupportsAttribute(
                                        SubroutineParamTypeTrl.attribLength)
                                    && castLength == 0)
                            {
                                castLength = castTypeTrl.DTLength;
                                castSizeType = SizeTypeEnum.Bytes;
                                if (castTypeTrl.SupportsAttribute(
                                        SubroutineParamTypeTrl.attribUnit))
                                {
                                    // XlateLength overwrites both castLength and castSizeType
                                    // through its out parameters.
                                    SubroutineZOSProperties.XlateLength(
                                        castLength, out castLength, out castSizeType);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        private string castTypeLocation;
        public string CastTypeLocation
        {
            get { return castTypeLocation; }
            set { castTypeLocation = value; }
        }
        
        /// <summary>
        /// Unlike RetDistinctSchemaTrl, there is no lazy creation, and changing it does not clear
        /// CastDistinctTypeTrl. ToString does not read it.
        /// </summary>
        private SchemaTrl castDistinctSchemaTrl;
        [XmlIgnore]
        public SchemaTrl CastDistinctSchemaTrl
        {
            get { return castDistinctSchemaTrl; }
            set { castDistinctSchemaTrl = value; }
        }
        
        private string castDistinctSchemaLocation;
        public string CastDistinctSchemaLocation
        {
            get { return castDistinctSchemaLocation; }
            set { castDistinctSchemaLocation = value; }
        }
        
        private DistinctTypeTrl castDistinctTypeTrl;
        [XmlIgnore]
        public DistinctTypeTrl CastDistinctTypeTrl
        {
            get { return castDistinctTypeTrl; }
            set { castDistinctTypeTrl = value; }
        }
        
        private string castDistinctTypeLocation;
        public string CastDistinctTypeLocation
        {
            get { return castDistinctTypeLocation; }
            set { castDistinctTypeLocation = value; }
        }

        /// <summary>
        /// Starts at 1, but the CastTypeTrl setter resets it to 0 on the first type chosen.
        /// </summary>
        private int castLength = 1;
        public int CastLength
        {
            get { return castLength; }
            // Mirrors into castPrecision for DECIMAL without clamping. castTypeTrl must be
            // non-null.
            set
            {
                castLength = value;
                if(castTypeTrl.DTName.StartsWith("DECIMAL"))
                {
                    castPrecision = castLength;
                }
            }
        }
        
        private int castPrecision;
        public int CastPrecision
        {
            get { return castPrecision; }
            // Same rules as RetPrecision: DECFLOAT 16→8 and 34→16; DECIMAL clamped to 1–31 and
            // copied to length; any other type copies precision to length. A null cast type counts
            // as an empty name.
            set
            {
                castPrecision = value;
                string name = castTypeTrl == null ? string.Empty : castTypeTrl.Name;
                if (name.StartsWith("DECFLOAT"))
                {
                    if (castPrecision == 16)
                    {
                        castLength = 8;
                    }
                    else if (castPrecision == 34)
                    {
                        castLength = 16;
                    }
                }
                else if (name.StartsWith("DECIMAL"))
                {
                    if (castPrecision <= 0)
                    {
                        castPrecision = 1;
                    }
                    else if (castPrecision > 31)
                    {
                        castPrecision = 31;
                    }
                    castLength = castPrecision;
                }
                else
                {
                    castLength = castPrecision;
                }
            }
        }
        
        private SizeTypeEnum castSizeType;
        public SizeTypeEnum CastSizeType
        {
            get { return castSizeType; }
            set { castSizeType = value; }
        }
        
        private int castScale;
        /// <summary>
        /// Caps the scale at castPrecision for DECIMAL and, unlike RetScale, skips the check when
        /// no cast type is set.
        /// </summary>
        public int CastScale
        {
            get { return castScale; }
            set
            {
                castScale = value;
                if (castTypeTrl != null)
                {
                    string name = castTypeTrl.Name;
                    if (name.StartsWith("DECIMAL")
                        && castScale > castPrecision)
                    {
                        castScale = castPrecision;
                    }
                }
            }
        }
        
        /// <summary>
        /// None keeps FOR … DATA out of the CAST FROM part.
        /// </summary>
        private SubTypeEnum castSubType = SubTypeEnum.None;
        public SubTypeEnum CastSubType
        {
            get { return castSubType; }
            set { castSubType = value; }
        }
        
        /// <summary>
        /// Default keeps CCSID out of the CAST FROM part.
        /// </summary>
        private CCSIDEnum castCCSID = CCSIDEnum.Default;
        public CCSIDEnum CastCCSID
        {
            get { return castCCSID; }
            set { castCCSID = value; }
        }
    }
}

/*
 * Turns each row of a catalog result set into nodes of the database model held by oDbParent.
 * ExtractDataRow_ZOS is the single entry point. The caller passes the query kind and the current
 * record. Reference kinds go to ExtractReference, and every other kind has its own case that
 * builds a NodeId key, creates or finds the node and copies columns onto it. The cases share the
 * parent's node index, the m_bPartitionedTablesPresent and m_bTablesTextsNeedToRead flags and the
 * _dictRoutinesProcessed dictionary, so state builds up across calls. Detail queries look up nodes
 * made by earlier queries, which fixes the order in which query kinds are read, and many columns
 * are read only when the server's major version is high enough.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Properties;
using Constraint = DorleRia.Schema.DB2.DBModel.CNS2Constraint;

namespace DorleRia.Schema.DB2.DBModel {
    public sealed partial class CNS2Loader : CNSLoader {
        /// <summary>
        /// Dispatches one catalog result row to the builder for its query kind and adds or updates
        /// nodes under oDbParent. Rows that depend on an owner node (trusted-context attributes and
        /// users, tablespace parts, plan and package lists, routine parameters, foreign-key
        /// columns) look the owner up with FindNode and cast the result without a null check. So
        /// the owning query kind must be read before its detail rows, or the first detail row
        /// throws.
        /// </summary>
        private void ExtractDataRow_ZOS(CNS2Database oDbParent, QueryInd indDt, IDataRecord row) {
            // Reference queries share one generic handler, so they are taken out before the
            // type-specific switch.
            if (IsReferenceQuery(indDt)) {
                // The record and the parent go straight to ExtractReference. The return that
                // follows means a reference kind never reaches the switch below.
                ExtractReference(row, oDbParent);
                return;
            }

            // Every case reads columns by name and unboxes or casts them directly. A column of an
            // unexpected CLR type, or a DBNull where a (string) cast is used, throws
            // InvalidCastException instead of being skipped. Single-letter codes are taken with
            // [0], which needs a string at least one character long.
            switch (indDt) {
                case QueryInd.DatasetsTemplates: {
                    // The node key uses the DB2 name with trailing blanks trimmed. The raw NAME
                    // value, blanks included, is still kept as the template name below.
                    NodeId objId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.DATASETTEMP,
                                                    null);
                    // The lookup key is the trimmed name, so rows whose NAME differs only in
                    // trailing blanks reach the same node. A null result marks the first row seen
                    // for that template.
                    CNS2DatasetsTemplates oNode = (CNS2DatasetsTemplates)oDbParent.FindNode(objId);

                    // Only the first row for a template fills the node. Later rows with the same
                    // trimmed name are ignored, so duplicates never overwrite values that were
                    // already read.
                    if (oNode == null) {
                        // The new node gets the same key as the lookup above, so the next row with
                        // this trimmed name finds this node and skips the whole block.
                        oNode = (CNS2DatasetsTemplates)oDbParent.CreateAddNode(objId);

                        // The "as string ?? """ form turns DBNull, or any value that is not a
                        // string, into an empty string instead of throwing, because as yields null
                        // for them. Every text column of the template is read this way.
                        oNode.DatasetTemplateName = row["NAME"] as string ?? "";
                        oNode.CREATEDBY = row["CREATEDBY"] as string ?? "";
                        oNode.MODIFIEDBY = row["MODIFIEDBY"] as string ?? "";
                        oNode.DSNMASK = row["DSNMASK"] as string ?? "";
                        oNode.DISPSTATUS = row["DISPSTATUS"] as string ?? "";
                        oNode.DISPNORMAL = row["DISPNORMAL"] as string ?? "";
                        oNode.DISPABNORMAL = row["DISPABNORMAL"] as string ?? "";
                        oNode.DEVICETYPE = row["DEVICETYPE"] as string ?? "";
                        oNode.MODELDCB = row["MODELDCB"] as string ?? "";
                        oNode.DATACLAS = row["DATACLAS"] as string ?? "";
                        oNode.MGMTCLAS = row["MGMTCLAS"] as string ?? "";
                        oNode.STORCLAS = row["STORCLAS"] as string ?? "";
                        oNode.DSVOLSER = row["DSVOLSER"] as string ?? "";
                        oNode.EXPDL = row["EXPDL"] as string ?? "";
                        oNode.JES3DD = row["JES3DD"] as string ?? "";
                        oNode.TRTCH = row["TRTCH"] as string ?? "";
                        // These numeric and flag columns use ToString instead of "as string", so a
                        // DBNull value becomes an empty string, not null. A null row value would
                        // throw here.
                        oNode.STACK = row["STACK"].ToString();
                        // SPACEUNIT goes back to the string pattern. Unlike its numeric
                        // neighbours, a non-string value here is stored as empty text rather than
                        // in its ToString form.
                        oNode.SPACEUNIT = row["SPACEUNIT"] as string ?? "";
                        oNode.UNITTYPE = row["UNITTYPE"].ToString();
                        oNode.PQTY = row["PQTY"].ToString();
                        oNode.SQTY = row["SQTY"].ToString();
                        // Example: a MAXPRIMARY of 100 is stored as "100" whatever numeric type
                        // the reader returns, because ToString of the boxed number gives its
                        // decimal text.
                        oNode.MAXPRIMARY = row["MAXPRIMARY"].ToString();
                        oNode.BUFNO = row["BUFNO"].ToString();
                        oNode.VOLCOUNT = row["VOLCOUNT"].ToString();
                        oNode.GDGLIMIT = row["GDGLIMIT"].ToString();
                        oNode.RETPD = row["RETPD"].ToString();
                        oNode.PCTPRIMARY = row["PCTPRIMARY"].ToString();
                        oNode.PCTSECONDARY = row["PCTSECONDARY"].ToString();
                        oNode.NBRSECONDARY = row["NBRSECONDARY"].ToString();
                        oNode.UNITCOUNT = row["UNITCOUNT"].ToString();
                        // The LIMIT columns appear only in some catalog result sets, so each one
                        // is read only when the reader has that field. The cast assumes the record
                        // is a CNSDataReaderBase. If the cast or any read throws, all three are
                        // reset to empty, even ones that were already read.
                        try {
                            if (((CNSDataReaderBase)row).ContainsField("LIMITMAX"))
                                oNode.LIMITMAX = row["LIMITMAX"].ToString();
                            if (((CNSDataReaderBase)row).ContainsField("LIMITNEW"))
                                oNode.LIMITNEW = row["LIMITNEW"].ToString();
                            if (((CNSDataReaderBase)row).ContainsField("LIMITUNIT"))
                                oNode.LIMITUNIT = row["LIMITUNIT"].ToString();
                        } catch {
                            oNode.LIMITMAX = string.Empty;
                            oNode.LIMITNEW = string.Empty;
                            oNode.LIMITUNIT = string.Empty;
                        }
                    }
                }
                    break;

                case QueryInd.Roles: {
                    // A role is created only once. A repeated role row only keeps the first
                    // REMARKS value.
                    NodeId objId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.ROLE, null);
                    // Roles are keyed by trimmed name alone, with no schema part, so all roles
                    // share one namespace under the database.
                    CNS2Role_ZOS oNode = (CNS2Role_ZOS)oDbParent.FindNode(objId);

                    if (oNode == null)
                    {
                        oNode = (CNS2Role_ZOS)oDbParent.CreateAddNode(objId);                       
                        // REMARKS uses the tolerant string pattern, so a role without a comment
                        // gets an empty string, not null.
                        oNode.Comments = row["REMARKS"] as string ?? "";
                    }
                }
                    break;
                    
                case QueryInd.TrustedContexts: {
                    // The key holds only the trimmed context name. The attribute and user cases
                    // below rebuild this exact key from CONTEXTNAME to find the node.
                    NodeId obj_id = NodeId.Create(
                                        CNSTextHelper.TrimEndDB2Name((string)row["NAME"]),
                                        SQLObject.TRUSTEDCOP, null
                                    );
                    CNS2TrustedContext_ZOS o_node = (CNS2TrustedContext_ZOS)oDbParent.FindNode(obj_id);

                    // A trusted context's attributes are filled only from its first row.
                    // Attributes and users arrive through their own queries and are appended to
                    // this node later.
                    if(o_node == null) {
                        o_node = (CNS2TrustedContext_ZOS)oDbParent.CreateAddNode(obj_id);

                        // SYSTEMAUTHID and DEFAULTROLE are cast with (string), so a DBNull in
                        // either throws InvalidCastException. Only REMARKS, at the end of this
                        // block, tolerates DBNull.
                        o_node.AuthorizationName = (string)row["SYSTEMAUTHID"];
                        o_node.DefaultRole = (string)row["DEFAULTROLE"];
                        // Each flag takes the first character of its column, so an empty string
                        // here throws IndexOutOfRange. 'L' in OBJECTOWNERTYPE maps to the
                        // role-as-owner option.
                        o_node.WithRoleAsObjectOwner = ((string)row["OBJECTOWNERTYPE"])[0] == 'L';
                        o_node.Enable = ((string)row["ENABLED"])[0] == 'Y';
                        // Trim removes blanks at both ends of the label. The other text fields of
                        // the context keep whatever padding the catalog returns.
                        o_node.DefaultSecurityLabel = ((string)row["DEFAULTSECURITYLABEL"]).Trim();
                        o_node.AllowPublic = ((string)row["ALLOWPUBLIC"])[0] == 'Y';
                        o_node.WithAuthentication = ((string)row["AUTHENTICATEPUBLIC"])[0] == 'Y';
                        o_node.Comments = row["REMARKS"] as string ?? "";
                    }
                }
                    break;
                case QueryInd.AttributesOfTrustedContexts: {
                    NodeId obj_id = NodeId.Create(
                                        CNSTextHelper.TrimEndDB2Name((string)row["CONTEXTNAME"]),
                                        SQLObject.TRUSTEDCOP, null
                                    );
                    // The context must already exist from the TrustedContexts query. A missing one
                    // makes o_node null, and the Add below throws.
                    CNS2TrustedContext_ZOS o_node = (CNS2TrustedContext_ZOS)oDbParent.FindNode(obj_id);
                    // Name and Value are copied exactly as read, with no trimming, so any padding
                    // from the catalog stays in the stored attribute.
                    CNS2TrustedContext_ZOS.CNS2TrustedContextAttribute attr = new CNS2TrustedContext_ZOS.CNS2TrustedContextAttribute() {
                        Name = (string)row["NAME"],
                        Value = (string)row["VALUE"]
                    };

                    // Rows are appended with no duplicate check. Reading the same row twice gives
                    // two equal attributes.
                    o_node.Attributes.Add(attr);
                }
                    break;
                case QueryInd.UsersOfTrustedContexts: {
                    NodeId obj_id = NodeId.Create(
                                        CNSTextHelper.TrimEndDB2Name((string)row["CONTEXTNAME"]),
                                        SQLObject.TRUSTEDCOP, null
                                    );
                    CNS2TrustedContext_ZOS o_node = (CNS2TrustedContext_ZOS)oDbParent.FindNode(obj_id);
                    // AUTHID is cast to string, so a DBNull value throws before the profile test
                    // runs.
                    string s_user = (string)row["AUTHID"];
                    // A leading '&' marks the AUTHID as a profile name, and the marker is removed
                    // when the name is stored. A lone "&" (length 1) is kept as a plain user id
                    // because of the Length > 1 test.
                    bool f_profile = s_user.Length > 1 && s_user[0] == '&';

                    // Each row adds one complete user entry, in the order the reader returns rows.
                    // Example: AUTHID "&PROF1" gives AuthId "PROF1" with UseProfile true, while
                    // "JOE" stays "JOE" with UseProfile false. ROLE and SECURITYLABEL are stored
                    // untrimmed, and only AUTHENTICATE 'Y' sets Authenticate.
                    o_node.Users.Add(new CNS2TrustedContext_ZOS.CNS2TrustedContectUser() {
                        AuthId = f_profile ? s_user.Substring(1) : s_user,
                        UseProfile = f_profile,
                        Role = (string)row["ROLE"],
                        Authenticate = ((string)row["AUTHENTICATE"])[0] == 'Y',
                        SecurityLabel = (string)row["SECURITYLABEL"]
                    });
                }
                    break;
                case QueryInd.StorageGroups: {
                    NodeId sgID;
                    CNS2StorageGroup_ZOS oSG;

                    // A storage group is keyed by its trimmed name only, so every volume row of
                    // one group maps to the same node.
                    sgID = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.STORGROUP, null);
                    oSG = (CNS2StorageGroup_ZOS)oDbParent.FindNode(sgID);

                    // Storage group attributes come from the first row only. Each further row of
                    // the same group contributes one more volume.
                    if(oSG == null) {
                        oSG = (CNS2StorageGroup_ZOS)oDbParent.CreateAddNode(sgID);
                        // The SMS class columns are read only from server version 9 on. Older
                        // result sets do not have them.
                        if(oSG.Connection.ServerVersion.Major >= 9) {
                            oSG.DataClas = (string)row["DATACLAS"];
                            oSG.MgmtClas = (string)row["MGMTCLAS"];
                            oSG.StorageClas = (string)row["STORCLAS"];
                        }
                        // VCATNAME is stored once, from the first row of the group, and later rows
                        // never change it.
                        oSG.VCatalog = (string)row["VCATNAME"];
                    }

                    // Runs for every row, including the first one, so a group with N volume rows
                    // ends up with N entries. Qualifier is overwritten on each row, so the last
                    // row's CREATOR wins.
                    oSG.Volumes.Add((string)row["VOLID"]);
                    oSG.Qualifier = (string)row["CREATOR"];
                }
                    break;

                case QueryInd.DatabaseSets: {
                    // Databases are keyed under the TABLESPACECONTAINER kind. The tablespace keys
                    // below use that same kind for their first part, which ties each tablespace to
                    // its database node.
                    NodeId objId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.TABLESPACECONTAINER,
                                                    null);
                    // The database node may already exist as a placeholder created earlier by
                    // another object's reference. Clearing Phantom marks it as really read from
                    // the catalog.
                    CNS2DatabaseSet_ZOS oNode = (CNS2DatabaseSet_ZOS)(oDbParent.FindNode(objId) ?? oDbParent.CreateAddNode(objId));

                    oNode.Phantom = false;
                    // STGROUP and BPOOL are right-trimmed before NotEmptyString, so padded values
                    // arrive as bare text, and a value made only of blanks arrives as an empty
                    // string.
                    oNode.StorageGroup = NotEmptyString(((string)row["STGROUP"]).TrimEnd());
                    oNode.Bufferpool = NotEmptyString(((string)row["BPOOL"]).TrimEnd());
                    // INDEXBP is stored untrimmed, so any padding stays on it, unlike the two
                    // buffer pool fields above.
                    oNode.IndexBufferpool = (string)row["INDEXBP"];

                    // Only blank, 'W' and 'T' are mapped. Any other TYPE leaves Type at its
                    // previous or default value. An empty TYPE string throws.
                    switch(((string)row["TYPE"])[0]) {
                        case ' ':
                            oNode.Type = CNS2DatabaseSet_ZOS.TypeInd.Standart;
                            break;
                        case 'W':
                            oNode.Type = CNS2DatabaseSet_ZOS.TypeInd.WORKFILE;
                            break;
                        case 'T':
                            oNode.Type = CNS2DatabaseSet_ZOS.TypeInd.TEMP;
                            break;
                    }

                    oNode.DataSharingMember = (string)row["GROUP_MEMBER"];
                    // ENCODING_SCHEME is passed as the raw column object. SwitchEncodingType_ZOS
                    // receives a DBNull as it is, and no cast happens here.
                    oNode.Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);
                    oNode.Qualifier = (string)row["CREATOR"];

                    // The IMPLICIT column is read only from version 9 on. Earlier versions leave
                    // Implicit at its default.
                    if(oNode.Connection.ServerVersion.Major >= 9)
                        oNode.Implicit = ((string)row["IMPLICIT"])[0] == 'Y';

                    // SBCS_CCSID is unboxed with (int), which works only when the reader returns
                    // an Int32. A DBNull or a value of another numeric type throws.
                    oNode.CCSID = (int)row["SBCS_CCSID"];
                }
                    break;

                case QueryInd.Tablespaces: {
                    NodeId objSpaceId;
                    CNS2Tablespace_ZOS oSpace;
                    bool fIsMemberCluster;

                    // The tablespace key has two levels: the trimmed database name under
                    // TABLESPACECONTAINER, then the trimmed tablespace name. TablespaceParts
                    // builds the same shape to find this node.
                    objSpaceId = NodeId.Create(
                                     CNSTextHelper.TrimEndDB2Name((string)row["DBNAME"]), SQLObject.TABLESPACECONTAINER,
                                     CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.TABLESPACE, null
                                 );

                    // CreateAddNode is used without a FindNode first, so the Tablespaces query is
                    // expected to return each (database, tablespace) pair once.
                    oSpace = (CNS2Tablespace_ZOS)oDbParent.CreateAddNode(objSpaceId);
                    // SwitchSpaceType_ZOS also reports whether TYPE encodes member cluster. From
                    // version 10 on, that value is replaced further down by the MEMBER_CLUSTER
                    // column.
                    oSpace.Type = SwitchSpaceType_ZOS(row["TYPE"], out fIsMemberCluster);
                    oSpace.MemberCluster = fIsMemberCluster;
                    // BPOOL is right-trimmed here, so a padded buffer pool name is stored without
                    // its trailing blanks.
                    oSpace.BufferPool = ((string)row["BPOOL"]).TrimEnd();
                    // PGSIZE goes through Convert.ToInt32, which accepts any numeric column type.
                    // SEGSIZE, MAXROWS and NTABLES below are unboxed with (short) and need a
                    // SMALLINT value exactly.
                    oSpace.PageSize = Convert.ToInt32(row["PGSIZE"]);
                    // IMPLICIT, LOG and CLOSERULE follow one rule: only a first letter 'Y' gives
                    // true, and every other letter, blank included, gives false.
                    oSpace.Implicit = ((string)row["IMPLICIT"])[0] == 'Y';
                    oSpace.Logged = ((string)row["LOG"])[0] == 'Y';

                    oSpace.CloseRule = ((string)row["CLOSERULE"])[0] == 'Y';

                    // A LOCKRULE letter outside A, T, P, R, L and S leaves LockSize unchanged.
                    switch(((string)row["LOCKRULE"])[0]) {
                        case 'A':
                            oSpace.LockSize = CNS2Tablespace_ZOS.LockSizeInd.ANY;
                            break;
                        case 'T':
                            oSpace.LockSize = CNS2Tablespace_ZOS.LockSizeInd.TABLE;
                            break;
                        case 'P':
                            oSpace.LockSize = CNS2Tablespace_ZOS.LockSizeInd.PAGE;
                            break;
                        case 'R':
                            oSpace.LockSize = CNS2Tablespace_ZOS.LockSizeInd.ROW;
                            break;
                        case 'L':
                            oSpace.LockSize = CNS2Tablespace_ZOS.LockSizeInd.LOB;
                            break;
                        case 'S':
                            oSpace.LockSize = CNS2Tablespace_ZOS.LockSizeInd.TABLESPACE;
                            break;
                    }

                    // SEGSIZE is stored as read. SubType below uses the raw column again, so it
                    // does not depend on this property.
                    oSpace.SegmentSize = (short)row["SEGSIZE"];

                    // A LOCKMAX of -1 is stored as the keyword SYSTEM. Any other value, 0
                    // included, is kept as its decimal text.
                    int lockMaxValue = (int)row["LOCKMAX"];
                    if (lockMaxValue == -1) {
                        oSpace.LockMax = "SYSTEM";
                    } else {
                        oSpace.LockMax = row["LOCKMAX"].ToString();
                    }

                    oSpace.MaxRows = (short)row["MAXROWS"];

                    // MAXPARTITIONS is read from version 9 on. On older servers MaxPartions keeps
                    // its default.
                    if(oSpace.Connection.ServerVersion.Major >= 9)
                        oSpace.MaxPartions = (short)row["MAXPARTITIONS"];

                    oSpace.Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);
                    // DSSIZE is converted by dividing twice by 1024. Example: 4194304 / 1024 /
                    // 1024 = 4. Integer division drops any remainder, so values under 1048576
                    // become 0.
                    oSpace.DSSize = (int)row["DSSIZE"] / 1024 / 1024;

                    oSpace.Qualifier = (string)row["CREATEDBY"];

                    // The three CCSID columns are passed as raw objects, so how DBNull is handled
                    // is up to the CCSIDs constructor, not this case.
                    oSpace.CCSIDsFull = new CNS2Tablespace_ZOS.CCSIDs(row["SBCS_CCSID"],
                                                                      row["DBCS_CCSID"],
                                                                      row["MIXED_CCSID"]);
                    // DB_SBCS_CCSID goes through Convert.ToInt32, so any numeric column type is
                    // accepted. A DBNull still throws, because Convert.ToInt32 cannot convert
                    // DBNull.
                    oSpace.DB_SBCS_CCSID = Convert.ToInt32(row["DB_SBCS_CCSID"]);

                    // The subtype depends on the raw TYPE, PARTITIONS and SEGSIZE values together,
                    // not on the Type set above.
                    oSpace.SubType = TSSubType_ZOS(row["TYPE"], row["PARTITIONS"], row["SEGSIZE"]);

                    // NTABLES is unboxed as short, so the column must come back as SMALLINT.
                    oSpace.TablesCount = (short)row["NTABLES"];

                    // The erase rule is kept on the zero partition's physical attributes. The
                    // object is created only when the rule is 'Y'. TablespaceParts later reuses
                    // this object when it is not null.
                    bool bEraseRule = ((string)row["ERASERULE"])[0] == 'Y';
                    if(bEraseRule) {
                        // The physical-attributes object is built with the tablespace's
                        // RootManager. TablespaceParts passes the same argument when it has to
                        // make the object itself.
                        oSpace.ZeroPartition.PhysAttrs = new DB2ZOSPhysAttrs(oSpace.RootManager) {
                            EraseRule = true
                        };
                    }

                    // From version 10 on, MEMBER_CLUSTER and PARTITIONS override the value derived
                    // from TYPE.
                    if(oDbParent.Connection.ServerVersion.Major >= 10) {
                        // "Y".Equals on the raw object gives false for DBNull or any other value
                        // and never throws, unlike the (string) casts above.
                        oSpace.MemberCluster = "Y".Equals(row["MEMBER_CLUSTER"]);
                        // Example: PARTITIONS 12 on a version 10 server sets NumParts to 12. Older
                        // servers leave NumParts at its default.
                        oSpace.NumParts = (short)row["PARTITIONS"];
                    }
                }
                    break;

                case QueryInd.TablespaceParts: {
                    NodeId objSpaceId;
                    CNS2Tablespace_ZOS oSpace;
                    CNS2Tablespace_ZOS.TSPartition oPart;

                    // The key uses TSNAME instead of NAME but has the same two-level shape as the
                    // Tablespaces key, so it finds the node made there.
                    objSpaceId = NodeId.Create(
                                     CNSTextHelper.TrimEndDB2Name((string)row["DBNAME"]), SQLObject.TABLESPACECONTAINER,
                                     CNSTextHelper.TrimEndDB2Name((string)row["TSNAME"]), SQLObject.TABLESPACE, null
                                 );

                    // The tablespace must already have been created by the Tablespaces query. A
                    // null oSpace makes the type checks below throw.
                    oSpace = (CNS2Tablespace_ZOS)oDbParent.FindNode(objSpaceId);
                    // Partition 0, partition-by-growth and implicit XML spaces keep their
                    // attributes on the shared zero partition. Only numbered partitions of other
                    // types get their own entry, one per row.
                    if((short)row["PARTITION"] == 0 ||
                            oSpace.Type == CNS2Tablespace.TypeInd.GROWTH || 
                            oSpace.Type == CNS2Tablespace.TypeInd.IMPLICITFORXML) {
                        oPart = oSpace.ZeroPartition;
                    } else {
                        oPart = new CNS2Tablespace_ZOS.TSPartition();
                        // Numbered partitions are appended in row order, so the ordering of the
                        // result set decides the order of Partitions.
                        oSpace.Partitions.Add(oPart);
                    }

                    // For growth and implicit XML spaces, every row lands on the shared zero
                    // partition. Each row overwrites PartitionNum and the attributes set below,
                    // and the last row read wins.
                    oPart.PartitionNum = (short)row["PARTITION"];
                    // A SPACE of -1 means the data sets are not defined. Each part row overwrites
                    // Defined, so the last row read decides it.
                    oSpace.Defined = !((int)row["SPACE"] == -1);

                    // Keeps an existing object, such as the one made for the erase rule, so
                    // filling the attributes does not drop that flag.
                    if(oPart.PhysAttrs == null) {
                        oPart.PhysAttrs = new DB2ZOSPhysAttrs(oSpace.RootManager);
                    }

                    // PCTFREE_UPD is read only from version 11 on. Older servers pass a plain 0 in
                    // its place, so ExtractZOSPhysAttr always gets a value in that position.
                    ExtractZOSPhysAttr(oPart.PhysAttrs, row["STORTYPE"], row["VCATNAME"], row["STORNAME"],
                                       row["PQTY"], row["SECQTYI"], row["FREEPAGE"],
                                       row["PCTFREE"],
                                       oSpace.Connection.ServerVersion.Major >= 11
                                           ? row["PCTFREE_UPD"]
                                           : 0,
                                       row["GBPCACHE"]);

                    // COMPRESS follows the 'Y'-only rule, the reverse of TRACKMOD just below,
                    // where only 'N' gives false.
                    oPart.Compressed = ((string)row["COMPRESS"])[0] == 'Y';
                    // Any TRACKMOD value other than 'N', including blank, counts as tracked.
                    oPart.Tracked = !((string)row["TRACKMOD"])[0].Equals('N');
                }
                    break;
                case QueryInd.Plans: {
                    CNS2Plan_ZOS oNewPlan;

                    // Plans are created without a FindNode check, so each plan name is expected
                    // once in the result set. PlansPkList, PlansDBRMs and PlansEnvironments later
                    // look the plan up by this trimmed name.
                    oNewPlan = (CNS2Plan_ZOS)oDbParent.CreateAddNode(
                                   NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.PLAN, null));

                    // CREATOR and QUALIFIER are right-trimmed, so padded authorization ids are
                    // stored without trailing blanks.
                    oNewPlan.Owner = ((string)row["CREATOR"]).TrimEnd();
                    oNewPlan.Qualifier = ((string)row["QUALIFIER"]).TrimEnd();

                    // Only 'Y' maps to DEFER. Every other DEFERPREP value becomes NODEFER.
                    oNewPlan.DeferedPrep = ((string)row["DEFERPREP"])[0] == 'Y' ? DB2ZOSEnvironment.DeferPrepareInd.DEFER : DB2ZOSEnvironment.DeferPrepareInd.NODEFER;
                    // Only ACQUIRE 'A' sets acquisition at allocation. Every other letter leaves
                    // the flag false.
                    oNewPlan.AquiredAtAllocation = ((string)row["ACQUIRE"])[0] == 'A';
                    // CACHESIZE goes through Convert.ToDecimal, so any numeric column type is
                    // accepted.
                    oNewPlan.CacheSize = Convert.ToDecimal(row["CACHESIZE"]);

                    // 'B' clears CurrentData. 'C' and every other value set it.
                    switch(((string)row["EXPREDICATE"])[0]) {
                        case 'B':
                            oNewPlan.CurrentData = false;
                            break;
                        case 'C':
                            oNewPlan.CurrentData = true;
                            break;
                        default:
                            oNewPlan.CurrentData = true;
                            break;
                    }

                    // CURRENTSERVER, OPTHINT and PATHSCHEMAS are passed to NotEmptyString as raw
                    // objects with no cast, so a DBNull in them does not throw here.
                    oNewPlan.CurrentServer = NotEmptyString(row["CURRENTSERVER"]);
                    // Only 'D' selects DRDA. Every other DBPROTOCOL letter, blank included, maps
                    // to PRIVATE.
                    oNewPlan.DBProtocolDRDA = ((string)row["DBPROTOCOL"])[0] == 'D' ? DB2ZOSEnvironment.DBProtocolInd.DRDA : DB2ZOSEnvironment.DBProtocolInd.PRIVATE;
                    // Degree keeps the first character itself, not an enum value, so whatever
                    // letter the catalog holds is stored unchanged.
                    oNewPlan.Degree = ((string)row["DEGREE"])[0];

                    // A blank DISCONNECT is treated the same as 'E' (explicit).
                    switch(((string)row["DISCONNECT"])[0]) {
                        case ' ':
                        case 'E':
                            oNewPlan.Disconnect = CNS2Plan_ZOS.DisconnectInd.EXPLICIT;
                            break;
                        case 'A':
                            oNewPlan.Disconnect = CNS2Plan_ZOS.DisconnectInd.AUTOMATIC;
                            break;
                        case 'C':
                            oNewPlan.Disconnect = CNS2Plan_ZOS.DisconnectInd.CONDITIONAL;
                            break;
                    }

                    // Only 'B' means bind. Every other DYNAMICRULES value for a plan becomes RUN.
                    oNewPlan.DynamicRulesOnBind = ((string)row["DYNAMICRULES"])[0] == 'B' ? DynamicRulesInd.BIND : DynamicRulesInd.RUN;
                    // ENCODING_CCSID is unboxed as int, so the column must come back as INTEGER.
                    oNewPlan.CCSID = (int)row["ENCODING_CCSID"];

                    // Only 'N' and 'Y' are mapped. Any other EXPLAN letter leaves Explained at its
                    // previous or default value.
                    switch(((string)row["EXPLAN"])[0]) {
                        case 'N':
                            oNewPlan.Explained = ExplainInd.NO;
                            break;
                        case 'Y':
                            oNewPlan.Explained = ExplainInd.YES;
                            break;
                    }

                    // Plans map four IMMEDWRITE codes, and an unlisted letter leaves
                    // ImmediateWrite unchanged. The package case also accepts 'I'.
                    switch(((string)row["IMMEDWRITE"])[0]) {
                        case ' ':
                            oNewPlan.ImmediateWrite = ImmedWriteInd.Blank;
                            break;
                        case '1':
                            oNewPlan.ImmediateWrite = ImmedWriteInd.PH1;
                            break;
                        case 'Y':
                            oNewPlan.ImmediateWrite = ImmedWriteInd.YES;
                            break;
                        case 'N':
                            oNewPlan.ImmediateWrite = ImmedWriteInd.NO;
                            break;
                    }

                    // Example: ISOLATION 'T' maps to RS and 'S' maps to CS. A letter outside R, T,
                    // S and U leaves Isolation unchanged. Packages and routine packages use the
                    // same table.
                    switch(((string)row["ISOLATION"])[0]) {
                        case 'R':
                            oNewPlan.Isolation = IsolationInd.RR;
                            break;
                        case 'T':
                            oNewPlan.Isolation = IsolationInd.RS;
                            break;
                        case 'S':
                            oNewPlan.Isolation = IsolationInd.CS;
                            break;
                        case 'U':
                            oNewPlan.Isolation = IsolationInd.UR;
                            break;
                    }

                    oNewPlan.KeepDynamic = ((string)row["KEEPDYNAMIC"])[0] == 'Y';

                    // '1' maps to ONCE and 'A' maps to AUTO. Any other REOPTVAR letter leaves
                    // Reopt unchanged.
                    switch(((string)row["REOPTVAR"])[0]) {
                        case 'N':
                            oNewPlan.Reopt = ReoptVarInd.NONE;
                            break;
                        case 'Y':
                            oNewPlan.Reopt = ReoptVarInd.ALWAYS;
                            break;
                        case '1':
                            oNewPlan.Reopt = ReoptVarInd.ONCE;
                            break;
                        case 'A':
                            oNewPlan.Reopt = ReoptVarInd.AUTO;
                            break;
                    }

                    oNewPlan.OptHint = NotEmptyString(row["OPTHINT"]);
                    oNewPlan.FuncPath = NotEmptyString(row["PATHSCHEMAS"]);
                    // Only 'C' maps to COMMIT, and every other RELEASE letter becomes DEALLOCATE.
                    // Packages use a fuller mapping with an Undefined fallback.
                    oNewPlan.ReleaseAtCommit = ((string)row["RELEASE"])[0] == 'C' ? DB2ZOSEnvironment.ReleaseInd.COMMIT : DB2ZOSEnvironment.ReleaseInd.DEALLOCATE;
                    // SQLRULES 'S' selects the STD rules. Every other value counts as DB2 rules.
                    oNewPlan.SQLRulesDB2 = ((string)row["SQLRULES"])[0] != 'S';
                    // Only VALIDATE 'B' means validation at bind. Any other letter gives false.
                    oNewPlan.ValidateOnBind = ((string)row["VALIDATE"])[0] == 'B';

                    // The ROUNDING column is read only from version 9 on. Unknown letters map to
                    // Rounding.NULL.
                    if(oNewPlan.Connection.ServerVersion.Major >= 9) {
                        switch(((string)row["ROUNDING"])[0]) {
                            case 'C':
                                oNewPlan.Roundings = Rounding.CEILING;
                                break;
                            case 'D':
                                oNewPlan.Roundings = Rounding.DOWN;
                                break;
                            case 'F':
                                oNewPlan.Roundings = Rounding.FLOOR;
                                break;
                            case 'G':
                                oNewPlan.Roundings = Rounding.HALF_DOWN;
                                break;
                            case 'E':
                                oNewPlan.Roundings = Rounding.HALF_EVEN;
                                break;
                            case 'H':
                                oNewPlan.Roundings = Rounding.HALF_UP;
                                break;
                            case 'U':
                                oNewPlan.Roundings = Rounding.UP;
                                break;
                            default:
                                oNewPlan.Roundings = Rounding.NULL;
                                break;
                        }
                    }

                    // CONCUR_ACC_RES is read only from version 10 on. Letters other than U and W
                    // become Undefined.
                    if(oNewPlan.Connection.ServerVersion.Major >= 10) {
                        switch(((string)row["CONCUR_ACC_RES"])[0]) {
                            case 'U':
                                oNewPlan.ConcurrAccessRes = CNS2Plan_ZOS.ConcurrentAccessResolution.USE;
                                break;
                            case 'W':
                                oNewPlan.ConcurrAccessRes = CNS2Plan_ZOS.ConcurrentAccessResolution.WAIT;
                                break;
                            default:
                                oNewPlan.ConcurrAccessRes = CNS2Plan_ZOS.ConcurrentAccessResolution.Undefined;
                                break;
                        }
                    }

                    // REMARKS is passed as a raw object to NotDBNullAndEmptyString, so a plan
                    // without a comment does not throw.
                    oNewPlan.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                }
                    break;

                case QueryInd.PlansPkList: {
                    CNS2Plan_ZOS oPlan;
                    CNS2Plan_ZOS.PackageId oPkg;

                    // The plan must have been created by the Plans query. If it is not found, Add
                    // throws a NullReferenceException.
                    oPlan = (CNS2Plan_ZOS)oDbParent.FindNode(
                                NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["PLANNAME"]), SQLObject.PLAN, null));

                    // One PackageId is made per row and appended with no duplicate check, so the
                    // list keeps the order and any repeats of the result set.
                    oPkg = new CNS2Plan_ZOS.PackageId();

                    // NAME and COLLID are stored untrimmed, unlike PLANNAME, which is trimmed to
                    // match the plan key.
                    oPkg.Name = (string)row["NAME"];
                    oPkg.Collection = (string)row["COLLID"];
                    oPkg.Location = NotEmptyString(row["LOCATION"]);

                    oPlan.PackageList.Add(oPkg);
                }
                    break;

                case QueryInd.PlansDBRMs: {
                    CNS2Plan_ZOS oPlan;
                    CNS2Plan_ZOS.DBRM oDbrm;

                    // The plan is found by the trimmed PLNAME. As with the package list, a plan
                    // not loaded by the Plans query leaves oPlan null, and the Add below throws.
                    oPlan = (CNS2Plan_ZOS)oDbParent.FindNode(
                                NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["PLNAME"]), SQLObject.PLAN, null));

                    oDbrm = new CNS2Plan_ZOS.DBRM();
                    // Each row adds one DBRM entry with its member name and library data set name.
                    // Both are untrimmed and kept in row order.
                    oDbrm.Name = (string)row["NAME"];
                    oDbrm.PDSName = (string)row["PDSNAME"];

                    oPlan.DBRMList.Add(oDbrm);
                }
                    break;

                case QueryInd.PlansEnvironments: {
                    CNS2Plan_ZOS oPlan;
                    DB2ZOSEnvironment.EnvironmentInd eSystemId;
                    DB2ZOSEnvironment oEnvironment = null;

                    // The plan must already exist. Several rows for one system id add their
                    // connection names to the same environment.
                    oPlan = (CNS2Plan_ZOS)oDbParent.FindNode(
                                NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.PLAN, null)
                            );

                    // A SYSTEMID that has no matching enum value is stored as Unknown, so the row
                    // is not lost.
                    try {
                        // ToEnum maps the SYSTEMID text to an EnvironmentInd value. Anything it
                        // throws is caught, so one unknown id never stops the load.
                        eSystemId = ((string)row["SYSTEMID"]).ToEnum<DB2ZOSEnvironment.EnvironmentInd>();
                    } catch {
                        eSystemId = DB2ZOSEnvironment.EnvironmentInd.Unknown;
                    }

                    // An environment already stored for this system id is reused, so its
                    // connection names build up across rows.
                    if(oPlan.EnvironmentList.ContainsKey(eSystemId)) {
                        oEnvironment = oPlan.EnvironmentList[eSystemId];
                    } else {
                        // ENABLE is read only when the environment is new, so later rows for the
                        // same id cannot change Enabled.
                        oEnvironment = new DB2ZOSEnvironment() {
                            Id = eSystemId,
                            Enabled = ((string)row["ENABLE"])[0] == 'Y'
                        };

                        // A disabled environment is never added to the list. A later row for the
                        // same system id builds a new detached object again, so its connection
                        // names are discarded.
                        if(oEnvironment.Enabled)
                            oPlan.EnvironmentList.Add(oEnvironment.Id, oEnvironment);
                    }

                    // A blank connection name means the row carries no connection, so nothing is
                    // added.
                    if((string)row["CNAME"] != string.Empty)
                        oEnvironment.Connections.Add((string)row["CNAME"]);
                }

                    break;

                case QueryInd.Packages: {
                    CNS2Package_ZOS oNewPackage;

                    // The package key is collection plus name, with VERSION as the third part.
                    // This lets several versions of one package exist side by side.
                    oNewPackage = (CNS2Package_ZOS)oDbParent.CreateAddNode(
                                      NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["COLLID"]), SQLObject.COLLECTION,
                                                    CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.PACKAGE,
                                                    (string)row["VERSION"]
                                                   )
                                  );

                    // TYPE 'T' marks a trigger package. Every other letter, blank included, leaves
                    // IsTriggerPkg false.
                    oNewPackage.IsTriggerPkg = ((string)row["TYPE"])[0] == 'T';

                    // Owner and Qualifier are right-trimmed, while Collection keeps COLLID exactly
                    // as read, padding included.
                    oNewPackage.Owner = ((string)row["OWNER"]).TrimEnd();
                    oNewPackage.Qualifier = ((string)row["QUALIFIER"]).TrimEnd();
                    oNewPackage.Collection = (string)row["COLLID"];
                    // PDSNAME is trimmed, and an empty result is turned into null by
                    // NotEmptyString.
                    oNewPackage.Library = NotEmptyString(((string)row["PDSNAME"]).TrimEnd());

                    // DEFERPREPARE gives the defer-prepare option. The separate DEFERPREP column
                    // below supplies the current-data setting.
                    switch(((string)row["DEFERPREPARE"])[0]) {
                        case 'N':
                            oNewPackage.DeferedPrep = DB2ZOSEnvironment.DeferPrepareInd.NODEFER;
                            break;
                        case 'Y':
                            oNewPackage.DeferedPrep = DB2ZOSEnvironment.DeferPrepareInd.DEFER;
                            break;
                        case 'I':
                            oNewPackage.DeferedPrep = DB2ZOSEnvironment.DeferPrepareInd.INHERITFROMPLAN;
                            break;
                        default:
                            oNewPackage.DeferedPrep = DB2ZOSEnvironment.DeferPrepareInd.Undefined;
                            break;
                    }

                    // 'A' and 'C' mean current data is on. Every other DEFERPREP value means off.
                    switch(((string)row["DEFERPREP"])[0]) {
                        case 'A':
                        case 'C':
                            oNewPackage.CurrentData = true;
                            break;
                        default:
                            oNewPackage.CurrentData = false;
                            break;
                    }

                    // DBPROTOCOL and DEGREE are handled as in the plan case: only 'D' selects
                    // DRDA, and Degree keeps the raw first character.
                    oNewPackage.DBProtocolDRDA = ((string)row["DBPROTOCOL"])[0] == 'D' ? DB2ZOSEnvironment.DBProtocolInd.DRDA : DB2ZOSEnvironment.DBProtocolInd.PRIVATE;
                    oNewPackage.Degree = ((string)row["DEGREE"])[0];

                    // Blank maps to Undefined, and six letters map to their rules. Any other
                    // letter leaves DynamicRules unchanged. Plans instead collapse everything
                    // except 'B' to RUN.
                    switch(((string)row["DYNAMICRULES"])[0]) {
                        case ' ':
                            oNewPackage.DynamicRules = DynamicRulesInd.Undefined;
                            break;
                        case 'B':
                            oNewPackage.DynamicRules = DynamicRulesInd.BIND;
                            break;
                        case 'R':
                            oNewPackage.DynamicRules = DynamicRulesInd.RUN;
                            break;
                        case 'D':
                            oNewPackage.DynamicRules = DynamicRulesInd.DEFINEBIND;
                            break;
                        case 'E':
                            oNewPackage.DynamicRules = DynamicRulesInd.DEFINERUN;
                            break;
                        case 'H':
                            oNewPackage.DynamicRules = DynamicRulesInd.INVOKEBIND;
                            break;
                        case 'I':
                            oNewPackage.DynamicRules = DynamicRulesInd.INVOKERUN;
                            break;
                    }

                    // ENCODING_CCSID is unboxed as int, the same as for plans.
                    oNewPackage.CCSID = (int)row["ENCODING_CCSID"];

                    // Only 'N' and 'Y' are mapped. Other EXPLAIN letters leave Explained
                    // unchanged.
                    switch(((string)row["EXPLAIN"])[0]) {
                        case 'N':
                            oNewPackage.Explained = ExplainInd.NO;
                            break;
                        case 'Y':
                            oNewPackage.Explained = ExplainInd.YES;
                            break;
                    }

                    // Packages also accept 'I' for inherit-from-plan. Other letters leave
                    // ImmediateWrite unchanged.
                    switch(((string)row["IMMEDWRITE"])[0]) {
                        case ' ':
                            oNewPackage.ImmediateWrite = ImmedWriteInd.Blank;
                            break;
                        case '1':
                            oNewPackage.ImmediateWrite = ImmedWriteInd.PH1;
                            break;
                        case 'Y':
                            oNewPackage.ImmediateWrite = ImmedWriteInd.YES;
                            break;
                        case 'N':
                            oNewPackage.ImmediateWrite = ImmedWriteInd.NO;
                            break;
                        case 'I':
                            oNewPackage.ImmediateWrite = ImmedWriteInd.INHERITFROMPLAN;
                            break;
                    }

                    switch(((string)row["ISOLATION"])[0]) {
                        case 'R':
                            oNewPackage.Isolation = IsolationInd.RR;
                            break;
                        case 'T':
                            oNewPackage.Isolation = IsolationInd.RS;
                            break;
                        case 'S':
                            oNewPackage.Isolation = IsolationInd.CS;
                            break;
                        case 'U':
                            oNewPackage.Isolation = IsolationInd.UR;
                            break;
                    }

                    oNewPackage.KeepDynamic = ((string)row["KEEPDYNAMIC"])[0] == 'Y';

                    switch(((string)row["REOPTVAR"])[0]) {
                        case 'N':
                            oNewPackage.Reopt = ReoptVarInd.NONE;
                            break;
                        case 'Y':
                            oNewPackage.Reopt = ReoptVarInd.ALWAYS;
                            break;
                        case '1':
                            oNewPackage.Reopt = ReoptVarInd.ONCE;
                            break;
                        case 'A':
                            oNewPackage.Reopt = ReoptVarInd.AUTO;
                            break;
                    }

                    oNewPackage.OptHint = NotEmptyString(row["OPTHINT"]);
                    oNewPackage.FuncPath = NotEmptyString(row["PATHSCHEMAS"]);

                    // Unlike plans, packages keep an inherit code 'I', and any unknown letter
                    // becomes Undefined instead of DEALLOCATE.
                    switch(((string)row["RELEASE"])[0]) {
                        case 'C':
                            oNewPackage.ReleaseAtCommit = DB2ZOSEnvironment.ReleaseInd.COMMIT;
                            break;
                        case 'D':
                            oNewPackage.ReleaseAtCommit = DB2ZOSEnvironment.ReleaseInd.DEALLOCATE;
                            break;
                        case 'I':
                            oNewPackage.ReleaseAtCommit = DB2ZOSEnvironment.ReleaseInd.INHERITFROMPLAN;
                            break;
                        default:
                            oNewPackage.ReleaseAtCommit = DB2ZOSEnvironment.ReleaseInd.Undefined;
                            break;
                    }

                    // Only 'C' and 'N' are mapped. Any other SQLERROR letter leaves SqlError at
                    // its default.
                    switch(((string)row["SQLERROR"])[0]) {
                        case 'C':
                            oNewPackage.SqlError = CNS2Package.SQLErrorInd.CONTINUE;
                            break;
                        case 'N':
                            oNewPackage.SqlError = CNS2Package.SQLErrorInd.NOPACKAGE;
                            break;
                    }

                    oNewPackage.ValidateOnBind = ((string)row["VALIDATE"])[0] == 'B';

                    // Only V10R1 and V11R1 are mapped. Any other APPLCOMPAT text leaves the
                    // property unchanged.
                    switch((string)row["APPLCOMPAT"]) {
                        case "V10R1":
                            oNewPackage.ApplicationCompatibility = ApplicationCompatibilityInd.V10R1;
                            break;

                        case "V11R1":
                            oNewPackage.ApplicationCompatibility = ApplicationCompatibilityInd.V11R1;
                            break;
                    }

                    // ROUNDING is read from version 9 on with the same letter table as plans.
                    // Unknown letters map to Rounding.NULL.
                    if(oNewPackage.Connection.ServerVersion.Major >= 9) {
                        switch(((string)row["ROUNDING"])[0]) {
                            case 'C':
                                oNewPackage.Roundings = Rounding.CEILING;
                                break;
                            case 'D':
                                oNewPackage.Roundings = Rounding.DOWN;
                                break;
                            case 'F':
                                oNewPackage.Roundings = Rounding.FLOOR;
                                break;
                            case 'G':
                                oNewPackage.Roundings = Rounding.HALF_DOWN;
                                break;
                            case 'E':
                                oNewPackage.Roundings = Rounding.HALF_EVEN;
                                break;
                            case 'H':
                                oNewPackage.Roundings = Rounding.HALF_UP;
                                break;
                            case 'U':
                                oNewPackage.Roundings = Rounding.UP;
                                break;
                            default:
                                oNewPackage.Roundings = Rounding.NULL;
                                break;
                        }
                    }

                    // Columns added in version 10. They are read only when the server has them,
                    // and the same holds for the version 11 and 12 blocks below.
                    if(oNewPackage.Connection.ServerVersion.Major >= 10) {
                        switch(((string)row["CONCUR_ACC_RES"])[0]) {
                            case 'U':
                                oNewPackage.ConcurrAccessRes = CNS2Package.ConcurrentAccessResolution.USE;
                                break;
                            case 'W':
                                oNewPackage.ConcurrAccessRes = CNS2Package.ConcurrentAccessResolution.WAIT;
                                break;
                            default:
                                oNewPackage.ConcurrAccessRes = CNS2Package.ConcurrentAccessResolution.Undefined;
                                break;
                        }

                        // EXTENDEDINDICATOR and APRETAINDUP follow the 'Y'-only rule, so any other
                        // letter gives false.
                        oNewPackage.ExtendedIndicator = ((string)row["EXTENDEDINDICATOR"])[0] == 'Y';
                        oNewPackage.APRetainDup = ((string)row["APRETAINDUP"])[0] == 'Y';
                        // Only 'N' means no reuse. Every other APREUSE value counts as YES.
                        oNewPackage.APReuse = ((string)row["APREUSE"])[0] == 'N' ? CNS2Package.AccessPathReuse.NO : CNS2Package.AccessPathReuse.YES;
                    }

                    if(oNewPackage.Connection.ServerVersion.Major >= 11) {
                        // The three time-sensitivity flags and DESCSTAT all follow the 'Y'-only
                        // rule.
                        oNewPackage.BusTimeSensitive = ((string)row["BUSTIMESENSITIVE"])[0] == 'Y';
                        oNewPackage.ArchTimeSensitive = ((string)row["ARCHIVESENSITIVE"])[0] == 'Y';
                        oNewPackage.SysTimeSensitive = ((string)row["SYSTIMESENSITIVE"])[0] == 'Y';
                        oNewPackage.DescStat = ((string)row["DESCSTAT"])[0] == 'Y';
                    }

                    if(oNewPackage.Connection.ServerVersion.Major >= 12) {
                        // CONC_STMT is read from version 12 on. 'Y' sets ConcStmt, and any other
                        // letter clears it.
                        oNewPackage.ConcStmt = ((string)row["CONC_STMT"])[0] == 'Y';
                    }

                    // REMARKS goes through NotDBNullAndEmptyString, as for plans.
                    oNewPackage.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                }
                    break;

                case QueryInd.PackagesEnvironments: {
                    CNS2Package_ZOS oPkg;
                    NodeId objPkgId;
                    DB2ZOSEnvironment.EnvironmentInd eSystemId;
                    DB2ZOSEnvironment oEnvironment = null;

                    // The key is built exactly as in the Packages case, with VERSION untrimmed as
                    // the third part, so it finds the package created there.
                    objPkgId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["COLLID"]), SQLObject.COLLECTION,
                                             CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.PACKAGE,
                                             (string)row["VERSION"]);

                    // The package must already exist from the Packages query. If it does not, the
                    // EnvironmentList access throws.
                    oPkg = (CNS2Package_ZOS)oDbParent.FindNode(objPkgId);

                    try {
                        eSystemId = ((string)row["SYSTEMID"]).ToEnum<DB2ZOSEnvironment.EnvironmentInd>();
                    } catch {
                        eSystemId = DB2ZOSEnvironment.EnvironmentInd.Unknown;
                    }

                    // An environment already held for this system id is reused.
                    if(oPkg.EnvironmentList.ContainsKey(eSystemId)) {
                        oEnvironment = oPkg.EnvironmentList[eSystemId];
                    }

                    // oEnvironment is still null when no stored environment was found, so only
                    // then is a new one made. Enabled environments are registered through
                    // AddEnvironment, while plans add straight into EnvironmentList with the
                    // system id as key.
                    if(oEnvironment == null) {
                        oEnvironment = new DB2ZOSEnvironment() {
                            Id = eSystemId,
                            Enabled = ((string)row["ENABLE"])[0] == 'Y'
                        };

                        // As with plans, disabled environments are not stored. A detached object
                        // only collects connection names that are then dropped.
                        if(oEnvironment.Enabled)
                            oPkg.AddEnvironment(oEnvironment);
                    }

                    if((string)row["CNAME"] != string.Empty)
                        oEnvironment.Connections.Add((string)row["CNAME"]);
                }
                    break;

                case QueryInd.Collections: {
                    // Collections are keyed by trimmed COLLID alone, the same first part that
                    // package keys use under the COLLECTION kind.
                    NodeId obj_id = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["COLLID"]), SQLObject.COLLECTION
                                        , null);
                    CNS2Collection_ZOS o_node = (CNS2Collection_ZOS)oDbParent.FindNode(obj_id);

                    // A collection node may already exist as a placeholder created by a package.
                    // It is made real only when the node is new, so an existing placeholder keeps
                    // its Phantom flag.
                    if(o_node == null) {
                        o_node = (CNS2Collection_ZOS)oDbParent.CreateAddNode(obj_id);
                        o_node.Phantom = false;
                    }
                }
                    break;

                case QueryInd.Datatypes:
                    // METATYPE picks the kind of type: 'A' is an ordinary array, 'L' an
                    // associative array, 'T' a distinct type. Rows with any other kind are
                    // skipped.
                    switch(((string)row["METATYPE"])[0]) {
                        case 'A': {
                            NodeId objTypeId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                                                             CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.ARRAYTYPE,
                                                             null);
                            // Arrays are created without a FindNode check, so each schema and name
                            // pair is expected once in the result set.
                            CNS2ArrayType_ZOS oNewArray = (CNS2ArrayType_ZOS)oDbParent.CreateAddNode(objTypeId);

                            // The last two arguments are null. In the Columns case those positions
                            // get SUBTYPE and CCSID, so here the base type is filled from the
                            // source type id, LENGTH and SCALE only.
                            FillSysType_ZOS(oNewArray.BaseType, row["SOURCETYPEID"], false,
                                            row["LENGTH"], row["SCALE"], null, null);

                            // ARRAYLENGTH goes through Convert.ToInt32, so any numeric column type
                            // is accepted.
                            oNewArray.ARRAY_LENGTH = Convert.ToInt32(row["ARRAYLENGTH"]);
                            oNewArray.Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);

                            // Arrays reuse the distinct type's SubtypeInd values. A letter outside
                            // blank, B, M and S leaves Subtype unchanged.
                            switch(((string)row["SUBTYPE"])[0]) {
                                case ' ':
                                    oNewArray.Subtype = CNS2DistinctType_ZOS.SubtypeInd.None;
                                    break;
                                case 'B':
                                    oNewArray.Subtype = CNS2DistinctType_ZOS.SubtypeInd.FOR_BIT_DATA;
                                    break;
                                case 'M':
                                    oNewArray.Subtype = CNS2DistinctType_ZOS.SubtypeInd.FOR_MIXED_DATA;
                                    break;
                                case 'S':
                                    oNewArray.Subtype = CNS2DistinctType_ZOS.SubtypeInd.FOR_SBCS_DATA;
                                    break;
                            }

                            oNewArray.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                            // OWNER is right-trimmed and stored as Qualifier, the same way for all
                            // three kinds of type.
                            oNewArray.Qualifier = ((string)row["OWNER"]).TrimEnd();
                        }
                            break;
                        case 'L': {
                            NodeId objTypeId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                                                             CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.ARRAYTYPE,
                                                             null);
                            CNS2ArrayType_ZOS oNewArray = (CNS2ArrayType_ZOS)oDbParent.CreateAddNode(objTypeId);

                            // The associative subtype is set before the base type is filled. Apart
                            // from the index type, the rest of this case matches the ordinary
                            // array case.
                            oNewArray.ArraySubType = ArraySubTypeInd.AssociativeArray;

                            FillSysType_ZOS(oNewArray.BaseType, row["SOURCETYPEID"], false,
                                            row["LENGTH"], row["SCALE"], null, null);

                            // These are the SQL type ids for INTEGER and VARCHAR index types. Any
                            // other index type id leaves ArrayIndexType as it was.
                            const int INTEGER = 496, VARCHAR = 448;
                            // ARRAYINDEXTYPEID is unboxed as int and ARRAYINDEXTYPELEN as long, so
                            // the columns must come back as INTEGER and BIGINT.
                            int indexTypeId = (int)row["ARRAYINDEXTYPEID"];
                            long indexTypeLen = (long)row["ARRAYINDEXTYPELEN"];

                            // Example: index type id 448 with length 20 gives AssociativeVarchar
                            // with Precision 20. Id 496 with length 4 gives Int32 with Precision
                            // 4.
                            if (indexTypeId == INTEGER) {
                                oNewArray.ArrayIndexType.TypeInd = DataTypeInd.Int32;
                                oNewArray.ArrayIndexType.Precision = (int)indexTypeLen;
                            } else if (indexTypeId == VARCHAR) {
                                oNewArray.ArrayIndexType.TypeInd = DataTypeInd.AssociativeVarchar;
                                oNewArray.ArrayIndexType.Precision = (int)indexTypeLen;
                            }

                            oNewArray.ARRAY_LENGTH = Convert.ToInt32(row["ARRAYLENGTH"]);
                            oNewArray.Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);

                            switch(((string)row["SUBTYPE"])[0]) {
                                case ' ':
                                    oNewArray.Subtype = CNS2DistinctType_ZOS.SubtypeInd.None;
                                    break;
                                case 'B':
                                    oNewArray.Subtype = CNS2DistinctType_ZOS.SubtypeInd.FOR_BIT_DATA;
                                    break;
                                case 'M':
                                    oNewArray.Subtype = CNS2DistinctType_ZOS.SubtypeInd.FOR_MIXED_DATA;
                                    break;
                                case 'S':
                                    oNewArray.Subtype = CNS2DistinctType_ZOS.SubtypeInd.FOR_SBCS_DATA;
                                    break;
                            }

                            oNewArray.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                            oNewArray.Qualifier = ((string)row["OWNER"]).TrimEnd();
                        }
                            break;
                        case 'T': {
                            NodeId objTypeId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                                                             CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.DISTINCTTYPE,
                                                             null);
                            // Distinct types are keyed under the DISTINCTTYPE kind and carry no
                            // array length or index type.
                            CNS2DistinctType_ZOS oNewUDT = (CNS2DistinctType_ZOS)oDbParent.CreateAddNode(objTypeId);

                            FillSysType_ZOS(oNewUDT.BaseType, row["SOURCETYPEID"], false,
                                            row["LENGTH"], row["SCALE"], null, null);

                            oNewUDT.Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);

                            switch(((string)row["SUBTYPE"])[0]) {
                                case ' ':
                                    oNewUDT.Subtype = CNS2DistinctType_ZOS.SubtypeInd.None;
                                    break;
                                case 'B':
                                    oNewUDT.Subtype = CNS2DistinctType_ZOS.SubtypeInd.FOR_BIT_DATA;
                                    break;
                                case 'M':
                                    oNewUDT.Subtype = CNS2DistinctType_ZOS.SubtypeInd.FOR_MIXED_DATA;
                                    break;
                                case 'S':
                                    oNewUDT.Subtype = CNS2DistinctType_ZOS.SubtypeInd.FOR_SBCS_DATA;
                                    break;
                            }

                            oNewUDT.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                            oNewUDT.Qualifier = ((string)row["OWNER"]).TrimEnd();
                        }
                            break;
                    }
                    break;

                case QueryInd.Variables: {
                    // The key is joined with + from a schema-level NodeId and a variable-level
                    // NodeId. This gives the same schema-then-name path that other schema objects
                    // build in one Create call.
                    NodeId objPath = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]),
                                                   SQLObject.SCHEMA, null) +
                                     NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]),
                                                   SQLObject.VARIABLE, null);
                    // Variables are created without a FindNode check, so each schema and name pair
                    // is expected once.
                    CNS2Variable_ZOS oVar = (CNS2Variable_ZOS)oDbParent.CreateAddNode(objPath);
                    string sDefault;

                    oVar.Comments = NotDBNullAndEmptyString(row["REMARKS"]);

                    // A missing, empty or literal "NULL" default is stored as null, so all three
                    // compare as "no default".
                    sDefault = row["DEFAULT"] as string;
                    if(string.IsNullOrEmpty(sDefault) || sDefault == "NULL") {
                        oVar.Default = null;
                    } else {
                        oVar.Default = sDefault;
                    }

                    // lDefTypeID stays -1 when DATATYPEID is missing or is not a number. A
                    // negative id tells FillDatatype_ZOS that the type is a system one.
                    long lDefTypeID = -1;
                    object oT = row["DATATYPEID"];
                    if(oT != null) {
                        // Example: a DATATYPEID of 302 parses to 302, so the fourth argument
                        // passed to FillDatatype_ZOS below is false.
                        long.TryParse(oT.ToString(), out lDefTypeID);
                    }
                    // A type error is swallowed only for a variable already flagged Invalid. Such
                    // a variable is given a Custom type instead. Valid variables rethrow the
                    // error.
                    try {
                        // Variables pass an empty string in the position where routine parameters
                        // pass the schema part of the routine key.
                        FillDatatype_ZOS(oVar.SourceDataType, row, String.Empty, lDefTypeID < 0, oVar);
                    } catch {
                        if(!oVar.Invalid)
                            throw;
                        else {
                            oVar.SourceDataType.TypeInd = DataTypeInd.Custom;
                        }
                    }

                    break;
                }

                case QueryInd.Tables: {
                    NodeId objTableId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]),
                                                      SQLObject.SCHEMA,
                                                      CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.TABLE,
                                                      null);
                    // Tables are created without a FindNode check. TablesParts, Columns and the
                    // grant cases later refer to this schema and name key.
                    CNS2Table_ZOS oTable = (CNS2Table_ZOS)oDbParent.CreateAddNode(objTableId);

                    // TSTABLES is unboxed as short, so the column must come back as SMALLINT.
                    oTable.TablesInTablespacesCount = (short)row["TSTABLES"];

                    // Set once and never cleared. Any table with a partitioning key column turns
                    // on the later partition work for the whole load.
                    if(m_bPartitionedTablesPresent == false && (short)row["PARTKEYCOLNUM"] > 0)
                        m_bPartitionedTablesPresent = true;

                    // A blank TABLESTATUS sets Normal. Letters Q, S and T, and unlisted letters,
                    // leave TableStatus as it was. The STATUS flags below are ORed on top of it.
                    if((string)row["TABLESTATUS"] != "") {
                        switch(((string)row["TABLESTATUS"])[0]) {
                            case 'Q':
                            case 'S':
                            case 'T':
                                break;
                            case 'L':
                                oTable.TableStatus = CNS2Table_ZOS.TableStatusInd.TableStatusNoAux;
                                break;
                            case 'P':
                                oTable.TableStatus = CNS2Table_ZOS.TableStatusInd.TableStatusNoPI;
                                break;
                            case 'R':
                                oTable.TableStatus = CNS2Table_ZOS.TableStatusInd.TableStatusNoIOnRowID;
                                break;
                            case 'U':
                                oTable.TableStatus = CNS2Table_ZOS.TableStatusInd.TableStatusNoIOnUK;
                                break;
                            case 'V':
                                oTable.TableStatus = CNS2Table_ZOS.TableStatusInd.TableStatusErrOnView;
                                break;
                        }
                    } else {
                        oTable.TableStatus = CNS2Table_ZOS.TableStatusInd.TableStatusNormal;
                    }

                    // Example: a blank TABLESTATUS with STATUS 'I' gives TableStatusNormal |
                    // StatusIncomplete. An unlisted STATUS letter adds no flag.
                    if((string)row["STATUS"] != "") {
                        switch(((string)row["STATUS"])[0]) {
                            case 'I':
                                oTable.TableStatus |= CNS2Table_ZOS.TableStatusInd.StatusIncomplete;
                                break;
                            case 'R':
                                oTable.TableStatus |= CNS2Table_ZOS.TableStatusInd.StatusErrOnView;
                                break;
                            case 'X':
                                oTable.TableStatus |= CNS2Table_ZOS.TableStatusInd.StatusComleteUC;
                                break;
                            case ' ':
                                oTable.TableStatus |= CNS2Table_ZOS.TableStatusInd.StatusNormal;
                                break;
                        }
                    } else {
                        oTable.TableStatus |= CNS2Table_ZOS.TableStatusInd.StatusNormal;
                    }

                    // 'R' is an archive table and is kept as Base with a flag set. 'M' tables need
                    // their query texts read later, so the text pass is switched on. Unknown
                    // letters fall back to Base.
                    switch(((string)row["TYPE"])[0]) {
                        case 'T':
                            oTable.Type = CNS2Table.TypeInd.Base;
                            break;
                        case 'R':
                            oTable.Type = CNS2Table.TypeInd.Base;
                            oTable.IsArchiveTable = true;
                            break;
                        case 'X':
                            oTable.Type = CNS2Table.TypeInd.Auxilary;
                            break;
                        case 'G':
                            oTable.Type = CNS2Table.TypeInd.GlobalTemporary;
                            break;
                        case 'M':
                            oTable.Type = CNS2Table.TypeInd.Query;
                            m_bTablesTextsNeedToRead = true;
                            oTable.FullID.IsMQTable = true;
                            break;
                        case 'C':
                            oTable.Type = CNS2Table.TypeInd.Clone;
                            break;
                        case 'D':
                            oTable.Type = CNS2Table.TypeInd.AcceleratorOnly;
                            // The raw value is tested against null only. A DBNull value passes the
                            // test and is stored as the empty string its ToString returns.
                            object acceleratorName = row["ACCELERATORNAME"];
                            if(acceleratorName != null)
                                oTable.AcceleratorName = acceleratorName.ToString();
                            break;
                        default:
                            oTable.Type = CNS2Table.TypeInd.Base;
                            break;
                    }

                    // Only base, query and auxiliary tables have their own tablespace columns.
                    // Temporary, clone and accelerator-only tables skip them.
                    if(oTable.Type == CNS2Table.TypeInd.Base ||
                            oTable.Type == CNS2Table.TypeInd.Query ||
                            oTable.Type == CNS2Table.TypeInd.Auxilary) {
                        oTable.TablespaceDB = (string)row["DBNAME"];
                        // These columns are read only for types that have a tablespace of their
                        // own, so the other types keep the defaults of these properties.
                        oTable.TablespaceImplicit = ((string)row["TSIMPLICIT"])[0] == 'Y';

                        // A SEGSIZE above 0 marks the tablespace as segmented, and 0 marks it as
                        // not segmented.
                        oTable.TablespaceSegmented = (short)row["SEGSIZE"] > 0;
                        oTable.Tablespace = (string)row["TSNAME"];
                        // The member-cluster flag that SwitchSpaceType_ZOS reports through its out
                        // argument is thrown away here. Only the space type is kept.
                        oTable.TablespaceType = SwitchSpaceType_ZOS(row["TSTYPE"], out var _);
                        // Any PARTITIONS count above 0 marks the tablespace as partitioned.
                        oTable.TablespacePartitioned = (short)row["TSPARTITIONS"] > 0;

                        if(oTable.Connection.ServerVersion.Major >= 9) {
                            oTable.DatabaseImplicit = ((string)row["DBIMPLICIT"])[0] == 'Y';
                        }
                    }

                    if(oTable.TablespaceType == CNS2Tablespace.TypeInd.GROWTH) {
                        // DSSIZE is scaled by 1024 twice and stored in G units. Example:
                        // 68719476736 would overflow int, so the cast assumes the value fits in 32
                        // bits.
                        oTable.DSSize = new SizeExt((long)((int) row["DSSIZE"] / 1024 / 1024), SizeMarkerInd.G);
                    }
                    if(oTable.Type == CNS2Table.TypeInd.Base || oTable.Type == CNS2Table.TypeInd.GlobalTemporary) {
                        oTable.Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);
                    }

                    switch(oTable.Type) {
                        case CNS2Table.TypeInd.Base:
                            oTable.EditProc = (string)row["EDPROC"];
                            oTable.ValidProc = (string)row["VALPROC"];

                            // Blank, 'A' and 'C' are mapped. Any other AUDITING letter leaves
                            // Auditing unchanged.
                            switch(((string)row["AUDITING"])[0]) {
                                case ' ':
                                    oTable.Auditing = CNS2Table_ZOS.AuditingInd.NONE;
                                    break;
                                case 'A':
                                    oTable.Auditing = CNS2Table_ZOS.AuditingInd.ALL;
                                    break;
                                case 'C':
                                    oTable.Auditing = CNS2Table_ZOS.AuditingInd.CHANGES;
                                    break;
                            }

                            // OBID is cast to short. The column must come back as SMALLINT, or the
                            // unboxing throws.
                            oTable.ObjId = (short)row["OBID"];

                            // NotDBNullCheckChar gets the raw DATACAPTURE value and 'Y'. A true
                            // result selects Yes, and anything else selects No.
                            oTable.DataCapture = NotDBNullCheckChar(row["DATACAPTURE"], 'Y')
                                                     ? CNS2Table.DataCaptureInd.Yes
                                                     : CNS2Table.DataCaptureInd.No;

                            // For base tables this repeats the Encoding assignment above with the
                            // same column.
                            oTable.Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);
                            // SPLIT_ROWS 'Y' is stored as the Volatile flag, and any other letter
                            // clears it.
                            oTable.Volatile = ((string)row["SPLIT_ROWS"])[0] == 'Y';

                            // For a base table, a non-blank TBNAME records the clone table name
                            // linked to it.
                            if(!string.IsNullOrWhiteSpace((string)row["TBNAME"])) {
                                oTable.CloneBaseTableName = (string)row["TBNAME"];
                            }
                            break;
                        case CNS2Table.TypeInd.Auxilary:
                            // An auxiliary table points to its base table through a schema and
                            // table key built from the trimmed AUXOWNER and AUXNAME.
                            oTable.AuxBaseTable = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["AUXOWNER"]),
                                                                SQLObject.SCHEMA,
                                                                CNSTextHelper.TrimEndDB2Name((string)row["AUXNAME"]),
                                                                SQLObject.TABLE, null);

                            // AUXCOL is stored untrimmed. AUXPART below is unboxed as short, so it
                            // must come back as SMALLINT.
                            oTable.AuxColName = (string)row["AUXCOL"];

                            oTable.AuxPartition = (short)row["AUXPART"];

                            break;
                        case CNS2Table.TypeInd.Clone:
                            // For a clone table, TBNAME is stored without the blank test used for
                            // base tables, so an empty value is kept as it is.
                            oTable.CloneBaseTableName = (string)row["TBNAME"];
                            break;
                    }

                    if(oTable.Type == CNS2Table.TypeInd.Query) {
                        // Only query tables read ENABLE. It is passed raw to NotDBNullCheckChar
                        // together with 'Y'.
                        oTable.Optimized = NotDBNullCheckChar(row["ENABLE"], 'Y');
                    }

                    // CLUSTERTYPE 'Y' sets RestrictedDrop for every table type, and any other
                    // letter clears it.
                    oTable.RestrictedDrop = ((string)row["CLUSTERTYPE"])[0] == 'Y';
                    // LABEL and REMARKS are passed as raw objects, so missing values do not throw.
                    // CREATEDBY is cast and right-trimmed.
                    oTable.Label = NotEmptyString(row["LABEL"]);
                    oTable.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                    oTable.Qualifier = ((string)row["CREATEDBY"]).TrimEnd();
                    // The creation time is stored as ticks, so two timestamps compare as plain
                    // numbers.
                    oTable.CreatedTS = ((DateTime)row["CREATEDTS"]).Ticks;

                    if(oTable.Connection.ServerVersion.Major >= 9) {
                        oTable.Append = ((string)row["APPEND"])[0] == 'Y';
                    }
                    
                    // The tablespace CCSIDs are read for every table type, passed as raw objects
                    // into the CCSIDs constructor the same way the Tablespaces case builds
                    // CCSIDsFull.
                    oTable.SpaceCCSIDs = new CNS2Tablespace_ZOS.CCSIDs(row["SPACE_SBCS_CCSID"],
                                                                      row["SPACE_DBCS_CCSID"],
                                                                      row["SPACE_MIXED_CCSID"]);
                    // The comparison is with the exact one-letter string "C", so a padded value
                    // such as "C " does not set CheckPending.
                    if ((string)row["CHECKFLAG"] == "C") {
                        oTable.TableStatus |= CNS2Table_ZOS.TableStatusInd.CheckPending;
                    }

                    // Versioning, storage, hash and row/column access control columns exist from
                    // version 10 on. History tables (TYPE 'H') never get a versioning child of
                    // their own.
                    if(oDbParent.Connection.ServerVersion.Major >= 10) {
                        if(!"H".Equals(row["TYPE"])
                                && !string.IsNullOrEmpty((string)row["VERSIONING_TABLE"])) {
                            ((IDictionary<SQLObject, NodeCollection>)oTable.CollectionPack).Add(SQLObject.TABLEVERSIONING, new NodeCollection());
                            NodeId vId;

                            // The versioning key is the table's own RealFullID with a child under
                            // the TABLEVERSIONING kind, named after the table.
                            vId = NodeId.Create(
                                      oTable.RealFullID,
                                      NodeId.Create(oTable.RealFullID.Name, SQLObject.TABLEVERSIONING, null));

                            // The node is made with CreateNode and tied to the table through
                            // Versioning and Parent. This happens after the TABLEVERSIONING
                            // collection is registered in the table's CollectionPack.
                            CNS2Table.CNS2Versioning oVersionInfo = (CNS2Table.CNS2Versioning)oDbParent.CreateNode(vId);
                            oTable.Versioning = oVersionInfo;
                            oVersionInfo.Parent = oTable;

                            // HistoryTable points to the trimmed VERSIONING_SCHEMA and
                            // VERSIONING_TABLE pair as an ordinary table key.
                            oVersionInfo.HistoryTable =
                                NodeId.Create(
                                    CNSTextHelper.TrimEndDB2Name((string)row["VERSIONING_SCHEMA"]),
                                    SQLObject.SCHEMA, CNSTextHelper.TrimEndDB2Name((string)row["VERSIONING_TABLE"]),
                                    SQLObject.TABLE, null);
                        }

                        // The "Y".Equals tests take the raw object, so a DBNull LOG, COMPRESS or
                        // MEMBER_CLUSTER gives false. TRACKMOD uses the inverted test, so a DBNull
                        // there counts as tracked.
                        oTable.Logged = "Y".Equals(row["LOG"]);
                        oTable.Compress =
                            new bool?("Y".Equals(row["COMPRESS"]));
                        // BPOOL is cast and stored untrimmed, unlike the Tablespaces case, which
                        // right-trims it.
                        oTable.Bufferpool = (string)row["BPOOL"];
                        oTable.MemberCluster = "Y".Equals(row["MEMBER_CLUSTER"]);
                        oTable.TrackMod = !"N".Equals(row["TRACKMOD"]);
                        // HASHSPACE goes through Convert.ToInt64 and is stored in K units.
                        // Convert.ToInt64 throws for DBNull, so the column must hold a number.
                        // Example: 64 becomes a SizeExt of 64 K.
                        oTable.HashSpace =
                            new SizeExt?(new SizeExt(Convert.ToInt64(row["HASHSPACE"]), SizeMarkerInd.K));
                        // CONTROL may be missing or null in some result sets. Any failure is
                        // ignored and both access-control flags keep their defaults.
                        try {
                            string strCONTROLFlag = (string)row["CONTROL"];
                            // Example: CONTROL "B" enables both row permissions and column masks,
                            // "R" only permissions, "C" only masks, and any other value neither.
                            oTable.IsRowPermissionEnabled = strCONTROLFlag == "R" || strCONTROLFlag == "B";
                            oTable.IsMaskEnabled = strCONTROLFlag == "C" || strCONTROLFlag == "B";
                        }
                        catch (Exception) { }
                    }

                    // On a version 11 server every table gets an Archivation object, which is
                    // empty when no archive table is named. Older servers never set it.
                    if(oDbParent.Connection.ServerVersion.Major >= 11) {
                        string archiveSchema = string.Empty;
                        string archiveTable = string.Empty;
                        // Archive tables never point to a further archive table. An empty schema
                        // or table name on either side leaves an empty archiving record.
                        if (!oTable.IsArchiveTable) {
                            // ARCHIVING_SCHEMA and ARCHIVING_TABLE are read with (string) casts,
                            // and only for tables that are not archive tables themselves.
                            archiveSchema = (string)row["ARCHIVING_SCHEMA"];
                            archiveTable = (string)row["ARCHIVING_TABLE"];
                        }

                        if (!string.IsNullOrEmpty(archiveSchema) && !string.IsNullOrEmpty(archiveTable)) {
                            // Both names are stored as read, untrimmed. The parameterless
                            // TabArchivation in the other branch stands for a table without
                            // archiving.
                            oTable.Archivation = new CNS2Table_ZOS.TabArchivation(archiveSchema, archiveTable);
                        } else {
                            oTable.Archivation = new CNS2Table_ZOS.TabArchivation();
                        }
                    }

                    // PAGENUM is read only for versions above 11. Every letter other than A or R
                    // becomes NONE.
                    if(oDbParent.Connection.ServerVersion.Major > 11) {
                        switch(((string)row["PAGENUM"])[0]) {
                            case 'A':
                                oTable.PageNum = CNS2Table_ZOS.PageNumInd.ABSOLUTE;
                                break;
                            case 'R':
                                oTable.PageNum = CNS2Table_ZOS.PageNumInd.RELATIVE;
                                break;
                            default:
                                oTable.PageNum = CNS2Table_ZOS.PageNumInd.NONE;
                                break;
                        }
                    }
                }
                    break;

                case QueryInd.TablesParts: {
                    NodeId objTableId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]),
                                                      SQLObject.SCHEMA,
                                                      CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.TABLE,
                                                      null);
                    // The table must already exist from the Tables query. Each row adds one
                    // logical partition with its limit key text.
                    CNS2Table_ZOS oTable = (CNS2Table_ZOS)oDbParent.FindNode(objTableId);
                    // LOGICAL_PART goes through Convert.ToInt32 and LIMITKEY is cast to string.
                    // The returned partition is kept so the hash space below can be set on it.
                    CNS2Table_ZOS.TabPartitioning.TabPartition oPart = oTable.Partitioning.AddPartition(
                                Convert.ToInt32(row["LOGICAL_PART"]),
                                (string)row["LIMITKEY"]);

                    if(oDbParent.Connection.ServerVersion.Major >= 10) {
                        // HASHSPACE is read per partition from version 10 on. Example: 128 gives
                        // the partition a HashSpace of 128 K.
                        long hashspace = Convert.ToInt64(row["HASHSPACE"]);
                        // A hash space of 0 or less leaves the partition's HashSpace unset.
                        if (hashspace > 0) {
                            oPart.HashSpace = new SizeExt(hashspace, SizeMarkerInd.K);
                        }
                    }
                }
                    break;

                case QueryInd.Aliases: {
                    // The "T" key suffix keeps these aliases apart from other alias kinds that
                    // share the same schema and name.
                    DorleRia.Schema.Common.PlInterfaces.NodeId oAliasPath = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]),
                            SQLObject.SCHEMA,
                            CNSTextHelper.TrimEndDB2Name((string)row["NAME"]),
                            SQLObject.ALIAS, "T");

                    // Aliases are created without a FindNode check, so each creator and name pair
                    // is expected once.
                    CNS2Alias_ZOS oAlias = (CNS2Alias_ZOS)oDbParent.CreateAddNode(oAliasPath);

                    // A blank LOCATION means a local alias, and Location is left unset.
                    if((string)row["LOCATION"] != string.Empty) {
                        oAlias.Location = (string)row["LOCATION"];
                    }

                    // The target is always keyed under the TABLE kind, whatever kind of object the
                    // alias points to.
                    oAlias.Target = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TBCREATOR"]),
                                                  SQLObject.SCHEMA,
                                                  CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]), SQLObject.TABLE,
                                                  null);

                    oAlias.Label = NotEmptyString(row["LABEL"]);
                    oAlias.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                    // CREATEDBY, not CREATOR, becomes the Qualifier, right-trimmed.
                    oAlias.Qualifier = ((string)row["CREATEDBY"]).TrimEnd();
                }
                    break;

                case QueryInd.Synonyms: {
                    DorleRia.Schema.Common.PlInterfaces.NodeId oSynPath =
                        NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]), SQLObject.SCHEMA,
                                      CNSTextHelper.TrimEndDB2Name((string)row["NAME"]),
                                      SQLObject.SYNONYM, null);

                    CNS2Synonym_ZOS oSyn = (CNS2Synonym_ZOS)oDbParent.CreateAddNode(oSynPath);
                    // Synonyms point to their target under the TABLE kind, as aliases do, but
                    // carry no location, label or remarks.
                    oSyn.TargetTable = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TBCREATOR"]),
                                                     SQLObject.SCHEMA,
                                                     CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]), SQLObject.TABLE,
                                                     null);
                    // The synonym's Qualifier is the trimmed CREATOR, the same name used as the
                    // schema part of its key.
                    oSyn.Qualifier = CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]);
                }
                    break;

                case QueryInd.Sequences: {
                    NodeId objSeqID = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                                                    CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.SEQUENCE, null);
                    CNS2Sequence_ZOS oNew = (CNS2Sequence_ZOS)oDbParent.CreateAddNode(objSeqID);

                    // START, INCREMENT, MINVALUE and MAXVALUE go to SeqDecStr as raw objects.
                    // CACHE is unboxed with (int) and must come back as INTEGER.
                    oNew.Start = SeqDecStr(row["START"]);
                    oNew.Increment = SeqDecStr(row["INCREMENT"]);
                    oNew.Cache = (int)row["CACHE"];
                    oNew.MinValue = SeqDecStr(row["MINVALUE"]);
                    oNew.MaxValue = SeqDecStr(row["MAXVALUE"]);
                    // CYCLE and ORDER follow the 'Y'-only rule.
                    oNew.Cycled = ((string)row["CYCLE"])[0] == 'Y';
                    oNew.Ordered = ((string)row["ORDER"])[0] == 'Y';

                    // System types map through s_dictTypesZOS by DATATYPEID. A user-defined type
                    // keeps its schema and name, and its base type maps through SOURCETYPEID. An
                    // id missing from the dictionary throws KeyNotFoundException.
                    if(Convert.ToInt32(row["TYPEISSYSTEM"]) == 1) {
                        // Example: TYPEISSYSTEM 1 with DATATYPEID 496 stores whatever
                        // s_dictTypesZOS maps 496 to. TYPEISSYSTEM 0 stores TYPESCHEMA and
                        // TYPENAME as a custom type instead.
                        oNew.Datatype.TypeInd = s_dictTypesZOS[Convert.ToInt32(row["DATATYPEID"])];
                    } else {
                        oNew.Datatype.TypeInd = DataTypeInd.Custom;
                        oNew.Datatype.SetCustom((string)row["TYPESCHEMA"], (string)row["TYPENAME"]);
                        oNew.Datatype.BaseTypeInd = s_dictTypesZOS[Convert.ToInt32(row["SOURCETYPEID"])];
                    }

                    // PRECISION is read through Convert.ToInt32 for both system and custom types.
                    oNew.Datatype.Precision = Convert.ToInt32(row["PRECISION"]);

                    oNew.Qualifier = ((string)row["OWNER"]).TrimEnd();
                    oNew.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                }
                    break;

                case QueryInd.Routines: {
                    // Any ROUTINETYPE other than 'F' is keyed as a procedure. The switch below
                    // throws for letters other than F and P.
                    SQLObject eIdType = ((string)row["ROUTINETYPE"])[0] == 'F' ? SQLObject.USERFUNCTION : SQLObject.USERPROCEDURE;
                    // Before version 9 the catalog has no VERSION column, so the routine key
                    // carries no version part.
                    string sPKeyRoutine = oDbParent.Connection.ServerVersion.Major >= 9 ? ((string)row["VERSION"]).TrimEnd() : string.Empty;
                    // Routines are keyed by SPECIFICNAME, not NAME, so overloaded routines that
                    // share a name get separate nodes. The version text is the third part of the
                    // key.
                    NodeId objPId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                                                  CNSTextHelper.TrimEndDB2Name((string)row["SPECIFICNAME"]), eIdType, sPKeyRoutine);

                    // No FindNode check comes first, so each specific name and version pair is
                    // expected once.
                    CNS2Routine_ZOS oNewRoutine = (CNS2Routine_ZOS)oDbParent.CreateAddNode(objPId);

                    switch(((string)row["ROUTINETYPE"])[0]) {
                        case 'F':
                            // PARM_COUNT goes through Convert.ToInt32, so any numeric column type
                            // is accepted.
                            oNewRoutine.ParamsCount = Convert.ToInt32(row["PARM_COUNT"]);
                            break;
                        case 'P':
                            // -1 marks procedures, which keep no parameter count here.
                            oNewRoutine.ParamsCount = -1;
                            break;
                        default:
                            throw new System.ApplicationException(Resources.LogExc_CannotFindParentObject);
                    }

                    // NAME is stored untrimmed as TrueName, and the overload key at the end of
                    // this case is built from it.
                    oNewRoutine.TrueName = (string)row["NAME"];
                    oNewRoutine.Qualifier = ((string)row["CREATEDBY"]).TrimEnd();
                    // A FUNCTION_TYPE letter outside C, S, T and blank leaves FunctionType
                    // unchanged.
                    switch(((string)row["FUNCTION_TYPE"])[0]) {
                        case 'C':
                            oNewRoutine.FunctionType = CNS2Routine.FunctionTypeInd.Aggregate;
                            break;
                        case 'S':
                            oNewRoutine.FunctionType = CNS2Routine.FunctionTypeInd.Scalar;
                            break;
                        case 'T':
                            oNewRoutine.FunctionType = CNS2Routine.FunctionTypeInd.Table;
                            break;
                        case ' ':
                            oNewRoutine.FunctionType = CNS2Routine.FunctionTypeInd.Blank;
                            break;
                    }

                    oNewRoutine.SetLanguage((string)row["LANGUAGE"]);
                    // ORIGIN 'U' marks a sourced routine. The same column is read again near the
                    // end of this case to set Origin.
                    oNewRoutine.Sourced = ((string)row["ORIGIN"])[0] == 'U';

                    // Sourced functions ('U' origin) keep only a link to their source function.
                    // All the external and behaviour attributes below are read only for
                    // non-sourced routines.
                    if(oNewRoutine.Sourced)
                        oNewRoutine.SourceRoutine = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SOURCESCHEMA"]),
                                                                  SQLObject.SCHEMA,
                                                                  CNSTextHelper.TrimEndDB2Name((string)row["SOURCESPECIFIC"]),
                                                                  SQLObject.USERFUNCTION, null);
                    else {
                        // RETURN_TYPE is offset by one against s_dictTypesZOS. Example: 497 looks
                        // up key 496. Values of 0 or less mean there is no return type.
                        oNewRoutine.ReturnType.Datatype.TypeInd = (int)row["RETURN_TYPE"] > 0
                                ? s_dictTypesZOS[(int)row["RETURN_TYPE"] - 1]
                                : DataTypeInd.Undefined;

                        // PARAMETER_STYLE letters outside D, G, N and J leave ParameterStyle
                        // unchanged.
                        switch(((string)row["PARAMETER_STYLE"])[0]) {
                            case 'D':
                                oNewRoutine.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2SQL;
                                break;
                            case 'G':
                                oNewRoutine.ParameterStyle = CNS2Routine.ParameterStyleInd.GENERAL;
                                break;
                            case 'N':
                                oNewRoutine.ParameterStyle = CNS2Routine.ParameterStyleInd.GENERAL_WITH_NULLS;
                                break;
                            case 'J':
                                oNewRoutine.ParameterStyle = CNS2Routine.ParameterStyleInd.JAVA;
                                break;
                        }

                        oNewRoutine.Deterministic = ((string)row["DETERMINISTIC"])[0] == 'Y';

                        // SQL_DATA_ACCESS letters outside C, M, N and R leave SqlDataAccess
                        // unchanged.
                        switch(((string)row["SQL_DATA_ACCESS"])[0]) {
                            case 'C':
                                oNewRoutine.SqlDataAccess = CNS2Routine.DataAccessInd.CONTAINS_SQL;
                                break;
                            case 'M':
                                oNewRoutine.SqlDataAccess = CNS2Routine.DataAccessInd.MODIFIES_SQL_DATA;
                                break;
                            case 'N':
                                oNewRoutine.SqlDataAccess = CNS2Routine.DataAccessInd.NO_SQL;
                                break;
                            case 'R':
                                oNewRoutine.SqlDataAccess = CNS2Routine.DataAccessInd.READS_SQL_DATA;
                                break;
                        }

                        // EXTERNAL_ACTION uses 'E' and SPECIAL_REGS uses 'I' as their true
                        // letters, unlike the 'Y' flags around them.
                        oNewRoutine.HasExternalAction = ((string)row["EXTERNAL_ACTION"])[0] == 'E';
                        oNewRoutine.InheritSpecialRegisters = ((string)row["SPECIAL_REGS"])[0] == 'I';
                        oNewRoutine.Fenced = ((string)row["FENCED"])[0] == 'Y';
                        oNewRoutine.NullCall = ((string)row["NULL_CALL"])[0] == 'Y';
                        // SCRATCHPAD_LENGTH goes through Convert.ToInt32. ASUTIME below is unboxed
                        // with (int) and must come back as INTEGER.
                        oNewRoutine.ScratchpadLength = Convert.ToInt32(row["SCRATCHPAD_LENGTH"]);
                        oNewRoutine.FinalCalls = ((string)row["FINAL_CALL"])[0] == 'Y';
                        // Only PARALLEL 'A' allows parallel runs. Any other letter clears
                        // AllowParallel.
                        oNewRoutine.AllowParallel = ((string)row["PARALLEL"])[0] == 'A';
                        oNewRoutine.HasDbInfo = ((string)row["DBINFO"])[0] == 'Y';
                        // EXTERNAL_NAME, COLLID and WLM_ENVIRONMENT are cast with (string), so a
                        // DBNull in any of them throws for a routine that is not sourced.
                        oNewRoutine.ExternalName = (string)row["EXTERNAL_NAME"];
                        oNewRoutine.CollId = (string)row["COLLID"];
                        oNewRoutine.WLMEnvironment = (string)row["WLM_ENVIRONMENT"];
                        oNewRoutine.WLMEnvNested = ((string)row["WLM_ENV_FOR_NESTED"])[0] == 'Y';
                        oNewRoutine.AsuTime = (int)row["ASUTIME"];
                        oNewRoutine.StayingResident = ((string)row["STAYRESIDENT"])[0] == 'Y';

                        // Only 'M' and 'S' are mapped. Other PROGRAM_TYPE letters leave
                        // ProgramType unchanged.
                        switch(((string)row["PROGRAM_TYPE"])[0]) {
                            case 'M':
                                oNewRoutine.ProgramType = CNS2Routine.ProgramTypeInd.MAIN;
                                break;
                            case 'S':
                                oNewRoutine.ProgramType = CNS2Routine.ProgramTypeInd.SUB;
                                break;
                        }

                        // 'C' maps to DEFINER. Letters outside D, U and C leave Security
                        // unchanged.
                        switch(((string)row["EXTERNAL_SECURITY"])[0]) {
                            case 'D':
                                oNewRoutine.Security = CNS2Routine_ZOS.SecurityInd.DB2;
                                break;
                            case 'U':
                                oNewRoutine.Security = CNS2Routine_ZOS.SecurityInd.USER;
                                break;
                            case 'C':
                                oNewRoutine.Security = CNS2Routine_ZOS.SecurityInd.DEFINER;
                                break;
                        }

                        // RESULT_SETS is unboxed as short and CARDINALITY as double, so those
                        // column types must match exactly.
                        oNewRoutine.DynamicResSets = (short)row["RESULT_SETS"];
                        oNewRoutine.RunOptions = (string)row["RUNOPTS"];
                        oNewRoutine.Cardinality = (double)row["CARDINALITY"];
                        oNewRoutine.CommitOnReturn = ((string)row["COMMIT_ON_RETURN"])[0] == 'Y';
                        // COMMIT_ON_RETURN 'Y' and 'A' are separate flags. 'A' marks an autonomous
                        // procedure and leaves commit-on-return false.
                        oNewRoutine.Autonomous = ((string)row["COMMIT_ON_RETURN"])[0] == 'A';

                        // The decoded CCSID names are padded with blanks to 8 characters, so the
                        // cases must keep those trailing blanks. Anything else leaves
                        // ParameterCCSID unchanged.
                        switch((string)row["PARAMETER_CCSID_DECODED"]) {
                            case "UNICODE ":
                                oNewRoutine.ParameterCCSID = DB2EncodingInd.UNICODE;
                                break;
                            case "ASCII   ":
                                oNewRoutine.ParameterCCSID = DB2EncodingInd.ASCII;
                                break;
                            case "EBCDIC  ":
                                oNewRoutine.ParameterCCSID = DB2EncodingInd.EBCDIC;
                                break;
                            default:
                                break;
                        }

                        // MAX_FAILURE is unboxed as short, so the column must come back as
                        // SMALLINT.
                        oNewRoutine.MaxFailures = (short)row["MAX_FAILURE"];

                        if(oNewRoutine.Connection.ServerVersion.Major >= 9) {
                            // DEBUG_MODE is read through ToString, so a DBNull becomes an empty
                            // string and falls to the NULL mode.
                            switch(row["DEBUG_MODE"].ToString()) {
                                case "1":
                                    oNewRoutine.DebugMode = CNS2Routine_ZOS.DebugModeInd.ALLOW;
                                    break;
                                case "0":
                                    oNewRoutine.DebugMode = CNS2Routine_ZOS.DebugModeInd.DISALLOW;
                                    break;
                                case "N":
                                    oNewRoutine.DebugMode = CNS2Routine_ZOS.DebugModeInd.DISABLE;
                                    break;
                                default:
                                    oNewRoutine.DebugMode = CNS2Routine_ZOS.DebugModeInd.NULL;
                                    break;
                            }

                            // 460/461 and 448/449 are the NUL-terminated and
                            // varying-length-structure type ids, each in its not-null and nullable
                            // form.
                            switch(row["PARAMETER_VARCHARFORM"].ToString()) {
                                case "460":
                                case "461":
                                    oNewRoutine.ParameterVarchar = CNS2Routine_ZOS.ParameterVarcharInd.NULTERM;
                                    break;
                                case "448":
                                case "449":
                                    oNewRoutine.ParameterVarchar = CNS2Routine_ZOS.ParameterVarcharInd.STRUCTURE;
                                    break;
                                default:
                                    oNewRoutine.ParameterVarchar = CNS2Routine_ZOS.ParameterVarcharInd.Undefined;
                                    break;
                            }

                            // On version 9 or later, Version repeats the version text of the key.
                            // The native-origin branch below may replace it.
                            oNewRoutine.Version = sPKeyRoutine;
                            // PACKAGEPATH is cast to string, so a DBNull value throws.
                            oNewRoutine.PackagePath = (string)row["PACKAGEPATH"];
                        }
                        // INLINE is read only for scalar functions on version 10 or later. Every
                        // other routine gets an empty string.
                        oNewRoutine.Inline = oNewRoutine.Connection.ServerVersion.Major >= 10 && oNewRoutine.FunctionType == CNS2Routine.FunctionTypeInd.Scalar ? row["INLINE"].ToString().Trim() : string.Empty;
                    }

                    oNewRoutine.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                    // ORIGIN is read as text once and matched as a whole string, so a padded value
                    // matches no case.
                    var sOrig = row["ORIGIN"].ToString();
                    // ToString never returns null here, so this test always passes. DBNull becomes
                    // "", which matches no case.
                    if (sOrig != null) {
                        switch (sOrig)
                        {
                            case "B":
                                oNewRoutine.Origin = CNS2Routine.OriginInd.BuiltIn;
                                break;
                            case "E":
                                oNewRoutine.Origin = CNS2Routine.OriginInd.UserDefinedExternal;
                                break;
                            case "M":
                                oNewRoutine.Origin = CNS2Routine.OriginInd.TemplateFx;
                                break;
                            case "F":
                                oNewRoutine.Origin = CNS2Routine.OriginInd.Federated;
                                break;
                            case "Q":
                                oNewRoutine.Origin = CNS2Routine.OriginInd.SQLBodied;
                                // Version 10 added ACTIVE for SQL-bodied routines. Native ('N')
                                // rows read ACTIVE and VERSION whatever the server version.
                                if (oNewRoutine.Connection.ServerVersion.Major >= 10)
                                    oNewRoutine.Active = row["ACTIVE"].ToString() == "Y";
                                break;
                            case "S":
                                oNewRoutine.Origin = CNS2Routine.OriginInd.SystemGenerated;
                                // System-generated routines are flagged as system functions, and
                                // Language is set to Blank after SetLanguage has already run.
                                oNewRoutine.SystemFunction = true;
                                oNewRoutine.Language = CNS2Routine.LanguageInd.Blank;
                                break;
                            case "T":
                                oNewRoutine.Origin = CNS2Routine.OriginInd.SysGenTransformFx;
                                break;
                            case "U":
                                oNewRoutine.Origin = CNS2Routine.OriginInd.UserDefinedSourced;
                                break;
                            case "N":
                                // Native routines keep Origin as it was and take Version from the
                                // VERSION column, replacing any value set above.
                                oNewRoutine.Native = true;
                                oNewRoutine.Version = NotDBNullAndEmptyString(row["VERSION"]);
                                oNewRoutine.Active = row["ACTIVE"].ToString() == "Y";
                                break;
                        }
                    }

                    // Bodies are parsed only for SQL scalar functions and native routines, because
                    // only these keep their body text in TEXT.
                    if((oNewRoutine.FunctionType == CNS2Routine.FunctionTypeInd.Scalar && oNewRoutine.Origin == CNS2Routine.OriginInd.SQLBodied) || oNewRoutine.Native){
                        var sTextFull = (string)row["TEXT"];
                        string sConverted;
                        // ParseText gets the full text by ref and returns the converted text
                        // separately. Only the converted text is kept as Body.
                        TextsParser.ParseText(oNewRoutine.ItemType, oNewRoutine.DBType, ref sTextFull, out sConverted, oNewRoutine, true);
                        oNewRoutine.Body = sConverted;
                    }

                    // The key is type#name, plus "(version)" when there is one. Example: a
                    // function f at version V1 keys as "USERFUNCTION#f(V1)", where the first part
                    // is whatever ItemType prints. Two routines with the same key are both marked
                    // as having overloads.
                    string sRoutineName = string.IsNullOrEmpty(sPKeyRoutine)
                                              ? string.Format("{0}#{1}", oNewRoutine.ItemType, oNewRoutine.TrueName)
                                              : string.Format("{0}#{1}({2})", oNewRoutine.ItemType, oNewRoutine.TrueName, sPKeyRoutine);

                    // Example: the first routine with a given key is stored. The second marks both
                    // itself and the stored one. A third marks itself and the stored first one
                    // again.
                    if(_dictRoutinesProcessed.ContainsKey(sRoutineName)) {
                        oNewRoutine.HasOverrides = true;
                        _dictRoutinesProcessed[sRoutineName].HasOverrides = true;
                    }
                    else
                        _dictRoutinesProcessed.Add(sRoutineName, oNewRoutine);

                    // SECURE uses the raw "Y".Equals test, so a DBNull value gives false.
                    if(oDbParent.Connection.ServerVersion.Major >= 10)
                        oNewRoutine.Secured = "Y".Equals(row["SECURE"]);
                }
                    break;

                case QueryInd.ProcVersions: {
                    CNS2Schema schReal;
                    string objName;
                    // The schema indexer must find the schema. The name match then updates every
                    // procedure with that name, one per version.
                    schReal = (CNS2Schema)oDbParent.Schemas[CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"])];
                    objName = CNSTextHelper.TrimEndDB2Name((string)row["NAME"]);

                    // Names are compared with ==, so the match is exact and case-sensitive against
                    // the names held by the model.
                    var lstProcs = schReal.Procedures
                                          .Cast<CNS2Routine_ZOS>()
                                          .Where(n => n.Name == objName);

                    foreach (CNS2Routine_ZOS oProcedure in lstProcs) {
                        // COUNT is unboxed with (int), and every matching procedure gets the same
                        // count.
                        oProcedure.VersionsCount = (int)row["COUNT"];
                    }
                }
                    break;

                case QueryInd.FuncVersions: {
                    CNS2Schema schReal;
                    string func_name;

                    schReal = (CNS2Schema)oDbParent.Schemas[CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"])];
                    // Function names in the model end with "()", so the suffix is added here to
                    // match them.
                    func_name = CNSTextHelper.TrimEndDB2Name((string)row["NAME"]) + "()";

                    // The same match runs over Functions using the name plus "()". Example: NAME
                    // "F1" matches every function named "F1()".
                    var lstProcs = schReal.Functions
                                          .Cast<CNS2Routine_ZOS>()
                                          .Where(n => n.Name == func_name);

                    foreach(CNS2Routine_ZOS oFunction in lstProcs) {
                        oFunction.VersionsCount = (int)row["COUNT"];
                    }
                }
                    break;

                case QueryInd.RoutinePackage: {
                    // Procedures are the default kind. A TYPE letter other than 'F' or 'N' keeps
                    // that default.
                    SQLObject eIdType = SQLObject.USERPROCEDURE;

                    // Before version 10 every routine package is matched as a procedure. From 10
                    // on, TYPE 'F' selects functions.
                    if (oDbParent.Connection.ServerVersion.Major >= 10) {
                        switch (((string) row["TYPE"])[0])
                        {
                            case 'F':
                                eIdType = SQLObject.USERFUNCTION;
                                break;
                            case 'N':
                                eIdType = SQLObject.USERPROCEDURE;
                                break;
                        }
                    }

                    // Routine packages are keyed by collection id as the schema. Rows with no
                    // matching routine are skipped by the null check.
                    NodeId objRId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["COLLID"]), SQLObject.SCHEMA,
                                                    CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), eIdType,
                                                    (string)row["VERSION"]);

                    CNS2Routine_ZOS oRoutine = (CNS2Routine_ZOS)oDbParent.FindNode(objRId);

                    if (oRoutine != null) {
                        // PACKAGEOWNER and QUALIFIER are read through ToString, so a DBNull
                        // becomes an empty string, and the result is then right-trimmed.
                        oRoutine.PackageOwner = row["PACKAGEOWNER"].ToString().TrimEnd();
                        oRoutine.Qualifiers = row["QUALIFIER"].ToString().TrimEnd();

                        // A leading 'U' can be UNICODE or another value, so the full trimmed text
                        // is compared. Anything that is not UNICODE is stored as USA.
                        switch (((string) row["ENCODING_CCSID"])[0])
                        {
                            case 'E':
                                oRoutine.AppEncode = CNS2Routine_ZOS.ApplicationEncoding.EBCDIC;
                                break;
                            case 'A':
                                oRoutine.AppEncode = CNS2Routine_ZOS.ApplicationEncoding.ASCII;
                                break;
                            case 'U':
                                oRoutine.AppEncode =
                                    ((string) row["ENCODING_CCSID"]).TrimEnd() == "UNICODE"
                                        ? CNS2Routine_ZOS.ApplicationEncoding.UNICODE
                                        : CNS2Routine_ZOS.ApplicationEncoding.USA;
                                break;
                        }

                        // Only 'N' and 'Y' are mapped. Every other DEFERPREPARE letter becomes
                        // Undefined.
                        switch (((string) row["DEFERPREPARE"])[0])
                        {
                            case 'N':
                                oRoutine.DeferPrepare = DB2ZOSEnvironment.DeferPrepareInd.NODEFER;
                                break;
                            case 'Y':
                                oRoutine.DeferPrepare = DB2ZOSEnvironment.DeferPrepareInd.DEFER;
                                break;
                            default:
                                oRoutine.DeferPrepare = DB2ZOSEnvironment.DeferPrepareInd.Undefined;
                                break;
                        }

                        // As for packages, 'A' and 'C' turn CurrentData on and every other letter
                        // turns it off.
                        switch (((string) row["DEFERPREP"])[0])
                        {
                            case 'A':
                            case 'C':
                                oRoutine.CurrentData = true;
                                break;
                            default:
                                oRoutine.CurrentData = false;
                                break;
                        }

                        // Only 'A' gives ANY. Every other DEGREE letter becomes ONE.
                        switch (((string) row["DEGREE"])[0])
                        {
                            case 'A':
                                oRoutine.Degrees = CNS2Routine_ZOS.Degree.ANY;
                                break;
                            default:
                                oRoutine.Degrees = CNS2Routine_ZOS.Degree.ONE;
                                break;
                        }

                        switch (((string) row["DYNAMICRULES"])[0])
                        {
                            case ' ':
                                oRoutine.DynamicRules = DynamicRulesInd.Undefined;
                                break;
                            case 'B':
                                oRoutine.DynamicRules = DynamicRulesInd.BIND;
                                break;
                            case 'R':
                                oRoutine.DynamicRules = DynamicRulesInd.RUN;
                                break;
                            case 'D':
                                oRoutine.DynamicRules = DynamicRulesInd.DEFINEBIND;
                                break;
                            case 'E':
                                oRoutine.DynamicRules = DynamicRulesInd.DEFINERUN;
                                break;
                            case 'H':
                                oRoutine.DynamicRules = DynamicRulesInd.INVOKEBIND;
                                break;
                            case 'I':
                                oRoutine.DynamicRules = DynamicRulesInd.INVOKERUN;
                                break;
                        }

                        // EXPLAIN is a plain flag here: 'Y' gives true and every other letter
                        // gives false.
                        oRoutine.Explain = ((string) row["EXPLAIN"])[0] == 'Y';

                        switch (((string) row["IMMEDWRITE"])[0])
                        {
                            case ' ':
                                oRoutine.ImmediateWrite = ImmedWriteInd.Blank;
                                break;
                            case '1':
                                oRoutine.ImmediateWrite = ImmedWriteInd.PH1;
                                break;
                            case 'Y':
                                oRoutine.ImmediateWrite = ImmedWriteInd.YES;
                                break;
                            case 'N':
                                oRoutine.ImmediateWrite = ImmedWriteInd.NO;
                                break;
                        }

                        switch (((string) row["ISOLATION"])[0])
                        {
                            case 'R':
                                oRoutine.Isolation = IsolationInd.RR;
                                break;
                            case 'T':
                                oRoutine.Isolation = IsolationInd.RS;
                                break;
                            case 'S':
                                oRoutine.Isolation = IsolationInd.CS;
                                break;
                            case 'U':
                                oRoutine.Isolation = IsolationInd.UR;
                                break;
                        }

                        oRoutine.KeepDynamic = ((string) row["KEEPDYNAMIC"])[0] == 'Y';
                        // OPTHINT and PATHSCHEMAS are passed as raw objects to NotEmptyString.
                        oRoutine.OptHint = NotEmptyString(row["OPTHINT"]);
                        oRoutine.SqlPath = NotEmptyString(row["PATHSCHEMAS"]);

                        // Routine packages map only 'C' and 'D'. Any other RELEASE letter becomes
                        // Undefined.
                        switch (((string) row["RELEASE"])[0])
                        {
                            case 'C':
                                oRoutine.ReleaseAt = DB2ZOSEnvironment.ReleaseInd.COMMIT;
                                break;
                            case 'D':
                                oRoutine.ReleaseAt = DB2ZOSEnvironment.ReleaseInd.DEALLOCATE;
                                break;
                            default:
                                oRoutine.ReleaseAt = DB2ZOSEnvironment.ReleaseInd.Undefined;
                                break;
                        }

                        switch (((string) row["REOPTVAR"])[0])
                        {
                            case 'N':
                                oRoutine.Reopt = ReoptVarInd.NONE;
                                break;
                            case 'Y':
                                oRoutine.Reopt = ReoptVarInd.ALWAYS;
                                break;
                            case '1':
                                oRoutine.Reopt = ReoptVarInd.ONCE;
                                break;
                            case 'A':
                                oRoutine.Reopt = ReoptVarInd.AUTO;
                                break;
                        }

                        oRoutine.ValidateOnBind = ((string) row["VALIDATE"])[0] == 'B';

                        // ROUNDING is read here with no version test. The plan and package cases
                        // read it only from version 9 on.
                        switch (((string) row["ROUNDING"])[0])
                        {
                            case 'C':
                                oRoutine.Roundings = Rounding.CEILING;
                                break;
                            case 'D':
                                oRoutine.Roundings = Rounding.DOWN;
                                break;
                            case 'F':
                                oRoutine.Roundings = Rounding.FLOOR;
                                break;
                            case 'G':
                                oRoutine.Roundings = Rounding.HALF_DOWN;
                                break;
                            case 'E':
                                oRoutine.Roundings = Rounding.HALF_EVEN;
                                break;
                            case 'H':
                                oRoutine.Roundings = Rounding.HALF_UP;
                                break;
                            case 'U':
                                oRoutine.Roundings = Rounding.UP;
                                break;
                            default:
                                oRoutine.Roundings = Rounding.NULL;
                                break;
                        }

                        if (oDbParent.Connection.ServerVersion.Major >= 10)
                        {
                            // CONCUR_ACC_RES 'U' and 'W' map to their resolution values, and every
                            // other letter becomes Undefined.
                            switch (((string) row["CONCUR_ACC_RES"])[0])
                            {
                                case 'U':
                                    oRoutine.ConcurrentAccessResolution =
                                        ConcurrentAccessResolutionInd.USE_CURRENTLY_COMMITED;
                                    break;
                                case 'W':
                                    oRoutine.ConcurrentAccessResolution =
                                        ConcurrentAccessResolutionInd.WAIT_FOR_OUTCOME;
                                    break;
                                default:
                                    oRoutine.ConcurrentAccessResolution = ConcurrentAccessResolutionInd.Undefined;
                                    break;
                            }
                        }

                        if (oDbParent.Connection.ServerVersion.Major >= 12) {
                            // 'N' turns statement concentration off and 'Y' selects concentration
                            // with literals. Any other letter becomes Undefined.
                            switch (((string) row["CONC_STMT"])[0])
                            {
                                case 'N':
                                    oRoutine.ConcentrateStatements = ConcentrateStatementsInd.Off;
                                    break;
                                case 'Y':
                                    oRoutine.ConcentrateStatements = ConcentrateStatementsInd.WithLiterals;
                                    break;
                                default:
                                    oRoutine.ConcentrateStatements = ConcentrateStatementsInd.Undefined;
                                    break;
                            }
                        }
                    }
                }
                    break;

                case QueryInd.RoutineParams: {
                    // Rows without a schema carry no routine to attach to, so they are skipped.
                    if(row["SCHEMA"] == DBNull.Value) return;

                    // The key is built as in the Routines case, from ROUTINETYPE, SCHEMA,
                    // SPECIFICNAME and the trimmed version, so it finds the routine created there.
                    SQLObject eIdType = ((string)row["ROUTINETYPE"])[0] == 'F'
                                            ? SQLObject.USERFUNCTION : SQLObject.USERPROCEDURE;
                    string sPKeyRoutine = oDbParent.Connection.ServerVersion.Major >= 9 ? ((string)row["VERSION"]).TrimEnd() : string.Empty;
                    NodeId objPId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                                                  CNSTextHelper.TrimEndDB2Name((string)row["SPECIFICNAME"]), eIdType, 
                                                  sPKeyRoutine);

                    // No null check follows. If the routine was not loaded, oRoutine is null and
                    // its first use below throws, except for 'Q' rows and unlisted row types,
                    // which never touch it. Example: an unnamed parameter at ordinal 3 gets the
                    // name GenerateFakeName returns for "3".
                    CNS2Routine_ZOS oRoutine = (CNS2Routine_ZOS)oDbParent.FindNode(objPId);
                    // Unnamed parameters get a made-up name built from their ordinal. This keeps
                    // parameter node keys unique inside the routine.
                    string sPName = (string)row["PARMNAME"] == string.Empty
                                        ? CNS2Node.GenerateFakeName(row["ORDINAL"].ToString())
                                        : CNSTextHelper.TrimEndDB2Name((string)row["PARMNAME"]);

                    // ROWTYPE 'C' is the result column of a table function, or else the return
                    // value. 'R' is the value the return is cast from. P, B and O are IN, INOUT
                    // and OUT parameters. 'X' carries routine-wide parameter settings. 'Q' rows
                    // are ignored.
                    switch(((string)row["ROWTYPE"])[0]) {
                        case 'Q':
                            break;
                        case 'C':
                            if(oRoutine.FunctionType == CNS2Routine.FunctionTypeInd.Table) {
                                // Result columns of a table function are created through the
                                // routine's CreateColumn, using the trimmed or generated name and
                                // the ordinal.
                                CNS2Parameter_ZOS oColumn = (CNS2Parameter_ZOS)oRoutine.CreateColumn(sPName,
                                        Convert.ToInt32(row["ORDINAL"]));
                                // objPId.Parent.Name, the schema part of the routine key, is
                                // passed with true as the fourth argument, as in every parameter
                                // row.
                                FillDatatype_ZOS(oColumn.Datatype, row, objPId.Parent.Name, true, oRoutine);
                                oColumn.AsLocator = ((string)row["LOCATOR"])[0] == 'Y';
                                oColumn.Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);
                            } else {
                                // For functions that are not table functions, the 'C' row fills
                                // the routine's ReturnType instead, including its locator flag and
                                // encoding.
                                FillDatatype_ZOS(oRoutine.ReturnType.Datatype, row, objPId.Parent.Name, true, oRoutine);
                                oRoutine.ReturnType.AsLocator = ((string)row["LOCATOR"])[0] == 'Y';
                                ((CNS2Parameter_ZOS)oRoutine.ReturnType).Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);
                            }
                            break;
                        case 'R':
                            // 'R' rows fill ReturnTypeCastFrom the same way, so a function can
                            // hold both its return type and the type it is cast from.
                            FillDatatype_ZOS(oRoutine.ReturnTypeCastFrom.Datatype, row, objPId.Parent.Name, true, oRoutine);
                            oRoutine.ReturnTypeCastFrom.AsLocator = ((string)row["LOCATOR"])[0] == 'Y';
                            ((CNS2Parameter_ZOS)oRoutine.ReturnTypeCastFrom).Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);
                            break;
                        case 'P':
                        case 'B':
                        case 'O':
                        {
                            // Each parameter is its own node, keyed as a child of the routine key
                            // under the PARAMETER kind, and is tied to the routine through Parent
                            // and the Parameters list.
                            CNS2Parameter_ZOS oParam = (CNS2Parameter_ZOS)oDbParent.CreateNode(
                                                           NodeId.Create(objPId, sPName, SQLObject.PARAMETER, null)
                                                       );

                            oParam.SeqNo = Convert.ToInt32(row["ORDINAL"]);
                            oParam.Parent = (CNS2Routine)oRoutine;

                            // The outer case already limits ROWTYPE to P, B or O, so this inner
                            // switch always sets a direction.
                            switch(((string)row["ROWTYPE"])[0]) {
                                case 'B':
                                    oParam.Type = CNS2Parameter.ParmTypeInd.INOUT;
                                    break;
                                case 'O':
                                    oParam.Type = CNS2Parameter.ParmTypeInd.OUT;
                                    break;
                                case 'P':
                                    oParam.Type = CNS2Parameter.ParmTypeInd.IN;
                                    break;
                            }

                            FillDatatype_ZOS(oParam.Datatype, row, objPId.Parent.Name, true, (CNS2Routine)oRoutine);
                            
                            // Encoding is skipped for user-defined types, so they keep the
                            // encoding they already have.
                            if (oParam.Datatype.TypeInd != DataTypeInd.Custom) {
                                oParam.Encoding = SwitchEncodingType_ZOS(row["ENCODING_SCHEME"]);
                            }
                            // Parameters are appended in row order. SeqNo keeps the ordinal, so
                            // the list order follows the result set.
                            oRoutine.Parameters.Add(oParam);
                            oParam.AsLocator = ((string)row["LOCATOR"])[0] == 'Y';

                            // TABLE_COLNO is unboxed as short. TABLE 'Y' marks a table-like
                            // parameter.
                            oParam.TableColNumber = (short)row["TABLE_COLNO"];
                            oParam.IsTableLike = ((string)row["TABLE"])[0] == 'Y';
                        }
                            break;
                        case 'X':
                            // 'X' rows carry no parameter of their own. DATATYPEID is read as text
                            // and matched against the same four ids as PARAMETER_VARCHARFORM in
                            // the Routines case, and other ids leave ParameterVarchar unchanged.
                            switch (row["DATATYPEID"].ToString()) {
                                case "460":
                                case "461":
                                    oRoutine.ParameterVarchar = CNS2Routine_ZOS.ParameterVarcharInd.NULTERM;
                                    break;
                                case "448":
                                case "449":
                                    oRoutine.ParameterVarchar = CNS2Routine_ZOS.ParameterVarcharInd.STRUCTURE;
                                    break;
                            }

                            // The decoded CCSID is matched with its blank padding, as in the
                            // Routines case. Other values leave ParameterCCSID unchanged.
                            switch ((string)row["CCSID_DECODED"]) {
                                case "UNICODE ":
                                    oRoutine.ParameterCCSID = DB2EncodingInd.UNICODE;
                                    break;
                                case "ASCII   ":
                                    oRoutine.ParameterCCSID = DB2EncodingInd.ASCII;
                                    break;
                                case "EBCDIC  ":
                                    oRoutine.ParameterCCSID = DB2EncodingInd.EBCDIC;
                                    break;
                                default:
                                    break;
                            }
                            
                            break;
                    }
                }
                    break;

                case QueryInd.Columns: {
                    // The parent's kind comes from PARENTSQLTYPE, so the same query loads columns
                    // for tables, views and other objects that have columns.
                    NodeId objColId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TBCREATOR"]), SQLObject.SCHEMA,
                                CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]), ((string)row["PARENTSQLTYPE"]).ToEnum<SQLObject>(),
                                CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.COLUMN, null);

                    // Columns are created without FindNode. Their parent is the table, view or
                    // other object whose kind comes from PARENTSQLTYPE through ToEnum<SQLObject>.
                    CNS2Column_ZOS oCol = (CNS2Column_ZOS)oDbParent.CreateAddNode(objColId);
                    // The parent is cast to CNS2NodeWithColumns, so PARENTSQLTYPE must name a kind
                    // whose node holds columns.
                    CNS2NodeWithColumns oTab = (CNS2NodeWithColumns)oCol.Parent;


                    // COLNO goes through Convert.ToInt32 and becomes the column's sequence number.
                    oCol.SeqNo = Convert.ToInt32(row["COLNO"]);

                    // DATATYPEID is unboxed as int, so the column must come back as INTEGER.
                    // Example: an id of 0 with COLTYPE "VARCHAR" becomes 448 below.
                    int iDtId = (int)row["DATATYPEID"];
                    // A DATATYPEID of 0 is rebuilt from the COLTYPE name as the matching SQL type
                    // id. A name not in the list stays 0.
                    if(iDtId == 0) {
                        switch((string)row["COLTYPE"]) {
                            case "BLOB":
                                iDtId = 404;
                                break;
                            case "CHAR":
                                iDtId = 452;
                                break;
                            case "CLOB":
                                iDtId = 408;
                                break;
                            case "DATE":
                                iDtId = 384;
                                break;
                            case "DBCLOB":
                                iDtId = 412;
                                break;
                            case "DECIMAL":
                                iDtId = 484;
                                break;
                            case "FLOAT":
                                iDtId = 480;
                                break;
                            case "GRAPHIC":
                                iDtId = 468;
                                break;
                            case "INTEGER":
                                iDtId = 496;
                                break;
                            case "LONGVAR":
                                iDtId = 456;
                                break;
                            case "ROWID":
                                iDtId = 904;
                                break;
                            case "SMALLINT":
                                iDtId = 500;
                                break;
                            case "TIME":
                                iDtId = 388;
                                break;
                            case "TIMESTMP":
                                iDtId = 392;
                                break;
                            case "VARCHAR":
                                iDtId = 448;
                                break;
                            case "VARG":
                                iDtId = 464;
                                break;
                        }
                    }

                    // TYPEISSYSTEM 1 fills a built-in type from the id. Any other value treats the
                    // column as a user-defined type.
                    if(Convert.ToInt32(row["TYPEISSYSTEM"]) == 1) {
                        // Before version 10 a timestamp's scale is always taken as 6, whatever the
                        // SCALE column says.
                        object oScale = (iDtId == 392 && Connection.ServerVersion.Major < 10)
                                         ? (object)6 : row["SCALE"];

                        switch(iDtId) {
                            case 408: //clob
                            case 412: //dbclob
                            case 404: //blob
                                // LOB types pass LENGTH in the scale position, where
                                // FillSysType_ZOS expects their length.
                                FillSysType_ZOS(oCol.Datatype, iDtId, false, row["TRUELENGTH"], row["LENGTH"],
                                                row["SUBTYPE"],
                                                row["CCSID"]);
                                break;

                            default:
                                // All other system types pass TRUELENGTH as the length and the
                                // possibly overridden scale.
                                FillSysType_ZOS(oCol.Datatype, iDtId, false, row["TRUELENGTH"], oScale,
                                                row["SUBTYPE"],
                                                row["CCSID"]);
                                break;
                        }
                    } else {
                        // A user-defined column type stores its schema and name. Its base type
                        // comes from SOURCETYPEID through s_dictTypesZOS, which throws
                        // KeyNotFoundException for an id it does not hold.
                        oCol.Datatype.TypeInd = DataTypeInd.Custom;
                        oCol.Datatype.SetCustom((string)row["TYPESCHEMA"], (string)row["TYPENAME"]);
                        oCol.Datatype.BaseTypeInd = s_dictTypesZOS[Convert.ToInt32(row["SOURCETYPEID"])];
                        // TRUELENGTH becomes the precision first, and the float and DECFLOAT
                        // branches below reinterpret it.
                        oCol.Datatype.Precision = Convert.ToInt32(row["TRUELENGTH"]);

                        if(oCol.Datatype.BaseTypeInd == DataTypeInd.Float) {
                            // A float base type is split by byte length: 4 is single precision,
                            // any other length is double.
                            oCol.Datatype.BaseTypeInd = oCol.Datatype.Precision == 4
                                                         ? DataTypeInd.SinglePrecision
                                                         : DataTypeInd.DoublePrecision;

                        }
                        if(oCol.Datatype.BaseTypeInd == DataTypeInd.DecFloat) {
                            // A DECFLOAT byte length of 8 stores 16 digits. Every other length
                            // stores 34.
                            oCol.Datatype.Precision = oCol.Datatype.Precision == 8 ? 16 : 34;
                        }
                        // SCALE is read through Convert.ToInt32 after the precision adjustments
                        // and applies to every custom column.
                        oCol.Datatype.Scale = Convert.ToInt32(row["SCALE"]);
                    }

                    // NULLS goes through Convert.ToBoolean, so a true or nonzero value makes the
                    // column nullable, and NotNullable is the inverse of that.
                    oCol.NotNullable = !Convert.ToBoolean(row["NULLS"]);
                    // Only table parents record partitioning columns. Example: PARTKEY_COLSEQ 2
                    // with PARTKEY_ORDERING 'D' adds this column at key position 2 as descending.
                    if((short)row["PARTKEY_COLSEQ"] > 0 && oTab.ItemType == SQLObject.TABLE) {
                        ((CNS2Table_ZOS)oTab).Partitioning.AddColumn(Convert.ToInt32(row["PARTKEY_COLSEQ"]),
                                                                     oCol.Name, ((string)row["PARTKEY_ORDERING"])[0] == 'D');
                    }

                    // The DEFAULT code sets identity, generated, row-change, period and
                    // default-value settings. '1' to '8' all mean an explicit value taken from
                    // DEFAULTVALUE. An empty string throws.
                    switch(((string)row["DEFAULT"])[0]) {
                        case 'A':
                            // 'A' and 'D' only change GeneratedAlways and leave Default as it was.
                            oCol.GeneratedAlways = true;
                            break;
                        case 'B':
                            // 'B' marks the default as Undefined, while 'N' below marks it as
                            // None.
                            oCol.Default = CNS2Column_ZOS.DefaultInd.Undefined;
                            break;
                        case 'D':
                            oCol.GeneratedAlways = false;
                            break;
                        case 'E':
                            oCol.GenerateType = CNS2Column.GenerateTypeInd.RowChangeTimestamp;
                            oCol.GeneratedAlways = true;
                            break;
                        case 'F':
                            oCol.GenerateType = CNS2Column.GenerateTypeInd.RowChangeTimestamp;
                            oCol.GeneratedAlways = false;
                            break;
                        case 'I':
                            oCol.Identity = true;
                            oCol.GeneratedAlways = true;
                            break;
                        case 'J':
                            oCol.Identity = true;
                            oCol.GeneratedAlways = false;
                            break;
                        case 'L':
                            // 'L' marks the column as a security label and sets no default.
                            oCol.AsSecurityLabel = true;
                            break;
                        case 'N':
                            oCol.Default = CNS2Column_ZOS.DefaultInd.None;
                            break;
                        case 'S':
                            oCol.Default = CNS2Column_ZOS.DefaultInd.CURRENT_SQLID;
                            break;
                        case 'U':
                            // From version 9 on, the current-date default uses the CURRENT_DATE
                            // form. Older servers get CURDATE.
                            oCol.Default = oCol.Connection.ServerVersion.Major >= 9 ? CNS2Column_ZOS.DefaultInd.CURRENT_DATE : CNS2Column_ZOS.DefaultInd.CURDATE;
                            break;
                        case 'Y':
                            // For 'Y', a NOT NULL column defaults to the empty value of its type,
                            // and a nullable one defaults to NULL.
                            oCol.Default = oCol.NotNullable ? CNS2Column_ZOS.DefaultInd.EMPTY : CNS2Column_ZOS.DefaultInd.NULL;
                            break;
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                            // DEFAULTVALUE is cast to string, so these codes need a non-null value
                            // there.
                            oCol.DataDefault = (string)row["DEFAULTVALUE"];
                            oCol.Default = CNS2Column_ZOS.DefaultInd.DataDefaultValue;
                            break;
                        case 'Q':
                            // GENERATED_ATTR "A" makes the column generated always. Any other
                            // value, DBNull included, gives false. 'R' below uses the same test.
                            oCol.GeneratedAlways = "A".Equals(row["GENERATED_ATTR"]);
                            oCol.GenerateType = CNS2Column.GenerateTypeInd.RowBegin;
                            break;
                        case 'R':
                            oCol.GeneratedAlways = "A".Equals(row["GENERATED_ATTR"]);
                            oCol.GenerateType = CNS2Column.GenerateTypeInd.RowEnd;
                            break;
                        case 'X':
                            oCol.GeneratedAlways = true;
                            // 'X' is always generated always, with no GENERATED_ATTR test.
                            oCol.GenerateType = CNS2Column.GenerateTypeInd.TransactionStartId;
                            break;
                        case 'a':
                        case 'b':
                        case 'd':
                            oCol.GenerateType = CNS2Column.GenerateTypeInd.NonDeterministicExpression;
                            // The expression is read through ToString, so a DBNull becomes an
                            // empty string before ParseGeneratedExpr sees it.
                            oCol.GenExpression = CNS2Column_ZOS.ParseGeneratedExpr(row["DEFAULTVALUE"].ToString());
                            break;
                    }

                    if(oCol.Identity) {
                        // An identity column with no sequence row is downgraded to a plain column,
                        // so no identity clause is made without START.
                        if(row["START"] != DBNull.Value) {
                            // The sequence shares the column's Datatype instance. Changing one
                            // changes the other.
                            oCol.IdSequence = new CNS2Sequence_ZOS() {
                                Datatype = oCol.Datatype,
                                Start = SeqDecStr(row["START"]),
                                Increment = SeqDecStr(row["INCREMENT"]),
                                Cache = Convert.ToInt32(row["CACHE"]),
                                MinValue = SeqDecStr(row["MINVALUE"]),
                                MaxValue = SeqDecStr(row["MAXVALUE"]),
                                Cycled = ((string)row["CYCLE"])[0] == 'Y',
                                Ordered = ((string)row["ORDER"])[0] == 'Y'
                            };
                        } else {
                            oCol.Identity = false;
                            oCol.GeneratedAlways = false;
                        }
                    }

                    oCol.Label = NotEmptyString(row["LABEL"]);
                    // REMARKS goes through NotEmptyString here, while tables pass the same column
                    // to NotDBNullAndEmptyString.
                    oCol.Comments = NotEmptyString(row["REMARKS"]);
                    // CREATEDTS is unboxed as DateTime and stored as ticks, as for tables.
                    oCol.CreatedTS = ((DateTime)row["CREATEDTS"]).Ticks;

                    // HIDDEN 'P' marks the column hidden. Any other letter leaves it visible.
                    oCol.Hidden = ((string)row["HIDDEN"])[0] == 'P';

                    if (oDbParent.Connection.ServerVersion.Major >= 10 && oTab is CNS2Table) {
                        CNS2Table table = (CNS2Table) oTab;
                        // PERIOD is cast to string, so on a version 10 server it must not be
                        // DBNull for table columns.
                        string period = (string) row["PERIOD"];
                        switch (period) {
                            case "B":
                                // GetOrCreatePeriod is keyed by period name, so the begin and end
                                // columns of one period land on the same object whichever row
                                // comes first. Example: PERIOD 'I' sets the business-time end
                                // column and marks the period inclusive.
                                table.GetOrCreatePeriod("BUSINESS_TIME").BeginColName = oCol.RealFullID;
                                break;
                            case "C":
                                table.GetOrCreatePeriod("BUSINESS_TIME").EndColName = oCol.RealFullID;
                                break;
                            case "S":
                                table.GetOrCreatePeriod("SYSTEM_TIME").BeginColName = oCol.RealFullID;
                                break;
                            case "T":
                                table.GetOrCreatePeriod("SYSTEM_TIME").EndColName = oCol.RealFullID;
                                break;
                            case "I":
                                table.GetOrCreatePeriod("BUSINESS_TIME").EndColName = oCol.RealFullID;
                                table.GetOrCreatePeriod("BUSINESS_TIME").Inclusive = true;
                                break;
                        }

                        // The ?? operator does not catch DBNull. A DBNull HASHKEY_COLSEQ makes the
                        // short cast throw.
                        oCol.HashKeyColSeq = (short) (row["HASHKEY_COLSEQ"] ?? (short) 0);
                    }

                    break;
                }

                case QueryInd.ColumnsFldProc: {
                    NodeId objColId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TBCREATOR"]), SQLObject.SCHEMA,
                                CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]), ((string)row["PARENTSQLTYPE"]).ToEnum<SQLObject>(),
                                CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.COLUMN, null);

                    // The column must already exist from the Columns query. Field procedure rows
                    // for unknown columns throw.
                    CNS2Column_ZOS oCol = (CNS2Column_ZOS)oDbParent.FindNode(objColId);

                    // FIELDPROC and its parameter list are joined with no separator. Example:
                    // FIELDPROC "FP1" with list "(A)" gives "FP1(A)", and a DBNull list leaves
                    // just "FP1".
                    if(row["FIELDPROC"] != DBNull.Value) {
                        oCol.FieldProc = (string)row["FIELDPROC"];

                        if(row["FIELDPROCPARMLIST"] != System.DBNull.Value)
                            oCol.FieldProc += row["FIELDPROCPARMLIST"]?.ToString();
                    }
                }
                    break;

                case QueryInd.Triggers: {
                    NodeId obj_id = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                            CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.TRIGGER, null
                                                 );

                    // Every text row of one trigger finds the same node by trimmed schema and
                    // name, so only the first row enters the block below.
                    CNS2Trigger_ZOS o_node = (CNS2Trigger_ZOS)oDbParent.FindNode(obj_id);

                    // Trigger attributes come from the first row only. Every row for the trigger
                    // adds its text piece below.
                    if(o_node == null) {
                        o_node = (CNS2Trigger_ZOS)oDbParent.CreateAddNode(obj_id);

                        // A DBNull CREATEDBY falls back to the trigger's trimmed schema name.
                        o_node.Qualifier = row["CREATEDBY"] == DBNull.Value
                                               ? obj_id.Parent.Name
                                               : ((string)row["CREATEDBY"]).TrimEnd();
                        // PATHSCHEMAS is cast to string, so a DBNull value throws on the first row
                        // of a trigger.
                        o_node.FuncPath = (string)row["PATHSCHEMAS"];
                        // A missing TBOWNER falls back to the trigger's own schema. This relies on
                        // TrimEndDB2Name returning null for null input.
                        o_node.Table = NodeId.Create(CNSTextHelper.TrimEndDB2Name(row["TBOWNER"] as string) ?? obj_id.Parent.Name,
                                                     SQLObject.SCHEMA,
                                                     CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]),
                                                     SQLObject.TABLE, null);

                        // Unknown timing, event or granularity codes throw, so unreadable triggers
                        // are not loaded quietly.
                        switch(((string)row["TRIGTIME"])[0]) {
                            case 'A':
                                o_node.Timing = CNS2Trigger.TimingInd.AFTER;
                                break;
                            case 'B':
                                o_node.Timing = CNS2Trigger.TimingInd.BEFORE;
                                break;
                            case 'I':
                                o_node.Timing = CNS2Trigger.TimingInd.INSTEAD_OF;
                                break;
                            default:
                                throw new ApplicationException("Unknown trigger timing type: " + row["TRIGTIME"]);
                        }

                        // Events is filled only from the first row, so a trigger gets exactly one
                        // event here.
                        switch(((string)row["TRIGEVENT"])[0]) {
                            case 'I':
                                o_node.Events.Add(CNS2Trigger.EventInd.INSERT);
                                break;
                            case 'D':
                                o_node.Events.Add(CNS2Trigger.EventInd.DELETE);
                                break;
                            case 'U':
                                o_node.Events.Add(CNS2Trigger.EventInd.UPDATE);
                                break;
                            default:
                                throw new ApplicationException("Unknown trigger event type: " + row["TRIGEVENT"]);
                        }

                        // 'R' means per row and 'S' means per statement. Any other letter throws.
                        switch(((string)row["GRANULARITY"])[0]) {
                            case 'R':
                                o_node.ForEachStatement = false;
                                break;
                            case 'S':
                                o_node.ForEachStatement = true;
                                break;
                            default:
                                throw new ApplicationException("Unknown trigger granularity type: " + row["GRANULARITY"]);
                        }

                        o_node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);

                        // CREATE_TIME is kept as a DateTime, unlike tables and columns, which
                        // store ticks.
                        o_node.CreateTime = (DateTime)row["CREATE_TIME"];
                    }

                    string sTextPart;
                    // From version 10 on the text is in STATEMENT, before that in TEXT. The pieces
                    // are joined in row order, so the query must return them sorted.
                    if (oDbParent.Connection.ServerVersion.Major >= 10) {
                        o_node.Secured = "Y".Equals(row["SECURE"]);
                        sTextPart = (string) row["STATEMENT"];
                    } else {
                        sTextPart = (string) row["TEXT"];
                    }

                    // Concatenating onto a null CatalogText gives just the new piece, so the first
                    // row needs no special case. Example: the pieces "CREATE TRIGGER T1" and "
                    // AFTER INSERT" join into one text in row order.
                    o_node.CatalogText = (o_node.CatalogText) + sTextPart;
                }
                    break;

                case QueryInd.Checks: {
                    NodeId objChkId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TBOWNER"]), SQLObject.SCHEMA,
                            CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]), SQLObject.TABLE,
                            CNSTextHelper.TrimEndDB2Name((string)row["CHECKNAME"]), SQLObject.CONSTRAINT_CHECK, null);

                    // Checks are created without FindNode and keyed under their table, so each
                    // table is expected to return each trimmed check name once.
                    CNS2Constraint_ZOS oConstr = (CNS2Constraint_ZOS)oDbParent.CreateAddNode(objChkId);
                    // CHECKCONDITION is stored as read. PATHSCHEMAS is passed as a raw object to
                    // NotDBNullString.
                    oConstr.CheckText = (string)row["CHECKCONDITION"];
                    oConstr.FuncPath = NotDBNullString(row["PATHSCHEMAS"]);
                    // Checks with PERIOD 'B' are generated for business-time periods and are
                    // flagged as system checks.
                    if (oDbParent.Connection.ServerVersion.Major >= 10 && "B".Equals(row["PERIOD"])) {
                        oConstr.IsSystemCheckType = true;
                    }

                }
                    break;

                case QueryInd.FKeys: {
                    NodeId objFkeyId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]), SQLObject.SCHEMA,
                            CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]),
                            SQLObject.TABLE, CNSTextHelper.TrimEndDB2Name((string)row["RELNAME"]),
                            SQLObject.FKEY, null);

                    // Foreign keys are created without FindNode. FKeyColumns later finds them with
                    // the same creator, table and relation name key.
                    CNS2Constraint_ZOS oConstr = (CNS2Constraint_ZOS)oDbParent.CreateAddNode(objFkeyId);
                    // The referenced table is keyed under the TABLE kind from the trimmed
                    // REFTBCREATOR and REFTBNAME.
                    oConstr.RefTable =
                        NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["REFTBCREATOR"]), SQLObject.SCHEMA,
                                                                                         CNSTextHelper.TrimEndDB2Name((string)row["REFTBNAME"]), SQLObject.TABLE,
                                      null);

                    // Only A, R, C and N are mapped. Any other DELETERULE letter leaves OnDelete
                    // unchanged.
                    switch(((string)row["DELETERULE"])[0]) {
                        case 'A':
                            oConstr.OnDelete = CNS2Constraint.DB2FKeyAction.NO_ACTION;
                            break;
                        case 'R':
                            oConstr.OnDelete = CNS2Constraint.DB2FKeyAction.RESTRICT;
                            break;
                        case 'C':
                            oConstr.OnDelete = CNS2Constraint.DB2FKeyAction.CASCADE;
                            break;
                        case 'N':
                            oConstr.OnDelete = CNS2Constraint.DB2FKeyAction.SET_NULL;
                            break;
                    }

                    // ENFORCED follows the 'Y'-only rule.
                    oConstr.Enforced = ((string)row["ENFORCED"])[0] == 'Y';
                    // Every foreign key read here is marked as optimized.
                    oConstr.Optimized = true;
                }
                    break;

                case QueryInd.FKeyColumns: {
                    NodeId objFkeyId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]), SQLObject.SCHEMA,
                            CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]),
                            SQLObject.TABLE, CNSTextHelper.TrimEndDB2Name((string)row["RELNAME"]),
                            SQLObject.FKEY, null);

                    CNS2Constraint oConstr = (CNS2Constraint)oDbParent.FindNode(objFkeyId);

                    // Column rows whose foreign key was not loaded are skipped. REFCOLNAME may be
                    // null, and then only the key side is recorded.
                    if(oConstr != null) {
                        // Key columns are appended in row order, so the ordering of the result set
                        // gives the column order of the key. COLNAME is stored untrimmed.
                        oConstr.KeyColumns.Add((string)row["COLNAME"]);

                        if(row["REFCOLNAME"] != DBNull.Value)
                            oConstr.RefColumns.Add((string)row["REFCOLNAME"]);
                    }
                }
                    break;

                case QueryInd.MasksPermissions: {
                    // Only the exact string "M" gives a mask. Every other CONTROL_TYPE value,
                    // padded ones included, is keyed as a permission.
                    SQLObject eMOType = (string)row["CONTROL_TYPE"] == "M"
                                            ? SQLObject.MASK
                                            : SQLObject.PERMISSION;
                    NodeId objPath = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                                                   CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), eMOType, null);
                    // The node is created under the mask or permission kind, and only a CNS2Mask
                    // also gets a column name.
                    CNS2MaskPermission oMO = (CNS2MaskPermission) oDbParent.CreateAddNode(objPath);

                    if (oMO is CNS2Mask) {
                        ((CNS2Mask)oMO).Column = (string)row["COLNAME"];
                    }

                    oMO.Table = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TBSCHEMA"]), SQLObject.SCHEMA, 
                                              CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]), SQLObject.TABLE, null);

                    // TBCORRELATION, ENABLE, REMARKS and RULETEXT are all cast with (string), so a
                    // DBNull in any of them throws. Only IMPLICIT uses the tolerant "Y".Equals
                    // test.
                    oMO.Alias = (string)row["TBCORRELATION"];
                    oMO.Enable = (string)row["ENABLE"] == "Y";
                    oMO.Comments = (string)row["REMARKS"];
                    oMO.Experession = (string)row["RULETEXT"];
                    oMO.Implicit = "Y".Equals(row["IMPLICIT"]);

                    // Expressions that fit on one line have each run of three or more whitespace
                    // characters rewritten by the evaluator. Multi-line text keeps its layout.
                    if (oMO.Experession != null && oMO.Experession.IndexOf('\n') < 0) {
                        // A new Regex is built for every row that reaches this branch. Each match
                        // is replaced with what FormatMaskExpressionMatchEvaluator returns.
                        Regex pattern = new Regex(@"\s{3,}", RegexOptions.Compiled);
                        oMO.Experession = pattern.Replace(oMO.Experession, FormatMaskExpressionMatchEvaluator);
                    }
                }
                    break;


                case QueryInd.UserAuth: {
                    // GRANTEE and GRANTEETYPE are passed untrimmed here. The DBAuth case below
                    // trims GRANTEE and always passes "U" as the type.
                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, (string)row["GRANTEE"],
                                                                     (string)row["GRANTEETYPE"]);
                    // System-level grants are attached to a database-wide node named after the
                    // database.
                    NodeId objSys = NodeId.Create(oDbParent.Name, SQLObject.DATABASE_SYS, null);
                    // GRANTOR is trimmed, and the grant target is the database-wide node built
                    // from oDbParent.Name.
                    Grant oGrant = oGrantee.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), objSys);

                    // Each privilege column is cast to string and passed to AddPermission with its
                    // permission type, one call per column, so a DBNull in any of them throws.
                    oGrant.AddPermission(DB2PermissionType.BndAdd, (string)row["BINDADDAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.BsdsAccess, (string)row["BSDSAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.CreateDatabaseA, (string)row["CREATEDBAAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.CreateDatabaseC, (string)row["CREATEDBCAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.CreateStogroup, (string)row["CREATESGAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Display, (string)row["DISPLAYAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Recover, (string)row["RECOVERAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.StopAll, (string)row["STOPALLAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Stospace, (string)row["STOSPACEAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.SYSADM, (string)row["SYSADMAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.SYSOPR, (string)row["SYSOPRAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Trace, (string)row["TRACEAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Monitor1, (string)row["MON1AUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Monitor2, (string)row["MON2AUTH"]);
                    oGrant.AddPermission(DB2PermissionType.CreateAlias, (string)row["CREATEALIASAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.CreateTempTable, (string)row["CREATETMTABAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.SYSCTRL, (string)row["SYSCTRLAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.BindAgent, (string)row["BINDAGENTAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Archive, (string)row["ARCHIVEAUTH"]);
                }
                    break;

                case QueryInd.DBAuth: {
                    // Privileges a grantee holds from granting to itself are skipped, so the grant
                    // list shows only real grants. The same filter is applied in the other grant
                    // cases below.
                    if(Convert.ToBoolean(row["ACQUIREDFROMSELF"])) return;
                    // DBAuth trims GRANTEE and always passes "U" as the grantee type.
                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, CNSTextHelper.TrimEndDB2Name((string)row["GRANTEE"]),
                                                                     "U");
                    // The database is keyed under TABLESPACECONTAINER, the kind the DatabaseSets
                    // case uses, so the grant target matches the database node.
                    NodeId objDB = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.TABLESPACECONTAINER, null);
                    Grant oGrant = oGrantee.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), objDB);

                    oGrant.AddPermission(DB2PermissionType.DatabaseAdmin, (string)row["DBADMAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.CreateTable, (string)row["CREATETABAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.CreateTablespace, (string)row["CREATETSAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.DatabaseControl, (string)row["DBCTRLAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.DatabaseMaintenance, (string)row["DBMAINTAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.DisplayDB, (string)row["DISPLAYDBAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Drop, (string)row["DROPAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.ImageCopy, (string)row["IMAGCOPYAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Load, (string)row["LOADAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Reorg, (string)row["REORGAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.RecoverDB, (string)row["RECOVERDBAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Repair, (string)row["REPAIRAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.StartDb, (string)row["STARTDBAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Stats, (string)row["STATSAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.StopDb, (string)row["STOPAUTH"]);
                }
                    break;

                case QueryInd.SchemaAuth: {
                    if(Convert.ToBoolean(row["ACQUIREDFROMSELF"])) return;
                    // GRANTEE is passed untrimmed here, unlike in the DBAuth case.
                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, (string)row["GRANTEE"], "U");
                    // Schema privileges use the schema name under the TABLESPACECONTAINER kind for
                    // the grant target.
                    NodeId objDB = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMANAME"]), SQLObject.TABLESPACECONTAINER, null);
                    Grant oGrant = oGrantee.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), objDB);

                    oGrant.AddPermission(DB2PermissionType.AlterIn, (string)row["ALTERINAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.CreateIn, (string)row["CREATEINAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.DropIn, (string)row["DROPINAUTH"]);
                }
                    break;

                case QueryInd.TabAuth: {
                    if(Convert.ToBoolean(row["ACQUIREDFROMSELF"])) return;
                    // Privileges given automatically by the CREATE statement are not listed as
                    // separate grants.
                    if(Convert.ToBoolean(row["ACQUIREDFROMCREATESTATEMENT"])) return;
                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, (string)row["GRANTEE"],
                                                                     "U");

                    SQLObject eTType;
                    // 'A' keys the target as an alias and 'V' as a view. Every other TYPE letter
                    // keys it as a table.
                    switch(((string)row["TYPE"])[0]) {
                        case 'A':
                            eTType = SQLObject.ALIAS;
                            break;
                        case 'V':
                            eTType = SQLObject.VIEW;
                            break;
                        default:
                            eTType = SQLObject.TABLE;
                            break;
                    }

                    // TCREATOR and TTNAME are trimmed to build the key of the object that holds
                    // the privilege.
                    NodeId objObTable = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TCREATOR"]), SQLObject.SCHEMA,
                                                      CNSTextHelper.TrimEndDB2Name((string)row["TTNAME"]), eTType, null);
                    Grant oGrant = oGrantee.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), objObTable);

                    oGrant.AddPermission(DB2PermissionType.Alter, (string)row["ALTERAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Delete, (string)row["DELETEAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Index, (string)row["INDEXAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Insert, (string)row["INSERTAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Select, (string)row["SELECTAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Update, (string)row["UPDATEAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.References, (string)row["REFERENCESAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Trigger, (string)row["TRIGGERAUTH"]);
                }
                    break;

                case QueryInd.SequenceAuth: {
                    if(Convert.ToBoolean(row["ACQUIREDFROMSELF"])) return;
                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, (string)row["GRANTEE"], "U");

                    // The sequence key has the same schema and name shape as the one built in the
                    // Sequences case.
                    NodeId objSeqId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                                                    CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.SEQUENCE, null);
                    Grant oGrant = oGrantee.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), objSeqId);

                    oGrant.AddPermission(DB2PermissionType.Usage, (string)row["USEAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Alter, (string)row["ALTERAUTH"]);
                }
                    break;

                case QueryInd.RoutineAuth: {
                    if(Convert.ToBoolean(row["ACQUIREDFROMSELF"])) return;
                    string sSpecName = CNSTextHelper.TrimEndDB2Name((string)row["SPECIFICNAME"]);
                    // Wildcard ("*") routine grants are loaded only when system functions are
                    // meant to be shown.
                    if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.ShowSysFunctionInUserList) && sSpecName == "*") return;

                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, (string)row["GRANTEE"], "U");

                    // The routine kind comes from SwitchType on the first letter of ROUTINETYPE,
                    // and VERSION is passed untrimmed as the third key part.
                    NodeId objRtId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA,
                                                   sSpecName,
                                                   SwitchType(((string)row["ROUTINETYPE"])[0], DBInd.ZOS),
                                                   (string)row["VERSION"]);
                    Grant oGrant = oGrantee.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), objRtId);

                    oGrant.AddPermission(DB2PermissionType.Execute, (string)row["EXECUTEAUTH"]);
                }
                    break;

                case QueryInd.ResAuth: {
                    if(Convert.ToBoolean(row["ACQUIREDFROMSELF"])) return;
                    // From version 9 on, grantee type 'L' means a role. Every other grantee is
                    // treated as a remote user.
                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, (string)row["GRANTEE"], oDbParent.Connection.ServerVersion.Major >= 9 && "L".Equals(row["GRANTEETYPE"])
                    	? SQLObject.ROLE : SQLObject.REMOTEUSER);


                    SQLObject eType;
                    string sSchema = null;
                    // eSchType starts at 0 and is used only when sSchema is set. That happens only
                    // in the 'D', '*' and 'R' cases, which also set eSchType.
                    SQLObject eSchType = 0;
                    // Only distinct types, buffer pools, collections, tablespaces and storage
                    // groups are loaded. '*' and '!' map to the same targets as 'R' and 'S'. Other
                    // object types are skipped.
                    switch(((string)row["OBTYPE"])[0]) {
                        case 'D':
                            eType = SQLObject.DISTINCTTYPE;
                            eSchType = SQLObject.SCHEMA;
                            sSchema = CNSTextHelper.TrimEndDB2Name((string)row["QUALIFIER"]);
                            break;
                        case 'B':
                            eType = SQLObject.BUFFERPOOL;
                            break;
                        case 'C':
                            eType = SQLObject.COLLECTION;
                            break;
                        case '*':
                        case 'R':
                            eType = SQLObject.TABLESPACE;
                            eSchType = SQLObject.TABLESPACECONTAINER;
                            sSchema = CNSTextHelper.TrimEndDB2Name((string)row["QUALIFIER"]);
                            break;
                        case '!':
                        case 'S':
                            eType = SQLObject.STORGROUP;
                            break;
                        default:
                            return;
                    }

                    // Types with a qualifier get a two-level key, qualifier then name. Buffer
                    // pools, collections and storage groups get a one-level key.
                    NodeId objResourceId = sSchema == null
                                           ? NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), eType, null)
                                           : NodeId.Create(sSchema, eSchType, CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), eType, null);
                    // Unlike the other grant cases, GRANTOR is passed here without trimming.
                    Grant oGrant = oGrantee.AddGrant((string)row["GRANTOR"], objResourceId);
                    
                    // Collections carry PACKADMAUTH and CREATEAUTH. Every other resource carries
                    // only USEAUTH.
                    if(((string)row["OBTYPE"])[0] == 'C') {
                        oGrant.AddPermission(DB2PermissionType.PackageAdmin, (string)row["PACKADMAUTH"]);
                        oGrant.AddPermission(DB2PermissionType.Create, (string)row["CREATEAUTH"]);
                    } else {
                        oGrant.AddPermission(DB2PermissionType.Usage, (string)row["USEAUTH"]);
                    }
                }
                    break;

                case QueryInd.PlanAuth: {
                    if(Convert.ToBoolean(row["ACQUIREDFROMSELF"])) return;
                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, (string)row["GRANTEE"],
                                                                     "U");
                    // Plans are keyed by trimmed name alone, as in the Plans case.
                    NodeId objPlan = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.PLAN, null);
                    Grant oGrant = oGrantee.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), objPlan);

                    oGrant.AddPermission(DB2PermissionType.Bind, (string)row["BINDAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Execute, (string)row["EXECUTEAUTH"]);
                }
                    break;

                case QueryInd.PackageAuth: {
                    if(Convert.ToBoolean(row["ACQUIREDFROMSELF"])) return;
                    // Package grants on "*" (all packages) are skipped.
                    if((string)row["NAME"] == "*") return;
                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, (string)row["GRANTEE"],
                                                                     "U");
                    // The key matches the Packages key: trimmed COLLID and NAME, with VERSION
                    // untrimmed.
                    NodeId objPkgId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["COLLID"]), SQLObject.COLLECTION,
                                                    CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.PACKAGE,
                                                    (string)row["VERSION"]);
                    Grant oGrant = oGrantee.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), objPkgId);

                    oGrant.AddPermission(DB2PermissionType.Bind, (string)row["BINDAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Copy, (string)row["COPYAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.Execute, (string)row["EXECUTEAUTH"]);
                }
                    break;

                case QueryInd.ColAuth: {
                    if(Convert.ToBoolean(row["ACQUIREDFROMSELF"])) return;
                    if(Convert.ToBoolean(row["ACQUIREDFROMCREATESTATEMENT"])) return;
                    CNS2GrantHolder oGrantee = GetOrCreatePermission(oDbParent, (string) row["GRANTEE"],
                                                                     "U");

                    SQLObject eType;
                    switch((string)row["TYPE"]) {
                        // Column grants on 'A' objects are keyed as views. TabAuth keys the same
                        // 'A' code as alias.
                        case "A":
                            eType = SQLObject.VIEW;
                            break;
                        case "V":
                            eType = SQLObject.VIEW;
                            break;
                        default:
                            eType = SQLObject.TABLE;
                            break;
                    }

                    // CREATOR and TNAME are trimmed to build the table or view key.
                    NodeId objTableId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]), SQLObject.SCHEMA,
                                                      CNSTextHelper.TrimEndDB2Name((string)row["TNAME"]), eType, null);
                    Grant oGrant = oGrantee.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), objTableId);

                    // Each row grants on one column: COLNAME is passed once with UPDATEAUTH and
                    // again with REFERENCESAUTH.
                    oGrant.AddPermission(DB2PermissionType.Update, (string)row["COLNAME"],
                                         (string)row["UPDATEAUTH"]);
                    oGrant.AddPermission(DB2PermissionType.References, (string)row["COLNAME"],
                                         (string)row["REFERENCESAUTH"]);
                }
                    break;

                default:
                    // A query kind with no handler is a caller error and is reported with the
                    // value it was given.
                    throw new ArgumentException("Wrong parameter value: " + indDt, "indDt");
            }
        }
    }
}

/*
 * Builds z/OS CREATE, ALTER and DROP DATABASE scripts for a compared pair of CNS2DatabaseSet_ZOS
 * nodes, and holds that database's tablespace pairs as an IPairContainer. OnCreated registers the
 * Tablespace collection in CollectionPack. Tablespaces, FindCollection, Add and GetItems all read
 * that collection through the indexer, so OnCreated has to run before them. Nodes flagged Phantom
 * produce no script in any of the three script methods. The encoding table decides whether a
 * CREATE is followed by a separate CCSID alteration.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairDatabaseSet : CNS2TopPair<CNS2DatabaseSet_ZOS, CNS2PairDatabase>, IPairContainer
    {
        /// <summary>
        /// This is the same collection that FindCollection(SQLObject.Tablespace) returns.
        /// </summary>
        public PairCollection Tablespaces
        {
            get
            {
                return CollectionPack[SQLObject.Tablespace];
            }
        }

        #region Script creation

        /// <summary>
        /// ScriptCreate passes member names such as "Header" or "CCSID" as the block label for each
        /// AppendFormat call.
        /// </summary>
        private enum BlockInd : int
        {
            SetSQLID,
            SetSchema,
            Header,
            BufferPool,
            IndexPool,
            WorkFile,
            StoGroup,
            CCSID,
            ResetSQLID,
            ResetSchema,
        }

        /// <summary>
        /// These are integer pairs keyed by CCSID. Only the keys are read here: ScriptCreate checks
        /// them to decide whether a follow-up ALTER DATABASE ... CCSID statement is written.
        /// </summary>
        internal static Dictionary<int, int> SuitableEncodingConverions = new Dictionary<int, int> {
        {  37, 1140   },
        { 273, 1141   },
        { 277, 1142   },
        { 278, 1143   },
        { 280, 1144   },
        { 284, 1145   },
        { 285, 1146   },
        { 297, 1147   },
        { 500, 1148   },
        { 871, 1149   },
        { 850, 858    },
        { 874, 4970   },
        { 1250, 5346  },
        { 1251, 5347  },
        { 1252, 5348  },
        { 1253, 5349  },
        { 1254, 5350  },
        { 1255, 5351  },
        { 1256, 5352  },
        { 1257, 5353  } };
        
        /// <summary>
        /// Builds one CREATE DATABASE statement from the target node, optionally followed by an
        /// ALTER DATABASE that sets the numeric CCSID, and then by permission statements. The TEMP
        /// check throws instead of returning, so a TEMP database on a server of major version 9 or
        /// later aborts script generation for this pair.
        /// </summary>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            CNS2DatabaseSet_ZOS tObj = GetTarget(iSB.Direction);
            if (tObj == null)
            {
                return String.Empty;
            }
            if (tObj.Phantom)
            {
                return String.Empty;
            }
            ICNSVersion vers;

            // The server version comes from the source side when it has a node for the schema
            // direction, and otherwise from the opposite direction. It is read only by the TEMP
            // check below.
            if (GetSource(iSB.SchemaDirection) != null)
            {
                vers = GetSourceServerVersion(iSB.SchemaDirection);
            }
            else
            {
                vers = GetSourceServerVersion(!iSB.SchemaDirection);
            }

            iSB.AppendFormat(BlockInd.Header.ToString(), String.Format("CREATE DATABASE {0}", Quote(tObj.FullID.Name)));
            if (tObj.Bufferpool != null)
            {
                iSB.AppendFormat(BlockInd.BufferPool.ToString(), String.Format("\r\n  BUFFERPOOL {0}", tObj.Bufferpool));
            }
            if (tObj.IndexBufferpool != null)
            {
                iSB.AppendFormat(BlockInd.IndexPool.ToString(), String.Format("\r\n  INDEXBP {0}", tObj.IndexBufferpool));
            }

            if (tObj.Type != CNS2DatabaseSet_ZOS.TypeInd.NONE)
            {
                if (vers.Major >= 9 && tObj.Type == CNS2DatabaseSet_ZOS.TypeInd.TEMP)
                {
                    throw new ApplicationException("Logical error: in zOS 9 database can be only a workfile or standart (nothing)");
                }
                iSB.AppendFormat(BlockInd.WorkFile.ToString(), String.Format("\r\n  AS {0}", tObj.Type));
                // The FOR clause is written only inside the AS clause, so a data sharing member on
                // a database whose Type is NONE is ignored.
                if (tObj.DataSharingMember != null && tObj.DataSharingMember != string.Empty)
                {
                    iSB.Append(String.Format(" FOR {0}", tObj.DataSharingMember));
                }
            }
            string storGroup = null;
            if (!String.IsNullOrEmpty(tObj.StorageGroup))
                storGroup = Quote(tObj.StorageGroup);

            if (storGroup != null)
            {
                iSB.AppendFormat(BlockInd.StoGroup.ToString(), String.Format("\r\n  STOGROUP {0}", storGroup));
            }
            // This clause renders the Encoding enum name. It is left out entirely when Encoding is
            // NONE or AlterAnywayIfWontSuccess is on.
            if (tObj.Encoding != DB2EncodingInd.NONE && 
                ! RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterAnywayIfWontSuccess))
            {
                iSB.AppendFormat(BlockInd.CCSID.ToString(), String.Format("\r\n  CCSID {0}", tObj.Encoding));
            }
            iSB.Append(StatementDelimiter);
            // The separate ALTER is written only when all of these hold: the CCSID is nonzero, the
            // encoding is not UNICODE, the type is not WORKFILE, the CCSID is not a key of
            // SuitableEncodingConverions, and the option is off. For example, CCSID 37 is a key,
            // so nothing follows; CCSID 1140 is not a key, so "ALTER DATABASE name\r\n  CCSID
            // 1140" is appended.
            if (tObj.CCSID != 000 && tObj.Encoding != DB2EncodingInd.UNICODE && tObj.Type != CNS2DatabaseSet_ZOS.TypeInd.WORKFILE 
                && ! SuitableEncodingConverions.ContainsKey(tObj.CCSID) 
                && !RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterAnywayIfWontSuccess))
            {
                iSB.Append("ALTER DATABASE " + Quote(tObj.FullID.Name) + "\r\n  CCSID " + tObj.CCSID + StatementDelimiter);
            }

            // In AlterCreate mode, permissions are left out of the create script.
            if (iSB.GenerationMode != ScriptGenerationMode.AlterCreate)
                ScriptPermissions(iSB, true, false);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Emits one ALTER DATABASE with a clause for each property that differs and has a
        /// non-null, non-empty target value. A value that is empty on the target side therefore
        /// never produces a clause, and a target CCSID of 0 is skipped as well.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            if (RecreateNeedToAlter(iSB.Direction))
            {
                return ScriptAlterThroughRecreation(iSB);
            }
            iSB.InitBuilder();
            if (NodeFirst == null || NodeSecond == null)
            {
                return String.Empty;
            }
            CNS2DatabaseSet_ZOS nFirst = GetSource(iSB.Direction);
            CNS2DatabaseSet_ZOS nSecond = GetTarget(iSB.Direction);
            if (nFirst.Phantom || nSecond.Phantom)
            {
                return String.Empty;
            }
            // The ALTER header and delimiter are written before it is known whether any clause
            // follows. When changed stays false, the builder is rolled back to this saved
            // checkpoint, which discards them.
            int saveCheckpoint = iSB.Checkpoint();
            bool changed = false;
            iSB.Append(String.Format("ALTER DATABASE {0}", nFirst.NameQuoted));
            if (nFirst.Bufferpool != nSecond.Bufferpool && nSecond.Bufferpool != null)
            {
                iSB.Append(String.Format("\r\n  BUFFERPOOL {0}", nSecond.Bufferpool));
                changed = true;
            }
            if (nFirst.IndexBufferpool != nSecond.IndexBufferpool && nSecond.IndexBufferpool != null)
            {
                iSB.Append(String.Format("\r\n  INDEXBP {0}", nSecond.IndexBufferpool));
                changed = true;
            }
            if (nFirst.StorageGroup != nSecond.StorageGroup && !String.IsNullOrEmpty(nSecond.StorageGroup))
            {
                iSB.Append(String.Format("\r\n  STOGROUP {0}", Quote(nSecond.StorageGroup)));
                changed = true;
            }
            // If the target CCSID is 000, it means UNICODE database, alter this doesn't make sense
            if (nFirst.CCSID != nSecond.CCSID && nSecond.CCSID != 000 &&
                !nSecond.RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterAnywayIfWontSuccess))
            { 
                iSB.Append(String.Format("\r\n  CCSID {0}", nSecond.CCSID));
                changed = true;
            }
            iSB.Append(StatementDelimiter);
            if (!changed)
            {
                iSB.Checkpoint();
                iSB.Rollback(saveCheckpoint);
            }
            return iSB.BuiltScript;
        }

        /// <summary>
        /// A missing or phantom source yields an empty string; otherwise the base class produces
        /// the DROP.
        /// </summary>
        public override string ScriptDrop(IScriptBuilder iSB)
        {
            CNS2DatabaseSet_ZOS db = GetSource(iSB.Direction);
            if (db == null)
            {
                return string.Empty;
            }
            if (db.Phantom)
            {
                return string.Empty;
            }
            return base.ScriptDrop(iSB);
        }
        #endregion Script creation

        #region Metadata support
        /// <summary>
        /// Tablespace pairs are listed after the base items.
        /// </summary>
        public override ICNSItemsList GetItems()
        {
            ICNSItemsList ils = base.GetItems();
            ils.Add(Tablespaces);
            return ils;
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Database; }
        }

        /// <summary>
        /// base.OnCreated runs first, and then the Tablespace collection is registered, which the
        /// Tablespaces property and Add rely on.
        /// </summary>
        public override void OnCreated()
        {
            base.OnCreated();
            CollectionPack.Add(SQLObject.Tablespace, new PairCollection(SQLObject.Tablespace));
        }

        public PairCollection FindCollection(SQLObject indType)
        {
            return CollectionPack[indType];
        }

        /// <summary>
        /// Every added pair goes into the Tablespace collection, whatever its item type.
        /// </summary>
        public void Add(ICNSPair pair)
        {
            this.Tablespaces.Add(pair);
        }
        #endregion Metadata support

    }
}

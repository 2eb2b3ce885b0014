/*
 * Abstract, DataContract-serialized model of a DB2 trigger. It holds the subject table, timing,
 * triggering events, update-column list, transition-variable names, body and search condition.
 * NeedRecreateTo treats almost every difference as needing drop-and-create, including body and
 * search-condition text compared through the target database's mapper under the ignore-schema and
 * ignore-comment options. NeedAlterTo reacts only to the Secured flag. The Body, SearchCondition
 * and Table getters translate through the parent database's mapper when one is available.
 * GetDifferences builds on the base difference tree by adding unordered comparisons of events and
 * update columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.SingleTree.ModelDifferencesBaseClasses;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Platform subclasses supply DBType. Fields marked DataMember take part in serialization.
    /// </summary>
    [DataContract]
    public abstract class CNS2Trigger : CNS2NodeSubSchema, ICNSValidable, IHasFuncPath, IModelDifferences
    {
        #region Enums

        public enum EventInd
        {
            INSERT,

            UPDATE,

            DELETE,
        }
        public enum TimingInd
        {
            BEFORE,

            AFTER,

            INSTEAD_OF,
        }
        #endregion

        #region Private fields
        [DataMember]
        private string m_sFuncPath;
        [DataMember]
        private NodeId m_Table;
        [DataMember]
        private bool m_bInvalid;
        [DataMember]
        private TimingInd m_indTiming;

        /// <summary>
        /// Readonly, so CopyTo clears and refills the target's list instead of replacing it.
        /// </summary>
        [DataMember]
        private readonly List<EventInd> m_events = new List<EventInd>();
        [DataMember]
        private List<string> m_lColumnsUpdate = new List<string>();
        [DataMember]
        private string m_sRefOldAs;
        [DataMember]
        private string m_sRefNewAs;
        [DataMember]
        private string m_sRefOldTableAs;
        [DataMember]
        private string m_sRefNewTableAs;
        /// <summary>
        /// Backing store for Body, created with the TriggerBody storage type.
        /// </summary>
        [DataMember]
        private readonly TextStorage _body = new TextStorage( TextStorage.StorageType.TriggerBody );


        [DataMember]
        private bool m_bForEachStatement; //default is FALSE -> FOR EACH ROW statement

        /// <summary>
        /// Not a DataMember, so CatalogText is not part of the serialized state. CopyTo does not
        /// touch it either.
        /// </summary>
        private readonly TextStorage m_tsCatalogText = new TextStorage();

        [DataMember]
        private bool m_bSecured;
        /// <summary>
        /// CopyTo does not transfer the creation time to the target.
        /// </summary>
        [DataMember]
        private DateTime m_dtCreateTime;
        #endregion

        public override bool NeedRecreateTo( ICNSNode newState )
        {
            if ( base.NeedRecreateTo( newState ) ) return true;

            return NeedRecreateTo( (CNS2Trigger)newState );
        }

        /// <summary>
        /// Events are compared ignoring order: [INSERT, UPDATE] matches [UPDATE, INSERT]. Update
        /// columns are compared by position: [A, B] against [B, A] forces recreation. The RefOldAs,
        /// RefNewAs, RefOldTableAs and RefNewTableAs getters turn null into "", so null and ""
        /// count as equal. Body and search condition are passed raw, and the target database's
        /// mapper compares them.
        /// </summary>
        private bool NeedRecreateTo( CNS2Trigger oTriggerSecond )
        {
            if ( !Table.Equals( oTriggerSecond.Table ) ||
                 Timing != oTriggerSecond.Timing ||
                 RefOldAs != oTriggerSecond.RefOldAs ||
                 RefNewAs != oTriggerSecond.RefNewAs ||
                 RefOldTableAs != oTriggerSecond.RefOldTableAs ||
                 RefNewTableAs != oTriggerSecond.RefNewTableAs ||
                 ForEachStatement != oTriggerSecond.ForEachStatement ||
                 ColumnsUpdate.Count != oTriggerSecond.ColumnsUpdate.Count )
            {
                return true;
            }
            if ( m_events.Count != oTriggerSecond.m_events.Count || m_events.Any( evnt => !oTriggerSecond.m_events.Contains( evnt ) ) )
            {
                return true;
            }
            for ( int i = 0; i < ColumnsUpdate.Count; i++ )
            {
                if ( ColumnsUpdate[ i ] != oTriggerSecond.ColumnsUpdate[ i ] )
                {
                    return true;
                }
            }
            if ( !oTriggerSecond.ParentDatabase.Mapper.AreTextsEqual( oTriggerSecond._body.Text, _body.Text,
                RootManager.PLSettings.GetBoolean( PlOptionIdx.IgnoreSchemaDifferences ),
                RootManager.PLSettings.GetBoolean( PlOptionIdx.IgnoreComments ), RootManager.DBType ) )
            {
                return true;
            }
            if ( !oTriggerSecond.ParentDatabase.Mapper.AreTextsEqual( oTriggerSecond.m_sSearchCondition, m_sSearchCondition,
                RootManager.PLSettings.GetBoolean( PlOptionIdx.IgnoreSchemaDifferences ),
                RootManager.PLSettings.GetBoolean( PlOptionIdx.IgnoreComments ), RootManager.DBType ) )
            {
                return true;
            }

            return false;
        }

        public override bool NeedAlterTo( ICNSNode newState )
        {
            if ( base.NeedAlterTo( newState ) ) return true;

            return NeedAlterTo( (CNS2Trigger)newState );
        }

        /// <summary>
        /// Secured is the only property this class treats as changeable without recreation.
        /// </summary>
        private bool NeedAlterTo( CNS2Trigger oTarget )
        {
            if ( Secured != oTarget.Secured )
                return true;

            return false;
        }


        #region Public interface

        [DataMember]
        private string m_sSearchCondition;
        [PropertyCompare]
        public string SearchCondition
        {
            // Without a parent database or mapper the raw text is returned. Otherwise schema names
            // in it are mapped.
            get
            {
                if (ParentDatabase == null || ParentDatabase.Mapper == null)
                    return m_sSearchCondition;
                else
                    return ParentDatabase.Mapper.MapSchemasInText(m_sSearchCondition);
            }
            set { m_sSearchCondition = value; }
        }
        [PropertyCompare]
        public string CatalogText
        {
            get
            {
                return m_tsCatalogText.Text;
            }
            set
            {
                m_tsCatalogText.Text = value;
            }
        }

        /// <summary>
        /// Same mapping rule as SearchCondition. NeedRecreateTo and CopyTo use the raw _body text,
        /// not this mapped value.
        /// </summary>
        public string Body
        {
            get
            {
                if ( ParentDatabase == null || ParentDatabase.Mapper == null )
                    return _body.Text;
                else
                    return ParentDatabase.Mapper.MapSchemasInText( _body.Text );
            }
            set { _body.Text = value; }
        }
        [PropertyCompare]
        public string FuncPath
        {
            get
            {
                return m_sFuncPath; 
            }
            set
            {
                m_sFuncPath = value; 
            }
        }
        /// <summary>
        /// Table returns the mapped id, while RealTableId returns the stored one. Both setters
        /// write the same field.
        /// </summary>
        [PropertyCompare]
        #region Auto-mapped properties
        public NodeId Table
        {
            get { return GetMapped(m_Table); }
            set { m_Table = value; }
        }
        #endregion
        [PropertyCompare]
        public NodeId RealTableId
        {
            get { return m_Table;}
            set { m_Table = value; }
        }
        [PropertyCompare]
        public bool Invalid
        {
            get { return m_bInvalid; }
            set { m_bInvalid = value; }
        }
        [PropertyCompare]
        public TimingInd Timing
        {
            get { return m_indTiming; }
            set { m_indTiming = value; }
        }
        /// <summary>
        /// Getter only. Callers change the events by editing this list in place.
        /// </summary>
        [PropertyCompare]
        public List<EventInd> Events
        {
            get { return m_events; }
        }
        [PropertyCompare]
        public List<string> ColumnsUpdate
        {
            get { return m_lColumnsUpdate; }
        }

        /// <summary>
        /// A null alias reads as "", as do RefNewAs, RefOldTableAs and RefNewTableAs below.
        /// </summary>
        [PropertyCompare]
        public string RefOldAs
        {
            get { return m_sRefOldAs??""; }
            set { m_sRefOldAs = value; }
        }
        [PropertyCompare]
        public string RefNewAs
        {
            get { return m_sRefNewAs??""; }
            set { m_sRefNewAs = value; }
        }
        [PropertyCompare]
        public string RefOldTableAs
        {
            get { return m_sRefOldTableAs??""; }
            set { m_sRefOldTableAs = value; }
        }
        [PropertyCompare]
        public string RefNewTableAs
        {
            get { return m_sRefNewTableAs??""; }
            set { m_sRefNewTableAs = value; }
        }

        [PropertyCompare]
        public bool ForEachStatement
        {
            get { return m_bForEachStatement; }
            set { m_bForEachStatement = value; }
        }
        [PropertyCompare]
        public bool Secured
        {
            get { return m_bSecured; }
            set { m_bSecured = value; }
        }
        [PropertyCompare]
        public DateTime CreateTime
        {
            get { return m_dtCreateTime; }
            set { m_dtCreateTime = value; }
        }
        #endregion

        public override SQLObject ItemType
        {
            get { return SQLObject.Trigger; }

        }
        /// <summary>
        /// Returns silently when the target is not a trigger. m_lColumnsUpdate receives the result
        /// of CloneList rather than the source list object.
        /// </summary>
        public override void CopyTo( ICNSNode iNodeTarget )
        {
            base.CopyTo( iNodeTarget );

            CNS2Trigger targ = iNodeTarget as CNS2Trigger;
            if ( targ == null )
            {
                return;
            }
            targ._body.Text = _body.Text;
            targ.m_sFuncPath = m_sFuncPath;
            targ.m_Table = m_Table;
            targ.m_bInvalid = m_bInvalid;
            targ.m_indTiming = m_indTiming;
            targ.m_events.Clear();
            targ.m_events.AddRange( m_events );
            targ.m_lColumnsUpdate = m_lColumnsUpdate.CloneList();
            targ.m_sRefOldAs = m_sRefOldAs;
            targ.m_sRefNewAs = m_sRefNewAs;
            targ.m_sRefOldTableAs = m_sRefOldTableAs;
            targ.m_sRefNewTableAs = m_sRefNewTableAs;
            targ.m_bForEachStatement = m_bForEachStatement;
            targ.m_sSearchCondition = m_sSearchCondition;
            targ.m_bSecured = m_bSecured;
        }
        /// <summary>
        /// The empty-body check uses the mapped Body. The table check uses the stored m_Table, so a
        /// null table or an empty name both add a message.
        /// </summary>
        public override void CheckProperties( List<string> lMessages )
        {
            base.CheckProperties( lMessages );

            if ( string.IsNullOrEmpty( Body ) )
            {
                lMessages.Add( PLHelper.GetResString( "Msg_ObjTextEmpty", RootManager.Switcher.GetTypeName( this.ItemType ), NameQuoted ) );
            }
            if ( m_Table == null || string.IsNullOrEmpty( m_Table.Name ) )
            {
                lMessages.Add( PLHelper.GetResString( "Msg_TriggerTableNameEmpty", NameQuoted ) );
            }

        }

        internal override bool HasTextOrBody
        {
            get { return true; }
        }

        #region IModelDifferences Members

        /// <summary>
        /// Returns null when the target is not a trigger or no difference remains. The
        /// update-column tree is built with the label "Events", as is the event tree.
        /// </summary>
        public override DifferenceTree GetDifferences( ICNSNode pTarget )
        {
            var target = pTarget as CNS2Trigger;
            if (target == null) return null;

            var dif = base.GetDifferences( pTarget );

            var treeEvents = CollectionComparer.CreateTreeForUnOrderedCollections( Events, target.Events, "Events" );
            if ( treeEvents.HasChanges ) dif.MergeTrees( treeEvents );

            var treeColumnsUpdated = CollectionComparer.CreateTreeForUnOrderedCollections( ColumnsUpdate, target.ColumnsUpdate, "Events" );
            if ( treeColumnsUpdated.HasChanges ) dif.MergeTrees( treeColumnsUpdated );

            if ( dif.HasChanges ) return dif;

            return null;
        }

        #endregion
    }
}

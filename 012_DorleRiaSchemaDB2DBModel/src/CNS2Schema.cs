/*
 * Models a DB2 schema as a node whose child objects are kept in CollectionPack, one NodeCollection
 * per SQLObject kind. OnCreated registers the empty collections, and the typed getters, Add and
 * Remove then look them up by kind, so OnCreated must run before any of those are used.
 * Permissions alone creates its collection on demand. Owner and DataCapture are the schema's own
 * properties: NeedAlterTo compares them after the base check, CopyTo copies them, and CopyAll also
 * copies the child collections after running CopyTo.
 */
using System;
using System.Collections.Generic;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel
{
  [DataContract]
  public class CNS2Schema : CNS2NodeWithPlainCollection
  {
    public enum DataCaptureInd
    {
      None,
      Changes
    }

    /// <summary>
    /// Owner name. NeedAlterTo compares it with ordinal string equality, so values that differ only
    /// in case count as a change.
    /// </summary>
    [DataMember]
    private string m_sOwner;

    /// <summary>
    /// Holds None, the zero value, until it is set. A difference from the target's value makes
    /// NeedAlterTo return true.
    /// </summary>
    [DataMember]
    private DataCaptureInd m_DataCapture;

    public string Owner
    {
      get
      {
        return m_sOwner;
      }
      set
      {
        m_sOwner = value;
      }
    }

    public DataCaptureInd DataCapture
    {
      get
      {
        return m_DataCapture;
      }
      set
      {
        m_DataCapture = value;
      }
    }

    public override NodeCollection Permissions
    {
      get
      {
        // Permission is not among the kinds registered in OnCreated, so this getter adds an empty
        // collection the first time it is read. Later reads return that same instance.
        if (!CollectionPack.ContainsKey(SQLObject.Permission))
        {
          CollectionPack.Add(SQLObject.Permission, new NodeCollection());
        }
        return CollectionPack[SQLObject.Permission];
      }
    }


    [Category("Node Collections")]
    public NodeCollection DatatypesDistinct
    {
      get
      {
        // Like the other typed getters below, this indexes CollectionPack directly and relies on
        // OnCreated having registered the kind. It does not create a missing collection.
        return CollectionPack[SQLObject.UserDataType];
      }
    }


    [Category("Node Collections")]
    public NodeCollection DatatypesStructured
    {
      get
      {
        return CollectionPack[SQLObject.UserStructuredType];
      }
    }

    [Category("Node Collections")]
    public NodeCollection DatatypesArray
    {
      get
      {
        return CollectionPack[SQLObject.ArrayType];
      }
    }

    [Category("Node Collections")]
    public NodeCollection DatatypesCursor
    {
      get
      {
        return CollectionPack[SQLObject.CursorType];
      }
    }

    [Category("Node Collections")]
    public NodeCollection DatatypesRow
    {
      get
      {
        return CollectionPack[SQLObject.RowType];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Tables
    {
      get
      {
        return CollectionPack[SQLObject.Table];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Variables
    {
      get
      {
        return CollectionPack[SQLObject.Variable];
      }
    }


    [Category("Node Collections")]
    public NodeCollection Views
    {
      get
      {
        return CollectionPack[SQLObject.View];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Nicknames
    {
      get
      {
        return CollectionPack[SQLObject.Nickname];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Functions
    {
      get
      {
        return CollectionPack[SQLObject.Function];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Procedures
    {
      get
      {
        return CollectionPack[SQLObject.Procedure];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Sequences
    {
      get
      {
        return CollectionPack[SQLObject.Sequence];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Aliases
    {
      get
      {
        return CollectionPack[SQLObject.Alias];
      }
    }


    [Category("Node Collections")]
    public NodeCollection Packages
    {
      get
      {
        return CollectionPack[SQLObject.Package];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Indexes
    {
      get
      {
        return CollectionPack[SQLObject.Index];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Triggers
    {
      get
      {
        return CollectionPack[SQLObject.Trigger];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Synonyms
    {
      get
      {
        return CollectionPack[SQLObject.Synonym];
      }
    }

    [Category("Node Collections")]
    public NodeCollection IndexExtensions
    {
      get
      {
        return CollectionPack[SQLObject.IndexExtension];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Transforms
    {
      get
      {
        return CollectionPack[SQLObject.Transform];
      }
    }

    [Category("Node Collections")]
    public NodeCollection Modules
    {
      get
      {
        return CollectionPack[SQLObject.Module];
      }
    }


    /// <summary>Gets nodes requiring constraints checks.</summary>
    /// <remarks>
    ///   <para>The name of the <see cref="ICNSNode"/> is used as a key.</para>
    /// </remarks>
    /// <returns>A dictionary of the tables and nicknames of the schema.</returns>
    [Category("Node Collections")]
    public IDictionary<string, ICNSNode> NodesWithConstraints
    {
      get
      {
        // Builds a new dictionary on every read, tables first and then nicknames, keyed by
        // RealFullID.Name. ToDictionary throws ArgumentException if two of these nodes share a
        // name, for example a table and a nickname both called ORDERS.
        return Tables.Concat(Nicknames).ToDictionary(o => o.RealFullID.Name, o => o);
      }
    }


    public override DBInd DBType
    {
      get
      {
        // A schema with no parent reports the zero value of DBInd. Otherwise it takes its parent's
        // type, and that parent must be a CNS2Node or the cast throws.
        return Parent == null ? 0 : ((CNS2Node)Parent).DBType;
      }
    }

    public override SQLObject ItemType
    {
      get
      {
        return SQLObject.Schema;
      }
    }

    public override void OnCreated()
    {
      base.OnCreated();

      // Twenty-five kinds are registered here. Mask, RowPermission, TemporaryTable, UsageList and
      // HiddenSynonym have no typed getter, so they are reached only through Add, Remove or
      // CollectionPack by ItemType.
      SQLObject[] arrsqlUsedCollections =
      {
        SQLObject.Table,
        SQLObject.Nickname,
        SQLObject.UserDataType,
        SQLObject.UserStructuredType,
        SQLObject.ArrayType,
        SQLObject.CursorType,
        SQLObject.RowType,
        SQLObject.View,
        SQLObject.Sequence,
        SQLObject.Alias,
        SQLObject.Package,
        SQLObject.Index,
        SQLObject.Trigger,
        SQLObject.Synonym,
        SQLObject.IndexExtension,
        SQLObject.Transform,
        SQLObject.Module,
        SQLObject.Mask,
        SQLObject.RowPermission,
        SQLObject.Variable,
        SQLObject.TemporaryTable,
        SQLObject.UsageList,
        SQLObject.Function,
        SQLObject.Procedure,
        SQLObject.HiddenSynonym
      };

      foreach (SQLObject sql in arrsqlUsedCollections)
      {
        CollectionPack.Add(sql, new NodeCollection());
      }
    }


    public override bool NeedAlterTo(ICNSNode newState)
    {
      // The base comparison runs first, and the schema's own properties are compared only when it
      // finds no change. newState must be a CNS2Schema or the cast throws InvalidCastException.
      if (base.NeedAlterTo(newState))
      {
        return true;
      }
      return NeedAlterTo((CNS2Schema)newState);
    }

    private bool NeedAlterTo(CNS2Schema oTarget)
    {
      // For example, owners ADMIN and admin with the same DataCapture still return true.
      if (DataCapture != oTarget.DataCapture ||
       Owner != oTarget.Owner)
      {
        return true;
      }
      return false;
    }

    public void Add(ICNSNode iNode)
    {
      // A plain add: a node already stored under the same RealFullID is not removed first.
      Add(iNode, false);
    }

    public void Add(ICNSNode iNode, bool bReplace)
    {
      if (iNode == null)
      {
        throw new ArgumentNullException();
      }

      CNS2Node oNewNode = (CNS2Node)iNode;
      // The collection is chosen by the node's own ItemType, so a table node goes into Tables. The
      // cast to CNS2Node above throws InvalidCastException for any other ICNSNode implementation.
      NodeCollection nodeCollection = CollectionPack[iNode.ItemType];

      // If no collection is found for the kind, the node is skipped without an error and its
      // Parent is left unchanged.
      if (nodeCollection != null)
      {
        iNode.Parent = this;

        // With bReplace set, a node already stored under the same RealFullID is removed first, so
        // the new node takes its place.
        if (bReplace && nodeCollection.ContainsKey(oNewNode.RealFullID))
        {
          nodeCollection.Remove(oNewNode.RealFullID);
        }

        nodeCollection.Add(iNode);
      }
    }

    public void Remove(ICNSNode iNode)
    {
      if (iNode == null)
      {
        throw new ArgumentNullException();
      }

      CNS2Node oNode = (CNS2Node)iNode;
      // Removal is by RealFullID within the collection for the node's ItemType. Any node stored
      // under that ID is removed, not only this instance.
      NodeCollection nodeCollection = CollectionPack[iNode.ItemType];

      if (nodeCollection != null)
      {
        nodeCollection.Remove(oNode.RealFullID);
      }
    }

    public override void CopyTo(ICNSNode iNodeTarget)
    {
      base.CopyTo(iNodeTarget);

      // A target that is not a schema receives only the base copy, and this is not treated as an
      // error.
      CNS2Schema oSchemaTarget = iNodeTarget as CNS2Schema;
      if (oSchemaTarget == null)
      {
        return;
      }

      oSchemaTarget.m_sOwner = m_sOwner;
      oSchemaTarget.m_DataCapture = m_DataCapture;
    }

    public void CopyAll(ICNSNode iNodeTarget)
    {
      // The properties are copied first, then nineteen child collections through CopyCollectionTo.
      // Variables and the kinds without a typed getter are not among them.
      CopyTo(iNodeTarget);

      CNS2Schema oTargetSchema = iNodeTarget as CNS2Schema;
      if (oTargetSchema == null)
      {
        return;
      }

      CopyCollectionTo(DatatypesDistinct, oTargetSchema, oTargetSchema.DatatypesDistinct);
      CopyCollectionTo(DatatypesArray, oTargetSchema, oTargetSchema.DatatypesArray);
      CopyCollectionTo(DatatypesStructured, oTargetSchema, oTargetSchema.DatatypesStructured);
      CopyCollectionTo(DatatypesCursor, oTargetSchema, oTargetSchema.DatatypesCursor);
      CopyCollectionTo(DatatypesRow, oTargetSchema, oTargetSchema.DatatypesRow);
      CopyCollectionTo(Tables, oTargetSchema, oTargetSchema.Tables);
      CopyCollectionTo(Views, oTargetSchema, oTargetSchema.Views);
      CopyCollectionTo(Nicknames, oTargetSchema, oTargetSchema.Nicknames);
      CopyCollectionTo(Functions, oTargetSchema, oTargetSchema.Functions);
      CopyCollectionTo(Procedures, oTargetSchema, oTargetSchema.Procedures);
      CopyCollectionTo(Sequences, oTargetSchema, oTargetSchema.Sequences);
      CopyCollectionTo(Aliases, oTargetSchema, oTargetSchema.Aliases);
      CopyCollectionTo(Packages, oTargetSchema, oTargetSchema.Packages);
      CopyCollectionTo(Indexes, oTargetSchema, oTargetSchema.Indexes);
      CopyCollectionTo(Triggers, oTargetSchema, oTargetSchema.Triggers);
      CopyCollectionTo(Synonyms, oTargetSchema, oTargetSchema.Synonyms);
      CopyCollectionTo(IndexExtensions, oTargetSchema, oTargetSchema.IndexExtensions);
      CopyCollectionTo(Transforms, oTargetSchema, oTargetSchema.Transforms);
      CopyCollectionTo(Modules, oTargetSchema, oTargetSchema.Modules);
    }


    /// <summary>
    /// With 90 overall and 20 for assembling, the share per database is (90 - 20) / 2 = 35. That
    /// share is computed once when the type is initialised, so later assignments to
    /// s_nProgressOverall do not change it.
    /// </summary>
    public static double s_nProgressOverall = 90;
    public static readonly double s_nProgressForAssembling = 20;
    public static readonly double s_nProgressOverallPerOneDb = (s_nProgressOverall - s_nProgressForAssembling) / 2;
  }

}

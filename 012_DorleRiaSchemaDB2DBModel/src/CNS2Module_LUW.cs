/*
 * Models a DB2 LUW module node. The module's members (variables, user-defined array, distinct,
 * cursor and row types, functions and procedures) are kept in per-kind NodeCollections inside the
 * inherited CollectionPack. Named conditions are kept in a serializable dictionary. OnCreated has
 * to run before the collection properties are read, because it registers each collection under the
 * SQLObject key those properties look up and creates the Conditions dictionary. CopyTo runs the
 * base copy and then gives the target its own condition dictionary.
 */
namespace DorleRia.Schema.DB2.DBModel
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Runtime.Serialization;

	using DorleRia.General.SysInterfaces;
	using DorleRia.Schema.Common.Pl;
	using DorleRia.Schema.Common.PlInterfaces;

	#region class CNS2Module_LUW

	/// <summary>
	/// KnownType lets DataContract serialization handle the Condition values stored in the
	/// Conditions dictionary.
	/// </summary>
	[KnownType(typeof(CNS2Module_LUW.Condition))]
	[DataContract]
	public class CNS2Module_LUW : CNS2Module
	{
		#region ICNSNode Members Overriden

		public override DBInd DBType
		{
			get
			{
				return DBInd.LUW;
			}
		}
		#endregion

		#region ICNSParent Overridden Members

		[Category("Node Collections")]
		public NodeCollection Variables
		{
			get
			{
				// The indexer key must be one registered in OnCreated, so every collection
				// property here depends on OnCreated having run.
				return CollectionPack[SQLObject.Variable];
			}
		}

		#region User DataTypes


		[Category("Node Collections")]
		public NodeCollection DatatypesArray
		{
			get
			{
				return CollectionPack[SQLObject.Array];
			}
		}

		[Category("Node Collections")]
		public NodeCollection DatatypesDistinct
		{
			get
			{
				return CollectionPack[SQLObject.Distinct];
			}
		}

		[Category("Node Collections")]
		public NodeCollection DatatypesCursor
		{
			get
			{
				return CollectionPack[SQLObject.Cursor];
			}
		}

		[Category("Node Collections")]
		public NodeCollection DatatypesRow
		{
			get
			{
				return CollectionPack[SQLObject.Row];
			}
		}

		#endregion

		[Category("Node Collections")]
		public NodeCollection Functions
		{
			get
			{
				// Functions are stored under SQLObject.Routine, while Procedures below use
				// SQLObject.PSM.
				return CollectionPack[SQLObject.Routine];
			}
		}

		[Category("Node Collections")]
		public NodeCollection Procedures
		{
			get
			{
				return CollectionPack[SQLObject.PSM];
			}
		}
		#endregion

		#region Serialized properties

		/// <summary>
		/// Condition records keyed by string. The dictionary starts empty in OnCreated and is
		/// replaced, not merged, by CopyTo.
		/// </summary>
		[DataMember]
		public IDictionary<string, Condition> Conditions { get; set; }

		#endregion

		#region public structs

		/// <summary>
		/// Condition is a value type, so copying the dictionary copies each record rather than
		/// sharing it.
		/// </summary>
		[DataContract]
		public struct Condition
		{
			[DataMember]
			public string Name { get; set; }
			[DataMember]
			public string SqlState { get; set; }
			[DataMember]
			public bool Published { get; set; }
		}
		#endregion

		#region Constructor and Cs2 Factory

		public override void OnCreated()
		{
			// The base setup runs first, and the adds below then register this module's own
			// collections.
			base.OnCreated();
			//Declare collections.
			CollectionPack.Add(SQLObject.Variable, new NodeCollection());

			//User Types
			CollectionPack.Add(SQLObject.Array, new NodeCollection());
			CollectionPack.Add(SQLObject.Distinct, new NodeCollection());
			CollectionPack.Add(SQLObject.Cursor, new NodeCollection());
			CollectionPack.Add(SQLObject.Row, new NodeCollection());

			//Routines
			CollectionPack.Add(SQLObject.PSM, new NodeCollection());
			CollectionPack.Add(SQLObject.Routine, new NodeCollection());

			Conditions = new Dictionary<string, Condition>();
		}

		#endregion

		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);
			CNS2Module_LUW oTarget = iNodeTarget as CNS2Module_LUW;
			// The base CopyTo has already been applied to the target by the time a wrong target
			// type is rejected here.
			if(oTarget == null)
			{
				throw new ArgumentException("Wrong type.", "iNodeTarget");
			}

			// The target gets a new dictionary holding the same entries, so later edits to either
			// module's conditions do not affect the other. If this.Conditions is null, the
			// Dictionary constructor throws.
			oTarget.Conditions = new Dictionary<string, Condition>(this.Conditions);
		}
	}
	#endregion

}

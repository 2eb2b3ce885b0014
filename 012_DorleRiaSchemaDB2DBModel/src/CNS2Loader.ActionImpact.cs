/*
 * Works out what dropping objects in a DB2 model does to one object, the key, through its relation
 * to a second object, the reference, whose own drop impact is already known; the UDB and z/OS
 * server kinds have separate rules. GetImpact returns None for any action other than a drop.
 * Unless the relation is a self reference, it first maps four things onto a new ActionImpactInd:
 * the reference's impact, the relation kind, the server kind and the two object types. A second
 * pass then checks the key object itself when the relation is a self reference or the first pass
 * gave DropImpact. Rules that need properties of the loaded key node set bKeyNodeNeeded when no
 * node was passed, and messages for refusals come back through sImpactComment.
 */
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
	public sealed partial class CNS2Loader : CNSLoader
	{
		public static partial class ActionImpact
		{

			#region Interface Functions - static

			/// <summary>
			/// Returns the impact on the key object. The outputs are reset on entry, so callers
			/// always get defined values. bKeyNodeNeeded is true when a rule could not be decided
			/// because iKeyNode was null; the returned impact then leaves out that rule's verdict.
			/// iKeyNode is cast to the concrete UDB or z/OS class that matches the key's type, so
			/// passing a node of another class throws InvalidCastException.
			/// </summary>
			private static ActionImpactInd GetImpact(NodeId iKeyID, NodeId iRefID, ReferencesKindInd indKeyReferenceKind,
				ICNSNode iKeyNode, ActionImpactInd indRefImpactAction, bool bRefSelectedByUser, ActionInd indActionKind, DBInd indDB,
				out bool bKeyNodeNeeded, out string sImpactComment)
			{
				// Both out parameters must be assigned on every path, including the early return
				// for non-drop actions.
				bKeyNodeNeeded = false;
				sImpactComment = string.Empty;
				// Only drops are assessed here; create, alter and any other action report no
				// impact and need no node.
				if (indActionKind != ActionInd.Drop)
					return ActionImpactInd.None;
				// Starts at None so that any relation or type pair not named below leaves the key
				// unaffected.
				ActionImpactInd indActionImpact = ActionImpactInd.None;
				// A null iRefID is treated like a self reference, which keeps the first pass from
				// reading iRefID.Current; such calls go straight to the checks on the key object
				// itself.
				bool bSelfRef = (indKeyReferenceKind == ReferencesKindInd.Self) || (iRefID == null);
				// First pass: what happens to the key because the reference is being dropped or is
				// otherwise affected.
				if (!bSelfRef)
					switch (indRefImpactAction)
					{
						// If the reference cannot be dropped, the key inherits a plain
						// DropFailure, never the permanent form. A permanent failure is kept only
						// for the object the rule actually names.
						case ActionImpactInd.DropFailure:
						case ActionImpactInd.PermanentDropFailure:
							indActionImpact = ActionImpactInd.DropFailure;
							break;
						// A reference with no impact of its own affects the key only when the user
						// chose that reference explicitly; otherwise the key stays at None.
						case ActionImpactInd.None:
							// goto case makes a user-selected reference behave exactly as if its
							// drop had already been judged DropImpact.
							if (bRefSelectedByUser)
								goto case ActionImpactInd.DropImpact;
							break;
						// The reference will really be dropped. The result now depends on the
						// relation kind, then the server kind, then the object types of reference
						// and key.
						case ActionImpactInd.DropImpact:
							switch (indKeyReferenceKind)
							{
								// Parent relation: the key is the parent of the reference. Almost
								// every combination here blocks the drop with a plain DropFailure.
								case ReferencesKindInd.Parent:
									switch (indDB)
									{
										// On z/OS the one case given closer attention is an index
										// that the user selected, whose parent key is a base
										// table.
										case DBInd.DB2ServerZOS:
											switch (iRefID.Current.Type)
											{
												case SQLObject.Index:
													// Only a user-selected index on a base table needs
													// the table node; any other parent of an index is a
													// plain DropFailure.
													if (bRefSelectedByUser && iKeyID.Current.Type == SQLObject.BaseTable)
													{
														// Without the table node its kind is unknown, so the
														// flag is raised and the impact stays None.
														if (iKeyNode == null) bKeyNodeNeeded = true;
														else
														{
															indActionImpact = ActionImpactInd.DropFailure;
															// Example: a selected index on a table of kind
															// Auxilary becomes PermanentDropFailure with an
															// explanation, while an index on an ordinary table
															// gives a plain DropFailure.
															if (((CNS2Table_ZOS)iKeyNode).Type == CNS2Table.TypeInd.Auxilary)
															{
																sImpactComment = "An index on an auxiliary table cannot be explicitly dropped.";
																indActionImpact = ActionImpactInd.PermanentDropFailure;
															}
														}
													}
													else
														indActionImpact = ActionImpactInd.DropFailure;
													break;
												// Any other z/OS reference type with a parent key is
												// a plain DropFailure.
												default:
													indActionImpact = ActionImpactInd.DropFailure;
													break;
											}
											break;
										// On UDB every parent relation fails, whatever the
										// reference type; the Schema case and the default give the
										// same result.
										case DBInd.DB2ServerUDB:
											switch (iRefID.Current.Type)
											{
												case SQLObject.Schema:
													indActionImpact = ActionImpactInd.DropFailure;
													break;
												default:
													indActionImpact = ActionImpactInd.DropFailure;
													break;
											}
											break;
										// Any other server kind leaves the impact at None for
										// parent relations.
										default:
											break;
									}
									break;
								// Child and Residual relations share one block: the key depends on
								// the reference, and the reference is about to be dropped.
								case ReferencesKindInd.Child:
								case ReferencesKindInd.Residual:
									// An index that is the key's child is treated as required by
									// the system, for example one backing a constraint. It can
									// never be dropped on its own, on either server.
									if (indKeyReferenceKind == ReferencesKindInd.Child && iRefID.Current.Type == SQLObject.Index)//System Required
									{
										sImpactComment = "The index is system required.";
										indActionImpact = ActionImpactInd.PermanentDropFailure;
									}
									// The server rules are skipped once the system-required index
									// rule above has already decided a permanent failure.
									if (indActionImpact == ActionImpactInd.None)
										switch (indDB)
										{
											// UDB rules: the outer switch picks the reference type
											// and the inner switch picks the key type. Most
											// defaults end in DropImpactInoperative, meaning the
											// key survives but becomes unusable.
											case DBInd.DB2ServerUDB:
												switch (iRefID.Current.Type)
												{
													// Dropping a table space affects tables and indexes
													// that live in it. Whether they can go along depends
													// on where all their storage lives.
													case SQLObject.Tablespace:
														switch (iKeyID.Current.Type)
														{
															// A table can store its data, its indexes and its
															// long values in up to three table spaces. The table
															// node is needed to read all three IDs.
															case SQLObject.BaseTable:
																if (iKeyNode == null) bKeyNodeNeeded = true;
																else
																{
																	NodeId tablespaceId = ((CNS2Table_UDB)iKeyNode).TablespaceId;
																	NodeId tablespaceIndexId = ((CNS2Table_UDB)iKeyNode).GetTablespaceIndexID();
																	NodeId tablespaceLongId = ((CNS2Table_UDB)iKeyNode).GetTablespaceLongID();
																	// A table space that is not set, or that is this
																	// reference, counts as dropped. Example: data in
																	// TS1, indexes in TS2, no long table space, dropping
																	// TS1 gives true, false, true, so the result is a
																	// permanent failure with the index message.
																	bool bDataDropped = tablespaceId == null || tablespaceId.Equals(iRefID);
																	bool bIndexDropped = tablespaceIndexId == null || tablespaceIndexId.Equals(iRefID);
																	bool bLongDropped = tablespaceLongId == null || tablespaceLongId.Equals(iRefID);
																	// Only when all three storage areas go away with
																	// this reference is the table dropped along with it.
																	if (bDataDropped && bIndexDropped && bLongDropped)
																		indActionImpact = ActionImpactInd.DropImpact;
																	else
																	{
																		// The messages are chained. The first assigns and
																		// later ones append, so up to three sentences end up
																		// separated by their trailing spaces.
																		if (!bDataDropped)
																			sImpactComment = "Table uses table space that is not supposed to be dropped. ";
																		if (!bIndexDropped)
																			sImpactComment += "Table uses table space (for indexes) that is not supposed to be dropped. ";
																		if (!bLongDropped)
																			sImpactComment += "Table uses table space (long) that is not supposed to be dropped. ";
																		indActionImpact = ActionImpactInd.PermanentDropFailure;
																	}
																}
																break;
															// An index in a table space is dropped along with it
															// when its own table space ID is unset or equal to
															// the reference. Otherwise the result is a plain
															// DropFailure.
															case SQLObject.Index:
																if (iKeyNode == null) bKeyNodeNeeded = true;
																else
																{
																	var tableSpaceGetTablespaceId = ((CNS2Index_UDB)iKeyNode).GetTablespaceID();
																	if (tableSpaceGetTablespaceId == null ||
																		tableSpaceGetTablespaceId.Equals(iRefID))
																	{
																		indActionImpact = ActionImpactInd.DropImpact;
																	}
																	else
																	{
																		indActionImpact = ActionImpactInd.DropFailure;
																	}
																}
																break;
															// Other objects that depend on a dropped table space
															// are only marked inoperative.
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Dropping a base table also drops its indexes and
													// constraints. Dependent functions become invalid
													// and dependent packages need a rebind.
													case SQLObject.BaseTable:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Index:
															case SQLObject.PrimaryKey:
															case SQLObject.UniqueKey:
															case SQLObject.ForeignKey:
															case SQLObject.CheckConstraint:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															case SQLObject.Function:
																indActionImpact = ActionImpactInd.DropImpactInvalid;
																break;
															// A table that depends on a table is dropped with it
															// only when it is a materialized query table (kind
															// Query) or a Staging table; any other kind blocks
															// the drop.
															case SQLObject.BaseTable:
																if (iKeyNode == null)
																	bKeyNodeNeeded = true;
																else
																{
																	var type = ((CNS2Table_UDB)iKeyNode).Type;
																	if (type == CNS2Table.TypeInd.Query || type == CNS2Table.TypeInd.Staging)
																		indActionImpact = ActionImpactInd.DropImpact;
																	else
																		indActionImpact = ActionImpactInd.DropFailure;
																}
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Residual dependants of an index: views and
													// constraints block the drop permanently, while
													// packages need a rebind.
													case SQLObject.Index:
														if (indKeyReferenceKind == ReferencesKindInd.Child)
														{
															indActionImpact = ActionImpactInd.PermanentDropFailure;
															break;
														}
														// This switch is reached for Residual relations; a
														// Child relation was settled by the early break
														// above.
														switch (iKeyID.Current.Type)
														{
															case SQLObject.View:
															case SQLObject.PrimaryKey:
															case SQLObject.UniqueKey:
															case SQLObject.ForeignKey:
															case SQLObject.CheckConstraint:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Objects whose definitions refer to a function or
													// method by name block its drop permanently;
													// packages only need a rebind.
													case SQLObject.Function:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.FunctionMapping:
															case SQLObject.BaseTable:
															case SQLObject.View:
															case SQLObject.Trigger:
															case SQLObject.IndexExtension:
															case SQLObject.Mask:
															case SQLObject.PrimaryKey:
															case SQLObject.UniqueKey:
															case SQLObject.ForeignKey:
															case SQLObject.CheckConstraint:
															case SQLObject.Function:
															case SQLObject.Method:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.Procedure:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Function:
															case SQLObject.Method:
															case SQLObject.Trigger:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Dependants of a view are similar, except that a
													// dependent MQT or staging table is dropped together
													// with the view and the reason is recorded.
													case SQLObject.View:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Function:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.BaseTable:
																if (iKeyNode == null)
																	bKeyNodeNeeded = true;
																else
																{
																	// The table kind decides here in the same way as for
																	// base table references.
																	var type = ((CNS2Table_UDB)iKeyNode).Type;
																	if (type == CNS2Table.TypeInd.Query || type == CNS2Table.TypeInd.Staging)
																	{
																		indActionImpact = ActionImpactInd.DropImpact;
																		sImpactComment = "Any MQT or staging table that is dependent of any view that is marked inoperative is dropped.";
																	}
																	else
																		indActionImpact = ActionImpactInd.DropFailure;
																}
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.Trigger:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Permanent failures in these reference-type blocks
													// all come from the same rule: the listed key types
													// keep the reference from being dropped in any way.
													case SQLObject.StructuredType:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.BaseTable:
															case SQLObject.Function:
															case SQLObject.Variable:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.Sequence:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Function:
															case SQLObject.BaseTable:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// A buffer pool cannot be dropped while any table
													// space uses it; the SQLSTATE in the message is the
													// one DB2 returns in that case.
													case SQLObject.Bufferpool:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Tablespace:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																sImpactComment = "There can be no table spaces assigned to the bufferpool (SQLSTATE 42893).";
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Table spaces in a dropped partition group are
													// dropped with it.
													case SQLObject.PartitionGroup:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Tablespace:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.FunctionMapping:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.IndexExtension:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Index:
															case SQLObject.Function:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.Method:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.FunctionMapping:
															case SQLObject.BaseTable:
															case SQLObject.View:
															case SQLObject.Trigger:
															case SQLObject.IndexExtension:
															case SQLObject.PrimaryKey:
															case SQLObject.UniqueKey:
															case SQLObject.ForeignKey:
															case SQLObject.CheckConstraint:
															case SQLObject.Function:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Tables and indexes that depend on a nickname are
													// dropped with it, while functions and methods block
													// its drop.
													case SQLObject.Nickname:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Function:
															case SQLObject.Method:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.BaseTable:
															case SQLObject.Index:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.Variable:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Trigger:
															case SQLObject.Function:
															case SQLObject.Method:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Federated objects that belong to a server are
													// dropped with it, and packages need a rebind.
													case SQLObject.Server:
													case SQLObject.RemoteServer:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.UserMapping:
															case SQLObject.FunctionMapping:
															case SQLObject.Function:
															case SQLObject.TypeMapping:
															case SQLObject.Nickname:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Each workload management dependant of a service
													// class blocks its drop, with its own message.
													case SQLObject.ServiceClass:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Threshold:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																sImpactComment = "A service class cannot be dropped if any threshold is mapped to it (SQLSTATE 5U031).";
																break;
															case SQLObject.Workload:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																sImpactComment = "A service class cannot be dropped if any workload is mapped to it (SQLSTATE 5U031).";
																break;
															case SQLObject.ServiceClass:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																sImpactComment = "A service superclass cannot be dropped until all of its user-defined service subclasses have been dropped (SQLSTATE 5U031).";
																break;
															case SQLObject.WorkActionSet:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																sImpactComment = "A service superclass cannot be dropped if any work action set is mapped to it (SQLSTATE 5U031).";
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.Jar:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Function:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Key types listed for a data type reference block
													// its drop permanently; packages are rebound and
													// anything else becomes inoperative.
													case SQLObject.dtObject:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.IndexExtension:
															case SQLObject.PrimaryKey:
															case SQLObject.UniqueKey:
															case SQLObject.ForeignKey:
															case SQLObject.CheckConstraint:
															case SQLObject.Trigger:
															case SQLObject.Function:
															case SQLObject.BaseTable:
															case SQLObject.dtObject:
															case SQLObject.View:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.Transform:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.FunctionMapping:
															case SQLObject.View:
															case SQLObject.Trigger:
															case SQLObject.Method:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactRebind;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// A work action set defined on a work class set must
													// be dropped first, so it blocks the drop
													// permanently.
													case SQLObject.WorkClassSet:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.WorkActionSet:
																sImpactComment = "A work class set cannot be dropped until the work action set that is defined on it has been dropped.";
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Servers and mappings that belong to a wrapper are
													// dropped with it.
													case SQLObject.Wrapper:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Server:
															case SQLObject.RemoteServer:
															case SQLObject.UserMapping:
															case SQLObject.FunctionMapping:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// Any UDB reference type not listed makes the
													// dependant inoperative rather than blocking the
													// drop.
													default:
														indActionImpact = ActionImpactInd.DropImpactInoperative;
														break;
												}
												break;
											// z/OS rules follow the same outer and inner layout.
											// The defaults mostly give a plain DropFailure, so a
											// dependant not listed blocks the drop.
											case DBInd.DB2ServerZOS:
												switch (iRefID.Current.Type)
												{
													// Dropping a database drops its table spaces, tables
													// and indexes.
													case SQLObject.Database:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Tablespace:
															case SQLObject.BaseTable:
															case SQLObject.Index:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															default:
																indActionImpact = ActionImpactInd.DropFailure;
																break;
														}
														break;
													case SQLObject.Tablespace:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Index:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															// Dropping a table space drops its tables, except
															// auxiliary (LOB) tables, which first need their
															// base table dropped.
															case SQLObject.BaseTable:
																if (iKeyNode == null)
																	bKeyNodeNeeded = true;
																else
																{
																	indActionImpact = ActionImpactInd.DropImpact;
																	if (((CNS2Table_ZOS)iKeyNode).Type == CNS2Table.TypeInd.Auxilary)
																	{
																		sImpactComment = "A LOB table space cannot be dropped until the base table with the LOB columns is dropped.";
																		indActionImpact = ActionImpactInd.PermanentDropFailure;
																	}
																}
																break;
															case SQLObject.Plan:
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactInvalid;
																break;
															default:
																indActionImpact = ActionImpactInd.DropFailure;
																break;
														}
														break;
													// A base table reference takes along its indexes,
													// synonyms, triggers and its dependent MQT or
													// auxiliary tables. Plans and packages that use it
													// become invalid.
													case SQLObject.BaseTable:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.BaseTable:
																if (iKeyNode == null)
																	bKeyNodeNeeded = true;
																else
																	switch (((CNS2Table_ZOS)iKeyNode).Type)
																	{
																		case CNS2Table.TypeInd.Query:
																		case CNS2Table.TypeInd.Auxilary:
																			indActionImpact = ActionImpactInd.DropImpact;
																			break;
																		default:
																			indActionImpact = ActionImpactInd.DropFailure;
																			break;
																	}
																break;
															// A table space that depends on a dropped table
															// starts as a DropFailure. It is dropped along only
															// if it was created implicitly, and never when it
															// has partitions.
															case SQLObject.Tablespace:
																if (iKeyNode == null)
																	bKeyNodeNeeded = true;
																else
																{
																	indActionImpact = ActionImpactInd.DropFailure;
																	if (((CNS2Tablespace_ZOS)iKeyNode).Implicit)
																	{
																		indActionImpact = ActionImpactInd.DropImpact;
																		sImpactComment = "If an implicit table space was created when the table was created, the table space is also dropped.";
																	}
																	// The partition check comes last on purpose, so it
																	// overrides an implicit table space. Example:
																	// implicit with 3 partitions gives
																	// PermanentDropFailure and the message about
																	// partitions replaces the one about implicit
																	// creation.
																	if (((CNS2Tablespace_ZOS)iKeyNode).Partitions.Count > 0)
																	{
																		sImpactComment = "The table must not be in partitioned table space.";
																		indActionImpact = ActionImpactInd.PermanentDropFailure;
																	}
																}
																break;
															case SQLObject.Index:
															case SQLObject.Synonym:
															case SQLObject.Trigger:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															case SQLObject.Plan:
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactInvalid;
																break;
															default:
																indActionImpact = ActionImpactInd.DropFailure;
																break;
														}
														break;
													// Plans, triggers and packages that use a dropped
													// index become invalid; any other dependant blocks
													// the drop.
													case SQLObject.Index:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Plan:
															case SQLObject.Trigger:
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactInvalid;
																break;
															default:
																indActionImpact = ActionImpactInd.DropFailure;
																break;
														}
														break;
													// A function sourced on the one being dropped, or a
													// trigger using it, blocks the drop permanently.
													case SQLObject.Function:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Function:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																sImpactComment = "If other user-defined functions are sourced on the user-defined function being dropped, the function cannot be dropped.";
																break;
															case SQLObject.Trigger:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.Procedure:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Trigger:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													case SQLObject.View:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.View:
															case SQLObject.Synonym:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															case SQLObject.Trigger:
																indActionImpact = ActionImpactInd.DropImpact;
																sImpactComment = "When a subject view is dropped, any associated triggers and related trigger packages are also dropped.";
																break;
															case SQLObject.Plan:
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactInvalid;
																break;
															default:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
														}
														break;
													// For a trigger reference, dependent plans become
													// inoperative and packages are dropped; anything
													// else blocks the drop.
													case SQLObject.Trigger:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Plan:
																indActionImpact = ActionImpactInd.DropImpactInoperative;
																break;
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpact;
																break;
															default:
																indActionImpact = ActionImpactInd.DropFailure;
																break;
														}
														break;
													case SQLObject.Sequence:
													case SQLObject.Alias:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Plan:
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactInvalid;
																break;
															default:
																indActionImpact = ActionImpactInd.DropFailure;
																break;
														}
														break;
													case SQLObject.Variable:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Function:
															case SQLObject.Trigger:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															case SQLObject.Plan:
															case SQLObject.Package:
																indActionImpact = ActionImpactInd.DropImpactInvalid;
																break;
															default:
																indActionImpact = ActionImpactInd.DropFailure;
																break;
														}
														break;
													case SQLObject.dtObject:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.BaseTable:
															case SQLObject.Function:
															case SQLObject.Index:
															case SQLObject.Procedure:
															case SQLObject.Variable:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															default:
																indActionImpact = ActionImpactInd.DropFailure;
																break;
														}
														break;
													// Plans and packages are not allowed as references
													// of a dependant here, so every such case is a plain
													// DropFailure.
													case SQLObject.Plan:
													case SQLObject.Package:
														indActionImpact = ActionImpactInd.DropFailure;
														break;
													// Table spaces and indexes that use a storage group
													// block its drop permanently.
													case SQLObject.StorageGroup:
														switch (iKeyID.Current.Type)
														{
															case SQLObject.Tablespace:
															case SQLObject.Index:
																indActionImpact = ActionImpactInd.PermanentDropFailure;
																break;
															default:
																indActionImpact = ActionImpactInd.DropFailure;
																break;
														}
														break;
													// Any z/OS reference type not listed makes the
													// dependant inoperative.
													default:
														indActionImpact = ActionImpactInd.DropImpactInoperative;
														break;
												}
												break;
											default:
												break;
										}
									break;
								default:
									break;
							}
							break;
						// The reference is not dropped but is made inoperative, invalid or in need
						// of a rebind. The effect reaches the key in a weaker form.
						case ActionImpactInd.DropImpactInoperative:
						case ActionImpactInd.DropImpactInvalid:
						case ActionImpactInd.DropImpactRebind:
							switch (indKeyReferenceKind)
							{
								// A parent whose child is only being disabled is a plain
								// DropFailure.
								case ReferencesKindInd.Parent:
									indActionImpact = ActionImpactInd.DropFailure;
									break;
								case ReferencesKindInd.Residual:
								// Dependants of a disabled reference become inoperative
								// themselves, so the weaker state travels down the chain.
								case ReferencesKindInd.Child:
									indActionImpact = ActionImpactInd.DropImpactInoperative;
									break;
								default:
									break;
							}
							break;
						default:
							break;
					}
				// Second pass: rules about the key object itself. They run for direct drops and
				// for objects that the first pass decided to drop along, and they can turn that
				// result into a permanent failure.
				if (bSelfRef || indActionImpact == ActionImpactInd.DropImpact)
					switch (indDB)
					{
						case DBInd.DB2ServerUDB:
							switch (iKeyID.Current.Type)
							{
								// Needs the table node to read its RESTRICT ON DROP flag. Without
								// a node, the first-pass result stands and the flag asks for the
								// node.
								case SQLObject.BaseTable://MPP, UDB
									if (iKeyNode == null) bKeyNodeNeeded = true;
									else if (((CNS2Table_UDB)iKeyNode).RestrictedDrop)
									{
										sImpactComment = "A table cannot be dropped if it has the RESTRICT ON DROP attribute.";
										indActionImpact = ActionImpactInd.PermanentDropFailure;
									}
									break;
								// An enabled threshold cannot be dropped; the flag is read from
								// the threshold node.
								case SQLObject.Threshold://UDB
									if (iKeyNode == null) bKeyNodeNeeded = true;
									else if (((CNS2Threshold)iKeyNode).Enabled)
									{
										sImpactComment = "Threshold object must be disabled before dropping.";
										indActionImpact = ActionImpactInd.PermanentDropFailure;
									}
									break;
								// The exact name is compared without trimming, using iKeyID.Name
								// rather than Current.Name as the other checks do.
								case SQLObject.Bufferpool://UDB
									if (iKeyID.Name == "IBMDEFAULTBP")
									{
										sImpactComment = "The IBMDEFAULTBP bufferpool cannot be dropped (SQLSTATE 42832).";
										indActionImpact = ActionImpactInd.PermanentDropFailure;
									}
									break;
								// Only functions whose parent is a Schema named SYSIBM, SYSFUN or
								// SYSPROC are refused. Names are trimmed first, and the message is
								// appended to any earlier text.
								case SQLObject.Function:
									if (iKeyID.Parent != null && iKeyID.Parent.Type == SQLObject.Schema && (iKeyID.Parent.Name.Trim() == "SYSIBM" || iKeyID.Parent.Name.Trim() == "SYSFUN" || iKeyID.Parent.Name.Trim() == "SYSPROC"))
									{
										sImpactComment += "It is not possible to drop a function that is in the SYSIBM, SYSFUN, or the SYSPROC schema (SQLSTATE 42832).";
										indActionImpact = ActionImpactInd.PermanentDropFailure;
									}
									break;
								default:
									break;
							}
							break;
						case DBInd.DB2ServerZOS:
							switch (iKeyID.Current.Type)//ZOS
							{
								case SQLObject.Database:
									// The name is trimmed before comparing, so padded catalog
									// names still match the two system database names.
									if ((iKeyID.Current.Name.Trim() == "DSNDB04") || (iKeyID.Current.Name.Trim() == "DSNDB06"))
									{
										sImpactComment += "It is not possible to drop DSNDB04 or DSNDB06 database.";
										indActionImpact = ActionImpactInd.PermanentDropFailure;
									}
									break;
								case SQLObject.Tablespace:
									// The DSNDB06 parent check runs before the node test, so table
									// spaces in that database are refused even when no node was
									// passed.
									if ((iKeyID.Parent != null) && (iKeyID.Parent.Name.Trim() == "DSNDB06"))
									{
										sImpactComment = "The database name must not be DSNDB06.";
										indActionImpact = ActionImpactInd.PermanentDropFailure;
									}
									else if (iKeyNode == null) bKeyNodeNeeded = true;
									else if ((((CNS2Tablespace_ZOS)iKeyNode).Type == CNS2Tablespace.TypeInd.LOB) && (((CNS2Tablespace_ZOS)iKeyNode).Implicit))
									{
										sImpactComment = "If LOB table space is implicitly created, it cannot be dropped.";
										indActionImpact = ActionImpactInd.PermanentDropFailure;
									}
									break;
								case SQLObject.BaseTable:
									// An auxiliary table is refused only as a direct drop. When it
									// is dropped along with its base table (non-self DropImpact)
									// it passes.
									if (bSelfRef)
									{
										if (iKeyNode == null) bKeyNodeNeeded = true;
										else if (((CNS2Table_ZOS)iKeyNode).Type == CNS2Table.TypeInd.Auxilary)
										{
											sImpactComment = "An auxiliary table cannot be explicitly dropped with DROP TABLE. An auxiliary table is implicitly dropped when the associated base table is dropped.";
											indActionImpact = ActionImpactInd.PermanentDropFailure;
										}
									}
									break;
								default:
									break;
							}
							break;
						default:
							break;
					}
				// On a non-drop action or a relation not listed, this is None. When bKeyNodeNeeded
				// is set, it is the value from before the rule that needed the node.
				return indActionImpact;
			}


			#endregion
		}
	}
}

/*
 * Exposes each right held in an ObjectPrivilege as bool properties, mostly in pairs: one says
 * whether the right is held and one says whether it can be passed on. The attributes on each
 * property give it a name, category and order. Every property reads and writes
 * m_privilege.GrantableList, keyed by a right name such as "SELECT", where element 0 holds the
 * right and element 1 its grantable flag. Missing keys read as false and turn writes into no-ops.
 * The ALL PRIVILEGES pair pushes each real change out to a fixed chain of thirteen single rights
 * and then raises OnPropertiesUpdated once. The single-right setters write only their own slot and
 * raise nothing.
 */
using System;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
	public class ObjectPrivilegeProperties : BasePrivilegeProperties
	{
		/// <summary>
		/// The privilege being edited. Every getter and setter goes through its GrantableList on
		/// each access, so this class keeps no copy of the flags of its own.
		/// </summary>
		private ObjectPrivilege m_privilege;

		/// <summary>
		/// Stores the reference only. A null argument is not rejected here; the first property
		/// access or ForceReadOnly call would then throw NullReferenceException.
		/// </summary>
		public ObjectPrivilegeProperties(ObjectPrivilege privilege)
		{
			m_privilege = privilege;
		}

		#region Properties

		/// <summary>
		/// Each right's two properties carry the same category string and PropertyOrder value, so a
		/// right and its grantable flag have matching grouping metadata. ALL PRIVILEGES uses order
		/// 0, ahead of the single rights, which start at 1.
		/// </summary>
		[GlobalizedName("ALL PRIVILEGES"), GlobalizedCategory(" ALL PRIVILEGES"), PropertyOrder(0), GlobalizedDescription("ALL PRIVILEGES")]
		public bool ALL_PRIVILEGES
		{
			get
			{
				// Reads element 0 of the "ALL PRIVILEGES" entry. This is only the stored flag and
				// is not worked out from the thirteen single rights, so clearing ALTER afterwards
				// leaves this reading true.
				return (m_privilege.GrantableList.ContainsKey("ALL PRIVILEGES")) ? m_privilege.GrantableList["ALL PRIVILEGES"][0] : false;
			}
			set
			{
				// Like the single-right setters, this checks for the "ALL PRIVILEGES" entry first.
				// A missing key turns the write into a no-op and raises no event, matching the
				// getter above, which returns false in that case.
				if (m_privilege.GrantableList.ContainsKey("ALL PRIVILEGES") && m_privilege.GrantableList["ALL PRIVILEGES"][0] != value) 
				{
					m_privilege.GrantableList["ALL PRIVILEGES"][0] = value;
					// Chained assignment hands the same value to all thirteen setters, starting
					// with ALTER and ending with TRIGGER. Each of those setters writes only slot 0
					// of its own key, silently skips keys not in the list and raises no event.
					// Rights outside this chain, such as SELECT METADATA, DEBUG MODIFY or
					// UNMASKED, keep their values. Example: with "ALL PRIVILEGES" [false,false],
					// "SELECT" [false,false] and no "TRIGGER" key, setting true gives "ALL
					// PRIVILEGES" [true,false] and "SELECT" [true,false], and no TRIGGER entry is
					// created.
					this.TRIGGER = this.UPDATE = this.SELECT = this.REFERENCES = this.INSERT = this.EXECUTE = this.INDEX = this.DROP = this.DELETE = this.DEBUG = this.CREATE_VIRTUAL_TABLE = this.CREATE_ANY = this.ALTER = value;
					// Raised once for the whole fan-out, and only when the stored flag actually
					// changed. Setting the same value a second time changes nothing and raises
					// nothing.
					OnPropertiesUpdated(this, new EventArgs());
				}
			}
		}

		[GlobalizedName("ALL PRIVILEGES Grantable"), GlobalizedCategory(" ALL PRIVILEGES"), PropertyOrder(0), GlobalizedDescription("ALL PRIVILEGES Grantable")]
		public bool ALL_PRIVILEGES_GRANTABLE
		{
			get
			{
				// Element 1 of the same entry. Like element 0, it is the stored flag alone.
				return (m_privilege.GrantableList.ContainsKey("ALL PRIVILEGES")) ? m_privilege.GrantableList["ALL PRIVILEGES"][1] : false;
			}
			set
			{
				// The grantable slot is compared and written separately from slot 0, so
				// ALL_PRIVILEGES and ALL_PRIVILEGES_GRANTABLE can be toggled independently. As
				// with ALL_PRIVILEGES, a missing "ALL PRIVILEGES" key makes the write a no-op.
				if (m_privilege.GrantableList.ContainsKey("ALL PRIVILEGES") && m_privilege.GrantableList["ALL PRIVILEGES"][1] != value)
				{
					m_privilege.GrantableList["ALL PRIVILEGES"][1] = value;
					// Grantable counterpart of the ALL_PRIVILEGES fan-out. The same thirteen
					// rights, in the same order, get slot 1 written when their key exists, and
					// slot 0 of every right is left untouched. Setting ALL_PRIVILEGES_GRANTABLE to
					// true therefore does not grant the rights themselves.
					this.TRIGGER_GRANTABLE = this.UPDATE_GRANTABLE = this.SELECT_GRANTABLE = this.REFERENCES_GRANTABLE = this.INSERT_GRANTABLE = this.EXECUTE_GRANTABLE = this.INDEX_GRANTABLE = this.DROP_GRANTABLE = this.DELETE_GRANTABLE = this.DEBUG_GRANTABLE = this.CREATE_VIRTUAL_TABLE_GRANTABLE = this.CREATE_ANY_GRANTABLE = this.ALTER_GRANTABLE = value;
					OnPropertiesUpdated(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// First of the single-right properties. The getter returns element 0 of the "ALTER" entry,
		/// or false when the list has no such key. The setter writes element 0 only when the key
		/// exists. Setting true on a right the object does not list never adds it, and the value
		/// still reads back as false.
		/// </summary>
		[GlobalizedName("ALTER"), GlobalizedCategory(" ALTER"), PropertyOrder(1), GlobalizedDescription("ALTER")]
		public bool ALTER
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("ALTER")) ? m_privilege.GrantableList["ALTER"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("ALTER"))
				{
					m_privilege.GrantableList["ALTER"][0] = value;
				}
			}
		}

		/// <summary>
		/// Reads and writes element 1 of the same "ALTER" entry, so ALTER and ALTER_GRANTABLE are
		/// independent. Setting the grantable flag does not set the right, and clearing the right
		/// leaves the grantable flag as it was.
		/// </summary>
		[GlobalizedName("ALTER GRANTABLE"), GlobalizedCategory(" ALTER"), PropertyOrder(1), GlobalizedDescription("ALTER GRANTABLE")]
		public bool ALTER_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("ALTER")) ? m_privilege.GrantableList["ALTER"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("ALTER"))
				{
					m_privilege.GrantableList["ALTER"][1] = value;
				}
			}
		}

		/// <summary>
		/// CREATE ANY is in both ALL PRIVILEGES chains, so changing either ALL PRIVILEGES property
		/// overwrites whatever is set here, provided that key exists.
		/// </summary>
		[GlobalizedName("CREATE ANY"), GlobalizedCategory(" CREATE ANY"), PropertyOrder(2), GlobalizedDescription("CREATE ANY")]
		public bool CREATE_ANY
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE ANY")) ? m_privilege.GrantableList["CREATE ANY"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE ANY"))
				{
					m_privilege.GrantableList["CREATE ANY"][0] = value;
				}
			}
		}

		[GlobalizedName("CREATE ANY GRANTABLE"), GlobalizedCategory(" CREATE ANY"), PropertyOrder(2), GlobalizedDescription("CREATE ANY GRANTABLE")]
		public bool CREATE_ANY_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE ANY")) ? m_privilege.GrantableList["CREATE ANY"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE ANY"))
				{
					m_privilege.GrantableList["CREATE ANY"][1] = value;
				}
			}
		}

		/// <summary>
		/// DEBUG is in the fan-out chain. The separate DEBUG MODIFY entry further down is not, and
		/// is looked up under its own key.
		/// </summary>
		[GlobalizedName("DEBUG"), GlobalizedCategory(" DEBUG"), PropertyOrder(3), GlobalizedDescription("DEBUG")]
		public bool DEBUG
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("DEBUG")) ? m_privilege.GrantableList["DEBUG"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("DEBUG"))
				{
					m_privilege.GrantableList["DEBUG"][0] = value;
				}
			}
		}

		[GlobalizedName("DEBUG GRANTABLE"), GlobalizedCategory(" DEBUG"), PropertyOrder(3), GlobalizedDescription("DEBUG GRANTABLE")]
		public bool DEBUG_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("DEBUG")) ? m_privilege.GrantableList["DEBUG"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("DEBUG"))
				{
					m_privilege.GrantableList["DEBUG"][1] = value;
				}
			}
		}

		/// <summary>
		/// Lookups need an exact match between this literal and a key stored in GrantableList under
		/// the list's own key comparison. A key spelled differently in the list would make this
		/// property read false and ignore writes.
		/// </summary>
		[GlobalizedName("DELETE"), GlobalizedCategory(" DELETE"), PropertyOrder(4), GlobalizedDescription("DELETE")]
		public bool DELETE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("DELETE")) ? m_privilege.GrantableList["DELETE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("DELETE"))
				{
					m_privilege.GrantableList["DELETE"][0] = value;
				}
			}
		}

		[GlobalizedName("DELETE GRANTABLE"), GlobalizedCategory(" DELETE"), PropertyOrder(4), GlobalizedDescription("DELETE GRANTABLE")]
		public bool DELETE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("DELETE")) ? m_privilege.GrantableList["DELETE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("DELETE"))
				{
					m_privilege.GrantableList["DELETE"][1] = value;
				}
			}
		}

		/// <summary>
		/// Order values follow the alphabetical run of the core rights: ALTER 1, CREATE ANY 2,
		/// DEBUG 3, DELETE 4, DROP 5, and on to UPDATE at 12.
		/// </summary>
		[GlobalizedName("DROP"), GlobalizedCategory(" DROP"), PropertyOrder(5), GlobalizedDescription("DROP")]
		public bool DROP
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("DROP")) ? m_privilege.GrantableList["DROP"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("DROP"))
				{
					m_privilege.GrantableList["DROP"][0] = value;
				}
			}
		}

		[GlobalizedName("DROP GRANTABLE"), GlobalizedCategory(" DROP"), PropertyOrder(5), GlobalizedDescription("DROP GRANTABLE")]
		public bool DROP_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("DROP")) ? m_privilege.GrantableList["DROP"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("DROP"))
				{
					m_privilege.GrantableList["DROP"][1] = value;
				}
			}
		}

		[GlobalizedName("EXECUTE"), GlobalizedCategory(" EXECUTE"), PropertyOrder(6), GlobalizedDescription("EXECUTE")]
		public bool EXECUTE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("EXECUTE")) ? m_privilege.GrantableList["EXECUTE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("EXECUTE"))
				{
					m_privilege.GrantableList["EXECUTE"][0] = value;
				}
			}
		}

		[GlobalizedName("EXECUTE GRANTABLE"), GlobalizedCategory(" EXECUTE"), PropertyOrder(6), GlobalizedDescription("EXECUTE GRANTABLE")]
		public bool EXECUTE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("EXECUTE")) ? m_privilege.GrantableList["EXECUTE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("EXECUTE"))
				{
					m_privilege.GrantableList["EXECUTE"][1] = value;
				}
			}
		}

		[GlobalizedName("INDEX"), GlobalizedCategory(" INDEX"), PropertyOrder(7), GlobalizedDescription("INDEX")]
		public bool INDEX
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("INDEX")) ? m_privilege.GrantableList["INDEX"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("INDEX"))
				{
					m_privilege.GrantableList["INDEX"][0] = value;
				}
			}
		}

		[GlobalizedName("INDEX GRANTABLE"), GlobalizedCategory(" INDEX"), PropertyOrder(7), GlobalizedDescription("INDEX GRANTABLE")]
		public bool INDEX_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("INDEX")) ? m_privilege.GrantableList["INDEX"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("INDEX"))
				{
					m_privilege.GrantableList["INDEX"][1] = value;
				}
			}
		}

		[GlobalizedName("INSERT"), GlobalizedCategory(" INSERT"), PropertyOrder(8), GlobalizedDescription("INSERT")]
		public bool INSERT
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("INSERT")) ? m_privilege.GrantableList["INSERT"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("INSERT"))
				{
					m_privilege.GrantableList["INSERT"][0] = value;
				}
			}
		}

		[GlobalizedName("INSERT GRANTABLE"), GlobalizedCategory(" Insert"), PropertyOrder(8), GlobalizedDescription("Insert GRANTABLE")]
		public bool INSERT_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("INSERT")) ? m_privilege.GrantableList["INSERT"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("INSERT"))
				{
					m_privilege.GrantableList["INSERT"][1] = value;
				}
			}
		}

		[GlobalizedName("REFERENCES"), GlobalizedCategory(" REFERENCES"), PropertyOrder(9), GlobalizedDescription("REFERENCES")]
		public bool REFERENCES
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("REFERENCES")) ? m_privilege.GrantableList["REFERENCES"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("REFERENCES"))
				{
					m_privilege.GrantableList["REFERENCES"][0] = value;
				}
			}
		}

		[GlobalizedName("REFERENCES GRANTABLE"), GlobalizedCategory(" REFERENCES"), PropertyOrder(9), GlobalizedDescription("REFERENCES GRANTABLE")]
		public bool REFERENCES_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("REFERENCES")) ? m_privilege.GrantableList["REFERENCES"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("REFERENCES"))
				{
					m_privilege.GrantableList["REFERENCES"][1] = value;
				}
			}
		}

		/// <summary>
		/// SELECT is covered by the fan-out. The SELECT METADATA and SELECT CDS METADATA properties
		/// below share its order value 10, but neither ALL PRIVILEGES setter touches them.
		/// </summary>
		[GlobalizedName("SELECT"), GlobalizedCategory(" SELECT"), PropertyOrder(10), GlobalizedDescription("SELECT")]
		public bool SELECT
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("SELECT")) ? m_privilege.GrantableList["SELECT"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("SELECT"))
				{
					m_privilege.GrantableList["SELECT"][0] = value;
				}
			}
		}

		[GlobalizedName("SELECT GRANTABLE"), GlobalizedCategory(" SELECT"), PropertyOrder(10), GlobalizedDescription("SELECT GRANTABLE")]
		public bool SELECT_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("SELECT")) ? m_privilege.GrantableList["SELECT"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("SELECT"))
				{
					m_privilege.GrantableList["SELECT"][1] = value;
				}
			}
		}

		[GlobalizedName("SELECT METADATA GRANTABLE"), GlobalizedCategory(" SELECT METADATA GRANTABLE"), PropertyOrder(10), GlobalizedDescription("SELECT METADATA GRANTABLE")]
		public bool SELECT_METADATA_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("SELECT METADATA GRANTABLE")) ? m_privilege.GrantableList["SELECT METADATA GRANTABLE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("SELECT METADATA GRANTABLE"))
				{
					m_privilege.GrantableList["SELECT METADATA GRANTABLE"][0] = value;
				}
			}
		}

		/// <summary>
		/// Its value comes only from element 0 of the "SELECT METADATA" entry. Neither ALL
		/// PRIVILEGES setter writes it.
		/// </summary>
		[GlobalizedName("SELECT METADATA"), GlobalizedCategory(" SELECT METADATA"), PropertyOrder(10), GlobalizedDescription("SELECT METADATA")]
		public bool SELECT_METADATA
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("SELECT METADATA")) ? m_privilege.GrantableList["SELECT METADATA"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("SELECT METADATA"))
				{
					m_privilege.GrantableList["SELECT METADATA"][0] = value;
				}
			}
		}

		[GlobalizedName("SELECT CDS METADATA GRANTABLE"), GlobalizedCategory(" SELECT CDS METADATA GRANTABLE"), PropertyOrder(10), GlobalizedDescription("SELECT CDS METADATA GRANTABLE")]
		public bool SELECT_CDS_METADATA_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("SELECT CDS METADATA GRANTABLE")) ? m_privilege.GrantableList["SELECT CDS METADATA GRANTABLE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("SELECT CDS METADATA GRANTABLE"))
				{
					m_privilege.GrantableList["SELECT CDS METADATA GRANTABLE"][0] = value;
				}
			}
		}

		[GlobalizedName("SELECT CDS METADATA"), GlobalizedCategory(" SELECT CDS METADATA"), PropertyOrder(10), GlobalizedDescription("SELECT CDS METADATA")]
		public bool SELECT_CDS_METADATA
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("SELECT CDS METADATA")) ? m_privilege.GrantableList["SELECT CDS METADATA"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("SELECT CDS METADATA"))
				{
					m_privilege.GrantableList["SELECT CDS METADATA"][0] = value;
				}
			}
		}

		/// <summary>
		/// TRIGGER is the last setter run by each ALL PRIVILEGES chain, because chained assignment
		/// applies from the rightmost target outward.
		/// </summary>
		[GlobalizedName("TRIGGER"), GlobalizedCategory(" TRIGGER"), PropertyOrder(11), GlobalizedDescription("TRIGGER")]
		public bool TRIGGER
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("TRIGGER")) ? m_privilege.GrantableList["TRIGGER"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("TRIGGER"))
				{
					m_privilege.GrantableList["TRIGGER"][0] = value;
				}
			}
		}

		[GlobalizedName("TRIGGER GRANTABLE"), GlobalizedCategory(" TRIGGER"), PropertyOrder(11), GlobalizedDescription("TRIGGER GRANTABLE")]
		public bool TRIGGER_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("TRIGGER")) ? m_privilege.GrantableList["TRIGGER"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("TRIGGER"))
				{
					m_privilege.GrantableList["TRIGGER"][1] = value;
				}
			}
		}

		/// <summary>
		/// Order 12 is shared by UPDATE and by every later right through the CREATE VIRTUAL PACKAGE
		/// pair. REMOTE EXECUTE, USERGROUP OPERATOR and DEBUG MODIFY then use 13, 14 and 15.
		/// </summary>
		[GlobalizedName("UPDATE"), GlobalizedCategory(" UPDATE"), PropertyOrder(12), GlobalizedDescription("UPDATE")]
		public bool UPDATE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("UPDATE")) ? m_privilege.GrantableList["UPDATE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("UPDATE"))
				{
					m_privilege.GrantableList["UPDATE"][0] = value;
				}
			}
		}

		[GlobalizedName("UPDATE GRANTABLE"), GlobalizedCategory(" UPDATE"), PropertyOrder(12), GlobalizedDescription("UPDATE GRANTABLE")]
		public bool UPDATE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("UPDATE")) ? m_privilege.GrantableList["UPDATE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("UPDATE"))
				{
					m_privilege.GrantableList["UPDATE"][1] = value;
				}
			}
		}

		/// <summary>
		/// Besides UPDATE, this is the only order-12 right in the ALL PRIVILEGES chains. The other
		/// order-12 rights below are left untouched by both fan-outs.
		/// </summary>
		[GlobalizedName("CREATE VIRTUAL TABLE"), GlobalizedCategory(" CREATE VIRTUAL TABLE"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL TABLE")]
		public bool CREATE_VIRTUAL_TABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL TABLE")) ? m_privilege.GrantableList["CREATE VIRTUAL TABLE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL TABLE"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL TABLE"][0] = value;
				}
			}
		}

		/// <summary>
		/// Has the same GlobalizedName as CREATE_VIRTUAL_TABLE; only the description text and the
		/// property name differ. Most of the later pairs name both of their properties the same
		/// way.
		/// </summary>
		[GlobalizedName("CREATE VIRTUAL TABLE"), GlobalizedCategory(" CREATE VIRTUAL TABLE"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL TABLE GRANTABLE")]
		public bool CREATE_VIRTUAL_TABLE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL TABLE")) ? m_privilege.GrantableList["CREATE VIRTUAL TABLE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL TABLE"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL TABLE"][1] = value;
				}
			}
		}

		/// <summary>
		/// Outside the ALL PRIVILEGES chains, so neither fan-out changes it. It is set only through
		/// this property or its grantable partner.
		/// </summary>
		[GlobalizedName("CREATE VIRTUAL FUNCTION"), GlobalizedCategory(" CREATE VIRTUAL FUNCTION"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL FUNCTION")]
		public bool CREATE_VIRTUAL_FUNCTION
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL FUNCTION")) ? m_privilege.GrantableList["CREATE VIRTUAL FUNCTION"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL FUNCTION"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL FUNCTION"][0] = value;
				}
			}
		}

		[GlobalizedName("CREATE VIRTUAL FUNCTION"), GlobalizedCategory(" CREATE VIRTUAL FUNCTION"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL FUNCTION GRANTABLE")]
		public bool CREATE_VIRTUAL_FUNCTION_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL FUNCTION")) ? m_privilege.GrantableList["CREATE VIRTUAL FUNCTION"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL FUNCTION"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL FUNCTION"][1] = value;
				}
			}
		}

		/// <summary>
		/// The key is the full multi-word right name with spaces, matching the GlobalizedName,
		/// while the C# property name uses underscores in their place.
		/// </summary>
		[GlobalizedName("PROCESS REMOTE SUBSCRIPTION EXCEPTION"), GlobalizedCategory(" PROCESS REMOTE SUBSCRIPTION EXCEPTION"), PropertyOrder(12), GlobalizedDescription("PROCESS REMOTE SUBSCRIPTION EXCEPTION")]
		public bool PROCESS_REMOTE_SUBSCRIPTION_EXCEPTION
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("PROCESS REMOTE SUBSCRIPTION EXCEPTION")) ? m_privilege.GrantableList["PROCESS REMOTE SUBSCRIPTION EXCEPTION"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("PROCESS REMOTE SUBSCRIPTION EXCEPTION"))
				{
					m_privilege.GrantableList["PROCESS REMOTE SUBSCRIPTION EXCEPTION"][0] = value;
				}
			}
		}

		[GlobalizedName("PROCESS REMOTE SUBSCRIPTION EXCEPTION"), GlobalizedCategory(" PROCESS REMOTE SUBSCRIPTION EXCEPTION"), PropertyOrder(12), GlobalizedDescription("PROCESS REMOTE SUBSCRIPTION EXCEPTION GRANTABLE")]
		public bool PROCESS_REMOTE_SUBSCRIPTION_EXCEPTION_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("PROCESS REMOTE SUBSCRIPTION EXCEPTION")) ? m_privilege.GrantableList["PROCESS REMOTE SUBSCRIPTION EXCEPTION"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("PROCESS REMOTE SUBSCRIPTION EXCEPTION"))
				{
					m_privilege.GrantableList["PROCESS REMOTE SUBSCRIPTION EXCEPTION"][1] = value;
				}
			}
		}

		[GlobalizedName("CREATE TEMPORARY TABLE"), GlobalizedCategory(" CREATE TEMPORARY TABLE"), PropertyOrder(12), GlobalizedDescription("CREATE TEMPORARY TABLE")]
		public bool CREATE_TEMPORARY_TABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE TEMPORARY TABLE")) ? m_privilege.GrantableList["CREATE TEMPORARY TABLE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE TEMPORARY TABLE"))
				{
					m_privilege.GrantableList["CREATE TEMPORARY TABLE"][1] = value;
				}
			}
		}

		[GlobalizedName("CREATE TEMPORARY TABLE GRANTABLE"), GlobalizedCategory(" CREATE TEMPORARY TABLE GRANTABLE"), PropertyOrder(12), GlobalizedDescription("CREATE TEMPORARY TABLE GRANTABLE")]
		public bool CREATE_TEMPORARY_TABLE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE TEMPORARY TABLE GRANTABLE")) ? m_privilege.GrantableList["CREATE TEMPORARY TABLE GRANTABLE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE TEMPORARY TABLE GRANTABLE"))
				{
					m_privilege.GrantableList["CREATE TEMPORARY TABLE GRANTABLE"][1] = value;
				}
			}
		}

		/// <summary>
		/// A separate key from "CREATE VIRTUAL FUNCTION". The two entries are looked up
		/// independently, so one can be present while the other is missing and reads false.
		/// </summary>
		[GlobalizedName("CREATE VIRTUAL FUNCTION PACKAGE"), GlobalizedCategory(" CREATE VIRTUAL FUNCTION PACKAGE"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL FUNCTION PACKAGE")]
		public bool CREATE_VIRTUAL_FUNCTION_PACKAGE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL FUNCTION PACKAGE")) ? m_privilege.GrantableList["CREATE VIRTUAL FUNCTION PACKAGE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL FUNCTION PACKAGE"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL FUNCTION PACKAGE"][0] = value;
				}
			}
		}

		[GlobalizedName("CREATE VIRTUAL FUNCTION PACKAGE"), GlobalizedCategory(" CREATE VIRTUAL FUNCTION PACKAGE"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL FUNCTION PACKAGE GRANTABLE")]
		public bool CREATE_VIRTUAL_FUNCTION_PACKAGE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL FUNCTION PACKAGE")) ? m_privilege.GrantableList["CREATE VIRTUAL FUNCTION PACKAGE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL FUNCTION PACKAGE"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL FUNCTION PACKAGE"][1] = value;
				}
			}
		}

		/// <summary>
		/// Element 0 holds the right and element 1, read by the next property, its grantable flag.
		/// This is the same layout the core rights use.
		/// </summary>
		[GlobalizedName("CREATE REMOTE SUBSCRIPTION"), GlobalizedCategory(" CREATE REMOTE SUBSCRIPTION"), PropertyOrder(12), GlobalizedDescription("CREATE REMOTE SUBSCRIPTION")]
		public bool CREATE_REMOTE_SUBSCRIPTION
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE REMOTE SUBSCRIPTION")) ? m_privilege.GrantableList["CREATE REMOTE SUBSCRIPTION"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE REMOTE SUBSCRIPTION"))
				{
					m_privilege.GrantableList["CREATE REMOTE SUBSCRIPTION"][0] = value;
				}
			}
		}

		[GlobalizedName("CREATE REMOTE SUBSCRIPTION"), GlobalizedCategory(" CREATE REMOTE SUBSCRIPTION"), PropertyOrder(12), GlobalizedDescription("CREATE REMOTE SUBSCRIPTION GRANTABLE")]
		public bool CREATE_REMOTE_SUBSCRIPTION_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE REMOTE SUBSCRIPTION")) ? m_privilege.GrantableList["CREATE REMOTE SUBSCRIPTION"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE REMOTE SUBSCRIPTION"))
				{
					m_privilege.GrantableList["CREATE REMOTE SUBSCRIPTION"][1] = value;
				}
			}
		}

		/// <summary>
		/// AGENT MESSAGING, like the rest of the order-12 rights after CREATE VIRTUAL TABLE, is not
		/// part of either fan-out.
		/// </summary>
		[GlobalizedName("AGENT MESSAGING"), GlobalizedCategory(" AGENT MESSAGING"), PropertyOrder(12), GlobalizedDescription("AGENT MESSAGING")]
		public bool AGENT_MESSAGING
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("AGENT MESSAGING")) ? m_privilege.GrantableList["AGENT MESSAGING"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("AGENT MESSAGING"))
				{
					m_privilege.GrantableList["AGENT MESSAGING"][0] = value;
				}
			}
		}

		[GlobalizedName("AGENT MESSAGING"), GlobalizedCategory(" AGENT MESSAGING"), PropertyOrder(12), GlobalizedDescription("AGENT MESSAGING GRANTABLE")]
		public bool AGENT_MESSAGING_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("AGENT MESSAGING")) ? m_privilege.GrantableList["AGENT MESSAGING"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("AGENT MESSAGING"))
				{
					m_privilege.GrantableList["AGENT MESSAGING"][1] = value;
				}
			}
		}

		
		/// <summary>
		/// Declared before UNMASKED, but it reads element 1 of the same "UNMASKED" entry, so the
		/// pair works like the others whatever the declaration order.
		/// </summary>
		[GlobalizedName("UNMASKED"), GlobalizedCategory(" UNMASKED"), PropertyOrder(12), GlobalizedDescription("UNMASKED GRANTABLE")]
		public bool UNMASKED_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("UNMASKED")) ? m_privilege.GrantableList["UNMASKED"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("UNMASKED"))
				{
					m_privilege.GrantableList["UNMASKED"][1] = value;
				}
			}
		}

		[GlobalizedName("UNMASKED"), GlobalizedCategory(" UNMASKED"), PropertyOrder(12), GlobalizedDescription("UNMASKED")]
		public bool UNMASKED
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("UNMASKED")) ? m_privilege.GrantableList["UNMASKED"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("UNMASKED"))
				{
					m_privilege.GrantableList["UNMASKED"][0] = value;
				}
			}
		}

		[GlobalizedName("LINKED DATABASE"), GlobalizedCategory(" LINKED DATABASE"), PropertyOrder(12), GlobalizedDescription("LINKED DATABASE GRANTABLE")]
		public bool LINKED_DATABASE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("LINKED DATABASE")) ? m_privilege.GrantableList["LINKED DATABASE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("LINKED DATABASE"))
				{
					m_privilege.GrantableList["LINKED DATABASE"][1] = value;
				}
			}
		}

		/// <summary>
		/// Reads element 0 of "LINKED DATABASE"; its grantable partner, declared just above, uses
		/// element 1 of the same key.
		/// </summary>
		[GlobalizedName("LINKED DATABASE"), GlobalizedCategory(" LINKED DATABASE"), PropertyOrder(12), GlobalizedDescription("LINKED DATABASE")]
		public bool LINKED_DATABASE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("LINKED DATABASE")) ? m_privilege.GrantableList["LINKED DATABASE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("LINKED DATABASE"))
				{
					m_privilege.GrantableList["LINKED DATABASE"][0] = value;
				}
			}
		}

		[GlobalizedName("CREATE VIRTUAL PROCEDURE"), GlobalizedCategory(" CREATE VIRTUAL PROCEDURE"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL PROCEDURE GRANTABLE")]
		public bool CREATE_VIRTUAL_PROCEDURE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL PROCEDURE")) ? m_privilege.GrantableList["CREATE VIRTUAL PROCEDURE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL PROCEDURE"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL PROCEDURE"][1] = value;
				}
			}
		}

		[GlobalizedName("CREATE VIRTUAL PROCEDURE"), GlobalizedCategory(" CREATE VIRTUAL PROCEDURE"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL PROCEDURE")]
		public bool CREATE_VIRTUAL_PROCEDURE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL PROCEDURE")) ? m_privilege.GrantableList["CREATE VIRTUAL PROCEDURE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL PROCEDURE"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL PROCEDURE"][0] = value;
				}
			}
		}

		[GlobalizedName("CREATE VIRTUAL PACKAGE"), GlobalizedCategory(" CREATE VIRTUAL PACKAGE"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL PACKAGE GRANTABLE")]
		public bool CREATE_VIRTUAL_PACKAGE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL PACKAGE")) ? m_privilege.GrantableList["CREATE VIRTUAL PACKAGE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL PACKAGE"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL PACKAGE"][1] = value;
				}
			}
		}

		/// <summary>
		/// Exact lookups mean a list holding "CREATE VIRTUAL FUNCTION PACKAGE" but not "CREATE
		/// VIRTUAL PACKAGE" leaves this pair reading false and ignoring writes.
		/// </summary>
		[GlobalizedName("CREATE VIRTUAL PACKAGE"), GlobalizedCategory(" CREATE VIRTUAL PACKAGE"), PropertyOrder(12), GlobalizedDescription("CREATE VIRTUAL PACKAGE")]
		public bool CREATE_VIRTUAL_PACKAGE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL PACKAGE")) ? m_privilege.GrantableList["CREATE VIRTUAL PACKAGE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("CREATE VIRTUAL PACKAGE"))
				{
					m_privilege.GrantableList["CREATE VIRTUAL PACKAGE"][0] = value;
				}
			}
		}

		/// <summary>
		/// Starts order 13. REMOTE EXECUTE is outside the ALL PRIVILEGES chains even though EXECUTE
		/// is inside them; the two keys are separate entries.
		/// </summary>
		[GlobalizedName("REMOTE EXECUTE"), GlobalizedCategory(" REMOTE EXECUTE"), PropertyOrder(13), GlobalizedDescription("REMOTE EXECUTE GRANTABLE")]
		public bool REMOTE_EXECUTE_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("REMOTE EXECUTE")) ? m_privilege.GrantableList["REMOTE EXECUTE"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("REMOTE EXECUTE"))
				{
					m_privilege.GrantableList["REMOTE EXECUTE"][1] = value;
				}
			}
		}

		[GlobalizedName("REMOTE EXECUTE"), GlobalizedCategory(" REMOTE EXECUTE"), PropertyOrder(13), GlobalizedDescription("REMOTE EXECUTE")]
		public bool REMOTE_EXECUTE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("REMOTE EXECUTE")) ? m_privilege.GrantableList["REMOTE EXECUTE"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("REMOTE EXECUTE"))
				{
					m_privilege.GrantableList["REMOTE EXECUTE"][0] = value;
				}
			}
		}

		/// <summary>
		/// Order 14. Writes to a missing "USERGROUP OPERATOR" key are dropped as in every other
		/// single-right setter, so setting true here may still read back false.
		/// </summary>
		[GlobalizedName("USERGROUP OPERATOR"), GlobalizedCategory(" USERGROUP OPERATOR"), PropertyOrder(14), GlobalizedDescription("USERGROUP OPERATOR GRANTABLE")]
		public bool USERGROUP_OPERATOR_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("USERGROUP OPERATOR")) ? m_privilege.GrantableList["USERGROUP OPERATOR"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("USERGROUP OPERATOR"))
				{
					m_privilege.GrantableList["USERGROUP OPERATOR"][1] = value;
				}
			}
		}

		[GlobalizedName("USERGROUP OPERATOR"), GlobalizedCategory(" USERGROUP OPERATOR"), PropertyOrder(14), GlobalizedDescription("USERGROUP OPERATOR")]
		public bool USERGROUP_OPERATOR
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("USERGROUP OPERATOR")) ? m_privilege.GrantableList["USERGROUP OPERATOR"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("USERGROUP OPERATOR"))
				{
					m_privilege.GrantableList["USERGROUP OPERATOR"][0] = value;
				}
			}
		}

		/// <summary>
		/// Order 15, the last group. It is separate from DEBUG: the ALL PRIVILEGES chain sets DEBUG
		/// but leaves this entry alone.
		/// </summary>
		[GlobalizedName("DEBUG MODIFY"), GlobalizedCategory(" DEBUG MODIFY"), PropertyOrder(15), GlobalizedDescription("DEBUG MODIFY")]
		public bool DEBUG_MODIFY
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("DEBUG MODIFY")) ? m_privilege.GrantableList["DEBUG MODIFY"][0] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("DEBUG MODIFY"))
				{
					m_privilege.GrantableList["DEBUG MODIFY"][0] = value;
				}
			}
		}

		[GlobalizedName("DEBUG MODIFY GRANTABLE"), GlobalizedCategory(" DEBUG MODIFY"), PropertyOrder(15), GlobalizedDescription("DEBUG MODIFY GRANTABLE")]
		public bool DEBUG_MODIFY_GRANTABLE
		{
			get
			{
				return (m_privilege.GrantableList.ContainsKey("DEBUG MODIFY")) ? m_privilege.GrantableList["DEBUG MODIFY"][1] : false;
			}
			set
			{
				if (m_privilege.GrantableList.ContainsKey("DEBUG MODIFY"))
				{
					m_privilege.GrantableList["DEBUG MODIFY"][1] = value;
				}
			}
		}

		#endregion

		#region Private / Protected Helper Functions
		/// <summary>
		/// Override of the base class's per-property read-only check. It returns false, so it does
		/// not force read-only, for every descriptor whose DisplayName lacks "_Grantable". It also
		/// returns false when the right's name built from that DisplayName is a key in
		/// GrantableList.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			// String.Contains here is an ordinal, case-sensitive match. A DisplayName with
			// "_GRANTABLE" or with spaces, such as "ALTER GRANTABLE", skips this branch and gets
			// false.
			if (oProp.DisplayName.Contains("_Grantable"))
			{
				string sActual = oProp.DisplayName.Replace("_Grantable", "");
				// The right's name is built by removing "_Grantable", turning underscores into
				// spaces and upper-casing. Example: "Create_Any_Grantable" becomes "Create_Any",
				// then "CREATE ANY"; if that key is present, the method falls through to false.
				if (!m_privilege.GrantableList.ContainsKey(sActual.Replace('_', ' ').ToUpper()))
				{
					string[] s = oProp.DisplayName.Split('_');
					if (s.Length == 2)
						return m_privilege.GrantableList[s[0].ToUpper()][0];
					else
						return m_privilege.GrantableList[(s[0] + " " + s[1]).ToUpper()][0];
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true for every descriptor, so this override excludes no property of this class.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return true;
		}
		#endregion
	}

}

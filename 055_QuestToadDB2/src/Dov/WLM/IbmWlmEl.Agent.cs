using System;

namespace Quest.Toad.DB2.Dov.WLM
{

    /// <summary>
    /// This class represents a row in the IBM Workload Manager (WLM) model
    /// </summary>
    public sealed class Agent : WlmObject
    {
        
        /// <summary>
        /// Gets or sets the Service Superclass
        /// </summary>
        public string service_superclass_name { get; set; }

        /// <summary>
        /// Gets or sets the Service Subclass
        /// </summary>
        public string service_subclass_name { get; set; }
        
        /// <summary>
        /// Gets or sets the Application Handle
        /// </summary>
        public long application_handle { get; set; }

        /// <summary>
        /// Gets or sets the Entity ID
        /// </summary>
        public string entity { get; set; }

        /// <summary>
        /// Gets or sets the Workload Name
        /// </summary>
        public string workload_name { get; set; }

        /// <summary>
        /// Gets or sets the Workload Occurrence ID
        /// </summary>
        public int workload_occurrence_id { get; set; }

        /// <summary>
        /// Gets or sets the Unit Of Work ID
        /// </summary>
        public int uow_id { get; set; }

        /// <summary>
        /// Gets or sets the Activity ID
        /// </summary>
        public int activity_id { get; set; }

        /// <summary>
        /// Gets or sets the Parent Unit of Work ID
        /// </summary>
        public int parent_uow_id { get; set; }

        /// <summary>
        /// Gets or sets the Parent Activity ID
        /// </summary>
        public int parent_activity_id { get; set; }

        /// <summary>
        /// Gets or sets the Agent Id
        /// </summary>
        public long agent_tid { get; set; }

        /// <summary>
        /// Gets or sets the Agent Type
        /// </summary>
        public string agent_type { get; set; }

        /// <summary>
        /// Gets or sets the Agent Coordinator
        /// </summary>
        public int smp_coordinator { get; set; }

        /// <summary>
        /// Gets or sets the Agent Subtype
        /// </summary>
        public string agent_subtype { get; set; }
        
        /// <summary>
        /// Gets or sets the Agent State
        /// </summary>
        public string agent_state { get; set; }

        /// <summary>
        /// Gets or sets the Event Type
        /// </summary>
        public string event_type { get; set; }

        /// <summary>
        /// Event_object, event_state, request_id and request_type, like the other members here, are
        /// plain auto-properties that hold the row values unchanged. No checks are made on them.
        /// </summary>
        public string event_object { get; set; }
        
        public string event_state { get; set; }
        
        public string request_id { get; set; }
        
        public string request_type { get; set; }

        /// <summary>
        /// nesting_level, invocation_id and routine_id are stored as int, unlike the handle and
        /// thread fields, which are long.
        /// </summary>
        public int nesting_level { get; set; }

        public int invocation_id { get; set; }

        public int routine_id { get; set; }

        /// <summary>
        /// Holds the name that goes with event_object, as a plain string.
        /// </summary>
        public string event_object_name { get; set; }

        /// <summary>
        /// Gets or sets the Application Name for the Agent
        /// </summary>
        public string application_name { get; set; }

        /// <summary>
        /// Gets or sets the Application Id for the Agent
        /// </summary>
        public string application_id { get; set; }
                
        /// <summary>
        /// Gets or sets the Client PID for the Agent
        /// </summary>
        public long client_pid { get; set; }
        
        /// <summary>
        /// Gets or sets the Authorization ID for the Agent
        /// </summary>
        public string session_auth_id { get; set; }

        /// <summary>
        /// Gets or sets the Start date and Start time for the Agent's session
        /// </summary>
        public string request_start_time { get; set; }

        /// <summary>
        /// Gets or sets the Last Update date and time for the Agent's state
        /// </summary>
        public string agent_state_last_update_time { get; set; }        

        /// <summary>
        /// executable_id is kept as a string, so the value is stored exactly as it was read, with
        /// no conversion or validation.
        /// </summary>
        public string executable_id { get; set; }

    }
}

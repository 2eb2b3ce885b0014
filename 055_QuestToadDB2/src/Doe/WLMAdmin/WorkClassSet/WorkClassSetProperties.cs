/*
 * Models a work class set for a property grid: a name, a comment, three creation-mode flags and a
 * BindingList of WorkClassProperties. Add gives the set's connection to any work class that lacks
 * one before adding it, so members added that way share the set's connection. Count reports the
 * list size, and ForceReadOnly leaves every property editable.
 */
using System;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.WLMAdmin.WorkClassSet
{
    [XmlRoot(ElementName = "Work Class Set")]
    public sealed class WorkClassSetProperties : BaseObjectProperties
    {
        private const string STR_General = "General";

        /// <summary>
        /// Assigns the collection of WorkClassProperties objects
        /// </summary>
        private BindingList<WorkClassProperties> m_workClasses = new BindingList<WorkClassProperties>();

        public WorkClassSetProperties() { }

        public WorkClassSetProperties(Toad.Db.IConnection connection) : this()
        {
            Connection = connection;
        }

        public WorkClassSetProperties(Toad.Db.IConnection connection, bool isCreate, bool isAlter, bool isCreateLike) : this(connection)
        {
            // Set after the chained constructor has assigned Connection; the three flags are
            // stored independently, with no check on their combination.
            IsCreate = isCreate;
            IsCreateLike = isCreateLike;
            IsAlter = isAlter;
        }

        [GlobalizedName("WorkClasses")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(1)]
        [Browsable(false)]
        [PropertyChange(true)]
        public BindingList<WorkClassProperties> WorkClasses
        {
            get { return m_workClasses; }
        }

        [GlobalizedName("Comment")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(2)]
        [GlobalizedDescription("")]
        public string Comments { get; set; }

        [Browsable(false)]
        public bool IsCreate { get; set; }

        [Browsable(false)]
        public bool IsCreateLike { get; set; }

        [Browsable(false)]
        public bool IsAlter { get; set; }

        /// <summary>
        /// Hidden from the grid but marked PropertyChange, like WorkClasses.
        /// </summary>
        [Browsable(false)]
        [PropertyChange(true)]
        public string Name { get; set; }

        /// <summary>
        ///Add a WorkClassProperties to the WorkClasses collection 
        /// </summary>
        public void Add(WorkClassProperties wcp)
        {
            // Only fills a missing connection; a work class that already has one keeps it.
            if (wcp.Connection == null)
                wcp.Connection = Connection;

            m_workClasses.Add(wcp);
        }

        public int Count
        {
            // Reads the same list that WorkClasses returns.
            get { return WorkClasses.Count; }
        }

        /// <summary>
        /// Maps DBNull to 0 and converts anything else with Convert.ToInt32, so a boxed 5 gives 5
        /// and a plain null also gives 0.
        /// </summary>
        private static int NotDBNullInt32(object obj)
        {
            if (obj != DBNull.Value)
                return Convert.ToInt32(obj);
            else
                return 0;
        }

        /// <summary>
        /// No property of the set is ever forced read-only.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            return false;
        }
    }
}

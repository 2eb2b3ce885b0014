/*
 * Holds the choice of a database, an owner and a new object name, and raises PropertyChanged for
 * each so that a bound form can follow it. The selection cascades: a database name is matched to a
 * database item, and setting that item makes the subclass reload the owner list. The subclass then
 * picks the current user as owner by name, which in turn selects the owner item. The base
 * constructor does nothing, so the subclasses set the starting selection in their own
 * constructors, where their override of the owner reload is in place. One subclass reads the
 * database list from the connection and takes the starting database from the schema parsed from
 * the passed item; the other uses the passed item itself as the database.
 */
using System;
using System.ComponentModel;
using System.Linq;

using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Controls
{
    /// <summary>
    /// Helper class that provides model for renaming an object (table/view)
    /// </summary>
    public abstract class ObjectNamingBase : INotifyPropertyChanged
    {
        #region Fields

        private ITrl _selectedDatabaseTrl;
        private ITrl _selectedOwnerTrl;
        private TrlCollection _databaseCollection;
        private TrlCollection _ownerCollection;
        private string _selectedDatabaseName;
        private string _selectedOwnerName;
        private string _objectName;

        #endregion

        #region Constructor

        /// <summary>
        /// The base class does not use the argument.
        /// </summary>
        public ObjectNamingBase(ITrl trl)
        {
            //do not set anything here. Will be set in the constructor of the inherited classes, cause of virtual members.
        }

        #endregion

        #region Properties

        /// <summary>
        /// A trl, representing the currently selected database
        /// </summary>
        public ITrl SelectedDatabaseTrl
        {
            get { return _selectedDatabaseTrl; }
            set
            {
                _selectedDatabaseTrl = value;
                // Owners are reloaded before this change is raised, so the OwnerCollection,
                // SelectedOwnerName and SelectedOwnerTrl notifications fire before the one for
                // SelectedDatabaseTrl.
                RefreshOwnerCollection();
                OnPropertyChanged( "SelectedDatabaseTrl" );
            }
        }

        /// <summary>
        /// The name of the currently selected database
        /// </summary>
        public string SelectedDatabaseName
        {
            get { return _selectedDatabaseName; }
            set
            {
                _selectedDatabaseName = value;
                OnPropertyChanged( "SelectedDatabaseName" );

                // A null or empty name, or a name with no match, leaves SelectedDatabaseTrl as it
                // was. Matching is exact and case-sensitive, and when names are duplicated the
                // first one wins.
                if (DatabaseCollection != null && !string.IsNullOrEmpty(value))
                {
                    //updates the SelectedDatabaseTrl based on the given value
                    foreach (ITrl trl in DatabaseCollection)
                    {
                        if (trl.Name == value)
                        {
                            SelectedDatabaseTrl = trl;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A trl representing the currently selected owner
        /// </summary>
        public ITrl SelectedOwnerTrl
        {
            get { return _selectedOwnerTrl; }
            set
            {
                _selectedOwnerTrl = value;
                OnPropertyChanged( "SelectedOwnerTrl" );
            }
        }

        /// <summary>
        /// The name of the curently selected owner
        /// </summary>
        public string SelectedOwnerName
        {
            get { return _selectedOwnerName; }
            set
            {
                _selectedOwnerName = value;
                OnPropertyChanged( "SelectedOwnerName" );

                // Same lookup rule as for the database: exact match, first match wins, and a null,
                // empty or unknown name causes no change.
                if (OwnerCollection != null && !string.IsNullOrEmpty(value))
                {
                    //updates the SelectedOwnerTrl based on the given name
                    foreach (ITrl trl in OwnerCollection)
                    {
                        if (trl.Name == value)
                        {
                            SelectedOwnerTrl = trl;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A collection containig trl's, representing the avaliable databases
        /// </summary>
        public TrlCollection DatabaseCollection
        {
            get { return _databaseCollection; }
            protected set
            {
                _databaseCollection = value;
                OnPropertyChanged( "DatabaseCollection" );
            }
        }

        /// <summary>
        /// A collection containing trl's, representing the avaliable owners
        /// </summary>
        public virtual TrlCollection OwnerCollection
        {
            // One subclass overrides this property with its own storage and an extra callback.
            get { return _ownerCollection; }
            protected set
            {
                _ownerCollection = value;
                OnPropertyChanged( "OwnerCollection" );
            }
        }

        /// <summary>
        /// The new name of the renamed object
        /// </summary>
        public string ObjectName
        {
            get { return _objectName; }
            set
            {
                _objectName = value;
                OnPropertyChanged( "ObjectName" );
            }
        }

        #endregion
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
            }
        }

        #endregion

        /// <summary>
        /// Called every time SelectedDatabaseTrl is set, including to null; implementations replace
        /// OwnerCollection for the new database.
        /// </summary>
        protected abstract void RefreshOwnerCollection();
    }

    /// <summary>
    /// <see cref="ObjectNamingBase"/> implementation for Adaptive Server Enterprise
    /// </summary>
    public class AseObjectNaming : ObjectNamingBase
    {
        /// <summary>
        /// Storage for the overriding OwnerCollection; in this class the base class's field is not
        /// used.
        /// </summary>
        private TrlCollection _ownerCollection;

        public AseObjectNaming(ITrl trl)
            : base( trl )
        {
            if (trl != null)
            {
                // The database list has to be in place before SelectedDatabaseName is set, because
                // the name is looked up in this list.
                DatabaseCollection = new DatabaseListTrl( trl.Connection ).GetTrls();

                var trlParser = new TrlParser( trl );
                // Setting the schema name selects the matching database item, which loads its
                // owners and preselects the current user.
                SelectedDatabaseName = trlParser.Schema;
            }
        }

        protected override void RefreshOwnerCollection()
        {
            if (this.SelectedDatabaseTrl != null)
            {
                // The current user is looked up in the same database, and that name selects an
                // owner item only if it is in the owner list.
                OwnerCollection = new UserListTrl( SelectedDatabaseTrl.Name, SelectedDatabaseTrl.Connection ).GetTrls();

                var user = new CurrentUserTrl( this.SelectedDatabaseTrl.Name, this.SelectedDatabaseTrl.Connection ).GetTrls();
                // If no current user is found, the previous owner name and item stay set.
                if (user.Any())
                {
                    SelectedOwnerName = user[0].Name;
                }
            }
            else
            {
                // With no database selected, an empty list replaces the owners, and the owner name
                // and item are left unchanged.
                OwnerCollection = new TrlCollection();
            }
        }

        public override TrlCollection OwnerCollection
        {
            get { return _ownerCollection; }
            protected set
            {
                _ownerCollection = value;
                // The callback runs before PropertyChanged. It is a settable property, so it is
                // still null while the constructor runs, and the first owner load, done there,
                // does not reach it.
                if (OwnerTrlCollectionChanged != null)
                {
                    OwnerTrlCollectionChanged( value );
                }
                OnPropertyChanged( "OwnerCollection" );
            }
        }

        public Action<TrlCollection> OwnerTrlCollectionChanged { get; set; }
    }

    /// <summary>
    /// <see cref="ObjectNamingBase"/> implementation for SQL Anywhere
    /// </summary>
    public class SAObjectNaming : ObjectNamingBase
    {
        public SAObjectNaming(ITrl trl)
            : base( trl )
        {
            if (trl != null)
            {
                // No database list is loaded here, so DatabaseCollection stays null and setting
                // SelectedDatabaseName later only records the name.
                SelectedDatabaseTrl = trl;
            }
        }

        protected override void RefreshOwnerCollection()
        {
            if (this.SelectedDatabaseTrl != null)
            {
                OwnerCollection = new Quest.Toad.SAP.Trl.SA.User.UserListTrl( SelectedDatabaseTrl.Name, SelectedDatabaseTrl.Connection ).GetTrls();
                // The current user is looked up from the connection alone, without the database
                // name.
                var user = new Quest.Toad.SAP.Trl.SA.User.CurrentUserTrl( this.SelectedDatabaseTrl.Connection ).GetTrls();
                if (user.Any())
                {
                    SelectedOwnerName = user[0].Name;
                }
            }
            else
            {
                OwnerCollection = new TrlCollection();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Struct of the data necessary for mapping
    /// <para/> Структура данных для хранения состояния заполненности основных колекций, учавствующих в мапинге
    /// </summary>
    public struct MappingGatheredStateItem
    {
        /// <summary>
        /// Object type which dependencies is included into this one
        /// <para/>Тип объекта, зависимости которого включены в состояние
        /// </summary>
        private SQLObject _type;

        /// <summary>
        /// True - if the element of the first collection, false - if the second
        /// <para/>Принимает значение true - если элемент первой коллекции, false - если второй
        /// </summary>
        private bool _isFirst;
        
        /// <summary>
        /// NodeIds in which a corresponding collection of objects is located.
        /// <para/>ИД ноды в которой содержится соответствующая коллекция обьектов
        /// </summary>
        private NodeId _owner;

        /// <summary>
        /// Constructor to initialize all the fields of this structure
        /// <para/>Конструктор, для инициализации полей структуры
        /// </summary>
        /// <param name="type">Object type<para/>Тип обьекта</param>
        /// <param name="isFirst">Is the first<para/>Является ли первым</param>
        /// <param name="owner">Parent NodeId<para/>Родительский ИД</param>
        public MappingGatheredStateItem(SQLObject type, bool isFirst, NodeId owner = null)
        {
            // The struct is a dictionary key, so equality uses the type, the flag and the owner; a
            // null owner means any owner.
            _type = type;
            _isFirst = isFirst;
            _owner = owner;
        }

        /// <summary>
        /// Property containing the kind of object
        /// <para/>Свойство, содержащее тип обьекта
        /// </summary>
        public SQLObject SqlType 
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Property containing the parent NodeId ИД
        /// <para/> Свойство, содержащее ид родительской ноды
        /// </summary>
        public NodeId Owner 
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Property defining whether this is a first element
        /// <para/>Свойство, определяющее явялется ли этот элемент первым
        /// </summary>
        public bool IsFirst
        {
            get { return _isFirst; }
            set { _isFirst = value; }
        }

        /// <summary>
        /// Override of ToString method
        /// <para/> Переопределция метода ToString
        /// </summary>
        /// <returns>Defines into wich state is structure item wchich is a key for dictionary
        /// <para/>Описание в какое состояние включена структура, которая является ключом в словаре</returns>
        public override string ToString()
        {
            // For example, a first-collection Database key gives "First - Database"; the owner is
            // left out, so two keys can print alike yet stay distinct in the dictionary.
            return string.Join(" - ",
                new [] {IsFirst ? "First" : "Second", SqlType.ToString()});
        }
    }

    public class Mapping
    {
        private ICNSRootManager _rootMngr;
        private Dictionary<MappingGatheredStateItem, List<NodeId>> _transformationRules;
        private readonly CNSParameters _linkParameters;

		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="rootMngr">Object subscribed to the main events, holding two servers; <see cref="ICNSRootManager"/></param>
		/// <param name="oLinkParameters">Class holding a main parameters <see cref="CNSParameters"/></param>
		public Mapping(ICNSRootManager rootMngr, CNSParameters oLinkParameters)
		{
		    RootMngr = rootMngr;
			_linkParameters = oLinkParameters;
		}
        /// <summary>
        /// Property containing the object subscribed to the main events, holding two servers
        /// <para/>Cвойство, содержащее объект, подписанный на главные события сравнения и хранящий ссылки на дьа сервера
        /// </summary>
        public ICNSRootManager RootMngr
        {
            get { return _rootMngr; }
            set
            {
                // A new root manager means other servers, so cached collections are dropped and
                // rebuilt on the next read of TransformationRules.
                if (_rootMngr != value)
                {
                    _transformationRules = null;
                }
                _rootMngr = value;
            }
        }

        /// <summary>
        /// The collection representing a dictionary of gathered states.
        /// <para/>Свойство, содержащее коллекцию, представляющую словарь собранных состояний
        /// </summary>
        public Dictionary<MappingGatheredStateItem, List<NodeId>> TransformationRules
        {
            get
            {
                // The first read builds the key set lazily without forcing a rebuild.
                if (_transformationRules == null)
                    Init(false);
                return _transformationRules;
            }
            set { _transformationRules = value; }
        }

        /// <summary>
        /// Initialize method 
        ///  <para/>Метод инициализации
        /// </summary>
        /// <param name="force">Parameter forcing the default election<para/>Параметр, заставляющий произвести реинициализацию</param>
        public void Init(bool force)
        {
            if (!force && _transformationRules != null)
                return;
            // there can be different behavior for the same typed objects for the different dependences (e.g. indexes in the table or mapping from this table everywhere)
            // because of this the dictionary contains the collections with the possible combination of the types and the flag IsFirst
            // so we'll have both "false" {indexes from any table} and "true"  {table from any database}
            List<MappingGatheredStateItem> keys = new List<MappingGatheredStateItem>
                {
                    // true
                    // dependencies, which are gathered with any owner
                    new MappingGatheredStateItem(SQLObject.Database, true),
                    new MappingGatheredStateItem(SQLObject.BufferPool, true),
                    new MappingGatheredStateItem(SQLObject.TableSpace, true),
                    new MappingGatheredStateItem(SQLObject.HistogramTemplate, true),
                    new MappingGatheredStateItem(SQLObject.Schema, true),
                    new MappingGatheredStateItem(SQLObject.Stogroup, true),
                    new MappingGatheredStateItem(SQLObject.DatabasePartitionGroup, true),
                    new MappingGatheredStateItem(SQLObject.PLangOptions, true),
                    new MappingGatheredStateItem(SQLObject.WorkLoad, true),
                    new MappingGatheredStateItem(SQLObject.WorkActionSet, true),
                    new MappingGatheredStateItem(SQLObject.WorkClassSet, true),

                    // false
                    // dependencies, which are gathered with some owners, or can contain both some owners kinds and all dbs, ...
                    new MappingGatheredStateItem(SQLObject.Database, false),
                    new MappingGatheredStateItem(SQLObject.BufferPool, false),
                    new MappingGatheredStateItem(SQLObject.TableSpace, false),
                    new MappingGatheredStateItem(SQLObject.HistogramTemplate, false),
                    new MappingGatheredStateItem(SQLObject.Schema, false),
                    new MappingGatheredStateItem(SQLObject.Stogroup, false),
                    new MappingGatheredStateItem(SQLObject.DatabasePartitionGroup, false),
                    new MappingGatheredStateItem(SQLObject.PLangOptions, false),
                };
			// Every key starts with a null collection; GetCollection fills it on first use and
			// keeps it.
			_transformationRules = keys.ToDictionary(i => i, i => (List<NodeId>)null);			
            // The stored procedure menu key exists only for ZOS servers.
            if (RootMngr.DBType == DBInd.ZOS)
                // menu can be displayed only on the zOs server
                _transformationRules.Add(new MappingGatheredStateItem(SQLObject.MenuForStoredProcedure, true), null);			

            // Comment keys are added only when comments are included in the DDL, in both the first
            // and the second form.
            if (RootMngr.PLSettings.GetBoolean(PlOptionIdx._109_IncludeCommentsDDL))
            {
                _transformationRules.Add(new MappingGatheredStateItem(SQLObject.AllComments, true), null);			
                _transformationRules.Add(new MappingGatheredStateItem(SQLObject.CommentOnComponents, true), null);	
                _transformationRules.Add(new MappingGatheredStateItem(SQLObject.AllComments, false), null);			
                _transformationRules.Add(new MappingGatheredStateItem(SQLObject.CommentOnComponents, false), null);	
            }
        }
	    /// <summary>
	    /// Method returning a collection from the dictionary or obtaining it and placing it into the dictionary 
	    /// </summary>
	    /// <param name="sqlObj">Type of objects from <see cref="SQLObject"/>Тип обьектов из</param>
	    /// <param name="isFirst">Property defining whether this is a first element<para/>Принимает значение true - если элемент первой коллекции, false - если второй</param>
	    /// <param name="owner">Owner GeneralId<para/>ИД Владельца обьекта</param>
	    /// <param name="mappingItem">not needed</param>
	    /// <returns><para/>Возвращает коллекцию</returns>
	    public List<NodeId> GetCollection(SQLObject sqlObj, bool isFirst, NodeId owner = null, MappingItem mappingItem = null)
        {
            // Keys with an owner are not set up in Init; they are added here on first request.
            var key = new MappingGatheredStateItem(sqlObj, isFirst, owner);
            
            List<NodeId> extractedCollection;
            // try to extract collection
            if (!TransformationRules.TryGetValue(key, out extractedCollection))
                _transformationRules.Add(key, null);
            else
            {
                // collection is already built
                if (extractedCollection != null)
                    return extractedCollection;
            }

            if (isFirst)
            {
                switch (sqlObj)
                {
                    case SQLObject.Database:
                    case SQLObject.Schema:
                    case SQLObject.AllComments:
                    case SQLObject.CommentOnComponents:
                    case SQLObject.BufferPool:
                    case SQLObject.DatabasePartitionGroup:
                    case SQLObject.PLangOptions:
                    case SQLObject.TableSpace:
                    case SQLObject.Stogroup:
                    case SQLObject.HistogramTemplate:
                        // can be extracted directly via cached storage
                        extractedCollection = RootMngr.FilterComponent.GetListIDs(sqlObj, owner);
                        break;
                    case SQLObject.WorkLoad:
                    case SQLObject.MenuForStoredProcedure:
                        // all of the first server ids (not only result object)
                        extractedCollection =
                            RootMngr.FilterComponent.GetCheckedIDsListSource(false)
                                .Where(id => id.Type == sqlObj)
                                .Distinct().ToList();
                        // keep only the objects of the owner
                        if (owner != null)
                            extractedCollection =
                                extractedCollection.Intersect(RootMngr.FilterComponent.GetListIDs(sqlObj, owner))
                                    .ToList();
                        break;
                    case SQLObject.WorkActionSet:
                    case SQLObject.WorkClassSet:
                        // all of the first server ids (not only result object)
                        extractedCollection =
                            RootMngr.FilterComponent.GetCheckedIDsListSource(false)
                                .Where(id => id.Type == sqlObj)
                                .Distinct().ToList();
                        // keep only the objects of the owner
                        if (owner != null)
                            extractedCollection =
                                extractedCollection.Intersect(RootMngr.FilterComponent.GetListIDs(sqlObj, owner))
                                    .ToList();
                        break;
                    default:
                        // The default case builds from the first server's connection, and the
                        // branch below uses the execute server, so first and second keys may hold
                        // different objects of the same type.
                        FillDictionaryBySqlObject(sqlObj, extractedCollection = new List<NodeId>(), RootMngr.ServerFirst.Connection);
                        break;
                }
            }
            else
            {
                switch (sqlObj)
                {
                    case SQLObject.WorkLoad:
                    case SQLObject.MenuForStoredProcedure:
                        // These types are never gathered for the second server, so their
                        // collection is always empty.
                        extractedCollection = new List<NodeId>();
                        break;
                    case SQLObject.WorkActionSet:
                    case SQLObject.WorkClassSet:
                        // we don't want to gather anything for secondary object/server in order to not to work with massive collection of possible objects
                        // we need this objects in context of subsequent links ("only those I've had extracted")
                        extractedCollection = new List<NodeId>();
                        break;
                    default:
                        FillDictionaryBySqlObject(sqlObj, extractedCollection = new List<NodeId>(), RootMngr.ServerForExecute.Connection);
                        break;
                }
            }
            // Collections are sorted before caching, so every caller gets the same order.
            extractedCollection.Sort();
            // remember what value
            _transformationRules[key] = extractedCollection;
            return extractedCollection;
        }


        /// <summary>
        /// Fill the list of the transformation types 
        /// </summary>
        /// <returns></returns>
        public List<SQLObject> FillListMappingTypes()
        {
            var keys = new List<SQLObject>
                {
                    // typed objects, which can be mapped additinally
                    SQLObject.Database,
                    SQLObject.WorkLoad,
                    SQLObject.MenuForStoredProcedure,
                    SQLObject.WorkActionSet,
                    SQLObject.WorkClassSet,
                    SQLObject.BufferPool,
                    SQLObject.HistogramTemplate,
                    SQLObject.TableSpace
                };
            // Comment types are offered only with comments in the DDL; comments on components only
            // on UDB.
            if (RootMngr.PLSettings.GetBoolean(PlOptionIdx._109_IncludeCommentsDDL))
            {
                keys.Add(SQLObject.AllComments);
                if (RootMngr.DBType == DBInd.UDB)
                    keys.Add(SQLObject.CommentOnComponents);
            }
            // Stogroup and partition groups are offered only for UDB, Schema and language options
            // only for ZOS.
            switch (RootMngr.DBType)
            {
                case DBInd.UDB:
                    keys.Add(SQLObject.Stogroup);
                    keys.Add(SQLObject.DatabasePartitionGroup);
                    break;
                case DBInd.ZOS:
                    keys.Add(SQLObject.Schema);
                    keys.Add(SQLObject.PLangOptions);
                    break;
            }
            return keys;
        }


        /// <summary>
        /// Fill dictionary by the collection of NodeId 
        /// </summary>
        /// <param name="sqlObjectInd">Defines object type</param>
        /// <param name="dictionary"></param>
        /// <param name="connection"></param>
        private void FillDictionaryBySqlObject(
            SQLObject sqlObjectInd,
            List<NodeId> dictionary,
            ICNSConnection connection)
        {
            // The list is cleared first, so on a failure or a missing connection the caller gets
            // an empty list.
            dictionary.Clear();
            try
            {
                // With neither an alias nor a current database there is nothing to query, and the
                // list stays empty.
                if (string.IsNullOrEmpty(connection.Parameters.DBAlias) &&
                    string.IsNullOrEmpty(connection.Parameters.CurrentDB))
                    return;

                var sourceConnectionListHolder = connection.GetListIDs(sqlObjectInd);
                dictionary.AddRange(sourceConnectionListHolder);
            }
            catch (Exception e)
            {
                // look into log for more info
                _linkParameters.Options.DoRaiseException(this, e, ExceptionTypes.cetGeneralWarning);
            }
        }

        /// <summary>
        /// Method of default
        /// <para/>Метод принудительной реинициализации
        /// </summary>
        public void ResetGatheredState()
        {
            // A forced rebuild drops all cached collections, including owner keys added by
            // GetCollection.
            Init(true);
        }
    }

    
}

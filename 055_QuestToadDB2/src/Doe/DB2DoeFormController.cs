/*
 * Drives a DB2 object-editing form by holding the node as it stands (read from the database, read
 * from a template, or newly created) and asking the scripter factory for CREATE or ALTER DDL
 * against a target node built from the form's controls. When editing, the node and factory come
 * from DB2DoeFormLoader.LoadedNodes, keyed by the object's identifier, so the loader must have
 * stored them before the form initializes. When creating, a new factory and an empty node of the
 * right type are made instead. Templates are nodes serialized with DataContractSerializer: read
 * into the original node and written from the target node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.Pl.Scripter;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;
using Quest.Toad.DB2.ScriptGeneration;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// DB2 Doe Form Controller
    /// </summary>
    class DB2DoeFormController : IDB2DoeFormController
    {
        protected DB2DoeFormWithControllerSupport Form { get; set; }

        /// <summary>
        /// Key of this object's entry in DB2DoeFormLoader.LoadedNodes; set only on the edit path.
        /// </summary>
        private NodeId _cnsIdentiffier;
        private readonly Type trlType;
        /// <summary>
        /// Object type passed to the public constructor; used for create only when the form does
        /// not handle the current trl and the type is not Unknown.
        /// </summary>
        private readonly SQLObject nodeType;
        /// <summary>
        /// True while LoadTemplate runs; exposed through LoadingTemplate.
        /// </summary>
        private bool _loadingTemplate;
        /// <summary>
        /// True while the form maps the original node to its controls; exposed through
        /// MappingObjectsToContols.
        /// </summary>
        private bool _mappingObjectsToContols;
        /// <summary>
        /// Node built from the form's controls; assigned only by CreateAddTargetNode, so it stays
        /// null until that has been called.
        /// </summary>
        private ICNSNode targetNode;
        /// <summary>
        /// Baseline node: the ALTER script is the difference between this and targetNode.
        /// </summary>
        private ICNSNode originalNode;
        private DB2Scripter.Factory _factory;

        public ICNSNode TargetNode
        {
            get { return targetNode; }
        }

        public DB2Scripter.Factory Factory
        {
            get { return _factory; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="form"></param>
        /// <param name="trlType"></param>
        /// <param name="objectType"></param>
        public DB2DoeFormController(DB2DoeFormWithControllerSupport form, Type trlType, SQLObject objectType)
            : this(form, trlType)
        {
            nodeType = objectType;
        }

        /// <summary>
        /// Subscribes to AfterInitialize so node loading waits until the form has finished
        /// initializing.
        /// </summary>
        private DB2DoeFormController(DB2DoeFormWithControllerSupport form, Type trlType)
        {
            if (form == null)
                throw new ArgumentNullException("form");

            this.trlType = trlType;
            Form = form;
            Form.AfterInitialize += Form_AfterInitialize;
        }

        /// <summary>
        /// Form After Initialize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_AfterInitialize(object sender, EventArgs e)
        {
            DB2DoeFormLoader.NodeWithFactory loadedNode = null;

            // Edit path: the entry is removed once taken, so the same object can be opened again
            // and the dictionary does not keep the node.
            if (Form.IsCreate == false)
            {
                _cnsIdentiffier = CNSScripterAdapter.GetCnsIdentifier(Form.Trl);
                if (DB2DoeFormLoader.LoadedNodes.TryGetValue(_cnsIdentiffier, out loadedNode))
                {
                    originalNode = loadedNode.Node;
                    _factory = loadedNode.Factory;
                    DB2DoeFormLoader.LoadedNodes.Remove(_cnsIdentiffier);
                }
                // Covers both a missing key and an entry still holding the loader's null
                // placeholder.
                if (originalNode == null)
                {
                    throw new InformationException(Confirmations.None,
                        SystemIcons.Error, Global.GetString("Unable to locate object in database."));
                }
                // Create-like keeps every loaded property but clears the name.
                if (Form.IsCreateLike)
                {
                    originalNode.Name = string.Empty;
                }
            }
            else
            {
                // Create path: a fresh factory is given a null connection, since there is no
                // existing object to read.
                _factory = new DB2Scripter.Factory();
                _factory.SetConnection((IDbConnection)null, true);

                NodeId nodeId = null;

                // Type comes from the trl's parser when the form handles the current trl or no
                // type was supplied; otherwise the constructor's type is used.
                if (Form.HandlesCurrentTrl() || nodeType == SQLObject.Unknown)
                {
                    nodeId = NodeId.Create(string.Empty, CNSScripterAdapter.SwitchToSQLObject(Form.Trl.Parser), null);
                }
                else
                {
                    nodeId = NodeId.Create(string.Empty, nodeType, null);
                }

                // The connection decides whether an LUW or a z/OS node is built.
                originalNode = NodeActivator.CreateNode(nodeId, Form.Connection.IsLuw() ? DBInd.LUW : DBInd.ZOS);

                Form.LoadDefaultTemplate();
            }

            MapOriginalCnsObjectToControls();
        }

        private void MapOriginalCnsObjectToControls()
        {
            _mappingObjectsToContols = true;
            Form.MapOriginalCnsObjectToControls();
            _mappingObjectsToContols = false;
        }

        public void SetOption(ScripterOptionInd indOption, object oValue)
        {
            _factory.PLSettings.SetOption(indOption, oValue);
        }

        /// <summary>
        /// Generate Script
        /// </summary>
        /// <returns>Script</returns>
        public string GenerateScript(List<DoeScripterParam> pParamList)
        {
            // Each parameter is set on the Db2Scripter settings before generation; a null list
            // just skips this step.
            if (pParamList != null)
            {
                foreach (DoeScripterParam param in pParamList)
                {
                    _factory.Db2Scripter.PLSettings.SetOption(param.ParamName, param.Value);
                }
            }
            return GenerateScript();
        }

        /// <summary>
        /// Generate Script
        /// </summary>
        /// <returns>Script</returns>
        public string GenerateScript()
        {
            // Create and create-like share one settings path; everything else is configured as an
            // alter.
            if (Form.IsCreate || Form.IsCreateLike)
            {
                DDLScriptAdapter.setFactorySettings(_factory, Form.Connection);
            }
            else
            {
                DDLScriptAdapter.setFactorySettingsForAlter(_factory, Form.Connection);
            }

            // Mapping must come first so targetNode reflects the current control values.
            Form.MapControlsToTargetCnsObject();

            string script;
            if (Form.IsAlter)
            {
                // The temp-table choice is written into the shared LUW utility settings and also
                // passed to the factory as its own option.
                DB2Settings.Instance.LUWSettings.AllUtilSettings.UseTempTables = Form.UseTempTables;
                _factory.PLSettings.SetOption(ScripterOptionInd.UTILITY_SETTINGS, DB2Settings.Instance.LUWSettings.AllUtilSettings);
                _factory.PLSettings.SetOption(ScripterOptionInd.UTILITY_USETEMPTABLES, Form.UseTempTables);
                script = _factory.ScriptAlter(originalNode, targetNode, true);

                // Button text is refreshed from the factory only after the alter has been
                // scripted.
                Form.SetExecuteButtonText(_factory);
            }
            else
            {
                script = _factory.ScriptCreate(targetNode);
            }

            // A commit is appended only when the script does not already end with one.
            if (IsCommitStatementPresent(script) == false)
            {
                script = DDLScriptAdapter.AppendCommitStatement(script);
            }

            return script;
        }

        public static bool IsCommitStatementPresent(string script)
        {
            // Matches "COMMIT;" followed only by whitespace at the very end, case-sensitively:
            // "...COMMIT;\n" passes, "COMMIT;\nSELECT 1" and "...commit;" do not.
            return new Regex(@"COMMIT;[\s]*$").Match(script).Success;
        }

        public Type TrlType
        {
            get { return trlType; }
        }

        public bool LoadTemplate(string filePath, bool isDefaultTemplate = false)
        {
            _loadingTemplate = true;

            using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // The serializer is typed by the current original node, so a template must hold
                // that same node type.
                var serializer = new DataContractSerializer(originalNode.GetType());
                try
                {
                    originalNode = serializer.ReadObject(stream) as ICNSNode;
                }
                catch (Exception ex)
                {
                    // A bad default template is skipped quietly with false; a user-chosen template
                    // raises a warning instead.
                    if (isDefaultTemplate)
                    {
                        _loadingTemplate = false;
                        return false;
                    }
                    throw new InformationException(Confirmations.None,
                        SystemIcons.Warning, Global.GetString("Template file cannot be loaded.\n" +
                                                              "Only current version of Toad for DB2 templates are supported."), ex);
                }
                finally
                {
                    stream.Close();
                }
            }

            try
            {
                // Errors while mapping the loaded node to controls are wrapped in a user-facing
                // message.
                MapOriginalCnsObjectToControls();
            }
            catch (Exception exception)
            {
                throw new InformationException(Confirmations.None,
                    SystemIcons.Error, Global.GetString("Error loading properties from template."), exception);
            }

            _loadingTemplate = false;
            return true;
        }

        public void SaveTemplate(string filePath)
        {
            // Builds targetNode from the controls; nothing is written if no target node results.
            Form.MapControlsToTargetCnsObject();

            if (targetNode == null)
            {
                return;
            }

            // Output is indented UTF-8 XML.
            using (var xmlWriter = new XmlTextWriter(filePath, System.Text.Encoding.UTF8))
            {
                xmlWriter.Formatting = System.Xml.Formatting.Indented;

                using (var ms = XmlDictionaryWriter.CreateDictionaryWriter(xmlWriter))
                {
                    var serializer = new DataContractSerializer(targetNode.GetType());
                    try
                    {
                        serializer.WriteObject(ms, targetNode);
                    }
                    catch (Exception ex)
                    {
                        throw new InformationException(Confirmations.None,
                            SystemIcons.Error, Global.GetString("Error writing template file."), ex);
                    }
                    finally
                    {
                        ms.Close();
                    }
                }
            }
            _factory.ClearServerFirstContent();
        }

        public bool LoadingTemplate
        {
            get { return _loadingTemplate; }
        }

        public bool MappingObjectsToContols
        {
            get { return _mappingObjectsToContols; }
        }

        /// <summary>
        /// In alter mode the original node's properties are copied into the new node so unchanged
        /// values carry over; the node then becomes targetNode, replacing any earlier one.
        /// </summary>
        public TNode CreateAddTargetNode<TNode>(NodeId nodeId) where TNode : class, ICNSNode
        {
            TNode node = CreateAddNode<TNode>(nodeId);

            if (Form.IsAlter)
            {
                ((ICNSCopyable)originalNode).CopyTo(node);
            }

            targetNode = node;

            return node;
        }

        public TNode CreateAddNode<TNode>(NodeId nodeId) where TNode : class, ICNSNode
        {
            // Returns null when the factory's node is not a TNode.
            return _factory.CreateAddNode(nodeId) as TNode;
        }

        public TNode GetOriginalNode<TNode>() where TNode : class, ICNSNode
        {
            // Returns null when the original node is not a TNode.
            return originalNode as TNode;
        }
    }
}

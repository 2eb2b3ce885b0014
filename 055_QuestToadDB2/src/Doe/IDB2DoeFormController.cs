/*
 * Defines what a DB2 editor form controller offers: script generation with or without scripter
 * parameters, template loading and saving, and flags for template loading and object-to-control
 * mapping. It also gives typed access to the original node and to newly created nodes, each
 * constrained to a class implementing ICNSNode.
 */
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe
{
	public interface IDB2DoeFormController
	{
        string GenerateScript();
        string GenerateScript(List<DoeScripterParam> pParamList);

        System.Type TrlType { get; }
        /// <summary>
        /// isDefaultTemplate is optional; its default of false is compiled into each caller that
        /// omits it.
        /// </summary>
        bool LoadTemplate(string filePath, bool isDefaultTemplate = false); 
        void SaveTemplate(string filePath);

        bool LoadingTemplate { get; }
        bool MappingObjectsToContols { get; }

        TNode GetOriginalNode<TNode>()
            where TNode : class,ICNSNode;
        TNode CreateAddTargetNode<TNode>(NodeId nodeId)
            where TNode : class,ICNSNode;
        TNode CreateAddNode<TNode>(NodeId nodeId)
            where TNode : class,ICNSNode;
        void SetOption(ScripterOptionInd indOption, object oValue);
	}
}

/*
 * Builds nodes and comparison pairs from a runtime Type through its parameterless constructor,
 * then assigns the node's ID, or the pair's nodes and parent, and calls OnCreated last so that
 * setup sees them. The overloads funnel into the two that take a full NodeId or a name plus parent
 * ID. Overloads that take a parent node also set Parent afterwards.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.Schema.Common.Pl.DBModel
{
    public static class NodeActivator
    {
        public static CNSPair CreatePair( Type type, ICNSNode oNodeFirst, ICNSNode oNodeSecond, ICNSPair parent )
        {
            // A type that is not a CNSPair gives an ArgumentException here, whereas the node
            // overloads cast directly and throw InvalidCastException.
            var o = Activator.CreateInstance( type ) as CNSPair;
            if ( o == null )
            {
                throw new ArgumentException( "Type has to be CNSPair or one derived from", nameof(type) );
            }
            o.NodeFirst = oNodeFirst;
            o.NodeSecond = oNodeSecond;
            o.Parent = parent;

            o.OnCreated();

            return o;
        }
        
        public static ICNSNode CreateNode( Type type, string name, ICNSNode parent ) {

            CNSNode node = (CNSNode)CreateNode( type, name, (parent!=null)?parent.RealFullID:null );
            node.Parent = parent;
            return node;
        }

        public static ICNSNode CreateNode(Type type, NodeId nodeID, ICNSNode parent)
        {
            CNSNode node = (CNSNode)CreateNode( type, nodeID, (parent!=null)?parent.RealFullID:null );
            node.Parent = parent;
            return node;
        }

        public static ICNSNode CreateNode(Type type, string name, NodeId parentId)
        {
            CNSNode res = (CNSNode)Activator.CreateInstance( type );
            // ItemType is read from the new instance before it has an ID, and the name's ID is
            // nested under the parent's ID.
            res.SetFullID( NodeId.Create( parentId, NodeId.Create( name, res.ItemType ) ) );

            res.OnCreated();

            return res;
        }

        public static ICNSNode CreateNode(Type type , NodeId nodeID , NodeId parentId )
        {
            return CreateNode( type, NodeId.Create( parentId, nodeID ) );
        }
        public static ICNSNode CreateNode(Type type, NodeId nodeID )
        {
            CNSNode res = (CNSNode)Activator.CreateInstance( type );
            res.SetFullID( nodeID );

            res.OnCreated();

            return res;
        }
        public static ICNSNode CreateNode( NodeId nodeId, DBInd serverType )
        {
            // The concrete node class is chosen from the database kind and the type stored in the
            // ID.
            var ctor = CNS2ObjType.Type( serverType, nodeId.Type ).SingleNodeType;
            return CreateNode( ctor, nodeId );
        }

    }
}

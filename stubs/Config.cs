// Stand-in of the host SDK (Soneta.Config), not the real one: the company configuration tree,
// kept in the session's memory, with only the members that the add-on calls.
using System.Collections.Generic;
using Soneta.Business;

namespace Soneta.Config
{
    public enum CfgNodeType { Node, Leaf }

    public enum AttributeType { _string, _boolean }

    public class CfgManager
    {
        public CfgManager(Session session)
        {
            Root = session.CfgRoot;
        }

        public CfgNode Root { get; }
    }

    public class CfgNode
    {
        readonly Dictionary<string, CfgNode> nodes = new Dictionary<string, CfgNode>();
        readonly Dictionary<string, CfgAttribute> attributes = new Dictionary<string, CfgAttribute>();

        /// <summary>Null when there is no such node; the add-on adds it itself.</summary>
        public CfgNode FindSubNode(string name, bool create) => nodes.GetValueOrDefault(name);

        public CfgNode AddNode(string name, CfgNodeType type) => nodes[name] = new CfgNode();

        public CfgAttribute FindAttribute(string name, bool create) => attributes.GetValueOrDefault(name);

        public CfgAttribute AddAttribute(string name, AttributeType type, object value)
            => attributes[name] = new CfgAttribute { Value = value };
    }

    public class CfgAttribute
    {
        public object Value { get; set; }
    }
}

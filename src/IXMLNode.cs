/*
 * Describes a tree node with a settable string value, a read-only type and parent, and settable
 * child and attribute lists.
 */
using System.Collections.Generic;

public interface IXMLNode
{
    string value { get; set; }
    XMLNodeType type { get; }
    IXMLNode Parent { get; }
    List<IXMLNode> Children { get; set; }
    List<XMLAttribute> Attributes { get; set; }
}

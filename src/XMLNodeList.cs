/*
 * Holds the XMLNodes of repeated elements and works as a stack: Push appends, and Pop removes and
 * returns the last node, throwing when empty.
 */
using System.Collections;

/// <summary>
/// XMLNodeList is an extension of an ArrayList.  We use it to contain XMLNodes.  It
/// makes dealing with repeating XML elements with the same tag name a lot easier.
/// </summary>
public class XMLNodeList : ArrayList
{
    public XMLNode Pop()
    {        
        XMLNode ret = this[Count - 1] as XMLNode;
        RemoveAt(Count - 1);
        return ret;
    }
    
    public void Push(XMLNode node)
    {
        Add(node);
    }    
}

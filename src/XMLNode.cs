/*
 * Holds one XML node's children and resolves paths through nested nodes, with '>' between path
 * segments. A segment is a key, except right after a key holding an XMLNodeList, where it is an
 * integer index: "item>1>name" takes the second item node, then its "name" entry. The typed
 * getters cast the result and give null when the type differs.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// XMLNode is an extension of Hashtable.  We use it to contain data from a single xml node.
/// </summary>
public class XMLNode : Hashtable
{
    public XMLNodeList GetNodeList(string path)
    {
        return (GetObject(path) as XMLNodeList);
    }
    
    public XMLNode GetNode(string path)
    {
        return (GetObject(path) as XMLNode);
    }
    
    public string GetValue(string path)
    {
        return (GetObject(path) as string);
    }

    /// <summary>
    /// Get an object from this XMLNode inside the XMLNode heirarchy based on a path string
    /// </summary>    
    private object GetObject(string path)
    {
        XMLNode cur = this;
        XMLNodeList nl = null;
        bool expectingIndex = false;
        object retObj = null;
        string[] split = path.Split('>');
        for (int i = 0; i < split.Length; i++)
        {
            if (expectingIndex)
            {
                // int.Parse throws if this segment is not a number.
                retObj = cur = (nl[int.Parse(split[i])] as XMLNode);
                expectingIndex = false;
            }
            else
            {
                // A missing key gives null, which is returned at once and logged if segments
                // remain.
                retObj = cur[split[i]];
                if (retObj is XMLNodeList)
                {
                    nl = (retObj as XMLNodeList);
                    expectingIndex = true;
                }
                else
                {
                    if (i != (split.Length - 1))
                    {
                        string tmp = string.Empty;
                        for (int j = 0; j <= i; j++)
                        {
                            tmp = tmp + ">" + split[j];
                        }
                        Debug.Log("xml path search truncated. Wanted: " + path + " got: " + tmp);
                    }                        
                    return retObj;
                }                
            }            
        }
        // A path ending on a list key returns the whole list, and one ending on an index returns
        // that node.
        if (expectingIndex)
            return nl;
        else
            return cur;
    }
}

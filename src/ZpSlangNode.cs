using UnityEngine;
using System.Collections;

/// <summary>
/// A trie node for characters: children sit in a Hashtable keyed by char, and IsLeafNode is a flag
/// set from outside.
/// </summary>
public class ZpSlangNode
{
	bool			m_IsLeafNode;
	Hashtable		m_Hash = new Hashtable();

	public ZpSlangNode()
	{
	}

	public bool IsLeafNode
	{
		get { return m_IsLeafNode; }
		set { m_IsLeafNode = value; }
	}
		
	public ZpSlangNode AddChild( char ch )
	{
		//   check if node already exists
		ZpSlangNode child = FindChild( ch );
		// Returning the existing child makes a repeated character share one node and keeps
		// Hashtable.Add from throwing on a duplicate key.
		if( child != null )
			return child;

		//   create new node
		ZpSlangNode newNode = new ZpSlangNode();
		// store node
		m_Hash.Add( ch, newNode );
		// return node
		return newNode;
	}
		
	public ZpSlangNode FindChild( char ch )
	{
		// Scans every key in turn; a missing character gives null.
		foreach( char c in m_Hash.Keys )
		{
			if( c.Equals(ch) == true )
				return m_Hash[ c ] as ZpSlangNode;
		}
		return null;
	}
}

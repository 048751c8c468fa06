/*
 * Carries a list of strings on a GameObject as plain data, with no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpTagInfo : MonoBehaviour
{
    public List<string> m_TagList = new List<string>();
}

/*
 * Holds a list of bone name strings on a prefab, serialized by Unity as a public field.
 */
using UnityEngine;

public class ZpCharacterMakePrefabsBoneName : MonoBehaviour
{
    public string[] m_strBoneNames = null;
}

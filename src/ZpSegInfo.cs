/*
 * Attaches a segment number to a GameObject as plain data, with no behaviour.
 */
using UnityEngine;

public class ZpSegInfo : MonoBehaviour
{
    public int m_SegNum;
}

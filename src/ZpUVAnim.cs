using UnityEngine;

/// <summary>
/// Texture-scrolling part of a vehicle model (art that the prefab holds). ZpVehicleShadow finds
/// these parts to draw them into the shadow.
/// </summary>
public class ZpUVAnim : MonoBehaviour
{
}

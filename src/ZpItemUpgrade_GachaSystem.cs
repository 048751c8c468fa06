/*
 * Declares an empty MonoBehaviour with only an explicit parameterless constructor.
 */
using UnityEngine;

public class ZpItemUpgrade_GachaSystem : MonoBehaviour {
	public ZpItemUpgrade_GachaSystem () {}
}

// Stand-in for the LightningBolt effect script: there is no renderer here, so it only holds the transform it strikes.
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
	public Transform target;
}

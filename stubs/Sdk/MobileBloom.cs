// Stand-in for the MobileBloom image effect: there is no renderer here, so it only holds whether it is enabled.
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
}

// Stand-in for the Amplify Motion blur image effect: there is no renderer here, so it only holds whether it is enabled.
using UnityEngine;

public class AmplifyMotionEffect : MonoBehaviour
{
}

// Stand-in for the logo scene's movie player plug-in (Fenreto.Utility.KKMoviePlayer): the scene holds one and plays nothing through it.
using UnityEngine;

namespace Fenreto.Utility
{
	public class KKMoviePlayer : MonoBehaviour
	{
	}
}

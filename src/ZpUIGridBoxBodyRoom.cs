/*
 * Derives from ZpUIGridBoxBase and adds only an empty constructor.
 */
using UnityEngine;

public class ZpUIGridBoxBodyRoom : ZpUIGridBoxBase
{
	public ZpUIGridBoxBodyRoom()
    {

    }
}

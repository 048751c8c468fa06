/*
 * Subclass of ZpBoxInfoBase that adds nothing beyond an empty constructor.
 */
using UnityEngine;

public class ZpGarageBoxItemInfo : ZpBoxInfoBase
{
    public ZpGarageBoxItemInfo()
    {

    }
}

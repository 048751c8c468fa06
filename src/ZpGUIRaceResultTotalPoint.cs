/*
 * On Awake, sets the localized total point and silver captions with automatic label resizing and
 * resets both value labels to zero.
 */
using UnityEngine;

public class ZpGUIRaceResultTotalPoint : MonoBehaviour
{
    public UILabel LabelPoint;
    public UILabel LabelSilver;
    public UILabel Point;
    public UILabel Silver;

    void Awake()
    {
        ZpUIHelper.AutoUILabelResize(LabelPoint, ZpGlobalText.Instance.GetString("RaceResultTotalPoint"), true);
        ZpUIHelper.AutoUILabelResize(LabelSilver, ZpGlobalText.Instance.GetString("RaceResultTotalGold"), true);

        Point.text = "0";
        Silver.text = "0";
    }
}

/// <summary>
/// A check box drawn as a button (shop item selection, ranking tabs): the same check box.
/// </summary>
public class ZpUICheckboxButton : ZpUICheckbox
{
}

/*
 * Fills the skill detail popup with a fixed title and the name, description text and big icon of
 * the given ExpertSkillInfo's sAffectInfo.
 */
using UnityEngine;

public class ZpCharacterPackageSkillPop : MonoBehaviour
{
    public UITexture SkillIcon;
    public UILabel Title;
    public UILabel SkillName;
    public UILabel SkillText;

    public void Init(ExpertSkillInfo skillinfo)
    {
        Title.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("ExpertSkillGuideCharacter_Title");
        SkillName.text = skillinfo.sAffectInfo.Name;
        SkillText.text = skillinfo.sAffectInfo.Text;

        string strPath = "Icon/ExpertSkill/";
        strPath += skillinfo.sAffectInfo.IconName_big;

        Texture2D icon = ZpGlobals.AssetM.LoadIconTexture(strPath);
        SkillIcon.mainTexture = (Texture)icon;
    }
}

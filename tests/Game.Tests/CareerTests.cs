using System;
using System.Linq;
using AldaRo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The career mode: its world map, from the single-play mode select of the online start.
    public partial class StartTests
    {
        [Fact]
        public void CareerDebug()
        {
            using (Start start = Enter("m_objSPlayBtn OnClick", () => UnityEngine.Object.FindObjectOfType<ZpGameModeSelect>() != null))
            {
                start.Drive(new[] { "CareerMode OnClick" }, () => ZpGlobals.SceneM.CareerMode != null, 1000);
                for (int k = 0; k < 60; k++) { EngineHost.Frame(); System.Threading.Thread.Sleep(2); }
                System.IO.File.AppendAllText("/tmp/h25/dbg.txt", "\nlast=" + ZpCareerManager.instance.LastOpenEpisodStage + " locks=" + string.Join(",", ZpGlobals.SceneM.CareerMode.GetComponentsInChildren<ZpCareerMode_StageInfo>(true).Where(x => x.m_StageLockBtn.gameObject.activeInHierarchy && x.m_StageLockBtn.isEnabled).Select(x => x.transform.parent.parent.name + x.name)) + " open=" + string.Join(",", ZpGlobals.SceneM.CareerMode.GetComponentsInChildren<ZpCareerMode_StageInfo>(true).Where(x => x.m_StageBtn.gameObject.activeInHierarchy).Select(x => x.transform.parent.parent.name + x.name)));
                string[] lines = System.IO.File.ReadAllLines("/tmp/h25/lines.txt");
                foreach (string line in lines)
                {
                    start.Drive(new[] { line }, () => true, 2000);
                    for (int k = 0; k < 60; k++) { EngineHost.Frame(); System.Threading.Thread.Sleep(2); }
                    ZpCareerMode m = ZpGlobals.SceneM.CareerMode;
                    if (m != null)
                        System.IO.File.AppendAllText("/tmp/h25/dbg.txt", "\nafter " + line + ": sel=" + (m.m_SelectedStage == null ? "null" : m.m_SelectedStage.name) + " anim=" + m.m_bPlayStageAnimation + " win=" + m.m_CareerUI.StageWindow.IsShowState() + " last=" + ZpCareerManager.instance.LastOpenEpisodStage);
                }
                for (int k = 0; k < 300; k++) { EngineHost.Frame(); System.Threading.Thread.Sleep(2); }
                System.IO.File.WriteAllText("/tmp/h25/log.txt", start.Log);
            }
        }
    }
}

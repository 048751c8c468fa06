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
                for (int i = 0; i < 20; i++)
                {
                    start.Drive(new string[0], () => true, 1);
                    for (int k = 0; k < 30; k++) { EngineHost.Frame(); System.Threading.Thread.Sleep(2); }
                    ZpCareerMode mode = ZpGlobals.SceneM.CareerMode;
                    System.IO.File.AppendAllText("/tmp/h25/dbg.txt", "\n" + "t" + i + " anim=" + mode.m_bPlayStageAnimation + " cam=" + mode.m_DragCam.GetComponent<UICamera>().enabled + " sel=" + mode.m_bEnableChangeSelected);
                }
                { GameObject bk = GameObject.Find("btn_golobby_"); System.IO.File.AppendAllText("/tmp/h25/dbg.txt", "\nback0=" + (bk == null ? "null" : bk.GetComponent<UIButtonMessage>().target + "/" + bk.GetComponent<UIButtonMessage>().functionName)); }
                start.Drive(new[] { "StageBtn1 OnClick" }, () => true, 100);
                for (int k = 0; k < 100; k++) { EngineHost.Frame(); System.Threading.Thread.Sleep(2); }
                ZpCareerMode m = ZpGlobals.SceneM.CareerMode;
                GameObject b = GameObject.Find("StageBtn1");
                System.IO.File.AppendAllText("/tmp/h25/dbg.txt", "\nsel=" + (m.m_SelectedStage == null ? "null" : m.m_SelectedStage.name) + " btn=" + b.GetComponent<UIButtonMessage>().target + "/" + b.GetComponent<UIButtonMessage>().functionName + " path=" + b.transform.parent.parent.parent.name + " win=" + m.m_CareerUI.StageWindow.IsShowState() + " missions=" + string.Join("|", m.m_CareerUI.StageWindow.GetComponentsInChildren<ZpCareerMode_StageMission>().Select(x => x.m_LabelMission.text)));
                GameObject back = GameObject.Find("btn_golobby_");
                System.IO.File.AppendAllText("/tmp/h25/dbg.txt", "\nback=" + (back == null ? "null" : back.GetComponent<UIButtonMessage>().target + "/" + back.GetComponent<UIButtonMessage>().functionName));
                start.Drive(new[] { "btn_golobby_ OnClick" }, () => true, 1); for (int k = 0; k < 100; k++) { EngineHost.Frame(); System.Threading.Thread.Sleep(2); } System.IO.File.AppendAllText("/tmp/h25/dbg.txt", "\nback2=" + back.GetComponent<UIButtonMessage>().target + "/" + back.GetComponent<UIButtonMessage>().functionName); start.Drive(new[] { "btn_golobby_ OnClick" }, () => IsInLobby(), 1000);
                System.IO.File.WriteAllText("/tmp/h25/log.txt", start.Log);
            }
        }
    }
}

using System.Linq;
using UnityEngine;
using Xunit;
using Start = Game.Tests.StartTests.Start;

namespace Game.Tests
{
    // The lobby's boxes, manuals, buttons, menus and notices from the start (player/), each job as a
    // person runs it.
    public class LobbyTests
    {
        private static Start Lobby(bool offline, params string[] overlays)
        {
            Start start = new Start(offline, overlays);
            start.Drive((offline ? new[] { "Press OnClick" } : StartTests.OnlineLogin).Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
            return start;
        }

        private static T Shown<T>() where T : Component
        {
            return Object.FindObjectsOfType(typeof(T)).Cast<T>().LastOrDefault(found => found.gameObject.activeInHierarchy);
        }

        private static void AssertNoException(Start start)
        {
            Assert.DoesNotContain("Exception", start.Log);
        }

        // The store's TOTO tab opens the global GUI's coming-soon box, which its close button closes.
        [Fact]
        public void TotoTabOpensTheComingSoonBoxThatClosesOnItsCloseButton()
        {
            using (Start start = Lobby(true))
            {
                start.Drive(new[] { "StoreBtn OnClick", "AvatarTabBtn OnClick", "TotoTabBtn OnClick" }, () => Shown<ZpMessageBox>() != null && Shown<ZpMessageBox>().IsShowState(), 300);
                ZpMessageBox box = Shown<ZpMessageBox>();
                Assert.Equal("prefabMessageBox_AfterUpdateNotice", box.name);
                Assert.True(box.CloseButton.gameObject.activeSelf);
                Assert.False(box.CancelButton.gameObject.activeSelf);

                start.Drive(new[] { "CloseButton OnClick" }, () => box == null, 120);
                AssertNoException(start);
            }
        }

        // A garage tap as the lobby's tutorials run: the garage's and the paint's completions are
        // each taken for their own, the play tutorial that starts in the garage leaves the screen
        // to the player, and back in the lobby it runs to its end.
        [Fact]
        public void GarageTapDuringTheTutorialsLeavesTheScreenUsableAndThePlayTutorialEnds()
        {
            using (Start start = new Start(false))
            {
                start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial).Concat(new[] { "m_obtGarageBtn OnClick" }),
                    () => ZpGlobals.SceneM.MainMenuScene.menuState == ZpMainMenuScene.MENU.MYROOM && ZpGlobals.TutorialSystem.IsProgressingTutorialPlay(), 4000);
                start.Drive(new[] { "btn_golobby_ OnClick" }, StartTests.TutorialsDone, 1500);

                Assert.False(ZpGlobals.GlobalGUI.m_Collider.enabled);
                Assert.False(ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.GARAGE_TUTORIAL));
                Assert.DoesNotContain("Tutorial not completed", start.Log);
                AssertNoException(start);
            }
        }

        // Both agreement boxes ticked: the toast tells the day of the agreement.
        [Fact]
        public void AgreementToastTellsTheDayAgreed()
        {
            using (Start start = new Start(false))
            {
                string day = System.DateTime.Now.ToString("yyyy-MM-dd");
                start.Drive(StartTests.OnlineLogin.Take(2), () => start.Log.Contains("[Toast] "), 600);

                Assert.Contains("[Toast] You agreed to the terms on " + day + ".", start.Log);
            }
        }
    }
}

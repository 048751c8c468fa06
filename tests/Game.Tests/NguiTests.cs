using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NguiTests
    {
        // The credits' close button: a tap on it reaches ZpLobby_Credit.PressButton_Close through
        // its UIButtonMessage, and the credits go away.
        [Fact]
        public void TapOnCloseButtonRunsTheScreensHandler()
        {
            EngineHost.Reset();
            GameObject credit = new GameObject("Credit");
            credit.AddComponent<ZpLobby_Credit>();
            GameObject button = new GameObject("BtnClose");
            button.transform.parent = credit.transform;
            button.AddComponent<BoxCollider>();
            UIButtonMessage message = button.AddComponent<UIButtonMessage>();
            message.target = credit;
            message.functionName = "PressButton_Close";
            EngineHost.Frame();

            button.collider.enabled = false;
            UICamera.Tap(button);
            EngineHost.Frame();
            Assert.True(credit != null);

            button.collider.enabled = true;
            UICamera.Tap(button);
            EngineHost.Frame();
            Assert.True(credit == null);
        }

        // A race rank change pops the player's marker to 1.2x over 0.25 s; the tween's end calls
        // the marker's OnFinished, which puts it back at its rest scale.
        [Fact]
        public void RankPopTweenRunsToItsEndAndCallsOnFinished()
        {
            EngineHost.Reset();
            GameObject navigation = new GameObject("Navigation");
            GameObject self = new GameObject("Self");
            self.transform.parent = navigation.transform;
            self.transform.localScale = new Vector3(2f, 2f, 1f);
            ZpNavigationItem_Self marker = self.AddComponent<ZpNavigationItem_Self>();
            marker.Rank = self.AddComponent<UILabel>();
            marker.NetStateGreen = new GameObject("Green").AddComponent<UISprite>();
            marker.NetStateYellow = new GameObject("Yellow").AddComponent<UISprite>();
            marker.NetStateRed = new GameObject("Red").AddComponent<UISprite>();
            EngineHost.Frame();

            marker.SetRank(3);
            for (int i = 0; i < 4; i++)
            {
                EngineHost.Frame();
            }
            Assert.Equal("3", marker.Rank.text);
            Assert.InRange(self.transform.localScale.x, 2.1f, 2.39f);

            for (int i = 0; i < 6; i++)
            {
                EngineHost.Frame();
            }
            Assert.Equal(new Vector3(2f, 2f, 1f), self.transform.localScale);
            Assert.False(self.GetComponent<TweenScale>().enabled);
        }
    }
}

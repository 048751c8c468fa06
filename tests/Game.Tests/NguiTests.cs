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
    }
}

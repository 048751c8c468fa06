using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartClassesTests
    {
        [Fact]
        public void BroadcastReachesThePopupManagersPrivateHandlersWithOrWithoutItsArgumentsUntilItIsDestroyed()
        {
            EngineHost.Reset();
            ZpPopUpDialogManager manager = ZpSingleton<ZpPopUpDialogManager>.instance;

            ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_DAILY_REWARD.ToString(), new ZpParameter(3, "reward"));

            ZpPopUpDialogManager.stPopUpInfo info;
            Assert.True(manager.TryGetValue(ZpPopUpDialogManager.POPUP_TYPE.DAILY_REWARD, out info));
            Assert.Equal(3, info.parms[0]);
            Assert.Equal("reward", info.parms[1]);
            // A handler that takes no parameter is called without the broadcast's arguments.
            ZpEventListener.Broadcast(ZpEventString.POPUPMANAGER_ADD_DAILY_MISSION_COMPLETE, new ZpParameter(1));
            Assert.True(manager.IsContainPopup(ZpPopUpDialogManager.POPUP_TYPE.DAILY_MISSION_COMPLETE));

            // OnDestroy unregisters it, and the next read of instance makes a new manager.
            UnityEngine.Object.DestroyImmediate(manager.gameObject);
            ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_RECOMMENDED.ToString());
            Assert.False(manager.IsContainPopup(ZpPopUpDialogManager.POPUP_TYPE.RECOMMAND));
            Assert.NotSame(manager, ZpSingleton<ZpPopUpDialogManager>.instance);
        }

        [Fact]
        public void LoginStateMachineRunsEachStatesCoroutineAndMovesOnWhenAHandlerChangesTheState()
        {
            EngineHost.Reset();
            ZpUITest login = new GameObject("Title").AddComponent<ZpUITest>();

            // AgreementState sets SocialLogin and moves on at once; SocialLoginState then waits.
            login.SetState(ZpLoginScene.LoginSceneState.Agreement);
            login.NextState();
            EngineHost.Frame();
            Assert.Equal(ZpLoginScene.LoginSceneState.SocialLogin, login.State);

            // The version dialog's message sets SocialInit; in the next frame the waiting coroutine
            // sees it and starts SocialInitState, which sets SocialProfile.
            ZpEventListener.Broadcast("MSG_ONVERSION_NEXT_STATE");
            EngineHost.Frame();
            Assert.Equal(ZpLoginScene.LoginSceneState.SocialProfile, login.State);
        }

        [Fact]
        public void PlayerPrefsKeepWhatIsInMemoryAcrossAReloadAndANewRunReadsWhatWasSaved()
        {
            EngineHost.Reset();
            string persistentPath = EngineHost.PersistentPath;
            EngineHost.PersistentPath = Path.Combine(Path.GetTempPath(), "StartClassesTests_" + Guid.NewGuid().ToString("N"));
            FieldInfo values = typeof(ZpPlayerPrefs).GetField("m_Values", BindingFlags.Static | BindingFlags.NonPublic);
            string career = eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString();
            try
            {
                // Nothing in memory, as at a run's start. A setting is saved as it changes.
                values.SetValue(null, null);
                ZpSingleton<ZpSettingManager>.instance.BGM = Setting.OFF;
                ZpConst.UID = "77";
                ZpConst.Save();
                ZpPlayerPrefs.SetString("UID", "88");
                ZpPlayerPrefs.SetInt(career, 1);

                // ZpConst.Load (the first race's) keeps what is in memory, the play tutorial's
                // unsaved mark for the completion message too; a new run reads what was saved.
                ZpConst.Load();
                Assert.Equal("88", ZpConst.UID);
                Assert.Equal(1, ZpPlayerPrefs.GetInt(career));
                values.SetValue(null, null);
                ZpConst.Load();
                Assert.Equal("77", ZpConst.UID);
                Assert.False(ZpPlayerPrefs.HasKey(career));
                Assert.Equal(Setting.OFF, ZpSingleton<ZpSettingManager>.instance.BGM);
                Assert.Equal(Setting.ON, ZpSingleton<ZpSettingManager>.instance.EFFECT);
            }
            finally
            {
                Directory.Delete(EngineHost.PersistentPath, true);
                EngineHost.PersistentPath = persistentPath;
                values.SetValue(null, null);
            }
        }
    }
}

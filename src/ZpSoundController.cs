/*
 * Loads one AudioClip per SOUND_FX value into its own AudioSource on this GameObject, keeps them
 * in a dictionary keyed by type, and drives effect playback for the local player's vehicle. Start
 * builds the dictionary, filling it only when the effect setting is on; otherwise GetSoundFx
 * returns null and the play, stop and volume calls do nothing. Update runs the engine, idle and
 * road-surface sources each frame from the local vehicle's throttle, speed and wheel contact, and
 * stops them while engine sound is paused or the game manager's condition fails. Vehicle
 * notifications trigger class-specific voice lines, found by rewriting the enum name. Ambient
 * sources registered in a static list are unmuted after the first frame and muted with the
 * tutorial pause.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

using Random = UnityEngine.Random;

/// <summary>
/// Registers itself in ZpGameGlobals.m_ScriptSC on Awake; other code reaches it through that
/// global, and it reads the local vehicle and game manager through the same globals.
/// </summary>
[AddComponentMenu("BM-Script/ZpSoundController")]
public class ZpSoundController : MonoBehaviour
{
    /// <summary>
    /// Pairs a sound type with its clip, settings and the AudioSource created for it. CreateFxSound
    /// copies the settings onto the source once; later calls change the source directly, so these
    /// fields do not follow later volume or loop changes. Update still reads m_Volume as the idle
    /// target and the road-sound base.
    /// </summary>
    [Serializable]
    public class SoundFx
    {
        public SOUND_FX m_Type;
        public AudioClip m_Clip;
        public bool m_Loop;
        public bool m_PlayOnAwake;
        public bool m_3DSound;
        public float m_Volume = 0.75f;
        public float m_DistanceMax = 500.0f;
        public float m_DistanceMin = 100.0f;
        public float m_DopperLevel;
        public AudioSource m_Source;

        /// <summary>
        /// Lets callers write if (fx) as a null check; it tests only the reference, not whether
        /// m_Clip or m_Source is set.
        /// </summary>
        public static implicit operator bool(SoundFx IsExist)
        {
            return IsExist != null;
        }
    }

    /// <summary>
    /// Pitch bounds for the engine loop while accelerating; Start replaces both with 0.6 and 1.2
    /// after the first frame, so inspector values only last until then.
    /// </summary>
    public float m_PitchEngineMin = 0.7f;
    public float m_PitchEngineMax = 1.4f;
    /// <summary>
    /// Bounds that SetSkidVolume interpolates between with its InSkid factor; these go straight to
    /// the drift sources, not scaled by the global effect volume.
    /// </summary>
    public float m_VolumeSkidMin;
    public float m_VolumeSkidMax = 1.0f;
    public float m_VolumeCountdown = 0.5f;
    public float m_VolumeLapCount = 1.0f;
    /// <summary>
    /// Bounds interpolated by impact strength in PlaySoundCrash and PlaySoundCrashObject.
    /// </summary>
    public float m_VolumeCrashMin = 0.05f;
    public float m_VolumeCrashMax = 0.75f;
    public float m_VolumeCrashObjectMin = 0.5f;
    public float m_VolumeCrashObjectMax = 1.0f;

    /// <summary>
    /// Last countdown value handled by PlayCountdown; starting at -1 means any first value from 0
    /// to 3 counts as a change and plays.
    /// </summary>
    protected int m_CurrentCount = -1;
    /// <summary>
    /// Set by PauseEngineSound; while true, Update takes its else branch and stops the engine, idle
    /// and road sources every frame.
    /// </summary>
    protected bool m_PauseEngine = false;
    /// <summary>
    /// Null until Start runs, empty when effects are off; GetSoundFx guards both cases.
    /// </summary>
    protected Dictionary<SOUND_FX, SoundFx> m_DicSoundFx;
    /// <summary>
    /// Static so ambient sources can register before this component exists or has run Start;
    /// OnDestroy clears it.
    /// </summary>
    protected static List<AudioSource>      ms_ListAmbientAudio = new List<AudioSource>();
    /// <summary>
    /// While accelerating this is set from speed within the pitch bounds; off the accelerator it
    /// decays toward 0 each frame.
    /// </summary>
    protected float m_CurrentEnginePitch;

    private const string m_SoundPath = "Sound";
    /// <summary>
    /// Indexed by (int)SOUND_FX in CreateFxSound, so entry order must match the enum's declaration
    /// order and the array must have an entry for every value before END.
    /// </summary>
    public              readonly string[] m_AssetPath = {
                                "Sound/_BGM/BGM_Bridge01.ogg",
                                "Sound/_BGM/BGM_MENU.ogg",
                                "Sound/_BGM/BGM_TITLE.ogg",
                                "Sound/_BGM/BM_City_01_M.ogg",
                                "Sound/_BGM/BM_City_02_M.ogg",
                                "Sound/_BGM/BM_Finish_M.ogg",
                                "Sound/_BGM/BM_RaceOver.ogg",
                                "Sound/_BGM/BM_Retire.ogg",
                                "Sound/_BGM/BM_Sea_01_M.ogg",
                                "Sound/_BGM/BM_Sea_02_M.ogg",
                                "Sound/_BGM/BM_Stadium_01_M.ogg",
                                "Sound/_BGM/Final_lap.ogg",
                                "Sound/_Ingame/accel.ogg",
                                "Sound/_Ingame/booster.ogg",
                                "Sound/_Ingame/booster_short.ogg",
                                "Sound/_Ingame/booster_start.ogg",
                                "Sound/_Ingame/brake.ogg",
                                "Sound/_Ingame/Bridge.ogg",
                                "Sound/_Ingame/count_1.ogg",
                                "Sound/_Ingame/count_2.ogg",
                                "Sound/_Ingame/count_3.ogg",
                                "Sound/_Ingame/count_down.ogg",
                                "Sound/_Ingame/count_start.ogg",
                                "Sound/_Ingame/crash.ogg",
                                "Sound/_Ingame/crash_boom.ogg",
                                "Sound/_Ingame/crash_box.ogg",
                                "Sound/_Ingame/crashObject.ogg",
                                "Sound/_Ingame/drift.ogg",
                                "Sound/_Ingame/drift1.ogg",
                                "Sound/_Ingame/DriftUp.ogg",
                                "Sound/_Ingame/engine.mp3",
                                "Sound/_Ingame/engine_default.ogg",
                                "Sound/_Ingame/engine_down.ogg",
                                "Sound/_Ingame/engine_idle.wav",
                                "Sound/_Ingame/engine_klaxon.ogg",
                                "Sound/_Ingame/engine_power.ogg",
                                "Sound/_Ingame/engine_smart.ogg",
                                "Sound/_Ingame/engine_sports.ogg",
                                "Sound/_Ingame/Exellent.ogg",
                                "Sound/_Ingame/FinalLap.ogg",
                                "Sound/_Ingame/Finish.ogg",
                                "Sound/_Ingame/Gauge_fill_fast.ogg",
                                "Sound/_Ingame/Gauge_get.ogg",
                                "Sound/_Ingame/horn_default.ogg",
                                "Sound/_Ingame/Item_Enter.ogg",
                                "Sound/_Ingame/Item_Get.ogg",
                                "Sound/_Ingame/Item_Ready.ogg",
                                "Sound/_Ingame/Item_Roulette.ogg",
                                "Sound/_Ingame/Item_Attacked.ogg",
                                "Sound/_Ingame/jump_bound.ogg",
                                "Sound/_Ingame/lab.ogg",
                                "Sound/_Ingame/LevelUp.ogg",
                                "Sound/_Ingame/propeller.ogg",
                                "Sound/_Ingame/RaceOver.ogg",
                                "Sound/_Ingame/reset.ogg",
                                "Sound/_Ingame/Result.ogg",
                                "Sound/_Ingame/Retire.ogg",
                                "Sound/_Ingame/retireCount.ogg",
                                "Sound/_Ingame/Revenge.ogg",
                                "Sound/_Ingame/road_Asphalt_01.ogg",
                                "Sound/_Ingame/road_block_01.ogg",
                                "Sound/_Ingame/road_grass_01.ogg",
                                "Sound/_Ingame/road_sand_01.ogg",
                                "Sound/_Ingame/road_sand_02.ogg",
                                "Sound/_Ingame/road_water_01.ogg",
                                "Sound/_Ingame/road_wood_01.ogg",
                                "Sound/_Ingame/Sidedash_attack.ogg",
                                "Sound/_Ingame/Sidedash_attacked.ogg",
                                "Sound/_Ingame/Sidedash_use.ogg",
                                "Sound/_Ingame/Slipstream_area.ogg",
                                "Sound/_Ingame/Slipstream_get.ogg",
                                "Sound/_Ingame/Trick_use.ogg",
                                "Sound/_Item/Adrenalin_receive.ogg",
                                "Sound/_Item/Adrenalin_use.ogg",
                                "Sound/_Item/Banana_ing.ogg",
                                "Sound/_Item/Banana_press.ogg",
                                "Sound/_Item/Banana_Up_use.ogg",
                                "Sound/_Item/Banana_use.ogg",
                                "Sound/_Item/Dragon_fly.ogg",
                                "Sound/_Item/Dragon_return.ogg",
                                "Sound/_Item/Dragon_use.ogg",
                                "Sound/_Item/Godguard_end.ogg",
                                "Sound/_Item/Godguard_ing.ogg",
                                "Sound/_Item/Godguard_success_hammer.ogg",
                                "Sound/_Item/Godguard_success_missle.ogg",
                                "Sound/_Item/Godguard_success_turtles.ogg",
                                "Sound/_Item/Godguard_use.ogg",
                                "Sound/_Item/guard.ogg",
                                "Sound/_Item/guard_end.ogg",
                                "Sound/_Item/guard_Ing.ogg",
                                "Sound/_Item/guard_Up.ogg",
                                "Sound/_Item/Hammer_fly.ogg",
                                "Sound/_Item/Hammer_ing.ogg",
                                "Sound/_Item/Hammer_Up_fly.ogg",
                                "Sound/_Item/Hammer_Up_ing.ogg",
                                "Sound/_Item/Hammer_Up_use.ogg",
                                "Sound/_Item/Hammer_use.ogg",
                                "Sound/_Item/Iceball_bomb.ogg",
                                "Sound/_Item/Iceball_break.ogg",
                                "Sound/_Item/Iceball_ing.ogg",
                                "Sound/_Item/Iceball_ing_crash.ogg",
                                "Sound/_Item/Iceball_rolling_hit.ogg",
                                "Sound/_Item/Iceball_Up_break.ogg",
                                "Sound/_Item/Iceball_Up_crash.ogg",
                                "Sound/_Item/Iceball_Up_freeze_hit.ogg",
                                "Sound/_Item/Iceball_up_ing.ogg",
                                "Sound/_Item/Iceball_up_ing_crash.ogg",
                                "Sound/_Item/Iceball_Up_rolling.ogg",
                                "Sound/_Item/Iceball_Up_use.ogg",
                                "Sound/_Item/Iceball_Up_warning.ogg",
                                "Sound/_Item/Iceball_use.ogg",
                                "Sound/_Item/Lock_end.ogg",
                                "Sound/_Item/Lock_hit.ogg",
                                "Sound/_Item/Lock_ing.ogg",
                                "Sound/_Item/Lock_item_use.ogg",
                                "Sound/_Item/Lock_use.ogg",
                                "Sound/_Item/Missile_explosion.ogg",
                                "Sound/_Item/Missile_fly_warning.ogg",
                                "Sound/_Item/Missile_on_fire.ogg",
                                "Sound/_Item/Missile_Target.ogg",
                                "Sound/_Item/Missile_Up_explosion.ogg",
                                "Sound/_Item/Missile_Up_Target.ogg",
                                "Sound/_Item/Missle_fire.ogg",
                                "Sound/_Item/Missle_Target_Start.ogg",
                                "Sound/_Item/Missle_Up_fire.ogg",
                                "Sound/_Item/Missle_Up_Target_Start.ogg",
                                "Sound/_Item/Missle_warnning.ogg",
                                "Sound/_Item/Nitro.ogg",
                                "Sound/_Item/Nitro_Up.ogg",
                                "Sound/_Item/Paint_fly.ogg",
                                "Sound/_Item/Paint_ing.ogg",
                                "Sound/_Item/Paint_up_fly.ogg",
                                "Sound/_Item/Paint_up_ing.ogg",
                                "Sound/_Item/Paint_up_use.ogg",
                                "Sound/_Item/Paint_use.ogg",
                                "Sound/_Item/Thunderbolt_fly.ogg",
                                "Sound/_Item/Thunderbolt_ing.ogg",
                                "Sound/_Item/Thunderbolt_Up_fly.ogg",
                                "Sound/_Item/Thunderbolt_Up_ing.ogg",
                                "Sound/_Item/Thunderbolt_Up_use.ogg",
                                "Sound/_Item/Thunderbolt_use.ogg",
                                "Sound/_Item/Timebomb_count.ogg",
                                "Sound/_Item/Timebomb_equip.ogg",
                                "Sound/_Item/Timebomb_explosion.ogg",
                                "Sound/_Item/Timebomb_fuse.ogg",
                                "Sound/_Item/Timebomb_rader.ogg",
                                "Sound/_Item/Timebomb_run.ogg",
                                "Sound/_Item/Timebomb_transfer.ogg",
                                "Sound/_Item/Timebomb_up_explosion.ogg",
                                "Sound/_Item/Timebomb_up_use.ogg",
                                "Sound/_Item/Timebomb_use.ogg",
                                "Sound/_Item/Timebomb_walk.ogg",
                                "Sound/_Item/Turtles_fly.ogg",
                                "Sound/_Item/Turtles_ing.ogg",
                                "Sound/_Item/Turtles_return.ogg",
                                "Sound/_Item/Turtles_Up_fly.ogg",
                                "Sound/_Item/Turtles_Up_ing.ogg",
                                "Sound/_Item/Turtles_Up_link.ogg",
                                "Sound/_Item/Turtles_Up_return.ogg",
                                "Sound/_Item/Turtles_Up_use.ogg",
                                "Sound/_Item/Turtles_use.ogg",
                                "Sound/_Item/Warp_open.ogg",
                                "Sound/_Item/Warp_pass.ogg",
                                "Sound/_Item/Warp_use.ogg",
                                "Sound/_Item/Wiper_use.ogg",
                                "Sound/_MongaiIsland/car flat return.ogg",
                                "Sound/_MongaiIsland/car flating.ogg",
                                "Sound/_MongaiIsland/moving slab.ogg",
                                "Sound/_MongaiIsland/rock drop.ogg",
                                "Sound/_MongaiIsland/rock rolling loop.ogg",
                                "Sound/_MongaiIsland/stalactite crash.ogg",
                                "Sound/_MongaiIsland/stalactite drop.ogg",
                                "Sound/_MongaiIsland/Watersplash.ogg",
                                "Sound/_Outgame/clothe.ogg",
                                "Sound/_Outgame/parts.ogg",
                                "Sound/_Outgame/UI big.ogg",
                                "Sound/_Outgame/UI_small.ogg",
                                "Sound/_UI/Botton_B.ogg",
                                "Sound/_UI/Button_A.wav",
                                "Sound/_UI/DropDown A.ogg",
                                "Sound/_UI/PopUp_A.wav",
                                "Sound/_UI/PopUp_B.ogg",
                                "Sound/_Voice/Boy_ItemNitroUse.wav",
                                "Sound/_Voice/Boy_AttackItemFail.wav",
                                "Sound/_Voice/Boy_AttackItemSuccess.wav",
                                "Sound/_Voice/Boy_ItemSuffer.wav",
                                "Sound/_Voice/Boy_Reset.wav",
                                "Sound/_Voice/Boy_FenceCrash.wav",
                                "Sound/_Voice/Boy_AttackItemUse.wav",
                                "Sound/_Voice/Boy_GuardSuccess.wav",
                                "Sound/_Voice/Girl_ItemNitroUse.wav",
                                "Sound/_Voice/Girl_AttackItemFail.wav",
                                "Sound/_Voice/Girl_AttackItemSuccess.wav",
                                "Sound/_Voice/Girl_ItemSuffer.wav",
                                "Sound/_Voice/Girl_Reset.wav",
                                "Sound/_Voice/Girl_FenceCrash.wav",
                                "Sound/_Voice/Girl_AttackItemUse.wav",
                                "Sound/_Voice/Girl_GuardSuccess.wav",
                                "Sound/_Voice/Cat_ItemNitroUse.wav",
                                "Sound/_Voice/Cat_AttackItemFail.wav",
                                "Sound/_Voice/Cat_AttackItemSuccess.wav",
                                "Sound/_Voice/Cat_ItemSuffer.wav",
                                "Sound/_Voice/Cat_Reset.wav",
                                "Sound/_Voice/Cat_FenceCrash.wav",
                                "Sound/_Voice/Cat_AttackItemUse.wav",
                                "Sound/_Voice/Cat_GuardSuccess.wav",
                                "Sound/ambient/track/disney_Goldmine/Crossrail_Warning.ogg",
                                "Sound/ambient/track/disney_Goldmine/Train_Steam_engine_loop.ogg",
                                "Sound/ambient/track/disney_Goldmine/Train_Whistle.ogg",
                                "Sound/_Ingame/Show_Passive_Icon.ogg",
                                "Sound/_Ingame/Passive_Icon_In.ogg",
                                "Sound/_Ingame/Passive_Effect.ogg",
                                "Sound/_Ingame/AttackedBooster_Icon.ogg",
                                "Sound/_Ingame/Lastspurt_Icon.ogg",
                                "Sound/_Ingame/Get_Gold_Icon.ogg",
                                "Sound/_Ingame/Stat_Effect.ogg",
                                "Sound/_Ingame/Active_Icon_In.ogg",
                                "Sound/_Ingame/Active_Use.ogg",
                                "Sound/_Ingame/Typing.ogg",
                                "Sound/_Ingame/Tu_DrivingSchool.ogg",
                                "Sound/_Ingame/Tu_PopupTitle.ogg",
                                "Sound/_Ingame/Tu_Popup.ogg",
                                "Sound/_Ingame/Tu_PopupImg.ogg",
                                "Sound/_Ingame/Tu_Finger.ogg",
                                "Sound/_Ingame/Tu_Touch.ogg",
                                "Sound/_Ingame/Result_Levelup.ogg",
                                "Sound/_Voice/SysV_Ingame_Passive.wav",
                                "Sound/_Voice/SysV_Ingame_Count3.wav",
                                "Sound/_Voice/SysV_Ingame_Count2.wav",
                                "Sound/_Voice/SysV_Ingame_Count1.wav",
                                "Sound/_Voice/SysV_Ingame_RaceStart.wav",
                                "Sound/_Voice/SysV_Ingame_MaxSpeed_up.wav",
                                "Sound/_Voice/SysV_Ingame_Turbo_up.wav",
                                "Sound/_Voice/SysV_Ingame_Accel_up.wav",
                                "Sound/_Voice/SysV_Ingame_Slipstream.wav",
                                "Sound/_Voice/SysV_Ingame_LastSpurt.wav",
                                "Sound/_Voice/SysV_Ingame_2Lap.wav",
                                "Sound/_Voice/SysV_Ingame_FinalLap.wav",
                                "Sound/_Voice/SysV_Ingame_Winner.wav",
                                "Sound/_Voice/SysV_Ingame_RaceOver.wav",
                                "Sound/_Voice/SysV_Ingame_Goal.wav",
                                "Sound/_Voice/SysV_Ingame_Retire.wav",
                                "Sound/_Voice/SysV_Ingame_Result_1st.wav",
                                "Sound/_Voice/SysV_Ingame_Result_2nd.wav",
                                "Sound/_Voice/SysV_Ingame_Result_3rd.wav",
                                "Sound/_Voice/SysV_Ingame_Result_4th.wav",
                                "Sound/_Voice/SysV_Ingame_Result_Retire.wav",
                                "Sound/_Voice/SysV_Ingame_Levelup.wav",
                                "Sound/_Voice/SysV_Ingame_Result_Win.wav",
                                "Sound/_Voice/SysV_Ingame_Result_Lose.wav",
                                "Sound/_Ingame/LapGoldBonus.ogg",
                                "Sound/_Voice/SysV_Ingame_StartBooster.wav",
                                "Sound/_Voice/SysV_Ingame_StartBooster_Nice.wav",
                                "Sound/_Voice/SysV_Ingame_ShotBooster.wav",
                                "Sound/_Voice/SysV_Ingame_LapBooster.wav",
                                "Sound/_Voice/SysV_Ingame_Gauge_up.wav",
                                "Sound/_Item/magneticfield.ogg",
                                "Sound/_Item/ballon.ogg",
                                "Sound/_Item/ballon_end.ogg",
                                "Sound/_Item/ballon_boom.ogg",
                                    };

    #region Override Function

    /// <summary>
    /// Registered in Awake under "VEHICLE_NOTIFICATION"; forwards an event only when it comes from
    /// the local player's vehicle object, so other vehicles never trigger voice lines here.
    /// </summary>
    public void OnVehicleNotify(object n)
    {
        ZpVehicleNotify VEHICLE_NOTIFY = n as ZpVehicleNotify;

        if(VEHICLE_NOTIFY.m_GameObject == ZpGameGlobals.GetVehicleLOCAL_OBJECT())
            ProcessVehicleEvent(VEHICLE_NOTIFY.m_Event);
    }

    /// <summary>
    /// Does nothing while the component is disabled. Both success animation results map to one
    /// voice and both fail results to another; other event types are ignored. The BOY_ name is only
    /// a template: PlayVoiceByClass swaps the prefix for the local vehicle's sound class.
    /// </summary>
    private void ProcessVehicleEvent(ZpVehicleEvent InEvent)
    {
        if(enabled == false)
            return;

        switch (InEvent.m_Type)
        {
            case ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1:
            case ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS2:
                PlayVoiceByClass(ZpGameGlobals.GetVehicleLOCAL().m_ClassSound, SOUND_FX.BOY_ATTACKITEMSUCCESS, 0f);
                break;
            case ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL1:
            case ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL2:
                PlayVoiceByClass(ZpGameGlobals.GetVehicleLOCAL().m_ClassSound, SOUND_FX.BOY_ATTACKITEMFAIL, 0f);
                break;
        }
    }


    /// <summary>
    /// Enum.GetValues returns values in ascending order and the loop stops at END, so any value
    /// after END gets no sound. Each type gets its own AudioSource on this GameObject, so different
    /// effects can overlap. Dictionary.Add throws on a repeated key, so every enum value before END
    /// must be distinct and this must run only once per dictionary.
    /// </summary>
    protected virtual void CreateFxSound()
    {
        foreach(SOUND_FX TYPE in Enum.GetValues(typeof(SOUND_FX)))
        {
            if(TYPE == SOUND_FX.END)
                break;

            // Strips the extension before loading, e.g. "Sound/_Ingame/accel.ogg" becomes
            // "Sound/_Ingame/accel"; a path with a space is kept as is.
            string ASSET_PATH = m_AssetPath[(int)TYPE].Substring(0, m_AssetPath[(int)TYPE].LastIndexOf('.'));

            SoundFx SOUND_ITEM    = new SoundFx();
            SOUND_ITEM.m_Type     = TYPE;
            SOUND_ITEM.m_Clip     = ZpGlobals.AssetM.LoadAudioClip(ASSET_PATH);
            SOUND_ITEM.m_Loop     = false;
            SOUND_ITEM.m_PlayOnAwake = false;
            SOUND_ITEM.m_3DSound  = false;
            // Overrides the field default of 0.75; this 1.0 is the target Update eases the idle
            // source toward and the base for road-sound volume.
            SOUND_ITEM.m_Volume   = 1.0f;
            SOUND_ITEM.m_DistanceMax = 500f;
            SOUND_ITEM.m_DistanceMin = 100f;
            SOUND_ITEM.m_DopperLevel = 0f;
            SOUND_ITEM.m_Source   = gameObject.AddComponent<AudioSource>();

            SOUND_ITEM.m_Source.clip          = SOUND_ITEM.m_Clip;
            SOUND_ITEM.m_Source.loop          = SOUND_ITEM.m_Loop;
            SOUND_ITEM.m_Source.playOnAwake   = SOUND_ITEM.m_PlayOnAwake;
            SOUND_ITEM.m_Source.volume        = SOUND_ITEM.m_Volume;
            SOUND_ITEM.m_Source.maxDistance   = SOUND_ITEM.m_DistanceMax;
            SOUND_ITEM.m_Source.minDistance   = SOUND_ITEM.m_DistanceMin;
            SOUND_ITEM.m_Source.dopplerLevel  = SOUND_ITEM.m_DopperLevel;

            m_DicSoundFx.Add(TYPE, SOUND_ITEM);
        }
    }

    /// <summary>
    /// Ignores a source already in the list, so registering twice does not double-handle it in mute
    /// and unmute loops.
    /// </summary>
    public static void RegisterAmbientAudio(AudioSource InAudio)
    {
        if (!ms_ListAmbientAudio.Contains(InAudio))
        {
            ms_ListAmbientAudio.Add(InAudio);
        }
    }

    /// <summary>
    /// The last instance to Awake becomes the global. Notifications can arrive before Start builds
    /// the dictionary; they then find no sound, since GetSoundFx returns null while the dictionary
    /// is null.
    /// </summary>
    protected virtual void Awake()
    {
        ZpGameGlobals.m_ScriptSC  = this;

        ZpNotificationCenter.instance.AddObserver(this, OnVehicleNotify, "VEHICLE_NOTIFICATION");
    }

    /// <summary>
    /// Runs as a coroutine. The dictionary is created before the settings check, so later lookups
    /// see an empty dictionary rather than null when effects are off. Only ambient sources
    /// registered before the end of the first frame are unmuted here.
    /// </summary>
    protected virtual IEnumerator Start()
    {
        m_DicSoundFx = new Dictionary<SOUND_FX, SoundFx>();

        if (ZpSingleton<ZpSettingManager>.instance && ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.ON)
        {
            CreateFxSound();
        }

        yield return new WaitForEndOfFrame();
        foreach (var AAudio in ms_ListAmbientAudio)
        {
            AAudio.mute = false;
        }

        // Replaces the inspector pitch bounds; until this line Update uses whatever was
        // serialized.
        m_PitchEngineMin = 0.6f;
        m_PitchEngineMax = 1.2f;
    }

    /// <summary>
    /// Clears the global reference and the static ambient list so the next scene starts with no
    /// stale sources, and unsubscribes so no notifications reach a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        ZpGameGlobals.m_ScriptSC = null;

        ZpNotificationCenter.instance.RemoveObserver(this, "VEHICLE_NOTIFICATION");

        ms_ListAmbientAudio.Clear();
    }

    #endregion

    /// <summary>
    /// Sets the source to the global effect volume on every play, discarding any volume set before,
    /// and restarts the clip from the beginning if it was already playing.
    /// </summary>
    public void PlaySoundFx(SOUND_FX InType)
    {
        SoundFx SOUND_FX    =   null;

        SOUND_FX    =   GetSoundFx(InType);

        if(SOUND_FX)
        {
            SOUND_FX.m_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
            SOUND_FX.m_Source.Play();
        }
    }

    /// <summary>
    /// Unmutes first because PauseSoundOnTutorial mutes every effect source; without this a
    /// tutorial sound played during that pause would be silent.
    /// </summary>
    public void PlaySoundFxOnTutorial(SOUND_FX InType)
    {
        SoundFx SOUND_FX    =   null;

        SOUND_FX = GetSoundFx(InType);

        if(SOUND_FX)
        {
            SOUND_FX.m_Source.mute   = false;
            SOUND_FX.m_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
            SOUND_FX.m_Source.Play();
        }
    }

    /// <summary>
    /// The loop flag stays true on the source afterwards; nothing in this class resets it, so later
    /// plays of the same type loop until stopped.
    /// </summary>
    public void PlaySoundFxLoop(SOUND_FX InType)
    {
        SoundFx SOUND_FX    =   null;

        SOUND_FX    =   GetSoundFx(InType);

        if(SOUND_FX)
        {
            SOUND_FX.m_Source.volume    = ZpGameGlobals.m_SoundVolmn_EFF;
            SOUND_FX.m_Source.loop      = true;
            SOUND_FX.m_Source.Play();
        }
    }

    /// <summary>
    /// Starts the sound only if it is not already playing, so repeated calls, e.g. every frame, do
    /// not restart it.
    /// </summary>
    public void PlaySoundFxCheck(SOUND_FX InType)
    {
        SoundFx SOUND_FX    =   null;

        SOUND_FX    = GetSoundFx(InType);

        if(SOUND_FX && SOUND_FX.m_Source.isPlaying == false)
        {
            SOUND_FX.m_Source.volume    = ZpGameGlobals.m_SoundVolmn_EFF;
            SOUND_FX.m_Source.Play();
        }
    }

    /// <summary>
    /// Schedules a stop after InDuration seconds; the stop fires even if the same sound was
    /// restarted in the meantime, cutting the newer playback.
    /// </summary>
    public void PlaySoundFx(SOUND_FX InType, float InDuration)
    {
        PlaySoundFx(InType);

        StartCoroutine(CoroutinePlaySoundFx(InType, InDuration));
    }

    /// <summary>
    /// The stop is scheduled even when the check skipped playing because the sound was already
    /// running, so it can cut that earlier playback short.
    /// </summary>
    public void PlaySoundFxCheck(SOUND_FX InType, float InDuration)
    {
        PlaySoundFxCheck(InType);

        StartCoroutine(CoroutinePlaySoundFx(InType, InDuration));
    }

    /// <summary>
    /// Even with a zero delay the coroutine resumes at earliest on the next frame, and it plays
    /// only if the sound is not already playing then.
    /// </summary>
    public void PlaySoundFxDelayed(SOUND_FX InType, float InDuration)
    {
        StartCoroutine(CoroutineDelayedPlaySoundFxCheck(InType, InDuration));
    }

    /// <summary>
    /// Stops by type, not by playback instance, so it ends whatever that source is playing when the
    /// wait expires.
    /// </summary>
    private IEnumerator CoroutinePlaySoundFx(SOUND_FX InType, float InDuration)
    {
        yield return new WaitForSeconds(InDuration);
        StopSoundFx(InType);
    }

    private IEnumerator CoroutineDelayedPlaySoundFxCheck(SOUND_FX InType, float InDuration)
    {
        yield return new WaitForSeconds(InDuration);
        PlaySoundFxCheck(InType);
    }

    public void StopSoundFx(SOUND_FX InType)
    {
        SoundFx SOUND_FX     =   null;

        SOUND_FX  = GetSoundFx(InType);

        if(SOUND_FX)
        {
            SOUND_FX.m_Source.Stop();
        }
    }

    public void SetVolume(SOUND_FX InType, float InVolume)
    {
        SoundFx SOUND_FX   =   null;

        SOUND_FX    =   GetSoundFx(InType);

        if(SOUND_FX)
        {
            SOUND_FX.m_Source.volume = InVolume = ZpGameGlobals.m_SoundVolmn_EFF;
        }
    }

    /// <summary>
    /// Applies InVolume directly, unlike the play methods that use the global effect volume;
    /// SetSkidVolume relies on this to set drift loudness.
    /// </summary>
    public void SetVolumeSkid(SOUND_FX InType, float InVolume)
    {
        SoundFx SOUND_FX   =   null;

        SOUND_FX    =   GetSoundFx(InType);

        if(SOUND_FX)
        {
            SOUND_FX.m_Source.volume = InVolume;
        }
    }

    /// <summary>
    /// Writes the global effect volume to the source before reading it back, so it returns that
    /// global value whenever the sound exists, and 0 for a missing type or when effects are off.
    /// The write also replaces any volume set by SetVolumeSkid.
    /// </summary>
    public float GetVolume(SOUND_FX InType)
    {
        SoundFx SOUND_FX    =   null;

        SOUND_FX    = GetSoundFx(InType);

        if(SOUND_FX)
        {
            SOUND_FX.m_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
            return SOUND_FX.m_Source.volume;
        }

        return 0f;
    }

    /// <summary>
    /// The single lookup every other method goes through; it returns null before Start, when
    /// effects are off, for END, and for any type without an entry.
    /// </summary>
    public SoundFx GetSoundFx(SOUND_FX InType)
    {
        SoundFx SOUND_FX = null;

        return m_DicSoundFx != null && m_DicSoundFx.TryGetValue(InType, out SOUND_FX) ? SOUND_FX : null;
    }

    /// <summary>
    /// Mutes rather than pauses, so sources keep advancing while silent. It iterates m_DicSoundFx
    /// without a null check, so it needs Start to have run first.
    /// </summary>
    public void PauseSoundOnTutorial(bool IsPause)
    {
        if (ZpGameGlobals.m_ScriptBGM)
        {
            ZpGameGlobals.m_ScriptBGM.MakeLowVolumeOnTutorial(IsPause);
        }

        foreach (AudioSource AAudio in ms_ListAmbientAudio)
        {
            AAudio.mute = IsPause;
        }

        foreach (SoundFx AFx in m_DicSoundFx.Values)
        {
            AFx.m_Source.mute = IsPause;
        }
    }

    /// <summary>
    /// Also stores the pause flag that gates Update's engine branch. On resume it plays all four
    /// found sources at the global effect volume whether or not they were playing before the pause;
    /// Update then stops or keeps the idle source by the accelerator state on its next frame.
    /// </summary>
    public void PauseEngineSound(bool IsPause)
    {
        SoundFx ENGINE_SFX      = GetSoundFx(SOUND_FX.ENGINE);
        SoundFx ENGINE_IDLE_SFX = GetSoundFx(SOUND_FX.ENGINE_IDLE);
        SoundFx DRIFT_SFX       = GetSoundFx(SOUND_FX.DRIFT);
        SoundFx DRIFT_SFX1      = GetSoundFx(SOUND_FX.DRIFT1);

        m_PauseEngine           = IsPause;

        if(m_PauseEngine)
        {
            if(ENGINE_SFX)       ENGINE_SFX.m_Source.Pause();
            if(ENGINE_IDLE_SFX)  ENGINE_IDLE_SFX.m_Source.Pause();
            if(DRIFT_SFX)        DRIFT_SFX.m_Source.Pause();
            if(DRIFT_SFX1)       DRIFT_SFX1.m_Source.Pause();
        }
        else
        {
            if(ENGINE_SFX)
            {
                ENGINE_SFX.m_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
                ENGINE_SFX.m_Source.Play();
            }

            if(ENGINE_IDLE_SFX)
            {
                ENGINE_IDLE_SFX.m_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
                ENGINE_IDLE_SFX.m_Source.Play();
            }

            if(DRIFT_SFX)
            {
                DRIFT_SFX.m_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
                DRIFT_SFX.m_Source.Play();
            }

            if(DRIFT_SFX1)
            {
                DRIFT_SFX1.m_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
                DRIFT_SFX1.m_Source.Play();
            }
        }
    }

    /// <summary>
    /// On pause it also stops the slipstream-area sound; resuming does not restart it.
    /// </summary>
    public void PauseSound(bool IsPause)
    {
        PauseEngineSound(IsPause);

        // Stop the icon skill effect sound
        if (IsPause)
            StopSoundFx(SOUND_FX.SLIPSTREAM_AREA);

    }

    /// <summary>
    /// The engine branch needs three things: no engine pause, a local vehicle, and the game
    /// manager's play condition; failing any one sends control to the branch that stops the loops.
    /// </summary>
    private void Update()
    {
        if(!m_PauseEngine &&
           ZpGameGlobals.GetVehicleLOCAL() &&
           ZpGameGlobals.m_ScriptGM.IsEngineSoundPlayCondition())
        {
            SoundFx ENGINE_SFX      =   GetSoundFx(SOUND_FX.ENGINE);
            SoundFx ENGINE_IDLE_SFX =   GetSoundFx(SOUND_FX.ENGINE_IDLE);

            // Both engine sources are required; when either is missing, e.g. with effects off, the
            // engine handling is skipped but the road-surface handling below still runs.
            if(ENGINE_SFX && ENGINE_IDLE_SFX)
            {
                if(!ENGINE_SFX.m_Source.isPlaying)
                {
                    ENGINE_SFX.m_Source.loop        = true;
                    // The start volume is replaced on the same frame by the throttle-based volume
                    // below.
                    ENGINE_SFX.m_Source.volume      = ZpGameGlobals.m_SoundVolmn_EFF * 0.5f;
                    ENGINE_SFX.m_Source.Play();
                }

                // Volume follows throttle magnitude, so reversing counts too; Mathf.Lerp clamps t
                // to 0..1. Example: effect volume 0.8 and throttle -0.5 give 0.4 * 0.5 = 0.2.
                if(ZpGameGlobals.m_SoundVolmn_EFF > 0f)
                    ENGINE_SFX.m_Source.volume = Mathf.Lerp(
                            0f,
                            ZpGameGlobals.m_SoundVolmn_EFF * 0.5f,
                            Mathf.Abs(ZpGameGlobals.GetVehicleLOCAL().m_CurrentThrottle));

                if(ZpGameGlobals.GetVehicleLOCAL().m_OnAccel)
                {
                    // Dividing by 1.3 times the default top speed keeps headroom above it. With
                    // bounds 0.6 and 1.2, at exactly the default top speed t is about 0.77 and
                    // pitch about 1.06; pitch reaches 1.2 only at 1.3 times that speed, since t is
                    // clamped.
                    m_CurrentEnginePitch    =   Mathf.Lerp(
                                                m_PitchEngineMin,
                                                m_PitchEngineMax,
                                                ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour / (ZpGameGlobals.GetVehicleLOCAL().GetMaxSpeedKPHDefault() * 1.3f));

                    // Sets the idle volume to just under half the effect volume, scaled by 1 minus
                    // deltaTime, before stopping the idle source.
                    if(ZpGameGlobals.m_SoundVolmn_EFF > 0f)
                        ENGINE_IDLE_SFX.m_Source.volume =   Mathf.Lerp(
                                                            ZpGameGlobals.m_SoundVolmn_EFF * 0.5f,
                                                            0f,
                                                            Time.deltaTime);

                    ENGINE_IDLE_SFX.m_Source.Stop();
                }
                else
                {
                    // Eases toward 0 by a deltaTime share of the remaining pitch each frame; e.g.
                    // pitch 1.0 at 60 frames per second becomes about 0.983 on the next frame.
                    m_CurrentEnginePitch    =   Mathf.Lerp(
                                                m_CurrentEnginePitch,
                                                0f,
                                                Time.deltaTime);

                    // Eases the idle volume toward m_Volume, which CreateFxSound set to 1.0, so a
                    // playing idle source grows louder than the half effect volume it started at.
                    if(ZpGameGlobals.m_SoundVolmn_EFF > 0f)
                        ENGINE_IDLE_SFX.m_Source.volume =   Mathf.Lerp(
                                                            ENGINE_IDLE_SFX.m_Source.volume,
                                                            ENGINE_IDLE_SFX.m_Volume,
                                                            Time.deltaTime);


                    // A restart resets the idle volume to half the effect volume, replacing the
                    // eased value computed just above on that frame.
                    if(ENGINE_IDLE_SFX.m_Source.isPlaying == false)
                    {
                        ENGINE_IDLE_SFX.m_Source.volume =   ZpGameGlobals.m_SoundVolmn_EFF * 0.5f;
                        ENGINE_IDLE_SFX.m_Source.Play();
                    }
                }

                // Adds a random variation of up to 2 percent each frame on top of the current
                // pitch.
                ENGINE_SFX.m_Source.pitch   =   m_CurrentEnginePitch * Random.Range(0.98f, 1.02f);
            }

            // When no wheel touches the ground, road-sound volumes keep their last values; they
            // are not stopped here.
            if (ZpGameGlobals.GetVehicleLOCAL().m_IsWheelGroundedAny)
            {
                // Speed as a share of the default top speed, not clamped. Example: half the top
                // speed and m_Volume 1.0 give road volume 1.0 * 0.5 * 0.5 = 0.25; the global
                // effect volume only gates the update and does not scale it.
                float WIND_NOISE_VOLUME = ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour / ZpGameGlobals.GetVehicleLOCAL().GetMaxSpeedKPHDefault();

                // This loop walks the enum by integer, so ROAD_ASPHALT_01 through
                // ROAD_WOOD_01 (the road sounds) must be consecutive values. It only sets volume; these
                // sources are only started outside this class.
                for (int i = (int) SOUND_FX.ROAD_ASPHALT_01; i <= (int) SOUND_FX.ROAD_WOOD_01; i++)
                {
                    SoundFx WHEELTRAIL_GROUND = GetSoundFx((SOUND_FX) i);
                    if (WHEELTRAIL_GROUND && ZpGameGlobals.m_SoundVolmn_EFF > 0f)
                        WHEELTRAIL_GROUND.m_Source.volume = WHEELTRAIL_GROUND.m_Volume * WIND_NOISE_VOLUME * 0.5f;
                }
            }
        }
        else
        {
            // Runs every frame while the engine condition fails, so loops started elsewhere are
            // stopped again on the next frame.
            SoundFx ENGINE_SFX = GetSoundFx(SOUND_FX.ENGINE);
            SoundFx ENGINE_IDLE_SFX = GetSoundFx(SOUND_FX.ENGINE_IDLE);

            for (int i = (int) SOUND_FX.ROAD_ASPHALT_01; i <= (int) SOUND_FX.ROAD_WOOD_01; i++)
            {
                SoundFx WHEELTRAIL_GROUND = GetSoundFx((SOUND_FX) i);
                if (WHEELTRAIL_GROUND && WHEELTRAIL_GROUND.m_Source.isPlaying)
                    WHEELTRAIL_GROUND.m_Source.Stop();
            }

            // Both sources are stopped together, and only when both exist.
            if(ENGINE_SFX && ENGINE_IDLE_SFX)
            {
                ENGINE_SFX.m_Source.Stop();
                ENGINE_IDLE_SFX.m_Source.Stop();
            }
        }
    }

    public void PlayDriftUp()
    {
        PlaySoundFxCheck(SOUND_FX.DRIFTUP);
    }

    public void PlayAttackWarning()
    {
        PlaySoundFxCheck(SOUND_FX.ITEM_ATTACKED);
    }

    /// <summary>
    /// Plays the second-lap system voice; the final-lap voice and the sudden-death sound are
    /// separate methods below.
    /// </summary>
    public void PlayLapCount()
    {
        PlaySoundFx(SOUND_FX.SYSV_INGAME_2LAP);
    }

    public void PlayFinalLapCount()
    {
        PlaySoundFx(SOUND_FX.SYSV_INGAME_FINALLAP);
    }

    /// <summary>
    /// Uses the FINALLAP in-game sound rather than the final-lap system voice.
    /// </summary>
    public void PlaySuddenDeathModeLapCount()
    {
        PlaySoundFx(SOUND_FX.FINALLAP);
    }

    /// <summary>
    /// Mathf.Lerp clamps InImpact to 0..1; with default bounds an impact of 0.5 gives 0.05 + 0.7 *
    /// 0.5 = 0.4. The crash does not replay while a previous crash sound is still playing.
    /// </summary>
    public void PlaySoundCrash(float InImpact)
    {
        SoundFx CRASH_SFX     =   GetSoundFx(SOUND_FX.CRASH);

        if(CRASH_SFX)
        {
            SetVolume(SOUND_FX.CRASH, Mathf.Lerp(m_VolumeCrashMin, m_VolumeCrashMax, InImpact));
            PlaySoundFxCheck(SOUND_FX.CRASH);
        }
    }

    /// <summary>
    /// Same pattern as PlaySoundCrash with the object bounds; with defaults an impact of 0.5 gives
    /// 0.75.
    /// </summary>
    public void PlaySoundCrashObject(float InImpact)
    {
        SoundFx CRASHOBJECT_SFX     =   GetSoundFx(SOUND_FX.CRASHOBJECT);

        if(CRASHOBJECT_SFX)
        {
            SetVolume(SOUND_FX.CRASHOBJECT, Mathf.Lerp(m_VolumeCrashObjectMin, m_VolumeCrashObjectMax, InImpact));
            PlaySoundFxCheck(SOUND_FX.CRASHOBJECT);
        }
    }

    /// <summary>
    /// Both drift sources were created with loop off, so each is started again whenever it has
    /// finished. The starting volume is replaced on the same call by the skid value, which is not
    /// scaled by the global effect volume; with default bounds InSkid 0.3 gives 0.3.
    /// </summary>
    public void SetSkidVolume(float InSkid)
    {
        SoundFx DRIFT_SFX   = GetSoundFx(SOUND_FX.DRIFT);
        SoundFx DRIFT_SFX1  = GetSoundFx(SOUND_FX.DRIFT1);

        if(DRIFT_SFX && DRIFT_SFX1)
        {
            if(DRIFT_SFX.m_Source.isPlaying == false)
            {
                DRIFT_SFX.m_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
                DRIFT_SFX.m_Source.Play();
            }

            if(DRIFT_SFX1.m_Source.isPlaying == false)
            {
                DRIFT_SFX1.m_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
                DRIFT_SFX1.m_Source.Play();
            }

            SetVolumeSkid(SOUND_FX.DRIFT, Mathf.Lerp(m_VolumeSkidMin, m_VolumeSkidMax, InSkid));
            SetVolumeSkid(SOUND_FX.DRIFT1, Mathf.Lerp(m_VolumeSkidMin, m_VolumeSkidMax, InSkid));
        }
    }

    /// <summary>
    /// Plays once per change of value, so calling every frame with the same number plays only the
    /// first time. Values outside 0 to 3 still update m_CurrentCount but play nothing.
    /// </summary>
    public void PlayCountdown(int InCount)
    {
        if(m_CurrentCount != InCount)
        {
            if(InCount == 3)
            {
                PlaySoundFxCheck(SOUND_FX.SYSV_INGAME_COUNT3);
            }
            if(InCount == 2)
            {
                PlaySoundFxCheck(SOUND_FX.SYSV_INGAME_COUNT2);
            }
            if(InCount == 1)
            {
                PlaySoundFxCheck(SOUND_FX.SYSV_INGAME_COUNT1);
            }
            if(InCount == 0)
            {
                PlaySoundFxCheck(SOUND_FX.SYSV_INGAME_RACESTART);
            }

            m_CurrentCount = InCount;
        }
    }

    public void PlayAccel()
    {
        PlaySoundFx(SOUND_FX.ACCEL);
    }

	/// <summary>
	/// Removes a leading class prefix from the sound's enum name, puts InClass's name in front,
	/// parses the result back into SOUND_FX and plays it after InDelay. Example: BOY_ATTACKITEMFAIL
	/// loses "BOY_", leaving ATTACKITEMFAIL, which becomes the InClass name plus "_ATTACKITEMFAIL".
	/// A name with no class prefix is used whole.
	/// </summary>
	public void PlayVoiceByClass(ZpVehicleBase.SOUND_CLASS InClass, SOUND_FX InSound, float InDelay = 0f)
    {
        string SOUND_NAME       = InSound.ToString();
        string SOUND_TEMP       = SOUND_NAME;

		// Walks the class enum upward from BOY while its integer value is below 3, so the class
		// values must be consecutive for every prefix to be tried.
		for(ZpVehicleBase.SOUND_CLASS TYPE = ZpVehicleBase.SOUND_CLASS.BOY; (int)TYPE < 3; TYPE += 1)
        {
			string CLASS_STR    = string.Format("{0}_", TYPE.ToString());
			int STR_INDEX       = SOUND_NAME.IndexOf(CLASS_STR);

			// An index of 0 means the name begins with the prefix; a match anywhere else is
			// ignored.
			if(STR_INDEX == 0)
            {
				SOUND_TEMP      = SOUND_NAME.Substring(CLASS_STR.Length, SOUND_NAME.Length - CLASS_STR.Length);
                break;
            }
        }

		string SOUND_CLASS_NAME = string.Format("{0}_{1}", InClass.ToString(), SOUND_TEMP);

		// Classes outside 0 to 2 play nothing, even though the name was built above.
		if(((int)(InClass)) >= 0 && ((int)(InClass)) < 3)
        {
			SOUND_FX SOUND_TYPE = SOUND_FX.END;
            // If parsing throws, the type falls back to END and the error is logged; END has no
            // dictionary entry, so the delayed play finds nothing and stays silent.
            try
            {
                SOUND_TYPE = ZpUtility.ParsingStringToEnumType<SOUND_FX>(SOUND_CLASS_NAME);
            }
            catch(Exception E)
            {
                SOUND_TYPE = SOUND_FX.END;
                Debug.LogError(E.Message);
                Debug.LogError(E.StackTrace);
            }

            PlaySoundFxDelayed(SOUND_TYPE, InDelay);
		}
    }
}

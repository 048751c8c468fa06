/*
 * Drives the full-screen paint overlay that covers the GUI camera when the local vehicle is hit by
 * a paint item. Awake publishes the instance in ZpGameGlobals and Start hides the overlays,
 * subscribes to vehicle notifications and caches components. Paint and upgrade events each restart
 * one coroutine that shows an overlay, animates it until the clean-start time, freezes it, and
 * hides it at the end. The end events hide every overlay and stop the paint sound at once.
 * StartTouchTime, the coroutines and Update share m_eState, bTimeOverTouch and fBeginTouchTime.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpGUICameraEffect : MonoBehaviour
{
    /// <summary>
    /// StartEffect and every coroutine's last step set END, and StartTouchTime sets
    /// TOUCH_MOVE_SCREEN.
    /// </summary>
    public enum State
    {
        TOUCH_SCREEN,
        TOUCH_MOVE_SCREEN,
        OVER_SCREEN,
        END
    }

    /// <summary>
    /// Overlay for the normal paint hit. Its renderers are switched as a group, and it must carry a
    /// ZpSerialAnimation, which DrawPaint and DrawWiper fetch without a null check.
    /// </summary>
    public  GameObject  m_DrawPaintScreen;
    /// <summary>
    /// Overlay for the upgraded paint hit, with the same ZpSerialAnimation requirement, used by
    /// DrawPaintUpgrade and DrawWiperUpgrade.
    /// </summary>
    public  GameObject  m_DrawPaintUpgradeScreen;
    /// <summary>
    /// Wiper overlay. The wiper coroutines play and stop its Animation component.
    /// </summary>
    public  GameObject  m_DrawPaintWiper;
    /// <summary>
    /// Update calls DrawFinger only while this is true, and the wiper coroutines show the wiper
    /// only while it is true.
    /// </summary>
    bool enable_wiper = false;

    /// <summary>
    /// MoveToFinger divides elapsed time by this and by 5, and also compares the result against it
    /// to decide when to swap the tween ends.
    /// </summary>
    public  float       fDuratoin = 5.0f;
    private Vector2     ScreenMove = new Vector2();

    public KeyCode m_TestKeyNormal  = KeyCode.B;
    public KeyCode m_TestKeyUpgrade = KeyCode.Alpha2;
    public KeyCode m_TestKeyStop  = KeyCode.Alpha3;

    private Camera    _GUICamera      = null;
    public ZpVehicleEvent.Type m_PaintType;

    private Vector3   ScreenPos;
    public GameObject oUIPaintExplain1;
    public GameObject oUIPaintExplain2;
    public GameObject m_ParticlePaint;
    private UISprite PaintExplain1;
    private UISprite PaintExplain2;
    private ParticleEmitter ParticlePaint;

    /// <summary>
    /// Unscaled real time recorded by StartTouchTime, so the 2 second check in Update ignores
    /// Time.timeScale and pausing.
    /// </summary>
    private float  fBeginTouchTime;
    private bool InTouchPaint = false;

    private Vector2 prePosition;
    private State   m_eState;
    /// <summary>
    /// StartTouchTime clears this. DrawPaint sets it after the clean-start wait and
    /// DrawPaintUpgrade sets it at the very end. From then on DrawFinger returns early.
    /// </summary>
    private bool    bTimeOverTouch;
    /// <summary>
    /// StartTouchTime resets this to false, and DrawWiperUpgrade only stops the wiper and sounds
    /// while it is false.
    /// </summary>
    private bool    bStartBlendingFlag;
    private string  objName;
    private Vector3 EndPoint;
    private Vector3 StartPoint;
    private float   StartTime;

    /// <summary>
    /// Other scripts reach this instance through the global, and OnDestroy clears the global back
    /// to null.
    /// </summary>
    void Awake()
    {
        ZpGameGlobals.m_ScriptGUIEffect = this;
    }

    void Start () 
    {
        // All three overlay objects must be assigned, because SetRendererEnable calls
        // GetComponentsInChildren on its argument directly.
        SetRendererEnable(m_DrawPaintScreen, false);
        SetRendererEnable(m_DrawPaintUpgradeScreen, false);
        SetRendererEnable(m_DrawPaintWiper, false);	    

        ZpNotificationCenter.instance.AddObserver( this, OnVehicleNotify, "VEHICLE_NOTIFICATION" );

        // StartEffect runs after the subscription, so a notification arriving in the same frame
        // could find the cached emitter still unset.
        StartEffect();  
        
    }



    void OnDestroy()
    {
        ZpGameGlobals.m_ScriptGUIEffect = null;
    }

    /// <summary>
    /// Notifications about other vehicles are ignored, so only the local player's screen gets
    /// painted.
    /// </summary>
    public void OnVehicleNotify( object InObject )
    {
        ZpVehicleNotify vn = InObject as ZpVehicleNotify;

        if (vn.m_GameObject == ZpGameGlobals.GetVehicleLOCAL_OBJECT())
        {
            ProcessVehicleEvent(vn.m_Event);
        }
    }

    void Update () {
	    // This fires once 2 real seconds have passed since the last paint started and keeps firing
	    // every frame after that.
	    if (enable_wiper && (Time.realtimeSinceStartup - fBeginTouchTime) >= 2.0f)
        {
            DrawFinger();
        }
	}

    /// <summary>
    /// Switches every Renderer on the object and its active children. GetComponentsInChildren
    /// includes the object itself but skips inactive children.
    /// </summary>
    private void SetRendererEnable(GameObject InObject, bool InEnable)
    {
        Renderer[] AArrayRenderer = InObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer ARenderer in AArrayRenderer)
        {
            ARenderer.enabled = InEnable;
        }
    }

    private void ProcessVehicleEvent(ZpVehicleEvent InEvent)
    {
        // A disabled component ignores every event, including the end events, so any overlay
        // already shown stays as it is.
        if ( this.enabled == false )
        {
            return;
        }

        switch (InEvent.m_Type)
        {
            case ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT:
                {
                    ZpItemPaint.ms_OnPaintWorking = true;
                    ZpLog.Normal(ZpLog.E_Category.None, "InEvent.m_Type==========111========" + InEvent.m_Type );
                    m_PaintType = ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT;
                    // StopCoroutine with a string only stops coroutines started with that same
                    // string. A repeated paint hit therefore restarts the timeline from zero
                    // instead of running two copies.
                    StopCoroutine("DrawPaint");
                    StartCoroutine("DrawPaint");
                    StartTouchTime();
                }
                break;
            // DrawPaint is not stopped here. DrawPaintUpgrade instead hides the normal overlay in
            // its first step.
            case ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_UPGRADE:
                {
                    ZpLog.Normal(ZpLog.E_Category.None, "InEvent.m_Type========222==========" + InEvent.m_Type);
                    ZpItemPaint.ms_OnPaintWorking = true;
                    m_PaintType = ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_UPGRADE;
                    ZpLog.Normal(ZpLog.E_Category.None, "ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_UPGRADE");
                    StopCoroutine("DrawPaintUpgrade");
                    StartCoroutine("DrawPaintUpgrade");
                    StartTouchTime();
                }
                break;
            // The running coroutines are not stopped, so their later steps still run, hiding
            // overlays again and setting END when their waits elapse.
            case ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_END:
                {
                    ZpItemPaint.ms_OnPaintWorking = false;
              
                    EndTouchTime();
                    SetRendererEnable(m_DrawPaintScreen, false);
                    SetRendererEnable(m_DrawPaintUpgradeScreen, false);
                    SetRendererEnable(m_DrawPaintWiper, false);
                    if (ZpGameGlobals.m_ScriptSC)
                    {
                        ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.PAINT_UP_ING);
                    }
                }
                break;
            // Same cleanup as END. The repeated EndTouchTime calls only rewrite the same two
            // values.
            case ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_END2:
                {
                    ZpItemPaint.ms_OnPaintWorking = false;
          
                    EndTouchTime();
                    SetRendererEnable(m_DrawPaintScreen, false);
                    SetRendererEnable(m_DrawPaintUpgradeScreen, false);
                    SetRendererEnable(m_DrawPaintWiper, false);
                    EndTouchTime();                    
                    if (ZpGameGlobals.m_ScriptSC)
                    {
                        ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.PAINT_UP_ING);
                    }
                    EndTouchTime();
                }
                break;             
        }
    }

    /// <summary>
    /// Freezes the normal overlay and optionally plays the wiper. It then waits m_PaintTime minus
    /// m_PaintCleanStartTime before stopping the sounds and hiding everything. For example, with 5
    /// and 3 it waits 2 seconds.
    /// </summary>
    IEnumerator DrawWiper()
    {
        if (m_DrawPaintWiper && enable_wiper)
        {
            SetRendererEnable(m_DrawPaintWiper, true);
            Animation WiperAni = m_DrawPaintWiper.GetComponent<Animation>();
            WiperAni.Play();
            ZpLog.Normal(ZpLog.E_Category.None, "m_DrawPaintWiper Play");
            if (ZpGameGlobals.m_ScriptSC)
            {
                ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.WIPER_USE);
            }
        }

        ZpSerialAnimation AAni = m_DrawPaintScreen.GetComponent<ZpSerialAnimation>();
        AAni.Stop();
        ZpLog.Normal(ZpLog.E_Category.None, "DrawPaint2");

        yield return new WaitForSeconds(ZpItemPaint.ms_ItemDefault.m_PaintTime - ZpItemPaint.ms_ItemDefault.m_PaintCleanStartTime);

        if (m_DrawPaintWiper)
        {
            Animation WiperAni = m_DrawPaintWiper.GetComponent<Animation>();
            WiperAni.Stop();
        }

        if (ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.WIPER_USE);
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.PAINT_UP_ING);
        }


        ZpLog.Normal(ZpLog.E_Category.None, "DrawPaint3");

        SetRendererEnable(m_DrawPaintScreen, false);
        SetRendererEnable(m_DrawPaintWiper, false);

        m_eState = State.END;
    }

    /// <summary>
    /// Timeline for a normal hit. With m_PaintTime 5 and m_PaintCleanStartTime 3, the overlay shows
    /// and animates with sound at 0 seconds, freezes and sets bTimeOverTouch at 3, and hides at 5
    /// with state END. The paint sound is stopped only by the end events or a wiper coroutine.
    /// </summary>
    IEnumerator DrawPaint()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "DrawPaint");
        SetRendererEnable(m_DrawPaintScreen, true);
        SetRendererEnable(m_DrawPaintUpgradeScreen, false);

        ZpSerialAnimation AAni = m_DrawPaintScreen.GetComponent<ZpSerialAnimation>();
        AAni.Play();
        
        if (ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.PAINT_UP_ING);
        }

        yield return new WaitForSeconds(ZpItemPaint.ms_ItemDefault.m_PaintCleanStartTime);

        bTimeOverTouch = true;

        ZpLog.Normal(ZpLog.E_Category.None, "DrawPaint3");
        AAni.Stop();
        ZpLog.Normal(ZpLog.E_Category.None, "DrawPaint4");

        yield return new WaitForSeconds(ZpItemPaint.ms_ItemDefault.m_PaintTime - ZpItemPaint.ms_ItemDefault.m_PaintCleanStartTime);

        ZpLog.Normal(ZpLog.E_Category.None, "DrawPaint3");

        SetRendererEnable(m_DrawPaintScreen, false);
        SetRendererEnable(m_DrawPaintWiper, false);

        m_eState = State.END;
    }

    /// <summary>
    /// Upgrade counterpart of DrawWiper. Its wait uses m_PaintTimeUpgrade, and the stop step is
    /// skipped when bStartBlendingFlag is set.
    /// </summary>
    IEnumerator DrawWiperUpgrade()
    {
        if (m_DrawPaintWiper && enable_wiper)
        {
            SetRendererEnable(m_DrawPaintWiper, true);
            Animation WiperAni = m_DrawPaintWiper.GetComponent<Animation>();
            WiperAni.Play();
            ZpLog.Normal(ZpLog.E_Category.None, "m_DrawPaintWiper Play");
            if (ZpGameGlobals.m_ScriptSC)
            {
                ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.WIPER_USE);
            }
        }

        ZpSerialAnimation AAni = m_DrawPaintUpgradeScreen.GetComponent<ZpSerialAnimation>();
        AAni.Stop();

        yield return new WaitForSeconds(ZpItemPaint.ms_ItemDefault.m_PaintTimeUpgrade - ZpItemPaint.ms_ItemDefault.m_PaintCleanStartTime);

        if (bStartBlendingFlag == false)
        {
            if (m_DrawPaintWiper)
            {
                Animation WiperAni = m_DrawPaintWiper.GetComponent<Animation>();
                WiperAni.Stop();
            }

            if (ZpGameGlobals.m_ScriptSC)
            {
                ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.WIPER_USE);
                ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.PAINT_UP_ING);
            }
        }

        SetRendererEnable(m_DrawPaintUpgradeScreen, false);
        SetRendererEnable(m_DrawPaintWiper, false);

        m_eState = State.END;
    }

    /// <summary>
    /// Like DrawPaint, but the overlay stays up until m_PaintTimeUpgrade, and bTimeOverTouch is set
    /// only at the end. With 8 and 3, it freezes at 3 seconds and sets the flag and hides at 8.
    /// </summary>
    IEnumerator DrawPaintUpgrade()
    {
        SetRendererEnable(m_DrawPaintUpgradeScreen, true);
        SetRendererEnable(m_DrawPaintScreen, false);

        ZpSerialAnimation AAni = m_DrawPaintUpgradeScreen.GetComponent<ZpSerialAnimation>();
        AAni.Play();

        if (ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.PAINT_UP_ING);
        }

        yield return new WaitForSeconds(ZpItemPaint.ms_ItemDefault.m_PaintCleanStartTime);

        AAni.Stop();

        yield return new WaitForSeconds(ZpItemPaint.ms_ItemDefault.m_PaintTimeUpgrade - ZpItemPaint.ms_ItemDefault.m_PaintCleanStartTime);

        bTimeOverTouch = true;

        SetRendererEnable(m_DrawPaintUpgradeScreen, false);
        SetRendererEnable(m_DrawPaintWiper, false);

        m_eState = State.END;
    }

    /// <summary>
    /// m_ParticlePaint must be assigned, since GetComponent is called on it directly. The two
    /// explain sprites are optional.
    /// </summary>
    private void StartEffect()
    {
        m_eState = State.END;

        _GUICamera = gameObject.GetComponent<Camera>();
        ParticlePaint = m_ParticlePaint.GetComponent<ParticleEmitter>();
        if (oUIPaintExplain1 != null)
        {
        PaintExplain1 = oUIPaintExplain1.GetComponent<UISprite>();
        }
        if (oUIPaintExplain2 != null)
        {
            PaintExplain2 = oUIPaintExplain2.GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Public so other scripts can end the touch phase. It turns off particle emission through
    /// DrawOnffEffect.
    /// </summary>
    public void EndTouchTime()
    {
        InTouchPaint = false;
        DrawOnffEffect(false);
    }

    private void StartTouchTime()
    {

        ZpLog.Normal(ZpLog.E_Category.None, "=======================================StartTouchTime============");

        
        // Fixed tween ends used by MoveToFinger, which swaps them each cycle.
        EndPoint    = new Vector3(-30.04f, 100, 0);
        StartPoint  = new Vector3(30.04f, 100, 0);

        bTimeOverTouch = false;
        bStartBlendingFlag = false;
        m_eState = State.TOUCH_MOVE_SCREEN;
        // Restarts the 2 second real-time window that Update checks before calling DrawFinger.
        fBeginTouchTime = Time.realtimeSinceStartup;
    }

    private void SelectedObject()
    {
    }

    private void StartAlphaBlend()
    {
        SetPaintEnable(false);

        SelectedObject();
    }


    /// <summary>
    /// t grows by 1/(fDuratoin*5) per second. With fDuratoin 5, Lerp reaches EndPoint after 25
    /// seconds and clamps there. The ends swap only once t reaches 5, at 125 seconds.
    /// oUIPaintExplain2 must be assigned.
    /// </summary>
    private void MoveToFinger()
    {
        float t = (Time.time - StartTime) / fDuratoin/5.0f;
        oUIPaintExplain2.transform.localPosition = Vector3.Lerp(StartPoint, EndPoint, t);

        if (t >= fDuratoin)
        {
            StartTime = Time.time;
            Vector3 temp = StartPoint;
            StartPoint = EndPoint;
            EndPoint = temp;
        }
    }

    private void SetPaintEnable(bool bTrue)
    {
    }


    private void DrawExplain()
    {
        SetPaintEnable(true);
        MoveToFinger();
    }

    /// <summary>
    /// Does nothing when no ParticleEmitter was found in StartEffect.
    /// </summary>
    private void DrawOnffEffect(bool InDraw)
    {
        if (ParticlePaint == null) return;
        ParticlePaint.emit = InDraw;
    }

    /// <summary>
    /// Converts a screen pixel position to world space at depth 0.5 through the cached GUI camera.
    /// It then moves the emitter in x and y while keeping its own z.
    /// </summary>
    private void DrawStarEffectPos(Vector3 InPos)
    {
        Vector3 TempPos = new Vector3(InPos.x, InPos.y, 0.5f);
        ScreenPos = _GUICamera.ScreenToWorldPoint(TempPos);

        if (ParticlePaint == null) return;
        ParticlePaint.transform.position = new Vector3(ScreenPos.x, ScreenPos.y, ParticlePaint.transform.position.z);
    }

    private void DrawFinger()
    {
        // Once the clean-start time has passed, the finger hint is no longer drawn for this hit.
        if (bTimeOverTouch == true)
        {
            SetPaintEnable(false);
            return;
        }
        if (m_eState == State.TOUCH_MOVE_SCREEN)
        {
        }

    }

}

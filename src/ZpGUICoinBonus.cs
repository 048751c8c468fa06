/*
 * Pops up a "+amount" coin label over the local vehicle's camera target when GUI_COIN_GAIN fires.
 * Start hides the GameObject, so the listener is registered in Awake. Between gains, the label is
 * parked off screen at (-width, -height). It returns there twice the tween's duration after each
 * gain.
 */
using System.Collections;
using UnityEngine;

public class ZpGUICoinBonus : MonoBehaviour
{
    private void Awake()
    {
        ZpEventListener.AddListener("GUI_COIN_GAIN", this);
    }

    private IEnumerator CoroutineAnimation()
    {
        yield return new WaitForSeconds(this.m_TweenTime * 2f);
        this.m_TweenScale.transform.localPosition = new Vector3((float) -Screen.width, (float) -Screen.height, this.m_TweenScale.transform.localPosition.z);
    }

    private void GUI_COIN_GAIN(int InQuantity)
    {
        ZpVehicleBase vehicle = ZpGameGlobals.m_ScriptVL;
        if (vehicle)
        {
            Camera camera = ZpGameGlobals.m_ScriptCamera.GetComponent<Camera>();
            if (camera)
            {
                // Projects the vehicle's camera target to screen space, then the label goes
                // m_OffsetHeight above it (50 by default). The label's z is kept.
                Vector3 position = camera.WorldToScreenPoint(vehicle.m_CameraTarget.position);
                this.m_TweenScale.transform.localPosition = new Vector3(position.x, position.y + this.m_OffsetHeight, this.m_TweenScale.transform.localPosition.z);
                this.m_TweenScale.Reset();
                this.m_TweenScale.Play(true);
                // The amount is shown with digit grouping and a leading plus sign.
                this.m_LabelCoin.text = "+" + ZpUIHelper.GetValueToCommaNumber((long) InQuantity);
                // Restarting the hide coroutine means a second gain pushes back the time the label
                // moves off screen.
                base.StopCoroutine("CoroutineAnimation");
                base.StartCoroutine("CoroutineAnimation");
            }
        }
    }

    private void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    private void Start()
    {
        this.m_LabelCoin = base.GetComponentInChildren<UILabel>();
        this.m_TweenScale = base.GetComponent<TweenScale>();
        // The hide delay in CoroutineAnimation is twice this duration.
        this.m_TweenTime = this.m_TweenScale.duration;
        this.m_TweenScale.transform.localPosition = new Vector3((float) -Screen.width, (float) -Screen.height, this.m_TweenScale.transform.localPosition.z);
        base.gameObject.SetActive(false);
    }

    public float m_OffsetHeight = 50f;
    private float m_TweenTime;
    private TweenScale m_TweenScale;
    private UILabel m_LabelCoin;
}

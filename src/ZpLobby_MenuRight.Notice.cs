/*
 * Animates notice badges on the right lobby menu. ActiveLobbyMenuNotice looks up the badge for a
 * menu entry through GetNoticeObj and either hides it or starts CoroutineNoticeEffect. That
 * coroutine waits until the menu is shown, pops the badge in when it is hidden, and then blinks
 * it.
 */
using UnityEngine;

public partial class ZpLobby_MenuRight {
    private bool IsUseNotice() {
        return false;
    }

    /// <summary>
    /// Does nothing when GetNoticeObj returns no object for the type.
    /// </summary>
    private void ActiveLobbyMenuNotice(eLobbyNoticeMenu _type, bool _bEnable) {
        GameObject go = GetNoticeObj(_type);
        if (go == null) {
            return;
        }

        if (_bEnable) {
            StartCoroutine("CoroutineNoticeEffect", go);
        }
        else {
            NGUITools.SetActive(go, false);
        }
    }

    // The mission dialog broadcasts it once it has opened, after the missions cleared the player's
    // new-mission flag: the daily mission button's notice follows that flag.
    private void UpdateDailyMissionInfo() {
        ActiveLobbyMenuNotice(eLobbyNoticeMenu.DailyMission, ZpGlobals.PlayerM.isMissionNew);
    }

    private UnityEngine.GameObject GetNoticeObj(eLobbyNoticeMenu _type) {
        return null;
    }

    private System.Collections.IEnumerator CoroutineNoticeEffect(GameObject _Go) {
        // Polls once per frame, so a badge enabled while the menu is hidden animates only after
        // the menu is shown.
        while (!IsShowState()) {
            yield return new WaitForEndOfFrame();
        }

        // A hidden badge is scaled from zero to full size over 0.4 with a bounce and gets 0.5
        // before blinking; an already visible one only waits 0.3.
        if (!NGUITools.GetActive(_Go)) {
            NGUITools.SetActive(_Go, true);

            TweenScale ts = TweenScale.Begin(_Go, 0.4f, Vector3.one);
            ts.from = Vector3.zero;
            ts.method = UITweener.Method.BounceIn;

            yield return new WaitForSeconds(0.5f);
        }
        else {
            yield return new WaitForSeconds(0.3f);
        }

        // Four fades of 0.1 each start 0.15 apart, going out, in, out, in, so the badge ends fully
        // opaque.
        const float fDelay = 0.15f;
        SetNoticeSpriteEffect(_Go, 0.0f, null);
        yield return new WaitForSeconds(fDelay);

        SetNoticeSpriteEffect(_Go, 1.0f, null);
        yield return new WaitForSeconds(fDelay);

        SetNoticeSpriteEffect(_Go, 0.0f, null);
        yield return new WaitForSeconds(fDelay);

        SetNoticeSpriteEffect(_Go, 1.0f, null);
    }

    private void SetNoticeSpriteEffect(GameObject _Go, float _fAlpha, string _Function = null) {
        // The finish callback would go to this menu's GameObject under the given name; every call
        // in this class passes null.
        TweenAlpha tweenAlpha = TweenAlpha.Begin(_Go, 0.1f, _fAlpha);
        tweenAlpha.eventReceiver = gameObject;
        tweenAlpha.callWhenFinished = _Function;
    }
}

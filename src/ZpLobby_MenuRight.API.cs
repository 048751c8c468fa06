public partial class ZpLobby_MenuRight {
    public void InitializeMenu() { }
    public void ReleaseMenu() { }

    /// <summary>
    /// After the base class runs the show or hide, hiding also releases the whole-notice message
    /// list; showing leaves that list as it is.
    /// </summary>
    public override void Show(bool _bShow, float _fDuration, float _fDelay, UnityEngine.GameObject _Target = null, UnityEngine.GameObject _Recieve = null, string _Function = null) {
        base.Show(_bShow, _fDuration, _fDelay, _Target, _Recieve, _Function);

        if (!_bShow) {
            m_wholeNoticeMessageList.ReleaseWholeNoticeMessageList();
        }
    }
}

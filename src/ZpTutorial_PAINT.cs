using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 페인팅 관련 서비스 튜토리얼
/// </summary>
public class ZpTutorial_PAINT : ZpTutorial_INORDER_PROGRESS<ZpTutorial_PAINT.E_Step>
{
    public enum E_Step
    {
        NONE = 0,
        START,					// 알림							<기획서 3p 13번>
        TOTAL_PAINT_RESULT,		// 페인팅 결과					<기획서 3p 16번>
        FINISH,					// 튜토리얼 완료 알림			<기획서 3p 17번>
        END,
    }

    ///////////////////////////////////////////////////////////////////////
    /////////////////////////// Member Method /////////////////////////////
    ///////////////////////////////////////////////////////////////////////

	ZpItemGachaInappStorePopup m_gachaPopup;

	void Awake()
    {
        base.Awake();

        // Unlike MAKE_PARTS, colliders stay on.
        ZpGlobals.GlobalGUI.ActiveCollider(true);

        m_strDefaultStepName = "PAINT_";

        m_eTutorialType = eTutorialInorderProgressType.INORDER_PROGRESS_PAINT;
    }

    //-------------------------------------------------
    // Desc : 코루틴으로 튜토리얼을 컨트롤
    //-------------------------------------------------
    protected override IEnumerator CoroutineStartSequence()
    {
		// No steps run here, and the tutorial completes at once.
		TUTORIAL_COMPLETE();
		yield break;
    }

    protected override void DestroyTutorial()
    {
		// Teardown closes the upgrade popup first, then starts the first-race tutorial last.
		ZpEventListener.Broadcast("CallCloseUpgradePopup");
        base.DestroyTutorial();

		ZpGlobals.TutorialSystem.StartTutorial_PLAY(false);
    }
}

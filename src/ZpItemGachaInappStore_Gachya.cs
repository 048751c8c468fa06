/*
 * A gacha popup with three stick sprites and an animator. Awake clears the input flags, shows only
 * the first stick and resets both animation triggers. StartGachaAni fires the forced or the normal
 * trigger depending on the timeout flag. The skip press hides the popup only once.
 */
using UnityEngine;

public class ZpItemGachaInappStore_Gachya : ZpPopupDialogBase
{
	public UISprite Stik1;

	public UISprite Stik2;

	public UISprite Stik3;

	public Animator m_gachaAni;

	public bool OnSkip;

	public bool m_bGachaMoveClick;

	public float m_GachaMousePosY;

	public ZpItemGachaInappStore_Gachya()
	{
	}

	private void Awake()
	{
		this.m_bGachaMoveClick = false;
		this.m_GachaMousePosY = 0f;
		this.OnSkip = false;
		this.SetStik(1);
		if (this.m_gachaAni != null)
		{
			this.m_gachaAni.ResetTrigger("bForceGachya");
			this.m_gachaAni.ResetTrigger("bGachya");
		}
	}

	private void OnPressSkip()
	{
		if (!this.OnSkip)
		{
			this.OnSkip = true;
			base.gameObject.SetActive(false);
		}
	}

	public override bool PressButton_Close()
	{
		// The flag is cleared before the base close runs, so the base sees it off.
		this.m_bClosePossibleAfterDestroy = false;
		return base.PressButton_Close();
	}

	public void SetStik(int num)
	{
		switch (num)
		{
			case 1:
			{
				this.Stik1.gameObject.SetActive(true);
				this.Stik2.gameObject.SetActive(false);
				this.Stik3.gameObject.SetActive(false);
				return;
			}
			case 2:
			{
				this.Stik1.gameObject.SetActive(false);
				this.Stik2.gameObject.SetActive(true);
				this.Stik3.gameObject.SetActive(false);
				return;
			}
			// Case 3 and any other value leave the sticks as they are.
			case 3:
			{
				return;
			}
			default:
			{
				return;
			}
		}
	}

	public void StartGachaAni(bool _bTimeOut)
	{
		if (this.m_gachaAni != null)
		{
			// A timeout plays the forced animation (bForceGachya); otherwise the normal one
			// (bGachya) plays.
			if (_bTimeOut)
			{
				this.m_gachaAni.SetTrigger("bForceGachya");
			}
			else
			{
				this.m_gachaAni.SetTrigger("bGachya");
			}
		}
	}
}

/*
 * Keeps the store's top bar in step with the player's game money, cash and energy. Refresh calls
 * come from the store manager or by event, and each one returns early when the bar is inactive or
 * no player manager exists. The money and cash labels then count up or down to the new value
 * through CoroutineDigitCount. Update copies the energy count and charge time strings from the
 * flower manager every frame, and the button handlers only broadcast named events.
 */
using UnityEngine;
using System.Collections;

public class ZpInAppStore_TaskBar : MonoBehaviour
{
	const float m_ConstDigitInterval = 0.02f;
	/// <summary>
	/// Used as a step count, not seconds: the difference is split into ten steps.
	/// </summary>
	const float m_Duration = 10.0f;

	public Vector3 m_HidePos = new Vector3(0, 150, 0);
	[HideInInspector] public Vector3 m_ShowPos;
	private bool m_bRefreshUI = false;
	/// <summary>
	/// Read once when each count coroutine starts. Refresh methods set it to 0 after starting their
	/// coroutines, and StartCoroutine runs up to the first yield at once, so only counts started
	/// before the first reset wait 0.1 s.
	/// </summary>
	public float m_fDelay = 0.1f;

	public UILabel LabelEnergyHaveCount;
	public UILabel LabelEnergyRemainTime;
	public UILabel Title;
    public UILabel LabelGameMoney;
    public UILabel LabelCash;

	void Awake()
	{
		// Listeners live from Awake to OnDestroy, so events also arrive while the bar is inactive;
		// each refresh method checks for that first.
		ZpEventListener.AddListener( "TaskBar_RefreshUI", this );
		ZpEventListener.AddListener( "OnRefreshEnergy", this );
		
		m_ShowPos = transform.localPosition;

		if( false == ZpGlobals.PlayerManagerIsNull() )
		{
			// The labels start at the current values so the first refresh has a number to count
			// from, because CoroutineDigitCount parses this text.
			LabelGameMoney.text = ZpUIHelper.GetValueToCommaNumber((long)ZpGlobals.PlayerM.GameMoneyGold);
            LabelCash.text = ZpUIHelper.GetValueToCommaNumber((long)ZpGlobals.PlayerM.CashStar);
			UpdateEnergy(false);
		}
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener( this );
	}

	public void RefreshUI( ZpInAppStore_TYPE _Type )
	{
        if (false == ZpUtility.GetActive(gameObject))
        {
            return;
        }

		if( ZpGlobals.PlayerManagerIsNull() ) {
			return;
		}

		// The charge time request runs on each refresh, and Update shows the flower manager's
		// strings every frame.
		ZpSingleton<ZpFlowerManager>.instance.RequestRemainFlowerChargeTime();

		switch( _Type )
		{
			case ZpInAppStore_TYPE.FLOWER:		Title.text = ZpGlobalText.Instance.GetString( "Energy_TaskTitle" ); break;
			case ZpInAppStore_TYPE.GOLD:		Title.text = ZpGlobalText.Instance.GetString( "GameMoney_TaskTitle" ); break;
			case ZpInAppStore_TYPE.STAR:		Title.text = ZpGlobalText.Instance.GetString( "Cash_TaskTitle" ); break;
		}

		// The label text is compared with the plain number. If the label carries commas, the two
		// can differ even for equal values, and the coroutine then just writes the same value
		// again.
		if( LabelGameMoney.text.CompareTo( ZpGlobals.PlayerM.GameMoneyGold.ToString() ) != 0 ) {
			StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.GameMoneyGold, LabelGameMoney ) );
		}

		if( LabelCash.text.CompareTo( ZpGlobals.PlayerM.CashStar.ToString() ) != 0 ) {
			StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.CashStar, LabelCash ) );
		}

		UpdateEnergySlider();

		m_fDelay = 0.0f;

		ZpLog.Error(ZpLog.E_Category.None, "RefreshUI() Star : " + ZpGlobals.PlayerM.CashStar.ToString() + "  Rara : " + ZpGlobals.PlayerM.GameMoneyGold.ToString() );
	}

    /// <summary>
    /// Event version of the refresh: it leaves the title and m_fDelay as they are and broadcasts
    /// InitializeSpecialStorePoint at the end.
    /// </summary>
    public void TaskBar_RefreshUI(bool _bImmediate)
    {
		if( false == ZpUtility.GetActive(gameObject))
        {
            return;
        }

		if( ZpGlobals.PlayerManagerIsNull() ) {
			return;
		}

		ZpSingleton<ZpFlowerManager>.instance.RequestRemainFlowerChargeTime();

        if( LabelGameMoney.text.CompareTo( ZpGlobals.PlayerM.GameMoneyGold.ToString() ) != 0 ) {
            StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.GameMoneyGold, LabelGameMoney ) );
        }

        if( LabelCash.text.CompareTo( ZpGlobals.PlayerM.CashStar.ToString() ) != 0 ) {
            StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.CashStar, LabelCash ) );
        }
		
		UpdateEnergySlider();
		ZpEventListener.Broadcast("InitializeSpecialStorePoint");
    }

	/// <summary>
	/// Runs after an energy purchase and also through the OnRefreshEnergy event; it matches
	/// RefreshUI except that the title is left unchanged.
	/// </summary>
	public void RefreshUI_Energy()
	{
        if (false == ZpUtility.GetActive(gameObject))
        {
            return;
        }

		if( ZpGlobals.PlayerManagerIsNull() ) {
			return;
		}

		ZpSingleton<ZpFlowerManager>.instance.RequestRemainFlowerChargeTime();

		if( LabelGameMoney.text.CompareTo( ZpGlobals.PlayerM.GameMoneyGold.ToString() ) != 0 ) {
			StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.GameMoneyGold, LabelGameMoney ) );
		}

		if( LabelCash.text.CompareTo( ZpGlobals.PlayerM.CashStar.ToString() ) != 0 ) {
			StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.CashStar, LabelCash ) );
		}
		
		UpdateEnergySlider();

		m_fDelay = 0.0f;
	}
	
	/// <summary>
	/// Animates game money without comparing first, and animates cash only when its text differs.
	/// </summary>
	public void RefreshUI_Silver()
	{
        if (false == ZpUtility.GetActive(gameObject))
        {
            return;
        }

		if( ZpGlobals.PlayerManagerIsNull() ) {
			return;
		}

		StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.GameMoneyGold, LabelGameMoney ) );

		if( LabelCash.text.CompareTo( ZpGlobals.PlayerM.CashStar.ToString() ) != 0 ) {
			StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.CashStar, LabelCash ) );
		}
		
		UpdateEnergySlider();

		m_fDelay = 0.0f;
	}

	/// <summary>
	/// The reverse of RefreshUI_Silver: cash always animates, and game money animates only when its
	/// text differs.
	/// </summary>
	public void RefreshUI_Gold()
	{
        if (false == ZpUtility.GetActive(gameObject))
        {
            return;
        }

		if( ZpGlobals.PlayerManagerIsNull() ) {
			return;
		}

		if( LabelGameMoney.text.CompareTo( ZpGlobals.PlayerM.GameMoneyGold.ToString() ) != 0 ) {
			StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.GameMoneyGold, LabelGameMoney ) );
		}

		StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.CashStar, LabelCash ) );
		
		UpdateEnergySlider();

		m_fDelay = 0.0f;
	}

	private void OnRefreshEnergy()
	{
		RefreshUI_Energy();
	}
	
	private void UpdateEnergySlider()
    {
	}
	
	/// <summary>
	/// Moves the label from its current number to _InValue in steps of one tenth of the difference,
	/// then writes the exact value. The label must hold a number, with or without commas. For example,
	/// 100 to 150 rises by 5 every 0.02 s, and equal values skip both loops.
	/// </summary>
	private IEnumerator CoroutineDigitCount( int _InValue, UILabel _InLabel ) // Update에서는 해당 부분을 실행하지 않는다.
    {
		yield return new WaitForSeconds( m_fDelay );

		// int.Parse throws when the label holds anything but digits and commas, for example a
		// blank label.
		int lastCount = int.Parse(_InLabel.text.Replace(",", ""));
		float fCountCurrent	= (float)lastCount;
		// The integer difference is divided by ten. A difference of 7 gives 0.7 per step, so about
		// ten steps run, and equal values give 0 and skip both loops.
		float fAdd = (float)( Mathf.Abs( lastCount - _InValue ) / m_Duration );
		
		if( _InValue < lastCount ) {
			while( fCountCurrent > (float)_InValue ) {
				fCountCurrent -= fAdd;
				_InLabel.text = ZpUIHelper.GetValueToCommaNumber( (long)(Mathf.RoundToInt(fCountCurrent)) );
				yield return new WaitForSeconds( m_ConstDigitInterval );
			}
		} else {
			while( fCountCurrent < (float)_InValue ) {
				fCountCurrent += fAdd;
				_InLabel.text = ZpUIHelper.GetValueToCommaNumber( (long)(Mathf.RoundToInt(fCountCurrent)) );
				yield return new WaitForSeconds( m_ConstDigitInterval );
			}
		}
		// This last write corrects rounding and any overshoot of the final step.
		_InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)_InValue);
	}

	private void UpdateEnergy(bool _bCoroutine = false)	{
	}

	private void DestroyEnergySpriteTween()	{
	}
	
	/// <summary>
	/// The energy strings are copied every frame from the flower manager rather than refreshed by
	/// events.
	/// </summary>
	void Update()
	{
		LabelEnergyHaveCount.text = ZpSingleton<ZpFlowerManager>.instance.m_FlowerHaveCountString;
		LabelEnergyRemainTime.text = ZpSingleton<ZpFlowerManager>.instance.m_FlowerChargeTimeString;
		
		if( m_bRefreshUI == false )
		{
			UpdateEnergy(true);
		}
	}

	// Event =============================================================================================================
	void OnPressShowInvite() {
		// These handlers only broadcast; the invite, option, store, mail and achievement screens
		// are reached through whatever listens for these names.
		ZpEventListener.Broadcast( "ShowInvite" );
	}

	void OnPressButtonOption() {
		ZpEventListener.Broadcast( "PressButtonOption" );
	}
	// ============================================================================================================= Event

	void OnPressShowInAppStore_Energy() {
		ZpEventListener.Broadcast( "ShowInAppStore_Flower" );
	}
	
	void OnPressShowInAppStore_GameMoney() {
		ZpEventListener.Broadcast( "ShowInAppStore_Gold" );
	}
	
	void OnPressShowInAppStore_Cash() {
		ZpEventListener.Broadcast( "ShowInAppStore_Star" );
	}

	void OnPressShowMailBox() {
		ZpEventListener.Broadcast( "ShowPostBox" );
	}

	void OnPressShowAchievement() {
		ZpEventListener.Broadcast( "OnShowAchievement" );
	}
}

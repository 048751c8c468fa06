/*
 * Runs the flower energy recharge. Init reads the cap and charge interval from the CSV constant
 * table and adds the VIP bonus to the cap. Each frame, Update rebuilds the countdown and count
 * strings. When the deadline has passed and energy is below the cap, Update adds one flower, sets
 * the next deadline and refreshes the 0–1 slider value. Init needs the CSV pool and the player's
 * VIP info to be ready.
 */
using System;
using System.Text;
using UnityEngine;

public class ZpFlowerManager : ZpSingleton<ZpFlowerManager>
{
	/// <summary>
	/// Charge cap. Init replaces the default with the table value and then adds the VIP bonus.
	/// </summary>
	public long MAX_CHARGE_FLOWER = 10L;

	/// <summary>
	/// Used as seconds despite the name: it is passed to TimeSpan.FromSeconds, so 600 means ten
	/// minutes.
	/// </summary>
	public long FLOWER_CHARGE_MINUTES = 600L;

	public long MAX_SLIDER_FLOWER;

	public string m_FlowerHaveCountString = string.Empty;

	public string m_FlowerChargeTimeString = string.Empty;

	public float m_FlowerSlider;

	public string tempPushStr = string.Empty;

	public int tempPushInt;

	public override void Init()
	{
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("flower_recharge_value", out MAX_CHARGE_FLOWER);
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("flower_charge_time", out FLOWER_CHARGE_MINUTES);
		UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
		// The slider cap is taken before the VIP bonus. A base of 10 and a bonus of 5 give
		// MAX_CHARGE_FLOWER 15 but MAX_SLIDER_FLOWER 10.
		MAX_SLIDER_FLOWER = MAX_CHARGE_FLOWER;
		MAX_CHARGE_FLOWER += ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo.GetVIPBenefitsInfo(ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPInfo.m_VipGrade).nBonusMaxEnergy;
	}

	private void Update()
	{
		ZpPlayerManager playerM = ZpGlobals.PlayerM;
		if (!playerM)
		{
			return;
		}
		DateTime now = ZpRealTime.NowRealTime();
		TimeSpan timeSpan = playerM.FlowerChargeTime.Subtract(now);
		if (playerM.Energy >= MAX_CHARGE_FLOWER)
		{
			m_FlowerChargeTimeString = "max";
		}
		else
		{
			string empty = string.Empty;
			// Only the minutes and seconds parts are shown, so 9 min 5 s reads 9:05 and any hours
			// are dropped.
			empty = string.Format("{0}:{1:00}", timeSpan.Minutes, timeSpan.Seconds);
			m_FlowerChargeTimeString = empty;
		}
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(ZpUIHelper.GetValueToCommaNumber((long)playerM.Energy));
		stringBuilder.Append("/");
		stringBuilder.Append(MAX_CHARGE_FLOWER);
		m_FlowerHaveCountString = stringBuilder.ToString();
		// Adds one flower per deadline. The next deadline is set from now, so time past the old
		// deadline is not carried over toward further charges.
		if ((int)timeSpan.TotalSeconds <= 0 && playerM.Energy < MAX_CHARGE_FLOWER)
		{
			playerM.Energy++;
			playerM.FlowerChargeTime = now + TimeSpan.FromSeconds(FLOWER_CHARGE_MINUTES);
			RequestRemainFlowerChargeTime();
		}
	}

	public void RequestRemainFlowerChargeTime()
	{
		if (!ZpGlobals.PlayerManagerIsNull())
		{
			// Energy above the slider cap, which the VIP bonus allows, is clamped before it is
			// fitted into 0–1.
			long value = Math.Min((long)ZpGlobals.PlayerM.Energy, MAX_SLIDER_FLOWER);
			m_FlowerSlider = CMath.Cfit(value, 0f, MAX_SLIDER_FLOWER, 0f, 1f);
		}
	}

	/// <summary>
	/// Fills "0:00" from the right with the digits of time. 125 gives 1:25 and 5 gives 0:05; 1234
	/// gives 2:34, because digits past the third are ignored.
	/// </summary>
	private string ToRemain(int time)
	{
		string digits = time.ToString();
		string template = "0:00";
		char[] chars = template.ToCharArray();
		for (int i = 0; i < digits.Length; i++)
		{
			int digitIndex = digits.Length - i - 1;
			char c = digits[digitIndex];
			switch (i)
			{
			case 0:
				chars[3] = c;
				break;
			case 1:
				chars[2] = c;
				break;
			case 2:
				chars[0] = c;
				break;
			}
		}
		return new string(chars);
	}
}

/*
 * Lists the cash-guide states that ZpPlayerManager stores and resets to NONE.
 */
using UnityEngine;
using NMSSSV;

//갯차차 이미지 전환작업
public enum CASHGUIDE
{
	NONE,
	CASHGUIDECONTROL,
	SALETIMEEVENT,
	SALEPOPCHANGE,
	URLGETIMG,
	MENULISTOPEN,
	COUPONLOCALIZE
}

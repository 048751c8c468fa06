/*
 * ZpMessageBox subclass that adds one public label field, m_Price.
 */
using UnityEngine;

public class ZpMessageBoxStraitWin : ZpMessageBox
{
	public UILabel m_Price;
}

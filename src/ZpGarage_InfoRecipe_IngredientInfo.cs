/*
 * Draws one recipe ingredient slot: its icon plus a "have/need" count coloured by whether the
 * stock is enough. SetIngredientInfo returns that enough-ness so the recipe panel can combine all
 * the slots. The icon's local position is saved in Awake, restored for a real ingredient, and
 * lowered to y = 0 for an empty slot, so Awake must run before the first call.
 */
using UnityEngine;
using System.Text;

using AldaRo;

public class ZpGarage_InfoRecipe_IngredientInfo : MonoBehaviour
{
	public UITexture m_textureItem;
	public UILabel m_labelIngredientCount;

	Vector3 m_vOriItemPos = Vector3.zero;

	void Awake()
	{
		m_vOriItemPos = m_textureItem.transform.localPosition;
	}

	public bool SetIngredientInfo( int _nItemID, int _nHaveItemCount, int _nItemNeedCount )
	{
		bool bEnoughResource = true;

		// An item ID of 0 or less means there is no ingredient, and the method then returns true.
		if( 0 < _nItemID )
		{
			m_textureItem.mainTexture = (Texture)ZpGlobals.AssetM.LoadIconTexture( ZpItemUtil.GetItemResourcePath( ItemType.PRODUCT ) + (string)ZpGlobals.s_ScriptItemDB.GetItemDB( _nItemID, KEY_ITEMDB.s_Icon.ToString() ) );
			// The icon object is shown only if a texture actually loaded.
			NGUITools.SetActiveSelf( m_textureItem.gameObject, ( m_textureItem.mainTexture != null ) ? true : false  );
			m_textureItem.transform.localPosition = m_vOriItemPos;

			bEnoughResource = ( _nHaveItemCount >= _nItemNeedCount ) ? true : false;
			// The shown count is capped at the need. Having 7 of 5 shows "5/5" in the enough
			// colour, and having 2 of 5 shows "2/5" in the other colour.
			int nCount = ( true == bEnoughResource ) ? _nItemNeedCount : _nHaveItemCount;

			NGUITools.SetActiveSelf( m_labelIngredientCount.gameObject, true );
			if( nCount > _nItemNeedCount ) nCount = _nItemNeedCount;

			StringBuilder stbCount = new StringBuilder( nCount.ToString() );
			stbCount.Append( "/" );
			stbCount.Append( _nItemNeedCount );

			m_labelIngredientCount.color = ( bEnoughResource == true ) ? new Color( 178f/255f, 217f/255f, 0f/255f ) : new Color( 255f/255f, 132f/255f, 0f/255f );
			ZpUIHelper.AutoUILabelResize( m_labelIngredientCount, stbCount.ToString() );
		}
		else
		{
			SetEmptyIngredient();
		}

		return  bEnoughResource;
	}

	void SetEmptyIngredient()
	{
		m_textureItem.mainTexture = ZpItemUtil.LoadEmptyItemTexture();

		Vector3 vItemPos = m_vOriItemPos;
		vItemPos.y = 0;
		m_textureItem.transform.localPosition = vItemPos;

		NGUITools.SetActiveSelf( m_labelIngredientCount.gameObject, false );
	}
}

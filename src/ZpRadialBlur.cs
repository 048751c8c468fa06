/*
 * Radial-blur image effect. Each rendered frame passes the current strength, width, clip radius
 * and color to a lazily built material and blits the source through it. Other scripts lower the
 * strength with DecreaseBlurStrength and restore it with ResetBlurSterngth.
 */
using UnityEngine;

[AddComponentMenu( "BM-Script/ZpRadialBlur" )]
public class ZpRadialBlur : MonoBehaviour
{
	public Shader		m_Shader;
	public Color[]		m_ArrayColor;
	public float		m_BlurStrength	= 5.0f;
	public float		m_BlurWidth		= 2.0f;
	public float		m_ClipRadius	= 0.35f;

	float				m_BlurStrengthCurrent;
	Color				m_MainColor		= Color.white;

	Material			m_Material;

	Material GetMaterial()
	{
		// Built on first use and flagged so it is neither shown nor saved with the scene.
		if ( m_Material == null )
		{
			m_Material		= new Material( m_Shader );
			m_Material.hideFlags = HideFlags.HideAndDontSave;
		}
		
		return m_Material;
	}

	// Use this for initialization
	void Start()
	{
		if( m_Shader == null )
		{
			ZpLog.Error( ZpLog.E_Category.None, "shader missing!", this );
		}
		
		m_BlurStrengthCurrent	= m_BlurStrength;
	}

	public void SetColor( int InIndex )
	{
		// An index outside the array leaves the current color unchanged.
		if( InIndex < m_ArrayColor.Length && InIndex > -1 )
		{
			m_MainColor				= m_ArrayColor[ InIndex ];
		}
	}

	public void ResetBlurSterngth()
	{
		m_BlurStrengthCurrent	= m_BlurStrength;
	}

	public void DecreaseBlurStrength( float InDecrease )
	{
		m_BlurStrengthCurrent	-= InDecrease;
	}

	void OnRenderImage( RenderTexture source, RenderTexture dest )
	{
		GetMaterial().SetFloat( "_BlurStrength", m_BlurStrengthCurrent );
		GetMaterial().SetFloat( "_BlurWidth", m_BlurWidth );
		GetMaterial().SetFloat( "_ClipRadius", m_ClipRadius );
		GetMaterial().SetFloat( "_iHeight", 1.0f );
		GetMaterial().SetFloat( "_iWidth", 1.0f );
		GetMaterial().SetColor( "_MainColor", m_MainColor );

		Graphics.Blit( source, dest, GetMaterial() );
	}
}

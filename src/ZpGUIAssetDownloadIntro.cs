/*
 * Cycles intro images while assets download. SetIntroDictionary loads static settings and the
 * image list from a parsed dictionary and optionally shuffles the list. Start then launches a loop
 * that, on each cycle, moves the top image to the bottom widget, hides the top, and downloads the
 * next listed image into it. Textures are kept for only the two newest URLs.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using System.Linq;

public class ZpGUIAssetDownloadIntro : MonoBehaviour
{
	//#region Static Variables
	public	static float							m_Delay		= 1.0f ;
	public	static bool								m_Show		= true ;
	public	static bool								m_Loop		= true ;
	public	static bool								m_Random	= false;
	public	static List<string>						m_Sequence = new List<string>();
	//#endregion

	//#region Static Interfaces
	public static void SetIntroDictionary( IDictionary InDictionary )
	{
		// Requires an "intro" entry whose delay is a boxed double, whose show, loop and random
		// entries are booleans, and whose sequence is a list of strings; a missing key or a
		// different type throws.
		Dictionary<string,object> ADictionaryRoot = ( Dictionary<string,object> ) InDictionary[ "intro" ];
		
		m_Delay		= ( float )( double ) ADictionaryRoot[ "delay" ];
		m_Show		= ( bool )            ADictionaryRoot[ "show" ];
		m_Loop		= ( bool )            ADictionaryRoot[ "loop" ];
		m_Random	= ( bool )            ADictionaryRoot[ "random" ];

		List<object> ArraySequence = ( List<object> ) ADictionaryRoot[ "sequence"];

		m_Sequence.Clear();
		foreach( object AObjectSequence in ArraySequence )
		{
			m_Sequence.Add( ( string ) AObjectSequence );
		}
		
		// In-place Fisher–Yates shuffle: Random.Range excludes its upper bound, so each position i
		// swaps with a random index from i to the end of the list.
		if( m_Random )
		{
			for( int i = 0 ; i < m_Sequence.Count ; i ++ )
			{
				string ASwap = m_Sequence[ i ];
				int ATarget = UnityEngine.Random.Range( i , m_Sequence.Count );
				m_Sequence[ i ] = m_Sequence[ ATarget ];
				m_Sequence[ ATarget ] = ASwap;
			}
		}
	}
	//#endregion
	
	//#region Variables
	public	UITexture						m_IntroImageTop		;
	public	UITexture						m_IntroImageBottom	;
	public	Texture2D						m_IntroImageBlank	;
	//#endregion
	
	//#region Instance Variables
	private	int								m_Index		;
	//#endregion

	//#region Instance Interfaces
	public string GetNextImage()
	{
		// Cycles by modulo, so with three entries the calls return items 0, 1, 2, 0 and so on; an
		// empty list throws DivideByZeroException.
		return m_Sequence[ m_Index ++ % m_Sequence.Count ];
	}

	IEnumerator ShowImageCoroutine()
	{
		List<string> downloadurls = new List<string>();
		
		while( true )
		{
			m_IntroImageBottom.mainTexture = m_IntroImageTop.mainTexture;
			m_IntroImageTop.alpha = 0.0f;

			string imageurl = ZpGlobals.AssetM.GetPictureURLOnIntro( GetNextImage() );
			
			downloadurls.Add( imageurl );
			
			// Only the two newest URLs keep their textures, which covers the images on the top and
			// bottom widgets.
			if( downloadurls.Count > 2 )
			{
				ZpSingleton<ZpDownloadTextureManager>.instance.DestroyDownloadTexture( downloadurls[ 0 ] );
				downloadurls.RemoveAt( 0 );
			}

			ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload( imageurl , m_IntroImageTop );

			// Each cycle lasts at least m_Delay seconds and continues until this download is
			// finished.
			yield return new WaitForSeconds( m_Delay ); 

			while( !ZpSingleton<ZpDownloadTextureManager>.instance.IsDownloadTexture(imageurl) ) yield return null;
		}
	}
	//#endregion
	
	//#region MonoBehaviour Functions
	void Start ()
	{
		if( m_Show )
		{
			StopCoroutine( "ShowImageCoroutine" );
			StartCoroutine( "ShowImageCoroutine" );
		}
	}
	//#endregion
}

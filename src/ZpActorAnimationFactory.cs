/*
 * Builds character and vehicle GameObjects from integer item IDs by reading slot data from
 * ZpItemDB, loading prefabs from Resources and attaching them to an instantiated skeleton prefab.
 * CreateCharacter and CreateVehicle follow the same path. Each decodes its input IDs into a
 * per-type slot array, fills empty slots from the database's default entries and applies override
 * entries that replace or clear slots. It then loads the bone prefab and instantiates and attaches
 * every nonzero slot. Part and bone lookups try the locale-specific model path first and fall back
 * to a fixed actor folder. LOD groups are added only for play models, and vehicle effect prefabs
 * are loaded once into static fields and reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpActorAnimationFactory : MonoBehaviour
{
	/// <summary>
	/// Fallback ID written into the character's FACE slot when no face item is supplied. Whatever
	/// ID ends up in FACE also names the bone prefab loaded for the character.
	/// </summary>
	public const int m_ConstDefaultFacePartsIndex = 10199000;
	/// <summary>
	/// Folder used when the locale-specific model path has no matching prefab; the Play or Display
	/// item and bone paths are appended to it.
	/// </summary>
	public const string m_ConstCharacterPath = "Actors/Characters/";
	/// <summary>
	/// Fallback vehicle BODY ID and the ID whose bone prefab every vehicle is built on. It is also
	/// the inclusive lower bound of accepted vehicle part IDs and the exclusive upper bound of
	/// character part IDs.
	/// </summary>
	public const int m_ConstDefaultBodyPartsIndex = 20000000;
	/// <summary>
	/// Vehicle counterpart of m_ConstCharacterPath, used when the locale path has no matching
	/// vehicle prefab or bone.
	/// </summary>
	public const string m_ConstVehiclePath = "Actors/Vehicles/";
	
	// Character LOD Ratio
	private const float m_LODRatio_CHARACTER_HAT		= 0.01f;
	/// <summary>
	/// Each ratio is the screen-relative height given to a single-level LOD: once the part covers
	/// less than that fraction of the screen height, Unity culls it. Shoes at 0.2 therefore vanish
	/// long before a hat at 0.01.
	/// </summary>
	private const float m_LODRatio_CHARACTER_TOP		= 0.02f;
	private const float m_LODRatio_CHARACTER_PANTS		= 0.1f;
	private const float m_LODRatio_CHARACTER_GLOVES		= 0.1f;
	private const float m_LODRatio_CHARACTER_SHOES		= 0.2f;
	private const float m_LODRatio_CHARACTER_HAIR		= 0.01f;
	private const float m_LODRatio_CHARACTER_FACE		= 0.03f;
	
	// Vehicle LOD Ratio
	private const float m_LODRatio_VEHICLE_HANDLE		= 0.05f;
	/// <summary>
	/// Vehicle parts use the same single-level scheme. The BODY ratios are applied to sub-objects
	/// found by name keyword rather than to the whole body.
	/// </summary>
	private const float m_LODRatio_VEHICLE_CHAIR		= 0.10f;
	private const float m_LODRatio_VEHICLE_SPOILER		= 0.05f;
	private const float m_LODRatio_VEHICLE_MUFFLER		= 0.05f;
	private const float m_LODRatio_VEHICLE_WHEEL		= 0.03f;
	private const float m_LODRatio_VEHICLE_BODY_FRAME	= 0.01f;
	private const float m_LODRatio_VEHICLE_BODY_LIGHT_FRONT		= 0.1f;
	private const float m_LODRatio_VEHICLE_BODY_LIGHT_REAR		= 0.05f;
	private const float m_LODRatio_VEHICLE_BODY_LIGHT_WINDOW	= 0.05f;
	private const float m_LODRatio_VEHICLE_BODY_LIGHT_INTERIOR	= 0.02f;
	private const float m_LODRatio_VEHICLE_BODY_LIGHT_METAL		= 0.05f;
	
	/// <summary>
	/// Effect prefabs cached by the Instanciate methods on first use, so later calls only
	/// instantiate. The static fields are shared by every caller.
	/// </summary>
	private static UnityEngine.Object ms_ObjectBodyEffect = null;
	private static UnityEngine.Object ms_ObjectMufflerEffect;
	private static UnityEngine.Object ms_ObjectDriftEffect;
	private static UnityEngine.Object ms_ObjectShadowEffect;
	private static UnityEngine.Object ms_ObjectShadowEffect_Bike;
		
	/// <summary>
	/// Builds one character from a single item ID and returns null when the bone prefab for the
	/// resolved FACE slot cannot be loaded. is_play_model chooses the Play or Display prefab folder
	/// and also whether LOD groups are added.
	/// </summary>
	public static GameObject CreateCharacter( int PartsIndex, bool is_play_model )
	{
		UnityEngine.Debug.LogError(PartsIndex.ToString());
		
		float StartCheckTime = Time.realtimeSinceStartup;
	
		ZpItemDB itemdb = ZpItemDB.Instance;
	
		// Sized END + 1 so that the END result ConvertPartIDToType gives for an unrecognised type
		// code still indexes a real slot.
		int[] PartsArray = new int[ (int)BMCharacterPartsType.END + 1];
		
		// Only IDs in [10000000, 20000000) are placed, and the two digits above the last three
		// pick the slot. For 10182345: 10182345 % 100000 = 82345, / 1000 = 82, which maps to HAIR.
		// Any other ID leaves every slot at 0, so the character is built from defaults alone.
		if ( PartsIndex >= 10000000 && PartsIndex < m_ConstDefaultBodyPartsIndex )
		{
			//PartsIndex % 100000 / 1000 == 6
			
			PartsArray[ (int)ConvertPartIDToType( PartsIndex % 100000 / 1000 ) ] = PartsIndex;			
		}
		
		int[] FinalPartsArray = new int[ (int)BMCharacterPartsType.END + 1];
		
		// All later steps read and write FinalPartsArray only; PartsArray is not touched again.
		System.Array.Copy( PartsArray, FinalPartsArray, (int)BMCharacterPartsType.END + 1 );
		
		// override
		if ( FinalPartsArray[1] > 0 && itemdb.Contains( FinalPartsArray[1], KEY_ITEMDB.i_OverrideBone.ToString( ) ) )
		{
			// If the item in slot 1 has an override-bone entry, its value is written into slot 11.
			// Then, for each listed key whose stored value on that item is 0, the matching slot is
			// cleared, so the default fills below can refill it.
			FinalPartsArray[11] = (int)itemdb.GetItemDB( FinalPartsArray[1], KEY_ITEMDB.i_OverrideBone.ToString( ) );	
			
			KEY_ITEMDB[] ArrayKeySet = { KEY_ITEMDB.i_OverrideHair, KEY_ITEMDB.i_OverrideHat, KEY_ITEMDB.i_OverrideTop, KEY_ITEMDB.i_OverridePants, KEY_ITEMDB.i_OverrideGloves, KEY_ITEMDB.i_OverrideShoes };
			
			foreach ( KEY_ITEMDB tmpOverrideKey in ArrayKeySet )
			{
				if ( (int)itemdb.GetItemDB( FinalPartsArray[1], tmpOverrideKey.ToString( ) ) == 0 )
				{
					switch ( tmpOverrideKey )
					{
					case KEY_ITEMDB.i_OverrideHair:
						FinalPartsArray[(int)BMCharacterPartsType.HAIR] = 0;
						break;				
					case KEY_ITEMDB.i_OverrideHat:
						FinalPartsArray[(int)BMCharacterPartsType.HAT] = 0;
						break;				
					case KEY_ITEMDB.i_OverridePants:
						FinalPartsArray[(int)BMCharacterPartsType.PANTS] = 0;
						break;				
					case KEY_ITEMDB.i_OverrideGloves:
						FinalPartsArray[(int)BMCharacterPartsType.GLOVES] = 0;
						break;				
					case KEY_ITEMDB.i_OverrideShoes:
						FinalPartsArray[(int)BMCharacterPartsType.SHOES] = 0;
						break;
					}					
				}
			}			
		}		
					
		// A FACE value below 1, including negatives, falls back to m_ConstDefaultFacePartsIndex.
		// The same ID is later handed to LoadCharacterBone, so a bone ID is always attempted.
		if ( FinalPartsArray[(int)BMCharacterPartsType.FACE] < 1 )
		{
			// Set Default Character Type
			FinalPartsArray[(int)BMCharacterPartsType.FACE] = m_ConstDefaultFacePartsIndex;
		}
		
		// Defaults only fill slots still below 1 and are read from whichever bone ended up in
		// the FACE slot (the bone), so they must run after the bone fallback above.
		if ( FinalPartsArray[(int)BMCharacterPartsType.HAT] < 1 && itemdb.Contains( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultHat.ToString()) )
			FinalPartsArray[(int)BMCharacterPartsType.HAT] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultHat.ToString() );
		// Each default fill needs both an empty slot and a database entry for the key. A stored
		// value of 0 leaves the slot empty.
		if ( FinalPartsArray[(int)BMCharacterPartsType.TOP] < 1 && itemdb.Contains( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultTop.ToString()) )
			FinalPartsArray[(int)BMCharacterPartsType.TOP] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultTop.ToString() );
		if ( FinalPartsArray[(int)BMCharacterPartsType.PANTS] < 1 && itemdb.Contains( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultPants.ToString()) )
			FinalPartsArray[(int)BMCharacterPartsType.PANTS] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultPants.ToString() );
		if ( FinalPartsArray[(int)BMCharacterPartsType.GLOVES] < 1 && itemdb.Contains( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultGloves.ToString()) )
			FinalPartsArray[(int)BMCharacterPartsType.GLOVES] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultGloves.ToString() );
		if ( FinalPartsArray[(int)BMCharacterPartsType.SHOES] < 1 && itemdb.Contains( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultShoes.ToString()) )
			FinalPartsArray[(int)BMCharacterPartsType.SHOES] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultShoes.ToString() );
		if ( FinalPartsArray[(int)BMCharacterPartsType.HAIR] < 1 && itemdb.Contains( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultHair.ToString()) )
			FinalPartsArray[(int)BMCharacterPartsType.HAIR] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMCharacterPartsType.FACE], KEY_ITEMDB.i_DefaultHair.ToString() );
		
		// override with group
		KEY_ITEMDB[] ArrayKeySetOverride = { KEY_ITEMDB.i_OverrideBone, KEY_ITEMDB.i_OverrideHat, KEY_ITEMDB.i_OverrideTop, KEY_ITEMDB.i_OverridePants, KEY_ITEMDB.i_OverrideGloves, KEY_ITEMDB.i_OverrideShoes };
		
		// Every slot, including empty ones and the FACE bone, is checked against each group
		// override key. A found value goes to the slot decoded from its own digits, not to the
		// slot the key names. Because foreach over an array reads elements by index, an override
		// written to a later slot is itself checked when the loop reaches it, and the last write
		// to a slot wins.
		foreach ( int parts_index in FinalPartsArray )
		{
			foreach ( KEY_ITEMDB tmpOverrideKey in ArrayKeySetOverride )
			{
				if ( itemdb.Contains( parts_index, System.Enum.GetName( typeof(KEY_ITEMDB), tmpOverrideKey ) ) )
				{
					int override_index = (int)itemdb.GetItemDB( parts_index, System.Enum.GetName( typeof(KEY_ITEMDB), tmpOverrideKey ) );
					
					// Example: an override value of 10101000 gives 10101000 % 100000 = 1000, /
					// 1000 = 1, so it lands in the TOP slot and replaces whatever was there.
					FinalPartsArray[ (int)ConvertPartIDToType( override_index % 100000 / 1000 ) ] = override_index;
				}
			}
		}
		
		bool player_model = is_play_model;
						
		// The FACE slot, after defaults and overrides, picks the skeleton prefab; every other part
		// is attached to this instance.
		UnityEngine.Object BoneModeler_Prefab = LoadCharacterBone( FinalPartsArray[(int)BMCharacterPartsType.FACE], player_model );
		
		// Without a bone there is nothing to attach parts to, so the build returns null instead of
		// a partial character.
		if( BoneModeler_Prefab == null )
		{
			return null;
		}
		
		GameObject Character = Instantiate(BoneModeler_Prefab) as GameObject;
		
		// The bone itself gets the FACE ratio, applied to the first Renderer found in its
		// hierarchy.
		AddLodGroup( Character, BMCharacterPartsType.FACE, !player_model );
		
		for ( int ui_index = 0; ui_index < FinalPartsArray.Length; ++ui_index )
		{
			// The type is recomputed from the stored ID rather than taken from ui_index, so the
			// LOD ratio and hair handling follow the ID's own digits even when it sits in another
			// slot.
			BMCharacterPartsType EnumPartType = ConvertPartIDToType( FinalPartsArray[ui_index] % 100000 / 1000 );

			// Empty slots are skipped, and so is a FACE ID, because that ID was already used as
			// the bone.
			if ( FinalPartsArray[ui_index] > 0 && EnumPartType != BMCharacterPartsType.FACE )
			{				
				// Example: ID 10182345 as a play model gives Play/Prefabs/Item10182345, tried
				// under the locale model path first and then under Actors/Characters/.
				string tmpPath = ( player_model ? "Play" : "Display" ) + "/Prefabs/Item" + FinalPartsArray[ui_index].ToString();
				
				string FullPath = ZpUtility.GetModelPathForLocale() + tmpPath;
					
				UnityEngine.Object modeler_prefab = Resources.Load( FullPath );
				
				if ( modeler_prefab == null )
				{
					modeler_prefab = Resources.Load( m_ConstCharacterPath + tmpPath );
				}
				
				// A missing part is logged and skipped, so the character is still returned without
				// it.
				if ( modeler_prefab == null )
				{
					ZpLog.Normal( ZpLog.E_Category.None, "Can't Find Actors/Chracters/" + ( ( player_model ) ? "Play" : "Display" ) + "/Prefabs/Item" + FinalPartsArray[ui_index].ToString() );
					continue;	
				}
				
				GameObject part_model = Instantiate(modeler_prefab) as GameObject;
					
				// Hair prefabs hold several variants as children whose names end in _0, _1 or _2,
				// and only one of them is kept on the character.
				if ( ConvertPartIDToType( FinalPartsArray[ui_index] % 100000 / 1000 ) == BMCharacterPartsType.HAIR )
				{
					GameObject HairRoot = part_model;
					
					// The variant number comes from slot 0's RequireHair entry. Values below 0 or
					// above 2 become 0, so a stored 5 selects the child ending in _0.
					int hairTypeValue = (int)itemdb.GetItemDB( FinalPartsArray[0], KEY_ITEMDB.i_RequireHair.ToString( ) );
					if ( hairTypeValue < 0 )
					{
						hairTypeValue = 0;	
					}
					else if ( hairTypeValue > 2 )
					{
						hairTypeValue = 0;	
					}
					
					foreach ( Transform Item in part_model.transform )
					{
						// Takes the last two characters of each child name, so child names need at
						// least two characters. A child named Hair_1 yields _1 and matches variant
						// 1.
						string nameSuffix = Item.gameObject.name.Substring( Item.gameObject.name.Length - 2);

						if ( nameSuffix == "_" + hairTypeValue.ToString() )
						{
							part_model = Item.gameObject;
							break;
						}
					}

					// The chosen child is reparented before its original root is destroyed;
					// otherwise DestroyImmediate would remove it together with the root.
					part_model.transform.parent = Character.transform;

					DestroyImmediate(HairRoot);
				}
				else
				{
					part_model.transform.parent = Character.transform;
				}
				
				// Receives EnumPartType, so a hair variant gets the hair ratio on its own
				// Renderer. SetLOD does nothing when the object has no Renderer component.
				AddLodGroup( part_model, EnumPartType, !player_model );
				
				// Skinned parts carry their own list of bone names. When both components are
				// present, the mesh's bones are rebound by name to the transforms of the
				// instantiated skeleton so the part deforms with it. Parts lacking either
				// component keep their bones as they are.
				SkinnedMeshRenderer skinnedMeshRenderer = part_model.GetComponent( typeof( SkinnedMeshRenderer ) ) as SkinnedMeshRenderer;
				ZpCharacterMakePrefabsBoneName bone_name = part_model.GetComponent( typeof( ZpCharacterMakePrefabsBoneName ) ) as ZpCharacterMakePrefabsBoneName;
				
				if( skinnedMeshRenderer != null && bone_name != null ) 
				{
					Transform[] newBones = new Transform[bone_name.m_strBoneNames.Length];
					
					for( int index = 0; index < bone_name.m_strBoneNames.Length; index++ ) 
					{		
						// Each listed name is expected to exist under Character, because the
						// lookup result is dereferenced without a check. The array keeps the order
						// of m_strBoneNames, which the mesh's bone weight indices refer to.
						newBones[index] = ZpUtility.FindGameObjectByNameRecursive( Character, bone_name.m_strBoneNames[index] ).transform;
					}					
					skinnedMeshRenderer.bones = newBones;
				}
			}
		}
				
		// Added and initialised only after every part is attached, so Init runs on the complete
		// hierarchy.
		ZpCharacterAnimationCommunity Charater_Community = Character.AddComponent( typeof( ZpCharacterAnimationCommunity ) ) as ZpCharacterAnimationCommunity;
		
		Charater_Community.Init( Character, false );
		
		return Character;
	}
	
	/// <summary>
	/// Maps the two-digit type code (ID % 100000 / 1000) to a character part type. Codes 0 to 4, 70
	/// to 72, 81 to 83 and 99 are recognised, and 99 is the FACE bone. Any other code returns END,
	/// which CreateCharacter still indexes as a slot.
	/// </summary>
	public static BMCharacterPartsType ConvertPartIDToType( int id )
	{
		if ( id == 0 ) return BMCharacterPartsType.HAT;
		if ( id == 1 ) return BMCharacterPartsType.TOP;
		if ( id == 2 ) return BMCharacterPartsType.PANTS;
		if ( id == 3 ) return BMCharacterPartsType.GLOVES;
		if ( id == 4 ) return BMCharacterPartsType.SHOES;
		
		if ( id == 70 ) return BMCharacterPartsType.SKIN;
		if ( id == 71 ) return BMCharacterPartsType.EYE_COLOR;
		if ( id == 72 ) return BMCharacterPartsType.HAIR_COLOR;
		
		if ( id == 81 ) return BMCharacterPartsType.EYES;
		if ( id == 82 ) return BMCharacterPartsType.HAIR;
		if ( id == 83 ) return BMCharacterPartsType.MOUTH;
		
		if ( id == 99 ) return BMCharacterPartsType.FACE;
		
		return BMCharacterPartsType.END;
	}
	
	/// <summary>
	/// Loads the character skeleton prefab named Bone followed by the ID from the Play or Display
	/// folder, locale path first and then Actors/Characters/. Returns null if neither exists and
	/// leaves instantiation to the caller.
	/// </summary>
	public static UnityEngine.Object LoadCharacterBone( int InBoneID, bool IsPlayModel )
	{
		string tmpPath = ( IsPlayModel ? "Play" : "Display" ) + "/Prefabs/Bone" + InBoneID.ToString();

		string FullPath = ZpUtility.GetModelPathForLocale() + tmpPath;

		UnityEngine.Object BoneModeler_Prefab = Resources.Load( FullPath );

		if ( BoneModeler_Prefab == null )
		{
			BoneModeler_Prefab = Resources.Load( m_ConstCharacterPath + tmpPath  );
		}

		return BoneModeler_Prefab;
	}
	
	/// <summary>
	/// Adds a one-level LODGroup to a character part; display models get no LOD. HAT through HAIR
	/// set the LOD on InTarget's own Renderer, while FACE searches InTarget and its children for
	/// the first Renderer. Types without a case, such as EYES, MOUTH or END, get no LOD.
	/// </summary>
	private static void AddLodGroup( GameObject InTarget, BMCharacterPartsType InPartType, bool IsDisplayMode )
	{
		if (IsDisplayMode)
		{
			// No Manin LOD for Display Mode
			return;
		}

		Renderer myRenderer = null;

		List<GameObject> ObjectList = new List<GameObject>();

		switch ( InPartType )
		{
			case BMCharacterPartsType.HAT:
			{
				SetLOD( InTarget, m_LODRatio_CHARACTER_HAT );

				break;
			}

			case BMCharacterPartsType.TOP:
			{
				SetLOD( InTarget, m_LODRatio_CHARACTER_TOP );

				break;
			}

			case BMCharacterPartsType.PANTS:
			{
				SetLOD( InTarget, m_LODRatio_CHARACTER_PANTS );

				break;
			}

			case BMCharacterPartsType.GLOVES:
			{
				SetLOD( InTarget, m_LODRatio_CHARACTER_GLOVES );

				break;
			}

			case BMCharacterPartsType.SHOES:
			{
				SetLOD( InTarget, m_LODRatio_CHARACTER_SHOES );

				break;
			}

			case BMCharacterPartsType.HAIR:
			{
				SetLOD( InTarget, m_LODRatio_CHARACTER_HAIR );

				break;
			}

			case BMCharacterPartsType.FACE:
			{
				// Head LOD
				myRenderer = InTarget.GetComponentInChildren<Renderer>();
				if (myRenderer)
				{
					SetLOD (myRenderer, m_LODRatio_CHARACTER_FACE );
				}

				break;
			}
		}
	}

	/// <summary>
	/// Forwards to the GameObject overload using the renderer's own object.
	/// </summary>
	private static void SetLOD( Renderer InRenderer, float InHeightRatio )
	{
		if ( (bool)InRenderer.gameObject )
		{
			SetLOD( InRenderer.gameObject, InHeightRatio );
		}
	}

	/// <summary>
	/// Gives the object a LODGroup with a single level holding only its own Renderer. An existing
	/// LODGroup is reused, so repeated calls replace levels rather than stacking components.
	/// Objects without a Renderer are left unchanged. With one level, the object is drawn while its
	/// screen-relative height is above InHeightRatio and culled below it.
	/// </summary>
	private static void SetLOD( GameObject InObject, float InHeightRatio )
	{
		// safe guard
		Renderer myRenderer = InObject.GetComponent<Renderer>( );
		if (myRenderer)
		{
			LOD[] myLods = new LOD[1];
			
			LODGroup myLOD = myRenderer.gameObject.GetComponent<LODGroup>( );
			if (null == myLOD)
			{
				myLOD = myRenderer.gameObject.AddComponent<LODGroup>();
			}

			Renderer[] myRenders = new Renderer[1];
			myRenders[0] = myRenderer;
			myLods[0] = new LOD( InHeightRatio, myRenders );

			// SetLODs replaces whatever levels the group had, so the last call on an object
			// decides its ratio.
			myLOD.SetLODS(myLods);
		}
	}
	
	/// <summary>
	/// Vehicle counterpart: HANDLE through WHEEL use the first Renderer found in the part's
	/// hierarchy, and BODY applies separate ratios to sub-objects located by keywords in their
	/// names. Display models and types without a case get no LOD.
	/// </summary>
	private static void AddLodGroup( GameObject InTarget, BMVehiclePartsType InPartType, bool IsDisplayMode )
	{
		if (IsDisplayMode)
		{
			// No Manin LOD for Display Mode
			return;
		}

		Renderer myRenderer = null;
		GameObject myObject = null;

		List<GameObject> ObjectList = new List<GameObject>();

		switch ( InPartType )
		{
			case BMVehiclePartsType.HANDLE:
			{
				myRenderer = InTarget.GetComponentInChildren<Renderer>();
				if (myRenderer)
				{
					SetLOD (myRenderer, m_LODRatio_VEHICLE_HANDLE );
				}
				
				break;
			}

			case BMVehiclePartsType.CHAIR:
			{
				myRenderer = InTarget.GetComponentInChildren<Renderer>();
				if (myRenderer)
				{
					SetLOD (myRenderer, m_LODRatio_VEHICLE_CHAIR );
				}

				break;
			}

			case BMVehiclePartsType.SPOILER:
			{
				myRenderer = InTarget.GetComponentInChildren<Renderer>();
				if (myRenderer)
				{
					SetLOD (myRenderer, m_LODRatio_VEHICLE_SPOILER );
				}

				break;
			}

			case BMVehiclePartsType.MUFFLER:
			{
				myRenderer = InTarget.GetComponentInChildren<Renderer>();
				if (myRenderer)
				{
					SetLOD (myRenderer, m_LODRatio_VEHICLE_MUFFLER );
				}

				break;
			}

			case BMVehiclePartsType.WHEEL:
			{
				myRenderer = InTarget.GetComponentInChildren<Renderer>();
				if (myRenderer)
				{
					SetLOD (myRenderer, m_LODRatio_VEHICLE_WHEEL );
				}

				break;
			}

			// A single object is looked up for each of the keywords _P_BB, _P_BF, _P_BR, _P_BG and
			// _P_BM, and a missing one is skipped. _P_BI uses the list overload, so every matching
			// interior object gets the interior ratio.
			case BMVehiclePartsType.BODY:
			{
				// Frame LOD
				myObject = ZpUtility.FindGameObjectByContainedKeywordRecursive( InTarget, "_P_BB" );
				if (myObject)
				{
					SetLOD (myObject, m_LODRatio_VEHICLE_BODY_FRAME );
				}
				
				// BodyBonnetFront LOD
				myObject = ZpUtility.FindGameObjectByContainedKeywordRecursive( InTarget, "_P_BF" );
				if (myObject)
				{
					SetLOD (myObject, m_LODRatio_VEHICLE_BODY_LIGHT_FRONT );
				}
				
				// BodyBonnetRear LOD
				myObject = ZpUtility.FindGameObjectByContainedKeywordRecursive( InTarget, "_P_BR" );
				if (myObject)
				{
					SetLOD (myObject, m_LODRatio_VEHICLE_BODY_LIGHT_REAR );
				}
				
				// BodyGlass LOD
				myObject = ZpUtility.FindGameObjectByContainedKeywordRecursive( InTarget, "_P_BG" );
				if (myObject)
				{
					SetLOD (myObject, m_LODRatio_VEHICLE_BODY_LIGHT_WINDOW );
				}
				
				// BodyInterior LOD
				ZpUtility.FindGameObjectByContainedKeywordRecursive( InTarget, "_P_BI", ref ObjectList );
				foreach (GameObject myTypeObject in ObjectList)
				{
					SetLOD (myTypeObject, m_LODRatio_VEHICLE_BODY_LIGHT_INTERIOR );
				}	
				
				// BodyMetal LOD
				myObject = ZpUtility.FindGameObjectByContainedKeywordRecursive( InTarget, "_P_BM" );
				if (myObject)
				{
					SetLOD (myObject, m_LODRatio_VEHICLE_BODY_LIGHT_METAL );
				}
				
				break;
			}
		}
	}
		
	/// <summary>
	/// Builds a vehicle from a list of part IDs and returns null when the shared bone prefab cannot
	/// be loaded. is_individual gates every default and override lookup, so with false only the
	/// supplied parts plus the default BODY are used. is_play_model chooses Play or Display prefabs
	/// and enables LOD groups and the body and shadow effects. InBodyClass is passed to
	/// ZpVehicleBase.SetBodyClass once every part is attached.
	/// </summary>
	public static GameObject CreateVehicle( int[] ArrayPartsIndex, bool is_play_model, bool is_individual, bool useDefaultPaint = false, int InBodyClass = 1 )
	{
		// The shared default_parts_array is reset to a zeroed array here and replaced by the
		// resolved slot array once defaults and overrides are applied.
		ZpActorAnimationUtilty.default_parts_array = null;
		ZpActorAnimationUtilty.default_parts_array = new int[(int)BMVehiclePartsType.END];
		// A full garbage collection is forced at the start of every vehicle build.
		System.GC.Collect();
		
		ZpLog.Normal(ZpLog.E_Category.Cars, "CreateVehicle");
		
		float StartCheckTime = Time.realtimeSinceStartup;
		
		int[] PartsArray = new int[ (int)BMVehiclePartsType.END ];
		
		ZpItemDB itemdb = ZpItemDB.Instance;
		
		foreach( int drop_index in ArrayPartsIndex )
		{
			// IDs in [20000000, 30000000) are placed by the two digits below the ten-millions. For
			// 20300000: 20300000 % 10000000 = 300000, / 100000 = 3, so it goes to slot 3. IDs
			// outside the range are ignored, and a later ID for the same slot replaces an earlier
			// one.
			if ( drop_index >= m_ConstDefaultBodyPartsIndex && drop_index < 30000000 )
			{
				//PartsIndex % 10000000 / 100000 == 1
				//PartsIndex % 100000 / 10000 == 0
				//PartsIndex %10000 / 1000 == 0

				PartsArray[ drop_index % 10000000 / 100000 ] = drop_index;
			}
		}
		
		// PAINT is cleared whatever was supplied, so paint comes only from the i_OverridePaint
		// entries below.
		PartsArray[(int)BMVehiclePartsType.PAINT] = 0; //force override
		
		int[] FinalPartsArray = new int[ (int)BMVehiclePartsType.END ];
		
		System.Array.Copy( PartsArray, FinalPartsArray, (int)BMVehiclePartsType.END );
		
		// An empty BODY becomes m_ConstDefaultBodyPartsIndex, so the default lookups below always
		// have a body ID to query.
		if ( FinalPartsArray[(int)BMVehiclePartsType.BODY] < 1 )	FinalPartsArray[(int)BMVehiclePartsType.BODY] = m_ConstDefaultBodyPartsIndex;
		
		// First default pass: each empty slot takes the value stored on the resolved body under
		// the matching default key. PAINT uses i_OverridePaint rather than a default key.
		if ( FinalPartsArray[(int)BMVehiclePartsType.HANDLE] < 1 && itemdb.Contains( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultHandle.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.HANDLE] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultHandle.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.CHAIR] < 1 && itemdb.Contains( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultChair.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.CHAIR] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultChair.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.SPOILER] < 1 && itemdb.Contains( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultSpoiler.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.SPOILER] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultSpoiler.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.MUFFLER] < 1 && itemdb.Contains( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultMuffler.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.MUFFLER] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultMuffler.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION] < 1 && itemdb.Contains( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultSuspension.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultSuspension.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.WHEEL] < 1 && itemdb.Contains( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultWheel.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.WHEEL] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultWheel.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.ENGINE] < 1 && itemdb.Contains( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultEngine.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.ENGINE] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultEngine.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.PAINT] < 1 && itemdb.Contains( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_OverridePaint.ToString() ) && is_individual )
			FinalPartsArray[(int) BMVehiclePartsType.PAINT] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_OverridePaint.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION_BASELINK] < 1 && itemdb.Contains( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultSuspensionBase.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION_BASELINK] = (int)itemdb.GetItemDB( FinalPartsArray[(int)BMVehiclePartsType.BODY], KEY_ITEMDB.i_DefaultSuspensionBase.ToString() );
		
		//override default with 
		if ( FinalPartsArray[(int)BMVehiclePartsType.HANDLE] < 1 && itemdb.Contains( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultHandle.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.HANDLE] = (int)itemdb.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultHandle.ToString() );
		
		// Together with the handle check above, this second pass fills slots still empty after the
		// resolved body's defaults from the default body's entries. A body with no default chair
		// therefore still gets the default body's chair when that entry exists.
		if ( FinalPartsArray[(int)BMVehiclePartsType.CHAIR] < 1 && itemdb.Contains( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultChair.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.CHAIR] = (int)itemdb.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultChair.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.SPOILER] < 1 && itemdb.Contains( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSpoiler.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.SPOILER] = (int)itemdb.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSpoiler.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.MUFFLER] < 1 && itemdb.Contains( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultMuffler.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.MUFFLER] = (int)itemdb.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultMuffler.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION] < 1 && itemdb.Contains( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspension.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION] = (int)itemdb.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspension.ToString() );

		if ( FinalPartsArray[(int)BMVehiclePartsType.WHEEL] < 1 && itemdb.Contains( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultWheel.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.WHEEL] = (int)itemdb.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultWheel.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.ENGINE] < 1 && itemdb.Contains( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultEngine.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.ENGINE] = (int)itemdb.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultEngine.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.PAINT] < 1 && itemdb.Contains( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_OverridePaint.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.PAINT] = (int)itemdb.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_OverridePaint.ToString() );
		
		if ( FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION_BASELINK] < 1 && itemdb.Contains( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspensionBase.ToString() ) && is_individual )
			FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION_BASELINK] = (int)itemdb.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspensionBase.ToString() );
		
		// Keys checked on every resolved part; a part carrying one of them can redirect another
		// slot or empty it.
		KEY_ITEMDB[] ArrayKeySetOverride = { KEY_ITEMDB.i_OverrideHandle, KEY_ITEMDB.i_OverrideChair, KEY_ITEMDB.i_OverrideSpoiler, KEY_ITEMDB.i_OverrideMuffler, KEY_ITEMDB.i_OverrideSuspension, KEY_ITEMDB.i_OverrideWheel, KEY_ITEMDB.i_OverrideEngine, KEY_ITEMDB.i_OverridePaint, KEY_ITEMDB.i_OverrideSuspensionBase };

		if ( is_individual )
		{
			foreach ( int parts_index in FinalPartsArray )
			{
				foreach ( KEY_ITEMDB tmpOverrideKey in ArrayKeySetOverride )
				{
					// The one-argument Contains requires the part ID itself to be in the database
					// before any key is read. Empty slots pass ID 0 through the same check.
					if ( itemdb.Contains( parts_index ) &&
						 itemdb.Contains( parts_index, System.Enum.GetName( typeof(KEY_ITEMDB), tmpOverrideKey ) )
					   )
					{
						int override_index = (int)itemdb.GetItemDB( parts_index, System.Enum.GetName( typeof(KEY_ITEMDB), tmpOverrideKey ) );

						// A nonzero value goes into the slot decoded from its own digits, unless
						// that slot is PAINT, which keeps the value resolved earlier. Example:
						// 20500000 % 10000000 / 100000 = 5, so slot 5 receives it.
						if ( override_index != 0 )
						{
							if ( override_index % 10000000 / 100000 != (int)BMVehiclePartsType.PAINT ) FinalPartsArray[ override_index % 10000000 / 100000 ] = override_index;
						}
						else
						{
							// A stored 0 empties the slot the key refers to. For example, a body
							// with i_OverrideSpoiler = 0 loses its spoiler even when one was
							// supplied, unless a later part's override fills the slot again.
							switch ( tmpOverrideKey )
							{
							case KEY_ITEMDB.i_OverrideHandle:
								FinalPartsArray[(int)BMVehiclePartsType.HANDLE] = 0;
								break;				
							case KEY_ITEMDB.i_OverrideChair:
								FinalPartsArray[(int)BMVehiclePartsType.CHAIR] = 0;
								break;				
							case KEY_ITEMDB.i_OverrideSpoiler:
								FinalPartsArray[(int)BMVehiclePartsType.SPOILER] = 0;
								break;				
							case KEY_ITEMDB.i_OverrideMuffler:
								FinalPartsArray[(int)BMVehiclePartsType.MUFFLER] = 0;
								break;				
							case KEY_ITEMDB.i_OverrideSuspension:
								FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION] = 0;
								break;				
							case KEY_ITEMDB.i_OverrideWheel:
								FinalPartsArray[(int)BMVehiclePartsType.WHEEL] = 0;
								break;				
							case KEY_ITEMDB.i_OverrideEngine:
								FinalPartsArray[(int)BMVehiclePartsType.ENGINE] = 0;
								break;				
							case KEY_ITEMDB.i_OverridePaint:
								FinalPartsArray[(int)BMVehiclePartsType.PAINT] = 0;
								break;				
							case KEY_ITEMDB.i_OverrideSuspensionBase:
								FinalPartsArray[(int)BMVehiclePartsType.SUSPENSION_BASELINK] = 0;
								break;
							}		
						}
					}
				}			
			}
		}
				
		// The resolved slots are published before any model is instantiated.
		ZpActorAnimationUtilty.default_parts_array = FinalPartsArray;
		
		UnityEngine.Object BoneModel_Prefab = null;

		// The bone prefab is always the default body's, whatever BODY resolved to; the resolved
		// body is attached to it as a part further down.
		BoneModel_Prefab = LoadVehicleBone( m_ConstDefaultBodyPartsIndex, is_play_model );

		// Bike detection uses the resolved BODY and selects both the shadow effect and the wheel
		// child filtering below.
		bool IsThisMotorbike = ZpItemUtil.IsBikeParts( FinalPartsArray[(int)BMVehiclePartsType.BODY] );
						
		if( BoneModel_Prefab == null )
		{
			return null;
		}
		
		GameObject Vehicle = Instantiate( BoneModel_Prefab) as GameObject;
		
		// Remove Collision Mesh 
		Renderer[] allRenderers = Vehicle.GetComponentsInChildren<Renderer>();
		// Renderers named exactly Collision stay in the hierarchy but are hidden.
		for( int i = 0 ; i < allRenderers.Length ; i++ )
		{
			if( allRenderers[i].name == "Collision" )
			{
				allRenderers[i].enabled = false;
			}
		}
		
		ZpVehicleEffect tmpVE = null;
		
		// Play models get a body effect under MainRoot and a ground shadow effect at local (0,
		// 0.5, 0), turned 90 degrees on X. Both steps expect the bone prefab to contain MainRoot.
		if ( is_play_model )
		{
			GameObject myBodyEffect	= InstanciateBodyEffect();
			Transform mytransBody	= ZpUtility.FindGameObjectByNameRecursive( Vehicle, "MainRoot" ).transform;
			myBodyEffect.transform.parent = mytransBody;
			
			GameObject tmpEffect;
			
			if( IsThisMotorbike ) tmpEffect = InstanciateShadowEffectBike();
			else tmpEffect = InstanciateShadowEffect();
			
			// The PrefabVehicleShadow(OutGame) object is added under MainRoot at local (0, 4, 0)
			// only when the ground shadow effect was instantiated.
			if ( tmpEffect )
			{
				tmpEffect.transform.parent = Vehicle.transform;
				tmpEffect.transform.localPosition = new Vector3( 0.0f, 0.5f, 0.0f );
				tmpEffect.transform.localEulerAngles = new Vector3( 90.0f, 0.0f, 0.0f );
				
				GameObject parantObject = ZpUtility.FindGameObjectByNameRecursive( Vehicle, "MainRoot" );
				GameObject shadowObect = Resources.Load( zpPrefabLoadUtil.kPathPrefabs + "PrefabVehicleShadow(OutGame)" ) as GameObject;
				GameObject newShadow = zpPrefabLoadUtil.InstantiatePrefab( parantObject, zpPrefabLoadUtil.kPathPrefabs + "PrefabVehicleShadow(OutGame)", shadowObect );
				newShadow.transform.localPosition = new Vector3( 0.0f, 4.0f, 0.0f );
				newShadow.transform.rotation = Quaternion.Euler( 90f, 0f, 0f );
				
				ZpVehicleShadow VehicleShadow = newShadow.GetComponent< ZpVehicleShadow >( );
				VehicleShadow.VehicleShadowInit( Vehicle , true );
			}
		}
		
		GameObject tmpMovingBodyItem = null;
		
		// Slots are processed in enum order. Each nonzero slot loads Item followed by its ID from
		// the Play or Display folder, locale path first and then Actors/Vehicles/.
		for( int i = 0; i < FinalPartsArray.Length; i++ )
		{
			if ( FinalPartsArray[i] > 0 )
			{				
				string tmpPath = ( !is_play_model ? "Display" : "Play" ) + "/Prefabs/Item" + FinalPartsArray[i].ToString();

				string FullPath = ZpUtility.GetModelPathForLocale() + tmpPath;

				UnityEngine.Object modeler_prefab = Resources.Load( FullPath );

				if ( modeler_prefab == null )
				{
					modeler_prefab = Resources.Load( m_ConstVehiclePath + tmpPath  );
				}
				
				// A missing prefab for any slot other than PAINT is logged and that slot is
				// skipped. PAINT has no model and continues to its case with a null prefab.
				if ( modeler_prefab == null && i != (int)BMVehiclePartsType.PAINT )
				{
					if ( i != (int)BMVehiclePartsType.SUSPENSION || i != (int)BMVehiclePartsType.SUSPENSION_BASELINK )
					{
						ZpLog.Error(ZpLog.E_Category.None, "Can't Find Actors/Vehicles/" + ( ( !is_play_model ) ? "Display" : "Play" ) + "/Prefabs/Item" + FinalPartsArray[i].ToString() );
					
						continue;
					}
				}
				
				//texture change
				VehicleModelChangeTextureForLocale( modeler_prefab as GameObject, !is_play_model );
				
				// The locale texture swap just above runs on the prefab's shared materials before
				// instantiation, so instances inherit the swapped textures. part_model stays null
				// for PAINT, and every other slot gets a fresh instance.
				GameObject part_model = null;
				
				if ( modeler_prefab != null && i != (int)BMVehiclePartsType.PAINT )
				{
					part_model = Instantiate( modeler_prefab ) as GameObject;
				}
					
				Transform customize_bone = null;
				
				switch ( (BMVehiclePartsType)i )
				{
				case BMVehiclePartsType.BODY:
					{
						// The body is parented under BodyKeyRoot without snapping, so it keeps the
						// world pose it was instantiated with; tmpMovingBodyItem records
						// BodyKeyRoot's parent.
						GameObject MainRoot = ZpUtility.FindGameObjectByNameRecursive(Vehicle, "BodyKeyRoot");

						tmpMovingBodyItem = MainRoot.transform.parent.gameObject;
						
						if ( MainRoot != null )
						{
							customize_bone = MainRoot.transform;
							part_model.transform.parent = customize_bone.transform;
							
							AddLodGroup( part_model, BMVehiclePartsType.BODY, !is_play_model );
							
							// The body animation component is added only when the prefab lacks
							// one, and only a newly added component is pointed at the vehicle
							// root.
							if (!part_model.GetComponent<ZpVehiclePartAnimBody>())
							{
								ZpVehiclePartAnimBody Animator_Body = part_model.AddComponent<ZpVehiclePartAnimBody>();
								Animator_Body.m_ObjectRoot = Vehicle;
							}
						}
					}
					break;
				case BMVehiclePartsType.HANDLE:
					{
						// Handle, chair and spoiler snap to their mount bone's world position and
						// rotation and are then parented, which keeps that pose. If the mount bone
						// is missing, the instance is left unparented at the scene root.
						GameObject bone = ZpUtility.FindGameObjectByNameRecursive(Vehicle, "M_Handle_C1");
						if ( bone != null )
						{ 
							customize_bone = bone.transform;
							part_model.transform.position = customize_bone.position;
							part_model.transform.rotation = customize_bone.rotation;
							part_model.transform.parent = customize_bone.transform;
							
							AddLodGroup( part_model, BMVehiclePartsType.HANDLE, !is_play_model );
						}
					}
					break;
				case BMVehiclePartsType.CHAIR:
					{
						GameObject bone = ZpUtility.FindGameObjectByNameRecursive(Vehicle, "M_Chair_C1");
						if ( bone != null )
						{ 
							customize_bone = bone.transform;
							part_model.transform.position = customize_bone.position;
							part_model.transform.rotation = customize_bone.rotation;
							part_model.transform.parent = customize_bone.transform;
							
							AddLodGroup( part_model, BMVehiclePartsType.CHAIR, !is_play_model );
						}
					}
					break;
				case BMVehiclePartsType.SPOILER:
					{
						GameObject bone = ZpUtility.FindGameObjectByNameRecursive(Vehicle, "M_Spoiler_C1");
						if ( bone != null )
						{ 							
							customize_bone = bone.transform;
							part_model.transform.position = customize_bone.position;
							part_model.transform.rotation = customize_bone.rotation;
							part_model.transform.parent = customize_bone.transform;
							
							AddLodGroup( part_model, BMVehiclePartsType.SPOILER, !is_play_model );
							
							if (!part_model.GetComponent<ZpVehiclePartAnimWing>())
							{
								ZpVehiclePartAnimWing Animator_Wing = part_model.AddComponent<ZpVehiclePartAnimWing>();
								Animator_Wing.m_ObjectRoot = Vehicle;
							}
						}						
					}
					break;
				case BMVehiclePartsType.MUFFLER: // Muffler like looks left, right, backward
					{
						GameObject bone;

						// The mount sides come from the last underscore-separated token of the
						// root's mesh name, so the prefab root needs a MeshFilter with a mesh.
						// Each of L, Z and R found in that token selects the bone M_Muffler_
						// followed by the letter and 1. A mesh named Muffler_LR places mufflers at
						// M_Muffler_L1 and M_Muffler_R1.
						string[] mufflerPath = part_model.GetComponent<MeshFilter>().sharedMesh.name.Split('_');
						string[] mark = {"L", "Z", "R"}; //LEFT,CENTER,RIGHT
						
						foreach(string posem in mark)
						{
							if (mufflerPath[mufflerPath.Length-1].Contains(posem))	
							{											
								bone = ZpUtility.FindGameObjectByNameRecursive(Vehicle, "M_Muffler_"+posem+"1");
								
								GameObject placedMuffler;
								if ( bone != null )
								{ 										
									customize_bone = bone.transform;
									// The first placement moves part_model itself. Once it has a
									// parent, each further side gets a clone, so one prefab can
									// fill several mounts.
									if (part_model.transform.parent)
									{
										placedMuffler = Instantiate(part_model) as GameObject;															
										placedMuffler.transform.position = customize_bone.position;
										placedMuffler.transform.rotation = customize_bone.rotation;	
										placedMuffler.transform.parent = customize_bone.transform;
									}
									else
									{
										part_model.transform.position = customize_bone.position;
										part_model.transform.rotation = customize_bone.rotation;
										part_model.transform.parent = customize_bone.transform;
										placedMuffler = part_model;
									}
									
									AddLodGroup( part_model, BMVehiclePartsType.MUFFLER, !is_play_model );
									
									if (tmpVE != null)
									{
										Transform[] tmpTrans = placedMuffler.GetComponentsInChildren<Transform>();
										GameObject tmpPositionMark = null;
										
										// find 
										for (int n=0; n<tmpTrans.Length ; ++n)
										{
											if (tmpTrans[n].gameObject.name.Contains("M$E1"))	
											{
												tmpPositionMark = tmpTrans[n].gameObject;
												
												GameObject tmpMuffler = InstanciateMufflerEffect(posem);
												
												List<string> tmpKey = tmpVE.m_OriListOfEffects;
												Transform[] tmpValue = tmpMuffler.GetComponentsInChildren<Transform>();
												
												foreach (Transform tmpT in tmpValue)
												{
													for (int m = 0; m < tmpKey.Count; ++m)
													{
													
														if (tmpT.gameObject.name.Equals(tmpKey[m]))
														{
															tmpT.gameObject.name = tmpT.gameObject.name + "_" + posem;
															
															if (n > 1)
															tmpT.gameObject.name += n;
															
															break;
														}
													}	
												}
												tmpMuffler.transform.parent = tmpPositionMark.transform;
												tmpMuffler.transform.localPosition = Vector3.zero;
												tmpMuffler.transform.localRotation = Quaternion.identity;
											tmpVE.ResetEffects();
											}
										}
									}
								}
							}
						}
					}
					// A muffler whose token matched no existing bone stays unparented and is
					// destroyed together with its renderer materials.
					if ( part_model != null && part_model.transform.parent == null )
					{
						ZpUtility.DestoryChildInMeshRendererMaterial(part_model);
						Destroy(part_model);
					}
					break;		
				case BMVehiclePartsType.SUSPENSION: // Suspension FrontLeft, FrontRight, RearLeft, RearRight
					{
						// The same first-use-then-clone placement as the mufflers, over the four
						// suspension mounts. Mounts missing from the bone prefab are skipped, and
						// an instance that finds no mount stays unparented.
						string[] marks = new string[] { "M_Sus_FLU", "M_Sus_FRU", "M_Sus_RLU", "M_Sus_RRU" };
						foreach ( string posem in marks )
						{
							GameObject bone = ZpUtility.FindGameObjectByNameRecursive( Vehicle, posem );
							if ( bone == null )
							{ 
								continue; 
							}
							
							customize_bone = bone.transform;
							
							// if had before items, ready to overwrite.
							if ( part_model.transform.parent )
							{	
								GameObject recoverdModel = Instantiate(part_model) as GameObject;
								
								recoverdModel.transform.position = customize_bone.position;
								recoverdModel.transform.rotation = customize_bone.rotation;
								recoverdModel.transform.parent = customize_bone.transform;
							}
							else
							{								
								part_model.transform.position = customize_bone.position;
								part_model.transform.rotation = customize_bone.rotation;
								part_model.transform.parent = customize_bone.transform;
							}
						}
					}
					break;
				case BMVehiclePartsType.WHEEL:
					{
						// Fixed wheel settings: Width scales X and Ratio scales Y and Z of each
						// wheel instance, so with both at 1.0 the prefab keeps its size.
						tagWheelRadiusInfo tmpRadiusInfo = new tagWheelRadiusInfo();
						tmpRadiusInfo.m_RadiusF = 0.28f;
						tmpRadiusInfo.m_RadiusR = 0.31f;
						tmpRadiusInfo.m_Ratio = 1.0f;
						tmpRadiusInfo.m_Width = 1.0f;
						
						// Corners are paired by index: DiscBrakeFL with WFL, DiscBrakeFR with WFR,
						// and so on. Each brake bone that exists gets its own fresh instance of
						// the prefab rather than part_model.
						string[] marks = new string[] { "DiscBrakeFL", "DiscBrakeFR", "DiscBrakeRL", "DiscBrakeRR" };
						string[] Tire =  new string[] { "WFL", "WFR", "WRL", "WRR" };
						
						for ( int wheelIndex = 0; wheelIndex < marks.Length; wheelIndex++ )
						{
							string markR = marks[wheelIndex];
							string markT = Tire[wheelIndex];
							
							GameObject bone = ZpUtility.FindGameObjectByNameRecursive( Vehicle, markR );
							
							if ( bone == null ) 
							{ 
								continue; 
							}
							
							customize_bone = bone.transform;
							
							GameObject part_renderer = Instantiate(modeler_prefab) as GameObject;
							part_renderer.transform.localScale = new Vector3(tmpRadiusInfo.m_Width, tmpRadiusInfo.m_Ratio, tmpRadiusInfo.m_Ratio);
							part_renderer.transform.position = customize_bone.position;
							
							GameObject TireR = ZpUtility.FindGameObjectByNameRecursive(Vehicle, markT);

							part_renderer.transform.rotation = customize_bone.rotation;
							part_renderer.transform.parent = customize_bone.transform;

							// When the matching tire object exists, both the brake bone and the
							// wheel instance move to the tire's position, and the bone takes the
							// tire's local scale. Otherwise the wheel stays at the brake bone's
							// pose.
							if ( TireR != null )
							{
								// <<< 타이어 합체 버그패치
								bone.transform.position = TireR.transform.position;
								part_renderer.transform.position = TireR.transform.position;
								// >>>
								bone.transform.localScale = TireR.transform.localScale; 
							}
							
							// Children are copied into an array first, because destroying them
							// while walking the transform would shift the child indices.
							GameObject[] AllChildObject = new GameObject[part_renderer.transform.childCount];

							for ( int j = 0; j < AllChildObject.Length; j++ )
							{
								AllChildObject[j] = part_renderer.transform.GetChild( j ).gameObject;
							}

							//모터사이클일때는 타이어는 좌우로바꿔 써도됨.
							if (IsThisMotorbike)
							{
								// Bikes keep, per corner, only the children whose names contain
								// W_F at FL, T_F at FR, W_R at RL or T_R at RR. Every other child
								// of that instance is destroyed.
								for ( int j = 0; j < AllChildObject.Length; j++ )
								{							
									if ( (markR.Contains("FL") && AllChildObject[j].name.Contains("W_F") == false) 
										|| (markR.Contains("FR") && AllChildObject[j].name.Contains("T_F") == false)
										|| (markR.Contains("RL") && AllChildObject[j].name.Contains("W_R") == false) 
										|| (markR.Contains("RR") && AllChildObject[j].name.Contains("T_R") == false)
										)
									{
										ZpUtility.DestoryChildInMeshRendererMaterial(AllChildObject[j]);
										DestroyImmediate(AllChildObject[j]);
									}
								}
							}
							else
							{
								for ( int j = 0; j < AllChildObject.Length; j++ )
								{
									// Cars drop children mirrored to the corner by last character:
									// at DiscBrakeFL a child ending in R is destroyed, while one
									// ending in L or any other character is kept.
									if ( (markR[markR.Length - 1] == 'L' && AllChildObject[j].name[AllChildObject[j].name.Length - 1] == 'R')
										|| (markR[markR.Length - 1] == 'R' && AllChildObject[j].name[AllChildObject[j].name.Length - 1] == 'L')
									)
									{
										ZpUtility.DestoryChildInMeshRendererMaterial(AllChildObject[j]);
										DestroyImmediate(AllChildObject[j]);
									}
								}
							}
					
							AddLodGroup( part_model, BMVehiclePartsType.WHEEL, !is_play_model );
						}
				
						// 바퀴 프리팹 하나만 쓰므로 한번만 넣고 지운다
						ZpUtility.DestoryChildInMeshRendererMaterial( part_model );
						DestroyImmediate(part_model);
					}
					break;
				
				// Base links use the same first-use-then-clone placement over the four M_Sus
				// mounts ending in T; missing mounts are skipped.
				case BMVehiclePartsType.SUSPENSION_BASELINK:
					{
						string[] marks = new string[] { "M_Sus_FLT", "M_Sus_FRT", "M_Sus_RLT", "M_Sus_RRT" };
						foreach ( string posem in marks )
						{
							GameObject bone = ZpUtility.FindGameObjectByNameRecursive( Vehicle, posem );
							if ( bone == null ) 
							{ 
								continue; 
							}
							
							customize_bone = bone.transform;
							
							if ( part_model.transform.parent )
							{	
								GameObject recoverdModel = Instantiate(part_model) as GameObject;
								
								recoverdModel.transform.position = customize_bone.position;
								recoverdModel.transform.rotation = customize_bone.rotation;
								recoverdModel.transform.parent = customize_bone.transform;
							}
							else
							{								
								part_model.transform.position = customize_bone.position;
								part_model.transform.rotation = customize_bone.rotation;
								part_model.transform.parent = customize_bone.transform;
							}
						}
					}
					break;
				// PAINT has no model. SetVehiclePaint reads the paint ID from the array and swaps
				// materials on renderers already in the hierarchy, so parts in slots after PAINT
				// are attached later and keep their own materials.
				case BMVehiclePartsType.PAINT:
					{
						SetVehiclePaint( Vehicle, FinalPartsArray, is_play_model );
					}

					break;

				// Any slot without a case, ENGINE among them, shows no model; its instance is
				// destroyed together with its materials right away.
				default :
					ZpUtility.DestoryChildInMeshRendererMaterial(part_model);
					DestroyImmediate(part_model);					
					continue;	
				}
			}
		}
		
		{
			// Applied after every part is attached.
			ZpVehicleBase.SetBodyClass( Vehicle, InBodyClass );
		}
		
		return Vehicle;
	}

	/// <summary>
	/// Loads the vehicle skeleton prefab like LoadCharacterBone but falls back to Actors/Vehicles/.
	/// It swaps the prefab's shared textures for the locale before returning it and returns null
	/// when neither path has it.
	/// </summary>
	public static UnityEngine.Object LoadVehicleBone( int InBoneID, bool IsPlayModel )
	{
		string tmpPath = ( IsPlayModel ? "Play" : "Display" ) + "/Prefabs/Bone" + InBoneID.ToString();

		string FullPath = ZpUtility.GetModelPathForLocale() + tmpPath;
		
		ZpLog.Error(ZpLog.E_Category.None, "LoadVehicleBone - " + InBoneID.ToString() + " " + IsPlayModel );

		UnityEngine.Object BoneModeler_Prefab = null;

		BoneModeler_Prefab = Resources.Load( FullPath );

		if ( BoneModeler_Prefab == null )
		{
			BoneModeler_Prefab = Resources.Load( m_ConstVehiclePath + tmpPath  );
		}
		
		VehicleModelChangeTextureForLocale( BoneModeler_Prefab as GameObject, !IsPlayModel );
		
		return BoneModeler_Prefab;
	}
	
    /// <summary>
    /// Swaps the _MainTex of the object's MeshRenderer and SkinnedMeshRenderer materials for locale
    /// versions; a null object is ignored.
    /// </summary>
    public static void VehicleModelChangeTextureForLocale(GameObject obj, bool is_display)
    {
	    ChangeMeshRendererMaterials( obj, is_display );
		ChangeSkinedMeshRendererMaterials( obj, is_display );
    }	

	private static void ChangeMeshRendererMaterials(GameObject obj, bool is_display)
	{
		if (obj != null)
		{
			// Only renderers on obj itself and on its direct children are collected; deeper
			// descendants are not visited.
			MeshRenderer[] renderers = obj.GetComponents<MeshRenderer>();
			List<MeshRenderer> renderers_list = new List<MeshRenderer>();
			foreach(MeshRenderer mat in renderers)	renderers_list.Add(mat);

			foreach (Transform child in obj.transform)
			{
				MeshRenderer result = child.GetComponent<MeshRenderer>();
				if (result != null)	renderers_list.Add(result);
			}
			
			foreach(MeshRenderer _renderers in renderers_list)
			{
				foreach(Material mat in _renderers.sharedMaterials)
				{
					Texture tex = mat.GetTexture("_MainTex");
					if (tex != null)
					{
						// The replacement is loaded by the current texture's name from the locale
						// vehicle texture folder, and when none exists the material keeps its
						// texture. The change is made on sharedMaterials, so every object using
						// that material sees it.
						Texture2D new_tex = Resources.Load(ZpUtility.GetVehicleTextureForLocale(is_display, false) + tex.name) as Texture2D;
						if (new_tex != null)
						{
							mat.SetTexture("_MainTex", new_tex);	
						}
					}
				}
			}
		}
	}
    
	/// <summary>
	/// Same as ChangeMeshRendererMaterials, but for SkinnedMeshRenderer components on obj and its
	/// direct children.
	/// </summary>
	private static void ChangeSkinedMeshRendererMaterials(GameObject obj, bool is_display)
	{
		if (obj != null)
		{
			SkinnedMeshRenderer[] renderers = obj.GetComponents<SkinnedMeshRenderer>();
			List<SkinnedMeshRenderer> renderers_list = new List<SkinnedMeshRenderer>();
			foreach(SkinnedMeshRenderer mat in renderers)	renderers_list.Add(mat);

			foreach (Transform child in obj.transform)
			{
				SkinnedMeshRenderer result = child.GetComponent<SkinnedMeshRenderer>();
				if (result != null)	renderers_list.Add(result);
			}
			
			foreach(SkinnedMeshRenderer _renderers in renderers_list)
			{
				foreach(Material mat in _renderers.sharedMaterials)
				{
					Texture tex = mat.GetTexture("_MainTex");
					if (tex != null)
					{
						Texture2D new_tex = Resources.Load(ZpUtility.GetVehicleTextureForLocale(is_display, false) + tex.name) as Texture2D;
						if (new_tex != null)
						{
							UnityEngine.Debug.LogError("In Change Texture");
							mat.SetTexture("_MainTex", new_tex);	
						}
					}
				}
			}
		}
	}	
	//______________________________________________________________________________
	
    public static void SetVehiclePaint(GameObject Vehicle, int[] VehicleParts, bool is_play_model)
    {
    	// The PAINT slot's ID is looked up for its s_MaterialName entry. That name is then
    	// searched in the Play folder (play models only), then Display, then the generic Paint
    	// folder. A paint ID of -1, or a name found in none of them, leaves the vehicle unchanged.
    	int paintIndex = VehicleParts[ (int)BMVehiclePartsType.PAINT ];

		if (paintIndex == -1) { return; }
    	
    	string matName = (string)ZpItemDB.Instance.GetItemDB(paintIndex, KEY_ITEMDB.s_MaterialName.ToString());

    	string path_mat = "Materials/Paint/Material/";
    	string path_mat_disp = "Materials/Paint/Display/Material/";
    	string path_mat_play = "Materials/Paint/Play/Material/";

    	Material new_mat = null;
    	
		if (is_play_model == true)	new_mat = Resources.Load(path_mat_play + matName) as Material;
    	if (new_mat == null)	new_mat = Resources.Load(path_mat_disp + matName) as Material;
    	if (new_mat == null)	new_mat = Resources.Load(path_mat + matName) as Material;
    	if (new_mat == null)	return;
    	
		// Renaming with _BB lets a later repaint find these renderers by the same suffix.
		new_mat.name = matName + "_BB"; //For Collision


		Component[] myRenderers = null;
		// This overload includes the root but skips inactive children, so hidden parts keep their
		// materials.
		myRenderers = Vehicle.GetComponentsInChildren(typeof(Renderer));

		int key_colorHex = VehicleParts[3];
		string str_colorHex = key_colorHex.ToString();
		
		for ( int j = 0; j < myRenderers.Length; j++)
		{
			Renderer renderer = (Renderer)myRenderers[j];

			if(renderer == null) continue;

			for (int m = 0; m < renderer.materials.Length; m++)
			{
				// Only renderers with a material whose name contains _BB are repainted; all other
				// renderers keep their materials.
				if( renderer.materials[m].name.Contains( "_BB" ) )
				{
					Destroy(renderer.material);
					renderer.material = new_mat;
				}
			}
		}
	}
	
	/// <summary>
	/// Applies a given material to the same _BB renderers. The material is renamed to carry _BB:
	/// Red becomes Red_BB while Red_BB stays as it is, so the renderer still matches on the next
	/// repaint.
	/// </summary>
	public static void SetVehiclePaint(GameObject Vehicle, Material mat)
	{
		Debug.LogWarning(mat.name);
    	
		Component[] myRenderers = null;
		myRenderers = Vehicle.GetComponentsInChildren(typeof(Renderer));
		
		string materialName = string.Empty;
		
		if (mat.name.Contains("_BB")) materialName = mat.name;
		else materialName = mat.name+"_BB";
		
		mat.name = materialName; //For Collision
		
		for ( int j = 0; j < myRenderers.Length; j++)
		{
			Renderer renderer = (Renderer)myRenderers[j];

			if(renderer == null) continue;

			for (int m = 0; m < renderer.materials.Length; m++)
			{
				Debug.LogError(renderer.materials[m].name);
				if(renderer.materials[m].name.Contains("_BB"))
				{
					{
						Destroy(renderer.material);
						renderer.material = mat;
					}
				}
			}
		}
	}

    /// <summary>
    /// Each Instanciate method loads its prefab from Resources on the first call, caches it in the
    /// matching static field and returns a new instance on every call. If the load finds nothing,
    /// the field stays null and the load is tried again on the next call.
    /// </summary>
    public static GameObject InstanciateShadowEffect()
    {
        string fullPath = "VehicleEffect/EFFECT_SHADOW";

        if (ms_ObjectShadowEffect == null)
        {
            ms_ObjectShadowEffect = UnityEngine.Resources.Load(fullPath);
        }
        return UnityEngine.Object.Instantiate(ms_ObjectShadowEffect) as UnityEngine.GameObject;
    }
    
	public static GameObject InstanciateShadowEffectBike()
	{
		string fullPath = "VehicleEffect/EFFECT_SHADOW_BIKE";

		if (ms_ObjectShadowEffect_Bike == null)
		{
			ms_ObjectShadowEffect_Bike = Resources.Load(fullPath);
		}
		return Instantiate(ms_ObjectShadowEffect_Bike) as GameObject;
	}

	public static GameObject InstanciateDriftEffect()
	{
		string fullPath = "VehicleEffect/EFFECT_DRIFT";
		
		if (ms_ObjectDriftEffect == null)
		{
			ms_ObjectDriftEffect = UnityEngine.Resources.Load(fullPath);
		}
		return Instantiate(ms_ObjectDriftEffect) as GameObject;
	}

	public static GameObject InstanciateBodyEffect()
	{
		string fullPath = "VehicleEffect/" + ZpVehicleEffect.m_ConstEffectBodyName;

		if (ms_ObjectBodyEffect == null)
		{
			ms_ObjectBodyEffect = UnityEngine.Resources.Load(fullPath);
		}
		return Instantiate(ms_ObjectBodyEffect) as GameObject;
	}
	
	public static GameObject InstanciateMufflerEffect(string InSlot)
	{
		string fullPath = "VehicleEffect/" + ZpVehicleEffect.m_ConstEffectMufflerName + InSlot;

		if (ms_ObjectMufflerEffect == null)
		{
			ms_ObjectMufflerEffect = UnityEngine.Resources.Load(fullPath);
		}
		return Instantiate(ms_ObjectMufflerEffect) as GameObject;
	}
}

/*
 * Builds vehicle and character GameObjects from arrays of item IDs. ZpItemDB is used to sort each
 * ID into a part slot, fill empty slots with defaults and apply override links; the prefabs are
 * then loaded through ZpGlobals.AssetM. CreateVehicle and CreateCharacter take the same path:
 * classify each ID into a slot from digits of the ID, copy into a final array, fill empty slots
 * from the bone's or the default body's DB row, apply overrides, instantiate the bone prefab, then
 * instantiate each part and attach it to named mount transforms inside the bone. Loaded vehicle
 * models go through a locale texture swap, and play builds get single-level LOD groups. Static
 * fields cache effect prefabs after their first Resources.Load. CreateVehicle2 and
 * CreateCharacter2 are shorter variants that always build play models and add no controllers,
 * effects or LOD groups.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;


/*
 * 차량 생성 클래스입니다.
 *  메인에서는 CreateVehicle()함수를 통해서 파츠 ID를 담은 배열받아서 파츠상황을 만들어냅니다.
 * 
 * 차량 위치 외형 구성요소에 필요한 데이터 처리는 모두 데이터베이스를 통해서 진행합니다.
 */



public class ZpFactory
{

	/// <summary>
	/// Root folder for vehicle prefabs. It is the fallback prefix when the locale model path from
	/// ZpUtility.GetModelPathForLocale has no matching prefab.
	/// </summary>
	public const string m_ConstVehiclePath = "Actors/Vehicles/";
	/// <summary>
	/// Default body ID. It is also the inclusive lower bound of the vehicle ID ranges and the
	/// exclusive upper bound of the character ID range. It is the bone loaded whenever no combined
	/// set applies, and its DB row supplies the second pass of vehicle defaults.
	/// </summary>
	public const int m_ConstDefaultBodyPartsIndex = 20000000;
	/// <summary>
	/// Root folder for character prefabs, used as the fallback prefix when the locale path has
	/// nothing.
	/// </summary>
	public const string m_ConstCharacterPath = "Actors/Characters/";
    /// <summary>
    /// Face bone ID put in character slot 11 when no bone is given. It is also entry 1 of
    /// ms_ArrayFace_CHARACTER and is preloaded by PreloadBoneResource.
    /// </summary>
    public const int m_ConstDefaultFacePartsIndex = 10199000;
    public const BMAvatarClass m_ConstDefaultClass = BMAvatarClass.TOTO;
    public const int m_ConstDefaultBodyID_VEHICLE = 20000100;

	#region LOD Ratio
	/// <summary>
	/// Screen-relative heights passed to SetLOD. Each part gets a single LOD level, so it is culled
	/// once its on-screen height falls below its ratio. For example, a top at 0.02 disappears when
	/// it covers less than 2% of the screen height, and shoes at 0.2 vanish much earlier.
	/// </summary>
	private const float m_LODRatio_CHARACTER_HAT = 0.01f;
	private const float m_LODRatio_CHARACTER_TOP= 0.02f;
	private const float m_LODRatio_CHARACTER_PANTS = 0.1f;
	private const float m_LODRatio_CHARACTER_GLOVES = 0.1f;
	private const float m_LODRatio_CHARACTER_SHOES= 0.2f;
	private const float m_LODRatio_CHARACTER_HAIR = 0.01f;
	private const float m_LODRatio_CHARACTER_FACE = 0.03f;
	private const float m_LODRatio_VEHICLE_HANDLE = 0.1f;
	private const float m_LODRatio_VEHICLE_CHAIR = 0.1f;
    private const float m_LODRatio_VEHICLE_SPOILER = 0.05f;
    private const float m_LODRatio_VEHICLE_MUFFLER = 0.05f;
    private const float m_LODRatio_VEHICLE_WHEEL = 0.03f;
    private const float m_LODRatio_VEHICLE_BODY_FRAME = 0.01f;
    private const float m_LODRatio_VEHICLE_BODY_LIGHT_FRONT = 0.1f;
    private const float m_LODRatio_VEHICLE_BODY_LIGHT_REAR = 0.05f;
    private const float m_LODRatio_VEHICLE_BODY_LIGHT_WINDOW = 0.05f;
    private const float m_LODRatio_VEHICLE_BODY_LIGHT_INTERIOR = 0.02f;
    private const float m_LODRatio_VEHICLE_BODY_LIGHT_METAL = 0.05f;
    #endregion

    public static int[] ms_ArrayDefaultCostume_CHARACTER = new int[5] {0
                                                            , 10101003
                                                            , 10201003
                                                            , 10301003
                                                            , 0};
	/// <summary>
	/// Face bone ID per avatar class, indexed by the class's integer value in
	/// CreateCharacter(BMAvatarClass, int). Entries 0 and 4 are zero, which leaves slot 11 empty so
	/// that CreateCharacter falls back to m_ConstDefaultFacePartsIndex.
	/// </summary>
	public static int[] ms_ArrayFace_CHARACTER = new int[5] {0
                                                            , m_ConstDefaultFacePartsIndex			
                                                            , 10299000
                                                            , 10399000
                                                            , 0};

    /// <summary>
    /// Effect prefabs are cached after the first Resources.Load. The Instanciate methods test them
    /// with Unity's object truth check, so an unset or destroyed reference triggers a fresh load
    /// before instantiating.
    /// </summary>
    static Object ms_ObjectBodyEffect = null;
    static Object ms_ObjectMufflerEffect = null;
	static Object ms_ObjectDriftEffect = null;
	static Object ms_ObjectShadowEffect = null;
	static Object ms_ObjectShadowEffect_Bike = null;
    static Object ms_ObjectSkidMark = null;

    public Color m_EmissionColor;

    /// <summary>
    /// Loads the car shadow prefab on first use and returns a new instance on every call.
    /// CreateVehicle parents it under display vehicles that are not bikes.
    /// </summary>
    public static GameObject InstanciateShadowEffect ()
	{
		string szLocalKey = "VehicleEffect/EFFECT_SHADOW";

		if( !ms_ObjectShadowEffect )
		{
			ms_ObjectShadowEffect = Resources.Load(szLocalKey);
		}

		return Object.Instantiate( ms_ObjectShadowEffect ) as GameObject;
	}
	/// <summary>
	/// Bike shadow counterpart of InstanciateShadowEffect, with its own cache field. CreateVehicle
	/// picks it when ZpItemUtil.IsBikeParts reports the final body as a bike.
	/// </summary>
	public static GameObject InstanciateShadowEffectBike ()
	{
		string szLocalKey = "VehicleEffect/EFFECT_SHADOW_BIKE";
		
		if( !ms_ObjectShadowEffect_Bike )
		{
			ms_ObjectShadowEffect_Bike = Resources.Load(szLocalKey);
		}
		
		return Object.Instantiate( ms_ObjectShadowEffect_Bike ) as GameObject;
	}

    /// <summary>
    /// Returns a new drift effect instance, loading and caching the prefab on the first call.
    /// </summary>
    public static GameObject InstanciateDriftEffect()
    {
        string szLocalKey = "VehicleEffect/EFFECT_DRIFT";

        if (!ms_ObjectDriftEffect)
        {
            ms_ObjectDriftEffect = Resources.Load(szLocalKey);
        }

        return Object.Instantiate(ms_ObjectDriftEffect) as GameObject;
    }

    /// <summary>
    /// The body effect key joins the VehicleEffect folder with ZpVehicleEffect's body effect name.
    /// CreateVehicle parents every instance under the vehicle's MainRoot.
    /// </summary>
    public static GameObject InstanciateBodyEffect()
    {
        string szLocalKey = "VehicleEffect/" + ZpVehicleEffect.m_ConstEffectBodyName;

        if (!ms_ObjectBodyEffect)
        {
            ms_ObjectBodyEffect = Resources.Load(szLocalKey);
        }

        return Object.Instantiate(ms_ObjectBodyEffect) as GameObject;
    }


    /// <summary>
    /// CreateVehicle calls this once per exhaust node, passing the mount key L, Z or R, and then
    /// parents the returned instance under that node.
    /// </summary>
    public static GameObject InstanciateMufflerEffect(string InSlot)
	{
		string szLocalKey = "VehicleEffect/" + ZpVehicleEffect.m_ConstEffectMufflerName + InSlot;
            
		if( !ms_ObjectMufflerEffect )
		{
			ms_ObjectMufflerEffect = Resources.Load(szLocalKey);
		}

        return Object.Instantiate(ms_ObjectMufflerEffect) as GameObject;
    }

    /// <summary>
    /// Returns a new skid mark instance, loading and caching the prefab on the first call.
    /// </summary>
    public static GameObject InstanciateSkidMark()
    {
        string szLocalKey = "VehicleEffect/SkidMark1";

        if (!ms_ObjectSkidMark)
        {
            ms_ObjectSkidMark = Resources.Load(szLocalKey);
        }

        return Object.Instantiate(ms_ObjectSkidMark) as GameObject;
    }

	/// <summary>
	/// Gives each character part type its own culling ratio. It returns at once in display mode, so
	/// lobby characters never get LOD groups. HAT through HAIR put the group on the part's root
	/// object. FACE uses the first renderer found anywhere in the face hierarchy, because the bone
	/// root itself may carry no renderer.
	/// </summary>
	static void AddLodGroup( GameObject InTarget, BMCharacterPartsType InPartType, bool IsDisplayMode )
	{
		if( IsDisplayMode  )return;
		Renderer lookRenderer = null;
        List<GameObject> objectList = new List<GameObject>();
		switch( InPartType )
		{
		case BMCharacterPartsType.HAT:				SetLOD( InTarget, m_LODRatio_CHARACTER_HAT);	break;
		case BMCharacterPartsType.TOP:				SetLOD( InTarget, m_LODRatio_CHARACTER_TOP);	break;
		case BMCharacterPartsType.PANTS:			SetLOD( InTarget, m_LODRatio_CHARACTER_PANTS);	break;
		case BMCharacterPartsType.GLOVES:			SetLOD( InTarget, m_LODRatio_CHARACTER_GLOVES);	break;
		case BMCharacterPartsType.SHOES:			SetLOD( InTarget, m_LODRatio_CHARACTER_SHOES);	break;
		case BMCharacterPartsType.HAIR:				SetLOD( InTarget, m_LODRatio_CHARACTER_HAIR);
			break;

		case BMCharacterPartsType.FACE:
			lookRenderer = InTarget.GetComponentInChildren<Renderer>();

			if( lookRenderer )
				SetLOD( lookRenderer, m_LODRatio_CHARACTER_FACE);	break;
		}
	}
	
	/// <summary>
	/// Vehicle counterpart: handle, chair, spoiler, muffler and wheel each get one group on their
	/// first renderer in the hierarchy. BODY instead finds sub-meshes by name keyword and gives
	/// each its own ratio: _P_BB frame, _P_BF front light, _P_BR rear light, _P_BG window and _P_BM
	/// metal. A keyword that matches nothing is skipped.
	/// </summary>
	static void AddLodGroup( GameObject InTarget, BMVehiclePartsType InPartType, bool IsDisplayMode )
	{
		if( IsDisplayMode  )return;
		Renderer lookRenderer = null;
        GameObject childRenderer = null;
        List<GameObject> objectList = new List<GameObject>();
        switch ( InPartType )
		{
		case BMVehiclePartsType.HANDLE:				
			lookRenderer = InTarget.GetComponentInChildren<Renderer>(); 
			if( lookRenderer )
				SetLOD( lookRenderer, m_LODRatio_VEHICLE_HANDLE );
			break;
        case BMVehiclePartsType.CHAIR:
			lookRenderer = InTarget.GetComponentInChildren<Renderer>();
			if( lookRenderer )
				SetLOD( lookRenderer, m_LODRatio_VEHICLE_CHAIR ); 
			break;
		case BMVehiclePartsType.SPOILER:				
			lookRenderer = InTarget.GetComponentInChildren<Renderer>();
			if( lookRenderer )
				SetLOD( lookRenderer, m_LODRatio_VEHICLE_SPOILER ); 
			break;
        case BMVehiclePartsType.MUFFLER:
            lookRenderer = InTarget.GetComponentInChildren<Renderer>();
            if (lookRenderer)
                SetLOD(lookRenderer, m_LODRatio_VEHICLE_MUFFLER);
            break;
		case BMVehiclePartsType.WHEEL:				
			lookRenderer = InTarget.GetComponentInChildren<Renderer>();
			if( lookRenderer )
				SetLOD( lookRenderer, m_LODRatio_VEHICLE_WHEEL ); 
			break;
        case BMVehiclePartsType.BODY:
			childRenderer = ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, "_P_BB");
			if( childRenderer )
				SetLOD( childRenderer, m_LODRatio_VEHICLE_BODY_FRAME ); 

			childRenderer = ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, "_P_BF");
            if (childRenderer)
                SetLOD(childRenderer, m_LODRatio_VEHICLE_BODY_LIGHT_FRONT); 
			
			childRenderer = ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, "_P_BR");
			if( childRenderer )
				SetLOD( childRenderer, m_LODRatio_VEHICLE_BODY_LIGHT_REAR ); 

			childRenderer = ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, "_P_BG");
			if( childRenderer )
				SetLOD( childRenderer, m_LODRatio_VEHICLE_BODY_LIGHT_WINDOW );

			// Interior pieces can occur many times in a body. The list overload therefore gathers
			// every object containing _P_BI instead of only the first match, and each one gets the
			// interior ratio.
			ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, "_P_BI", ref objectList);
            foreach (GameObject o in objectList)
            {
                SetLOD(o, m_LODRatio_VEHICLE_BODY_LIGHT_INTERIOR); 
            }
            childRenderer = ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, "_P_BM");
            if (childRenderer)
                SetLOD(childRenderer, m_LODRatio_VEHICLE_BODY_LIGHT_METAL); 
			break;
		}
	}

    /// <summary>
    /// Finds the body frame sub-object using the same _P_BB keyword that AddLodGroup uses for the
    /// frame ratio.
    /// </summary>
    public static GameObject FindBodyObject_P(GameObject InTarget)
    {
        return ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, "_P_BB");
    }
    /// <summary>
    /// Finds the first object whose name contains M_Spoiler anywhere under InTarget.
    /// </summary>
    public static GameObject FindSpolierObject_P(GameObject InTarget)
    {
        return ZpUtility.FindGameObjectByContainedKeywordRecursive(InTarget, "M_Spoiler");
    }

    /// <summary>
    /// Renderer overload: it works on the renderer's own GameObject, which is why AddLodGroup can
    /// pass a renderer found deep in a hierarchy.
    /// </summary>
    static void SetLOD(Renderer InRenderer, float InHeightRatio)
	{
        if(InRenderer.gameObject)
		    SetLOD(InRenderer.gameObject, InHeightRatio);
	}

    /// <summary>
    /// Replaces any LOD levels on the object with one level that holds only its own renderer at the
    /// given transition height. An object with no Renderer on itself is left untouched, even if its
    /// children have renderers. An existing LODGroup is reused rather than added again, so calling
    /// this twice on one object leaves a single component.
    /// </summary>
    static void SetLOD(GameObject InObject, float InHeightRatio)
    {
		Renderer target = InObject.GetComponent<Renderer> ();
        if (target )
        {
            LOD[] lods = new LOD[1];
            LODGroup l = target.gameObject.GetComponent<LODGroup>();
            if( l == null)
            {
                l =  target.gameObject.AddComponent<LODGroup>();
            }
            Renderer[] renders = new Renderer[1];
            renders[0] = target;
            lods[0] = new LOD(InHeightRatio, renders);

            l.SetLODS(lods);
        }
    }

    // 이전 데이터의 지원을 위해서 남김.
    public static GameObject CreateVehicle(
					int InBodyID, 
					int InSpolierID, 
					int InWheelID, 
					int InPaintID, 
					BMPlayerType InPlayerType)
    {
        // Legacy entry point. It places body, spoiler, wheel and paint into slots 0, 3, 6 and 9 of
        // an eleven-slot array, leaving the rest zero so that the default steps of the main
        // CreateVehicle fill them. All optional arguments keep their defaults.
        int[] arr = new int[11];
        arr[0] = InBodyID;
        arr[3] = InSpolierID;
        arr[6] = InWheelID;
        arr[9] = InPaintID;
        return CreateVehicle(arr, InPlayerType);
    }

    public static GameObject CreateCharacter(BMAvatarClass InCalss, int InTopID)
    {
        // Puts the top in slot 1 and the class's face bone in slot 11. For example, a class value
        // of 2 gives 10299000. Classes whose ms_ArrayFace entry is zero end up with the default
        // face.
        int[] arr = new int[12];
        arr[1] = InTopID;
        arr[11] = ms_ArrayFace_CHARACTER[(int)InCalss];
        return CreateCharacter(arr);
    }

    // 차량 팩토리, 로비 Display 때에는 playType은 BMPlayerType.DISPLAY
    #region vehicleAsset 선 로딩
    public static List<int> ms_ListCachPreserveVehicle = new List<int> { m_ConstDefaultBodyPartsIndex };
    /// <summary>
    /// IDs whose bones PreloadBoneResource loads ahead of time: the default body for vehicles and
    /// the three class faces for characters.
    /// </summary>
    public static List<int> ms_ListCachPreserveCharacter = new List<int> { m_ConstDefaultFacePartsIndex
                                                                        , 10299000
                                                                        , 10399000 };
    /// <summary>
    /// Loads both the play and display bone of every listed ID through the same loaders the
    /// builders use. LoadVehicleBone also runs the locale texture swap on each vehicle bone. The
    /// returned objects are not kept here.
    /// </summary>
    public static void PreloadBoneResource()
    {
            foreach (int itemIDVehicle in ms_ListCachPreserveVehicle)
            {
                LoadVehicleBone(itemIDVehicle, true);
                LoadVehicleBone(itemIDVehicle, false);
            }

            foreach (int itemIDCharacter in ms_ListCachPreserveCharacter)
            {
                LoadCharacterBone(itemIDCharacter, true);
                LoadCharacterBone(itemIDCharacter, false);
            }
    }
    #endregion

    /// <summary>
    /// Loads a vehicle bone prefab without instantiating it. The path is tried under the locale
    /// model folder first and then under Actors/Vehicles/. The result is null when neither exists,
    /// and the texture swap then does nothing because it checks for null.
    /// </summary>
    public static Object LoadVehicleBone(int InBoneID, bool IsPlayModel)
    {
        // Example: bone 20000000 as a play model gives "Play/Prefabs/Bone20000000", and as a
        // display model "Display/Prefabs/Bone20000000".
        string tempStr = (IsPlayModel ? "Play" : "Display") + "/Prefabs/Bone" + InBoneID;
        ZpLog.Error(ZpLog.E_Category.None, "LoadVehicleBone - " + InBoneID + " " + IsPlayModel);

        string szLocalKey = ZpUtility.GetModelPathForLocale() + tempStr;

        Object ret = null;

        ret = ZpGlobals.AssetM.LoadVehicle(szLocalKey);

        if (ret == null)
        {
            ret = ZpGlobals.AssetM.LoadVehicle(m_ConstVehiclePath + tempStr);
        }
        
        // The swap works on the loaded prefab's shared materials, so every instance later made
        // from this bone shows the locale textures. Display textures are chosen when IsPlayModel
        // is false.
        VehicleModelChangeTextureForLocale(ret as GameObject, !IsPlayModel);

        return ret;
    }

    /// <summary>
    /// Runs the locale texture swap for plain and skinned mesh renderers. CreateVehicle and
    /// CreateVehicle2 call it on bones and part prefabs before instantiating them.
    /// </summary>
    public static void VehicleModelChangeTextureForLocale(GameObject obj, bool is_display)
    {
        ChangeMeshRendererMaterials(obj, is_display);
        ChangeSkinedMeshRendererMaterials(obj, is_display);
    }
    /// <summary>
    /// Gathers the MeshRenderers on obj and on its direct children only, because enumerating a
    /// Transform yields just the immediate children. For every shared material with a _MainTex, it
    /// looks up a texture of the same name in the locale folder and swaps it in when found. Writing
    /// through sharedMaterials changes the shared material itself, so every renderer using it sees
    /// the new texture.
    /// </summary>
    static void ChangeMeshRendererMaterials(GameObject obj, bool is_display)
    {
        if (obj != null)
        {
            MeshRenderer[] renderers = obj.GetComponents<MeshRenderer>();
            List<MeshRenderer> renderersTemp = new List<MeshRenderer>();
            foreach (MeshRenderer meshRenderer in renderers)
            {
                renderersTemp.Add(meshRenderer);
            }
            foreach (Transform o_2nd in obj.transform)
            {
                MeshRenderer meshRenderer = o_2nd.GetComponent<MeshRenderer>();
                if (meshRenderer != null)
                {
                    renderersTemp.Add(meshRenderer);
                }

            }
            foreach (MeshRenderer ren in renderersTemp)
            {

                for (int j = 0; j < ren.sharedMaterials.Length; ++j)
                {
                    Texture tex = ren.sharedMaterials[j].GetTexture("_MainTex");
                    if (tex != null)
                    {
                        // The key is the locale folder for display or play plus the current
                        // texture's name. A texture called X is replaced by the locale asset X
                        // when AssetM finds one; otherwise the original stays.
                        Texture2D tex2d = ZpGlobals.AssetM.LoadIconTexture(ZpUtility.GetVehicleTextureForLocale(is_display, false) + tex.name);
                        if (tex2d != null)
                        {
                            Debug.LogError("In Change Texture");
                            ren.sharedMaterials[j].SetTexture("_MainTex", tex2d);
                        }
                    }
                }
             }
        }

    }

    /// <summary>
    /// Same steps as ChangeMeshRendererMaterials, applied to SkinnedMeshRenderers on obj and its
    /// direct children.
    /// </summary>
    static void ChangeSkinedMeshRendererMaterials(GameObject obj, bool is_display)
    {
        if (obj != null)
        {
            SkinnedMeshRenderer[] renderers = obj.GetComponents<SkinnedMeshRenderer>();
            List<SkinnedMeshRenderer> renderersTemp = new List<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer skinnedRenderer in renderers)
            {
                renderersTemp.Add(skinnedRenderer);
            }
            foreach (Transform o_2nd in obj.transform)
            {
                SkinnedMeshRenderer skinnedRenderer = o_2nd.GetComponent<SkinnedMeshRenderer>();
                if (skinnedRenderer != null)
                {
                    renderersTemp.Add(skinnedRenderer);
                }

            }
            foreach (SkinnedMeshRenderer ren in renderersTemp)
            {
                for (int j = 0; j < ren.sharedMaterials.Length; ++j)
                {
                    Texture tex = ren.sharedMaterials[j].GetTexture("_MainTex");
                    if (tex != null)
                    {
                        Texture2D tex2d = ZpGlobals.AssetM.LoadIconTexture(ZpUtility.GetVehicleTextureForLocale(is_display, false) + tex.name);
                        if (tex2d != null)
                        {
                      Debug.LogError("In Change Texture");
                            ren.sharedMaterials[j].SetTexture("_MainTex", tex2d);
                        }
                    }
                }
                
            }
        }

    }

    /// <summary>
    /// Main vehicle builder. It classifies IDs into slots, remaps them through the DB, fills
    /// defaults in two passes and applies overrides. It then instantiates the bone, adds
    /// player-type components, attaches every part to its mount and paints the body. playerType
    /// chooses Play or Display prefabs and the components added. InBodyClass is passed on to
    /// ZpVehicleBase.SetBodyClass. Returns null only when no bone prefab loads.
    /// </summary>
    public static GameObject CreateVehicle(int[] ArrayPartsIndex, BMPlayerType playerType = BMPlayerType.DISPLAY, bool useDefaultPaint = false, int InBodyClass = 1)
    {
		GC.Collect();

		ZpLog.Normal(ZpLog.E_Category.Cars, "CreateVehicle");
		// Start time; the elapsed build time is stored on SceneM at the end.
		float LastTime = Time.realtimeSinceStartup;

        ZpItemDB rDataBinder = ZpItemDB.Instance;
        // Eleven slots indexed by part type, matching the DB keys used below: 0 body, 1 handle, 2
        // chair, 3 spoiler, 4 muffler, 5 suspension, 6 wheel, 7 engine, 9 paint, 10 suspension
        // base link. Slot 8 is never filled by the default steps.
        int[] ArrayResultPartsIndex = new int[11];

		// 들어온 파츠 아이디를 타입대로 분류한다.		// ★★:0이면 굳이 담지 않음.
		int nType = 0;
        foreach (int itemID in ArrayPartsIndex)
        {
            // Only IDs in [20000000, 40000000) are kept, so zeros and character IDs drop out. The
            // slot is the digit at the hundred-thousands place of the last seven digits, reduced
            // by 10 when it reaches 10. For example, 20612345 → 612345 → 6 (wheel), and 21212345 →
            // 1212345 → 12 → 2 (chair). A later ID for the same slot overwrites an earlier one.
            if (itemID >= m_ConstDefaultBodyPartsIndex
                && itemID < (m_ConstDefaultBodyPartsIndex + (2 * 10000000)))
            {
                nType = itemID % (10000000);		// ★★: Type 무조건 6자리.
				nType = nType / 100000;				// ★★: 현재 Item ID 소분류는 마지막 3자리.
                if (nType >= 10)
                {
                    nType -= 10;
                }
                ArrayResultPartsIndex[nType] = itemID;
            }
        }

		// 기본 페인트를 사용하라고 하면, 여분의 체크를 하지 않는다.
		if (useDefaultPaint)
		{
			// Clearing the paint slot lets the default steps below choose the body's default
			// paint. This holds in the play-tool path, where slot 9 is not overwritten next.
			ArrayResultPartsIndex[9] = 0;
		}
		else if (ArrayResultPartsIndex[9] < 1)
        {
            // 한번더, 디폴트 페인트ID 가 있는지 체크한다.
            int nHandleID = ArrayResultPartsIndex[0];

            // With no paint given, the body ID in slot 0 supplies its DEFAULTVEHICLE default
            // paint.
            int nDefaultPaintID = (int)rDataBinder.GetItemDB(nHandleID, DEFAULTVEHICLE.i_DefaultPaint.ToString());
            ArrayResultPartsIndex[9] = nDefaultPaintID;
        }

        // 플레이툴 체크
        int nCurrentPaintID = 0;
		
        // In the play tool with neither a player manager nor a game manager, the IDs are used as
        // given. Otherwise the paint slot is always replaced by the body item's i_MaterialIndex,
        // and body, spoiler and wheel are mapped through their i_Index fields. In that path, the
        // paint chosen by the two steps above does not survive.
        if ((ZpGlobals.PlayerM == null  &&  ZpGameGlobals.m_ScriptGM == null) &&  GlobalsPlayTool.bToolState)
        {
        }
        else
        {
            nCurrentPaintID = ArrayResultPartsIndex[0];
            ArrayResultPartsIndex[9] = (int)rDataBinder.GetItemDB(nCurrentPaintID, KEY_ITEMDB.i_MaterialIndex.ToString());

            // PaintID 넣은 후, HandleID 수정.
            nCurrentPaintID = ArrayResultPartsIndex[0];
            // This runs after the material index lookup. Remapping slot 0 first would make the
            // paint come from the mapped ID instead of the incoming body ID.
            ArrayResultPartsIndex[0] = (int)rDataBinder.GetItemDB(nCurrentPaintID, KEY_ITEMDB.i_Index.ToString());

            nCurrentPaintID = ArrayResultPartsIndex[3];
            ArrayResultPartsIndex[3] = (int)rDataBinder.GetItemDB(nCurrentPaintID, KEY_ITEMDB.i_Index.ToString());

            nCurrentPaintID = ArrayResultPartsIndex[6];
            ArrayResultPartsIndex[6] = (int)rDataBinder.GetItemDB(nCurrentPaintID, KEY_ITEMDB.i_Index.ToString());
        }
       


		// ★★★★: 필요한 파츠들이 빠져있는 경우, 기본 파츠 체크.
		int[] arrayFinalParts = new int[11];
        System.Array.Copy(ArrayResultPartsIndex, arrayFinalParts, 11);

		int Temp = 0;

        // 바디가 없는 경우 차종, 차랑에따라서 기본 바디를 체크한다.
        if (arrayFinalParts[0] < 1)
        {
            // Without a body, the default body ID becomes slot 0 and drives every default lookup
            // below.
            arrayFinalParts[0] = m_ConstDefaultBodyPartsIndex ;
        }

        // 핸들이 없으면 차종에 따라서 기본 핸들을 체크한다. 
        if (arrayFinalParts[1] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultHandle.ToString()))
        {
            // First default pass: each slot still below 1 takes the default listed on the chosen
            // body, and only if that body's row has the key. A body row can therefore leave a slot
            // empty here by omitting the key.
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultHandle.ToString()));	// 기본 핸들 가져옮.
            arrayFinalParts[1] = Temp;
        }

		// 의자가 없으면 차종에 따라서 기본 의자를 체크한다. 
		if (arrayFinalParts[2] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultChair.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[0], KEY_ITEMDB.i_DefaultChair.ToString() ));	// 기본 핸들 가져옮.
			arrayFinalParts[2] = Temp;
		}

		// 스포일러가 없으면 차종에 따라서 기본 스포일러를 체크한다. 
		if(arrayFinalParts[3] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSpoiler.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[0], KEY_ITEMDB.i_DefaultSpoiler.ToString() ));	// 기본 머플러 가져옮.
			arrayFinalParts[3] = Temp;
		}


		// 머플러가 없으면 차종에 따라서 기본 머플러를 체크한다. 
		if(arrayFinalParts[4] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultMuffler.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[0], KEY_ITEMDB.i_DefaultMuffler.ToString() ));	// 기본 머플러 가져옮.
			arrayFinalParts[4] = Temp;
		}

		// 서스펜션이 없으면 차종에 따리서 기본 머플러를 체크한다.
		 if(arrayFinalParts[5] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSuspension.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[0], KEY_ITEMDB.i_DefaultSuspension.ToString() ));	// 기본 머플러 가져옮.
			arrayFinalParts[5] = Temp;
		}

		// 휠이 없으면 차종에 따라서 기본 휠을 체크한다. 
		 if(arrayFinalParts[6] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultWheel.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[0], KEY_ITEMDB.i_DefaultWheel.ToString() ));	// 기본 휠 가져옮.
			arrayFinalParts[6] = Temp;
		}

		// 엔진이 없으면 차종에 따라서 기본 엔진를 체크한다. 
		 if(arrayFinalParts[7] < 1
                && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultEngine.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[0], KEY_ITEMDB.i_DefaultEngine.ToString() ));	// 기본 엔진 가져옮.
			arrayFinalParts[7] = Temp;
		}

		// 페인트가 없으면  차종에 따라서 기본 페인트를 체크한다. 
		 if(arrayFinalParts[9] < 1
                && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultPaint.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[0], KEY_ITEMDB.i_DefaultPaint.ToString() ));	// 기본 페인트 가져옮.
			arrayFinalParts[9] = Temp;
		}

        // 서스펜션 기본링크가 없으면  차종에 따라서 기본 페인트를 체크한다. 
        if (arrayFinalParts[10] < 1
               && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSuspensionBase.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSuspensionBase.ToString()));	// 기본 페인트 가져옮.
            arrayFinalParts[10] = Temp;
        }
        // 디폴트 파츠 탑재 완료 인덱스배열 채움
		
        /////////
        // 핸들이 없으면 차종에 따라서 기본 핸들을 체크한다. 
		if (arrayFinalParts[1] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultHandle.ToString()))
		{
			// Second default pass: slots still empty after the body's own defaults take the
			// defaults of the default body 20000000. For example, a body with no i_DefaultWheel
			// key still gets the default body's wheel.
			Temp = (int)( rDataBinder.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultHandle.ToString() ));	// 기본 핸들 가져옮.
			arrayFinalParts[1] = Temp;
		}
		
		// 의자가 없으면 차종에 따라서 기본 의자를 체크한다. 
		if (arrayFinalParts[2] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultChair.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultChair.ToString() ));  // 기본 핸들 가져옮.
			arrayFinalParts[2] = Temp;
		}
		
		// 스포일러가 없으면 차종에 따라서 기본 스포일러를 체크한다. 
		if(arrayFinalParts[3] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSpoiler.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSpoiler.ToString() ));	// 기본 머플러 가져옮.
			arrayFinalParts[3] = Temp;
		}
		
		
		// 머플러가 없으면 차종에 따라서 기본 머플러를 체크한다. 
		if(arrayFinalParts[4] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultMuffler.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultMuffler.ToString() ));	// 기본 머플러 가져옮.
			arrayFinalParts[4] = Temp;
		}
		
		// 서스펜션이 없으면 차종에 따리서 기본 머플러를 체크한다.
		 if(arrayFinalParts[5] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspension.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspension.ToString() ));	// 기본 머플러 가져옮.
			arrayFinalParts[5] = Temp;
		}
		
		// 휠이 없으면 차종에 따라서 기본 휠을 체크한다. 
		 if(arrayFinalParts[6] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultWheel.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultWheel.ToString() ));	// 기본 휠 가져옮.
			arrayFinalParts[6] = Temp;
		}
		
		// 엔진이 없으면 차종에 따라서 기본 엔진를 체크한다. 
		 if(arrayFinalParts[7] < 1
                && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultEngine.ToString()))
		{
			Temp = (int)( rDataBinder.GetItemDB( m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultEngine.ToString() ));	// 기본 엔진 가져옮.
			arrayFinalParts[7] = Temp;
		}
		
		// 페인트가 없으면  차종에 따라서 기본 페인트를 체크한다. 
		 if(arrayFinalParts[9] < 1
                && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_OverridePaint.ToString()))
		{
			// This fallback reads i_OverridePaint of the default body, not i_DefaultPaint as the
			// first pass does.
			Temp = (int)( rDataBinder.GetItemDB(  m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_OverridePaint.ToString() ));	// 기본 페인트 가져옮.
			arrayFinalParts[9] = Temp;
		}

        // 서스펜션 기본링크가 없으면  차종에 따라서 기본 페인트를 체크한다. 
        if (arrayFinalParts[10] < 1
               && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspensionBase.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspensionBase.ToString()));	// 기본 페인트 가져옮.
            arrayFinalParts[10] = Temp;
        }

        /////////

        // 차종에 기반한 덮어쓰기 체크
        // 기준이 되는 파츠 아이디들
        KEY_ITEMDB[] arrayOverrideKey =
        {
				KEY_ITEMDB.i_OverrideHandle,
				KEY_ITEMDB.i_OverrideChair,
				KEY_ITEMDB.i_OverrideSpoiler,
				KEY_ITEMDB.i_OverrideMuffler,
				KEY_ITEMDB.i_OverrideSuspension,
				KEY_ITEMDB.i_OverrideWheel,
				KEY_ITEMDB.i_OverrideEngine,
				KEY_ITEMDB.i_OverridePaint,
                KEY_ITEMDB.i_OverrideSuspensionBase
        };

        // 기준이 되는 파츠 아이디를 기준으로 덮어씌우기
        foreach (int itemID in arrayFinalParts)
        {
            // For every final part and every override key present on that part's DB row, the
            // override either writes its own ID into the slot that ID maps to or, when the value
            // is zero, empties the slot tied to the key. Because foreach over an array reads each
            // element as it is reached, a part written into a later slot is itself checked for
            // overrides.
            foreach (KEY_ITEMDB tempKey in arrayOverrideKey)
            {
                if (rDataBinder.Contains(itemID)
                    && rDataBinder.Contains(itemID, System.Enum.GetName(typeof(KEY_ITEMDB), tempKey) ))
                {
					int Index = (int)rDataBinder.GetItemDB(itemID, System.Enum.GetName(typeof(KEY_ITEMDB), tempKey));
					if( Index!=0 )
					{
						// The slot comes from the override ID as in classification but without the
						// reduction by 10. For example, 20300500 → 300500 → 3 (spoiler). An
						// override ID that maps to 9, such as 20912345, is ignored, so paint can
						// only be cleared here, never replaced.
						if( (Index % (10000000)) / 100000 != 9 )
							arrayFinalParts[(Index % (10000000)) / 100000] = Index;
					}
					else
					{
						// A zero override removes a part: its slot becomes 0, and the attach loop
						// skips slots that are not positive.
						switch( tempKey )
						{
						case KEY_ITEMDB.i_OverrideHandle:				arrayFinalParts[1] = 0;		break;
						case KEY_ITEMDB.i_OverrideChair:				arrayFinalParts[2] = 0;		break;
						case KEY_ITEMDB.i_OverrideSpoiler:				arrayFinalParts[3] = 0;		break;
						case KEY_ITEMDB.i_OverrideMuffler:				arrayFinalParts[4] = 0;		break;
						case KEY_ITEMDB.i_OverrideSuspension:			arrayFinalParts[5] = 0;		break;
						case KEY_ITEMDB.i_OverrideWheel:				arrayFinalParts[6] = 0;		break;
						case KEY_ITEMDB.i_OverrideEngine:				arrayFinalParts[7] = 0;		break;
						case KEY_ITEMDB.i_OverridePaint:				arrayFinalParts[9] = 0;		break;
						case KEY_ITEMDB.i_OverrideSuspensionBase:		arrayFinalParts[10] = 0;	break;
						}
					}
                }
            }
        }



        // 파츠 조합 데이터 체크.
        // 차체 파츠 가져오기

        Object RawBodyObject = null;
        bool isCombineVehicle = false;
        tagSetItemInfo CombineData;
        // Combined-set check on the final body ID. Any failure or other set type falls through to
        // the default body's bone.
        if (ZpItemUtil.GetAllInOneInfo(arrayFinalParts[0], out CombineData))
        {
            // SetType 1 marks a combined set. Its own body, spoiler, wheel and display part IDs
            // replace slots 0, 3, 6 and 4, and the bone is loaded from that body ID. Any other set
            // type loads the default body's bone instead.
            isCombineVehicle = CombineData.SetType == 1 ? true : false;
            if (isCombineVehicle)
            {
                arrayFinalParts[0] = CombineData.BodyID;
                arrayFinalParts[3] = CombineData.SpoilerID;
                arrayFinalParts[6] = CombineData.WheelID;
                arrayFinalParts[4] = CombineData.displayPartsID;

				RawBodyObject = LoadVehicleBone(arrayFinalParts[0], playerType != BMPlayerType.DISPLAY);
            }
            else
            {
                RawBodyObject = LoadVehicleBone(m_ConstDefaultBodyPartsIndex, playerType != BMPlayerType.DISPLAY);
            }
        }
        else
        {
            RawBodyObject = LoadVehicleBone(m_ConstDefaultBodyPartsIndex, playerType != BMPlayerType.DISPLAY);
        }

        // Bike detection uses slot 0 after any set replacement. It selects the shadow prefab and
        // the rules for pruning wheel children.
        bool isBike = ZpItemUtil.IsBikeParts(arrayFinalParts[0]);

        // No bone means no vehicle. The caller gets null and nothing has been instantiated yet.
        if (RawBodyObject == null)
        {
            return null;
        }

        GameObject targetBody = Object.Instantiate(RawBodyObject) as GameObject;
        Renderer[] parents = targetBody.GetComponentsInChildren<Renderer>();



        // 차량 충돌박스 처리
        for (int iTemp = 0; iTemp < parents.Length; iTemp++)
		{
			if (parents[iTemp].name == "Collision")
			{
				parents[iTemp].enabled = false;
			}
		}


        // Only the play-tool and LOCAL branches keep a reference to ZpVehicleEffect. Muffler
        // exhaust effects further down are attached only when this reference is set.
        ZpVehicleEffect VehicleEffectScript = null;

        // The play-tool check comes first and wins over playerType. The tool gets
        // ZpVehiclePlayTool; LOCAL, AI and REMOTE get the remote controller, a body effect under
        // MainRoot and ZpVehicleEffect; GHOST gets the controller and body effect without
        // ZpVehicleEffect. DISPLAY gets none of these.
        if( (ZpGlobals.PlayerM == null && ZpGameGlobals.m_ScriptGM == null) &&  GlobalsPlayTool.bToolState)
        {
            targetBody.AddComponent<ZpVehiclePlayTool>();

            GameObject eEffectBody = InstanciateBodyEffect();
            Transform ComponentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, "MainRoot").transform;
            eEffectBody.transform.parent = ComponentTransform;
            VehicleEffectScript = targetBody.AddComponent<ZpVehicleEffect>();
        }
        else if (playerType == BMPlayerType.LOCAL)
        {
            targetBody.AddComponent<ZpVehicleRemoteController>();
            
            GameObject eEffectBody = InstanciateBodyEffect();
            Transform ComponentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, "MainRoot").transform;
            eEffectBody.transform.parent = ComponentTransform;
            VehicleEffectScript = targetBody.AddComponent<ZpVehicleEffect>();
        }
        else if (playerType == BMPlayerType.AI)
        {
            targetBody.AddComponent<ZpVehicleRemoteController>();

            GameObject eEffectBody = InstanciateBodyEffect();
            Transform ComponentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, "MainRoot").transform;
            eEffectBody.transform.parent = ComponentTransform;
            ZpVehicleEffect ZpVehicleEffectComponent = targetBody.AddComponent<ZpVehicleEffect>();
        }
        else if (playerType == BMPlayerType.REMOTE)
        {
            targetBody.AddComponent<ZpVehicleRemoteController>();

            GameObject eEffectBody = InstanciateBodyEffect();
            Transform ComponentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, "MainRoot").transform;
            eEffectBody.transform.parent = ComponentTransform;
            ZpVehicleEffect ZpVehicleEffectComponent = targetBody.AddComponent<ZpVehicleEffect>();
        }
        else if (playerType == BMPlayerType.GHOST)
        {
            targetBody.AddComponent<ZpVehicleRemoteController>();

            GameObject eEffectBody = InstanciateBodyEffect();
            Transform ComponentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, "MainRoot").transform;
            eEffectBody.transform.parent = ComponentTransform;
        }
		// The animation component depends on DISPLAY alone, independent of the branches above, so
		// even tool vehicles get ZpVehicleAnimation.
		if( playerType == BMPlayerType.DISPLAY )
		{
			targetBody.AddComponent<ZpVehicleAnimationDisplay>();
		}
		else
		{
			targetBody.AddComponent<ZpVehicleAnimation>();
		}


        // 파츠 오브젝트를 차체(P_BB)에 차종에 맞는 부분에 모두 달아준다.
        GameObject BodyKeyRootObj = null;
        // Walks the slots in index order, so the body at 0 is attached before the parts that
        // follow. Paint at 9 therefore runs after body, muffler and wheel objects already sit in
        // the hierarchy it recolors.
        for (int iTemp = 0; iTemp < arrayFinalParts.Length; iTemp++)
        {
            // 파츠들을 읽어온다.
            if (arrayFinalParts[iTemp] > 0)
            {
				// 미식가팩 체크
				if( isCombineVehicle && iTemp != 6 && iTemp != 4 )
					continue;

                // Combined sets reach this point only for slots 4 and 6, because their bone
                // already carries the other parts. Example: slot ID 20612345 in a play build loads
                // "Play/Prefabs/Item20612345", first under the locale path and then under
                // Actors/Vehicles/.
                string itemAvatarLocalKey = ((playerType == BMPlayerType.DISPLAY) ? "Display" : "Play") + "/Prefabs/Item" + arrayFinalParts[iTemp];

                string szLocalKey = ZpUtility.GetModelPathForLocale() + itemAvatarLocalKey;        // Actors/Vehicles/Play/Prefabs/Item10xxxxx
                Object RawItemObject = ZpGlobals.AssetM.LoadVehicle(szLocalKey);

                if (RawItemObject == null)
                {
                    RawItemObject = ZpGlobals.AssetM.LoadVehicle(m_ConstVehiclePath + itemAvatarLocalKey);
                }

                // 파츠가 로드 되지않은 경우 (페인트는 별도로 취급)
                if (RawItemObject == null && iTemp != 9)
                {
                    // Missing suspension (5) and base link (10) prefabs are skipped silently, and
                    // other missing parts are logged. Paint at 9 passes on with a null prefab,
                    // because SetVehiclePaint works from the ID alone.
                    if (iTemp == 5 || iTemp == 10)
                    {

                    }
                    else
                    {
						ZpLog.Error(ZpLog.E_Category.None, "Can't Find Actors/Vehicles/" + ((playerType == BMPlayerType.DISPLAY) ? "Display" : "Play") + "/Prefabs/Item" + arrayFinalParts[iTemp]);
                    }
                    continue;//에러가 떠도 이어 달기 최대한 진행
                }

                // Locale textures are swapped on the part prefab before instancing, using display
                // textures only for DISPLAY builds.
                VehicleModelChangeTextureForLocale(RawItemObject as GameObject, playerType == BMPlayerType.DISPLAY);

				GameObject ItemObject = null;
                if (iTemp != 9) // 페인트는 파츠로서는 존재하지 않는다.
                {
                    ItemObject = Object.Instantiate(RawItemObject) as GameObject;
                }

                Transform parentTransform = null;

                switch ((BMVehiclePartsType)iTemp)
                {
                    case BMVehiclePartsType.BODY:
					if( !isCombineVehicle )
					{
						// The body part hangs under the bone's BodyKeyRoot transform with its
						// prefab's own local pose. It gets frame and light LOD groups and a body
						// animation script.
						GameObject BodyKeyRootObject = ZpUtility.FindGameObjectByNameRecursive(targetBody, "BodyKeyRoot");
						BodyKeyRootObj = BodyKeyRootObject.transform.parent.gameObject;
						if (BodyKeyRootObject != null)
						{
							parentTransform = BodyKeyRootObject.transform;
							ItemObject.transform.parent = parentTransform;
							AddLodGroup( ItemObject, BMVehiclePartsType.BODY, playerType == BMPlayerType.DISPLAY );

							// The body animation script is added only when the prefab lacks one,
							// and in either case it is told the vehicle root.
							if( !ItemObject.GetComponent<ZpVehiclePartAnimBody>() )
							{
								ZpVehiclePartAnimBody script = ItemObject.AddComponent<ZpVehiclePartAnimBody>();
								script.m_ObjectRoot = targetBody;		// 자신 본체의 정보를 넘긴다.
							}
						}
					}
                    break;


                    case BMVehiclePartsType.HANDLE:
					if( !isCombineVehicle )
					{
						// 차체 부품		// M_Handle_C1
						GameObject PartsLinkObject = ZpUtility.FindGameObjectByNameRecursive(targetBody, "M_Handle_C1");
						if( PartsLinkObject != null )
						{
							parentTransform = PartsLinkObject.transform;
							
							// Setting world position and rotation before parenting keeps that
							// pose, so the handle ends at M_Handle_C1 with zero local offset. The
							// chair and spoiler cases use the same order for their mounts.
							ItemObject.transform.position = parentTransform.position;
							ItemObject.transform.rotation = parentTransform.rotation;
							ItemObject.transform.parent = parentTransform;
							
							AddLodGroup( ItemObject, BMVehiclePartsType.HANDLE, (playerType == BMPlayerType.DISPLAY) );
						}
					}
                    break;


                    case BMVehiclePartsType.CHAIR:
					if( !isCombineVehicle )
					{
						// 차체에 있는 의자 루트
						GameObject PartsLinkObject = ZpUtility.FindGameObjectByNameRecursive(targetBody, "M_Chair_C1");
						if (PartsLinkObject != null)
						{
							parentTransform = PartsLinkObject.transform;

							ItemObject.transform.position = parentTransform.position;
							ItemObject.transform.rotation = parentTransform.rotation;
							ItemObject.transform.parent = parentTransform;

							AddLodGroup(ItemObject, BMVehiclePartsType.CHAIR, (playerType == BMPlayerType.DISPLAY));
						}
					}
                    break;

                    case BMVehiclePartsType.SPOILER:
					if( !isCombineVehicle )
					{
                        GameObject PartsLinkObject = ZpUtility.FindGameObjectByNameRecursive(targetBody, "M_Spoiler_C1");

						if( PartsLinkObject != null )
						{
							parentTransform = PartsLinkObject.transform;
							
							ItemObject.transform.position = parentTransform.position;
							ItemObject.transform.rotation = parentTransform.rotation;
							ItemObject.transform.parent = parentTransform;
							
							AddLodGroup(ItemObject, BMVehiclePartsType.SPOILER, (playerType == BMPlayerType.DISPLAY) );

							// 애니메이션 스크립트 추가.
							if( !ItemObject.GetComponent<ZpVehiclePartAnimWing>() )
							{
								// The wing animation script receives the vehicle root, just as the
								// body script does.
								ZpVehiclePartAnimWing script = ItemObject.AddComponent<ZpVehiclePartAnimWing>();
								script.m_ObjectRoot = targetBody;		// 자신 본체의 정보를 넘긴다.
							}
						}
					}
                    break;


                    // 머플러는 2개가 필요함. 연결될 지점은 차종에 따라 달라질 수 있음.
                    // 차종에 따라서 덮어쓴다  이미 차량 배열세팅 에서 우선시 한다
                    case BMVehiclePartsType.MUFFLER:
                        {
							GameObject PartsLinkObject;
							GameObject MufflerObject;

							#region 인벤토리 개념이 도입되면서 파츠의 종류가 불명확 해짐 - 파츠명칭 앞에 '_Z' '_L' '_R' 트림 값 붙이기
							// The mount comes from the last underscore-separated token of the mesh
							// name. Each of L, Z and R contained in that token attaches a muffler
							// at M_Muffler_<key>1, so a token holding both L and R gives a left
							// and a right muffler.
							string[] ObjectName = ItemObject.GetComponent<MeshFilter>().sharedMesh.name.Split('_');
							string[] szPositionKeys = new string[] { "L", "Z", "R" };
							foreach( string key in szPositionKeys )
							{
								if (ObjectName[ObjectName.Length-1].Contains(key))
								{
									PartsLinkObject = ZpUtility.FindGameObjectByNameRecursive(targetBody, "M_Muffler_" + key + "1");
									if( PartsLinkObject != null )
									{
										parentTransform = PartsLinkObject.transform;

										// 양쪽 출구에 달아줘야 하는 경우
										if( ItemObject.transform.parent)
										{
											// By the second matching key, ItemObject already has a
											// parent. That position therefore gets a clone, and
											// ItemObject stays at the first mount.
											GameObject otherSideObject = Object.Instantiate(ItemObject) as GameObject;
											otherSideObject.transform.position = parentTransform.position;
											otherSideObject.transform.rotation = parentTransform.rotation;
											otherSideObject.transform.parent = parentTransform;
			
											MufflerObject = otherSideObject;
										}														
										else
										{
											ItemObject.transform.position = parentTransform.position;
											ItemObject.transform.rotation = parentTransform.rotation;
											ItemObject.transform.parent = parentTransform;

											MufflerObject = ItemObject;
										}


										AddLodGroup( ItemObject, BMVehiclePartsType.MUFFLER, (playerType == BMPlayerType.DISPLAY) );

										// 배기 효과.
										if( VehicleEffectScript != null )
										{
											// Every node in the attached muffler whose name
											// contains M$E1 receives its own muffler effect
											// instance, placed at the node's origin with identity
											// rotation.
											Transform[] subTransform = MufflerObject.GetComponentsInChildren<Transform>();

											GameObject Target = null;

											for( int jTemp = 0; jTemp < subTransform.Length; ++jTemp )
											{
												if(  subTransform[jTemp].gameObject.name.Contains ( "M$E1" )
													)
												{
													Target = subTransform[jTemp].gameObject;

													GameObject EffectMufflerObject = InstanciateMufflerEffect(key);


													// _L 등등의 trim값 붙이기
													List<string> szList = VehicleEffectScript.m_OriListOfEffects;
													Transform [] subTransforms = EffectMufflerObject.GetComponentsInChildren<Transform>();
													foreach (Transform subTrans in subTransforms)
													{
														for (int kTemp = 0; kTemp < szList.Count; ++kTemp)
														{
															// Effect nodes whose names appear in the effect
															// script's original list are renamed with _<key>.
															// When the muffler node's index in the transform
															// list is above 1, that index is appended too. For
															// example, node X under key R at index 3 becomes
															// X_R3, which keeps names distinct across exhausts.
															if ( subTrans.gameObject.name.Equals(szList[kTemp]) )
															{
																subTrans.gameObject.name = subTrans.gameObject.name + '_' + key;
																
																if (jTemp > 1) // 1개 이상은 S_FM값 -> S_FM1 이런식으로 수정
																{
																	subTrans.gameObject.name = subTrans.gameObject.name + jTemp;
																}
																break;
															}
														}
													}

													EffectMufflerObject.transform.parent = Target.transform;

													EffectMufflerObject.transform.localPosition = Vector3.zero;
													EffectMufflerObject.transform.localRotation = Quaternion.identity;

													VehicleEffectScript.ResetEffects();
												}
											}
										}
									}
								}
							}
                        #endregion

						// 바로 나가기
						if( ItemObject != null  &&  ItemObject.transform.parent == null )
						{
							// A muffler that was never parented is destroyed here together with
							// its renderer materials. This happens when its mesh token holds none
							// of L, Z or R, or when none of the matching mounts exist in the bone.
							ZpUtility.DestoryChildInMeshRendererMaterial(ItemObject);
							Object.Destroy(ItemObject);
						}

                        break;
                    }


                    case BMVehiclePartsType.SUSPENSION:
					if( !isCombineVehicle )
					{
						// 서스펜션 원형은 네개가 필요하다.
						string[] PartsNames = new string[] {"M_Sus_FLU", "M_Sus_FRU", "M_Sus_RLU", "M_Sus_RRU"};

						// Four suspension mounts. The first one found receives ItemObject itself
						// and the later ones receive clones, so one prefab yields up to four
						// pieces. Mounts missing from the bone are skipped.
						for( int jTemp = 0; jTemp < PartsNames.Length; ++jTemp )
						{
							GameObject PartsLinkObject = ZpUtility.FindGameObjectByNameRecursive( targetBody, PartsNames[jTemp] );

							if( PartsLinkObject != null )
							{
								parentTransform = PartsLinkObject.transform;

								if( ItemObject.transform.parent)
								{
									GameObject otherSideObject = Object.Instantiate(ItemObject) as GameObject;
									otherSideObject.transform.position = parentTransform.position;
									otherSideObject.transform.rotation = parentTransform.rotation;
									otherSideObject.transform.parent = parentTransform;
								}														
								else
								{
									ItemObject.transform.position = parentTransform.position;
									ItemObject.transform.rotation = parentTransform.rotation;
									ItemObject.transform.parent = parentTransform;
								}
							}
						}
					}	
                    break;

                    case BMVehiclePartsType.WHEEL:
                    {
                        // wheel데이터의 휠 너비, 지름을 참고한다
                        tagWheelRadiusInfo wheeldata = ZpGlobals.s_ScriptCSVDataPool.IfWheelRadiusInfo.TryGetData(20021001);

                        // 휠
                        string[] PartsPositionNames = new string[] { "DiscBrakeFL", "DiscBrakeFR", "DiscBrakeRL", "DiscBrakeRR" };
                        string[] PartsPositionNamesForFindHubCap = new string[] { "WFL", "WFR", "WRL", "WRR" };

                        // Each corner instantiates the raw prefab, not ItemObject, so every wheel
                        // starts with all of its children before pruning. Corners whose DiscBrake
                        // mount is missing get no wheel.
                        for (int jTemp = 0; jTemp < PartsPositionNames.Length; ++jTemp)
                        {
                            string PartsReadName = PartsPositionNames[jTemp];
                            string PartsReadNameForHubCap = PartsPositionNamesForFindHubCap[jTemp];

                            // 스캔할 이름을 검색해서 찾는다.
                            GameObject PartsLinkObject = ZpUtility.FindGameObjectByNameRecursive(targetBody, PartsReadName);

                            // 차종에 따라 휠의 부착 위치가 다를수 있다.
                            if (PartsLinkObject == null)
                            {
                                continue;
                            }

                            parentTransform = PartsLinkObject.transform;
                            // 파츠를 복사해온다.
                            GameObject otherSideObject = Object.Instantiate(RawItemObject) as GameObject;

                            otherSideObject.transform.localScale = new Vector3(wheeldata.m_Width, wheeldata.m_Ratio, wheeldata.m_Ratio);

                            otherSideObject.transform.position = parentTransform.position;

                            // 휠 조인트 위치
                            GameObject hub4FindObject = ZpUtility.FindGameObjectByNameRecursive(targetBody, PartsReadNameForHubCap);		// "WFL", "WFR", "WRL", "WRR"

                            otherSideObject.transform.rotation = parentTransform.rotation;
                            otherSideObject.transform.parent = parentTransform;

                            // When the body has a hub marker for this corner, the brake mount and
                            // the wheel both move to it, and the mount takes the hub's local
                            // scale. The wheel then sits where the body model puts its hub.
                            if ( hub4FindObject != null)
                            {
                                PartsLinkObject.gameObject.transform.position = hub4FindObject.transform.position;

                                otherSideObject.transform.position =  hub4FindObject.transform.position;

                                PartsLinkObject.gameObject.transform.localScale = hub4FindObject.transform.localScale;
                            }

                            // Children are copied into an array first, because DestroyImmediate
                            // removes a child at once and would shift the indices GetChild relies
                            // on.
                            GameObject[] wheelChilds = new GameObject[otherSideObject.transform.GetChildCount()];

                            for (int nCnt = 0; nCnt < wheelChilds.Length; ++nCnt)
                            {
                                wheelChilds[nCnt] = otherSideObject.transform.GetChild(nCnt).gameObject;
                            }

                            // 오른쪽 휠에는 (className)R이, 왼쪽 휠에는 (className)L이 포함된 차량부품이 어태치됨.
                            if (isBike)
                            {
                                // Bike corners keep only matching children: FL keeps names
                                // containing W_F, FR keeps T_F, RL keeps W_R and RR keeps T_R.
                                // Every other child is destroyed with its materials.
                                for (int nCnt = 0; nCnt < wheelChilds.Length; ++nCnt)
                                {
                                    if (PartsReadName.Contains("FL") && !wheelChilds[nCnt].name.Contains("W_F")
                                        || PartsReadName.Contains("FR") && !wheelChilds[nCnt].name.Contains("T_F")
                                        || PartsReadName.Contains("RL") && !wheelChilds[nCnt].name.Contains("W_R")
                                        || PartsReadName.Contains("RR") && !wheelChilds[nCnt].name.Contains("T_R"))
                                    {
                                        ZpUtility.DestoryChildInMeshRendererMaterial(wheelChilds[nCnt]);
                                        Object.DestroyImmediate(wheelChilds[nCnt]);
                                    }
                                }
                            }
                            else
                            {
                                // Car corners drop children of the opposite side: a left corner
                                // destroys names ending in R and a right corner names ending in L.
                                // Children ending in any other character stay on both sides.
                                for (int nCnt = 0; nCnt < wheelChilds.Length; ++nCnt)
                                {
                                    if ((PartsReadName[PartsReadName.Length - 1] == 'L' && wheelChilds[nCnt].name[wheelChilds[nCnt].name.Length - 1] == 'R')
                                        || (PartsReadName[PartsReadName.Length - 1] == 'R' && wheelChilds[nCnt].name[wheelChilds[nCnt].name.Length - 1] == 'L'))
                                    {
                                        ZpUtility.DestoryChildInMeshRendererMaterial(wheelChilds[nCnt]);
                                        Object.DestroyImmediate(wheelChilds[nCnt]);
                                    }
                                }
                            }

                            AddLodGroup(ItemObject, BMVehiclePartsType.WHEEL, (playerType == BMPlayerType.DISPLAY));

                        }



                        if (isBike == false  && playerType != BMPlayerType.DISPLAY)
                        {
                            GameObject suspensionBodyObject = ZpUtility.FindGameObjectByNameRecursive(targetBody, "BodyRoot");
                        }

                        // ItemObject served only as a template, since the corners use fresh
                        // instances, so it is destroyed once all corners are done.
                        ZpUtility.DestoryChildInMeshRendererMaterial(ItemObject);
                        Object.DestroyImmediate(ItemObject);
                        break;
                    }

                case BMVehiclePartsType.SUSPENSION_BASELINK:
					if( !isCombineVehicle )
					{
						// 서스펜션 원형은 네개가 필요하다.
						string[] PartsNames = new string[] {"M_Sus_FLT", "M_Sus_FRT", "M_Sus_RLT", "M_Sus_RRT"};

						for( int jTemp = 0; jTemp < PartsNames.Length; ++jTemp )
						{
							GameObject PartsLinkObject = ZpUtility.FindGameObjectByNameRecursive( targetBody, PartsNames[jTemp] );

							if( PartsLinkObject != null )
							{
								// Same scheme as SUSPENSION, on the four M_Sus_*T mounts: the
								// first mount found gets ItemObject and the others get clones.
								parentTransform = PartsLinkObject.transform;

								if( ItemObject.transform.parent)
								{
									GameObject otherSideObject = Object.Instantiate(ItemObject) as GameObject;
									otherSideObject.transform.position = parentTransform.position;
									otherSideObject.transform.rotation = parentTransform.rotation;
									otherSideObject.transform.parent = parentTransform;
								}														
								else
								{
									ItemObject.transform.position = parentTransform.position;
									ItemObject.transform.rotation = parentTransform.rotation;
									ItemObject.transform.parent = parentTransform;
								}
							}
						}
					}	
                    break;

                    

                    case BMVehiclePartsType.PAINT:
                    if( !isCombineVehicle )
                    {
						// 페인트 데이터 셋 원형이 한개란 점에 착안해서 여기서 페인트를 머터리얼 교체해 보자
						SetVehiclePaint(targetBody, arrayFinalParts, playerType);
                    }
                    break;

                    default:
                        // Slot 7 and any other index without a case reach this branch. Their
                        // instance is destroyed at once, so no object remains for them in the
                        // vehicle.
                        ZpUtility.DestoryChildInMeshRendererMaterial(ItemObject);
                        Object.DestroyImmediate(ItemObject);
                        break;
                }
            }
        }

        // 차량 폭(Width) 체크

        ZpVehicleBase.SetBodyClass(targetBody, InBodyClass);

		// 쉐도우 하드웨어 Alpha / Blend 추가
		if (playerType == BMPlayerType.DISPLAY) 
		{
			// Display vehicles get two shadows. The hardware shadow sits under the root, 0.5 up
			// and turned 90° about X to lie flat. PrefabVehicleShadow sits under MainRoot at
			// height 3.5 and is initialised with the vehicle so that it can size itself.
			GameObject ShadowHWRoot = null;
			if( isBike )
			{
				ShadowHWRoot = InstanciateShadowEffectBike ();
			}
			else
			{
				ShadowHWRoot = InstanciateShadowEffect ();
			}

			if (ShadowHWRoot) {
				ShadowHWRoot.transform.parent = targetBody.transform;

				ShadowHWRoot.transform.localPosition = new Vector3 (0f, 0.5f, 0);
				ShadowHWRoot.transform.localEulerAngles = new Vector3 (90f, 0, 0);

				GameObject BodyCenterObj = ZpUtility.FindGameObjectByNameRecursive (targetBody, "MainRoot");
				float zOffset = 3.5f;
				GameObject PrefabVehicleShadow = zpPrefabLoadUtil.PrefabLoad (BodyCenterObj, zpPrefabLoadUtil.kPathPrefabs + "PrefabVehicleShadow(OutGame)");

				PrefabVehicleShadow.transform.localPosition = new Vector3 (0f, zOffset, 0);
				PrefabVehicleShadow.transform.rotation = Quaternion.Euler (90f, 0, 0);

				// 머신 타입에 정보에 따라 연산되는 그림자 스케일 수치를 넘겨줍니다 
				ZpVehicleShadow vehicleTypeAccess = PrefabVehicleShadow.GetComponent<ZpVehicleShadow> ();
				vehicleTypeAccess.VehicleShadowInit (targetBody, true);
			}
		}

        // 등록된 타겟이 시간 체크
        if (ZpGlobals.SceneM)
        {
            // Build time in seconds since LastTime, recorded only when a scene manager exists.
            ZpGlobals.SceneM.m_TimeInstantiateVehicle = Time.realtimeSinceStartup - LastTime;
        }

        return targetBody;
    }

	/// <summary>
	/// Returns the base colour of a paint item's material, looked up by its s_MaterialName in the
	/// Play folder, then Display, then the shared Material folder. Returns white when none loads.
	/// Unlike SetVehiclePaint, the Play folder is always tried first.
	/// </summary>
	public static Color GetColor( int paintID )
	{
		string szPaintTextureName = (string)ZpItemDB.Instance.GetItemDB(paintID, KEY_ITEMDB.s_MaterialName.ToString());
		
		string szLocalKey1 = "Materials/Paint/Material/";
		string szLocalKey3 = "Materials/Paint/Display/Material/";
		string szLocalKey2 = "Materials/Paint/Play/Material/";

		Material newMat = ZpGlobals.AssetM.LoadMaterial(szLocalKey2 + szPaintTextureName);
		if (newMat == null)
		{
			newMat = ZpGlobals.AssetM.LoadMaterial(szLocalKey3 + szPaintTextureName);
		}

		if ( newMat == null )
		{
			newMat = ZpGlobals.AssetM.LoadMaterial(szLocalKey1 + szPaintTextureName);
		}
		if( newMat == null  )
			return Color.white;

		Color ret = newMat.color;
		return ret;
	}

	/// <summary>
	/// Paints a built vehicle with the material named by paint slot 9. The value -1 keeps the
	/// existing materials. DISPLAY builds skip the Play folder and try Display before the shared
	/// folder. Nothing changes when no material loads.
	/// </summary>
	public static void SetVehiclePaint( GameObject Vehicle, int[] VehicleParts, BMPlayerType playerType )
	{
		int nCurrentPaintIDWithoutMaterial = VehicleParts[9];
		
		if( nCurrentPaintIDWithoutMaterial == -1 )
		{
			return;
		}

		string szPaintTextureName = (string)ZpItemDB.Instance.GetItemDB(nCurrentPaintIDWithoutMaterial, KEY_ITEMDB.s_MaterialName.ToString());
		
		string szLocalKey1 = "Materials/Paint/Material/";
		string szLocalKey3 = "Materials/Paint/Display/Material/";
		string szLocalKey2 = "Materials/Paint/Play/Material/";
		
		Material newMat = null;
		if( playerType != BMPlayerType.DISPLAY )
		{
			newMat = ZpGlobals.AssetM.LoadMaterial(szLocalKey2 + szPaintTextureName);
		}
		
		if (newMat == null)
		{
			newMat = ZpGlobals.AssetM.LoadMaterial(szLocalKey3 + szPaintTextureName);
		}
		
		if ( newMat == null )
		{
			newMat = ZpGlobals.AssetM.LoadMaterial(szLocalKey1 + szPaintTextureName);
		}

		if( newMat == null  )
		{
			return;
		}

		// The new material is renamed with a _BB suffix, so renderers painted now still match the
		// _BB test on a later repaint.
		newMat.name = szPaintTextureName + "_BB";
		Component[] components = null;
		
		components = Vehicle.GetComponentsInChildren( typeof(Renderer) );
		string lookKey = VehicleParts[3].ToString();
		// Every renderer holding any material whose name contains _BB is given the paint material.
		// Renderers without such a material keep theirs.
		for( int i1=0; i1<components.Length; i1++ )
		{
			Renderer r = (Renderer)components[i1];
			if( r == null )
				continue;
			
			for(int j1=0; j1<r.materials.Length; ++j1 )
			{
				if(r.materials[j1].name.Contains("_BB"))
				{
					// 페인트 이전 머터리얼을 날려준다.
					UnityEngine.Object.Destroy(r.material);
					r.material = newMat;
				}
			}
			
			
			
		}
	}	
	
	/// <summary>
	/// Repaints the running vehicle of the given room slot with the fixed paint item ID in
	/// nCurrentPaintIDWithMaterial. It uses the same folder search and _BB matching as
	/// SetVehiclePaint. It does nothing when there is no player manager, no game manager or no
	/// loadable material.
	/// </summary>
	public static void SetSwapPaint(int InSlot)
	{
		if( ZpGlobals.PlayerM == null )
			return;

        ZpRoomPlayer roomPlayer;
        ZpItemDB rDataBinder = ZpItemDB.Instance;

        // 방장의 차량파츠를 정보에서 가져옴.
		roomPlayer = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(InSlot);
		int nCurrentPaintIDWithoutMaterial = roomPlayer.m_ArrayVehicleParts[0];
		int nCurrentPaintIDWithMaterial = 20908088;

        // 게임 지역변수 체크
		if( ZpGameGlobals.m_ScriptGM == null )
			return;

		ZpVehicleBase InVehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(InSlot);
		// The player type of the vehicle found for the slot decides whether the Play folder is
		// searched.
		BMPlayerType playerType = InVehicle.m_PlayerType;
		
		string szPaintTextureName = (string)ZpItemDB.Instance.GetItemDB(nCurrentPaintIDWithMaterial, KEY_ITEMDB.s_MaterialName.ToString() );
		
		string szLocalKey1 = "Materials/Paint/Material/";
		string szLocalKey3 = "Materials/Paint/Display/Material/";
		string szLocalKey2 = "Materials/Paint/Play/Material/";
		
		Material newMat = null;
		if( playerType != BMPlayerType.DISPLAY )
		{
			newMat = ZpGlobals.AssetM.LoadMaterial(szLocalKey2 + szPaintTextureName);
		}
		
		if (newMat == null)
		{
			newMat = ZpGlobals.AssetM.LoadMaterial(szLocalKey3 + szPaintTextureName);
		}
		
		if ( newMat == null )
		{
			newMat = ZpGlobals.AssetM.LoadMaterial(szLocalKey1 + szPaintTextureName);
		}
		
		if( newMat == null  )
		{
			return;
		}
		
		newMat.name = szPaintTextureName + "_BB";
		Component[] components = null;
		
		components = InVehicle.GetComponentsInChildren( typeof(Renderer));
		string lookKey = roomPlayer.m_ArrayVehicleParts[3].ToString();
		for( int i1=0; i1<components.Length; i1++ )
		{
			Renderer r = (Renderer)components[i1];
			if( r == null )
				continue;
			
			for(int j1=0; j1<r.materials.Length; ++j1 )
			{
				if(r.materials[j1].name.Contains("_BB"))
				{
					// 페인트 이전 머터리얼을 날려준다.
					UnityEngine.Object.Destroy(r.material);
					r.material = newMat;
				}
			}
		}
	}

	/// <summary>
	/// Character bone loader. Play and display models go through different AssetM loaders. The
	/// locale path is tried first, then Actors/Characters/. Returns null when neither has the
	/// prefab.
	/// </summary>
	public static Object LoadCharacterBone(int InBoneID, bool IsPlayModel)
    {
		string tempStr = (IsPlayModel?"Play":"Display") + "/Prefabs/Bone" + InBoneID;
        string szLocalKey = ZpUtility.GetModelPathForLocale() + tempStr;
        Object ret = IsPlayModel ? ZpGlobals.AssetM.LoadCharacterPlay(szLocalKey) : ZpGlobals.AssetM.LoadCharacterDisplay(szLocalKey);
		if( ret == null )
		{
			ret = IsPlayModel? ZpGlobals.AssetM.LoadCharacterPlay(m_ConstCharacterPath + tempStr) : ZpGlobals.AssetM.LoadCharacterDisplay(m_ConstCharacterPath + tempStr);
		}

		return ret;
    }

    // 팩토리, 로비 Display 때에는 playType은 BMPlayerType.DISPLAY
    public static GameObject CreateCharacter(int[] ArrayPartsIndex)
    {
		// Builds a character. It classifies IDs, lets the top override the bone and remove parts,
		// fills defaults from the bone, applies part overrides, and instantiates the bone. Each
		// part is then attached with its skinned bones rebound to the new skeleton. Returns null
		// when no bone loads.
		float LastTime = Time.realtimeSinceStartup;

        ZpItemDB rDataBinder = ZpItemDB.Instance;
        int[] ArrayResultPartsIndex = new int[12];

		// 들어온 파츠 아이디를 타입대로 분류한다.		// ★★:0이면 굳이 담지 않음.
        foreach (int itemID in ArrayPartsIndex)
        {
            // Keeps IDs in [10000000, 20000000). The slot is the enum value for the two digits
            // above the last three. For example, 10101003 → 1003 → 1 → TOP, and 10199000 → 99000 →
            // 99 → FACE.
            if (itemID >= 10000000 && itemID < m_ConstDefaultBodyPartsIndex)
            {
                ArrayResultPartsIndex[(int)ConvertPartIDToType((itemID % 100000)/1000)] = itemID;
            }
        }



		// ★★★★: 필요한 파츠들이 빠져있는 경우, 기본 파츠 체크.
		int[] arrayFinalParts = new int[12];
        System.Array.Copy(ArrayResultPartsIndex, arrayFinalParts, 12);

        // 바디가 없는 경우 과외값 체크, 아이템 디비에 따라 얼굴 타입을 체크한다.
        if (arrayFinalParts[1] > 0
            && rDataBinder.Contains(arrayFinalParts[1], KEY_ITEMDB.i_OverrideBone.ToString()))
        {
            // A top with i_OverrideBone sets the bone in slot 11. Its override keys whose value is
            // zero then empty the hair, hat, pants, gloves or shoes slot, so for example a
            // full-body top can hide pants.
            arrayFinalParts[11] = (int)(rDataBinder.GetItemDB(arrayFinalParts[1], KEY_ITEMDB.i_OverrideBone.ToString()));

            KEY_ITEMDB[] arrayOverrideKey =
           {
               KEY_ITEMDB.i_OverrideHair,
               KEY_ITEMDB.i_OverrideHat,
               KEY_ITEMDB.i_OverrideTop,
               KEY_ITEMDB.i_OverridePants,
               KEY_ITEMDB.i_OverrideGloves,
               KEY_ITEMDB.i_OverrideShoes
           };

            foreach (KEY_ITEMDB tempKey in arrayOverrideKey)
            {
                if ((int)(rDataBinder.GetItemDB(arrayFinalParts[1], tempKey.ToString())) == 0)
                {
                    switch (tempKey)
                    {
                        case KEY_ITEMDB.i_OverrideHair:
                            arrayFinalParts[9] = 0;
                            break;
                        case KEY_ITEMDB.i_OverrideHat:
                            arrayFinalParts[0] = 0;
                            break;
                        case KEY_ITEMDB.i_OverridePants:
                            arrayFinalParts[2] = 0;
                            break;
                        case KEY_ITEMDB.i_OverrideGloves:
                            arrayFinalParts[3] = 0;
                            break;
                        case KEY_ITEMDB.i_OverrideShoes:
                            arrayFinalParts[4] = 0;
                            break;
                    }
                }
            }
        }

        // 캐릭터 본이 없는 경우 
        if (arrayFinalParts[11] < 1)
        {
            // With no bone, the default face becomes slot 11, and every default below is read from
            // that bone's row.
            arrayFinalParts[11] = ZpFactory.m_ConstDefaultFacePartsIndex;
        }

		// 모자가 없으면 기본 모자를 체크한다. 
		if( arrayFinalParts[0] < 1
            && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultHat.ToString()))
		{
			// Each slot still below 1 takes the bone's default, and only when the bone's row has
			// the key.
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultHat.ToString() ));
			arrayFinalParts[0] = Temp;
		}
		
		// 상의가 없으면 기본 상의를 체크한다. 
		if( arrayFinalParts[1] < 1
            && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultTop.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultTop.ToString() ));	
			arrayFinalParts[1] = Temp;
		}
		
		// 하의가 없으면 기본 하의를 체크한다. 
		if( arrayFinalParts[2] < 1
            && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultPants.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultPants.ToString() ));	
			arrayFinalParts[2] = Temp;
		}
		
		// 장갑이 없으면 기본 장갑을 체크한다. 
		if( arrayFinalParts[3] < 1
            && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultGloves.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultGloves.ToString() ));	
			arrayFinalParts[3] = Temp;
		}

		// 신발이 없으면 기본 신발을 체크한다. 
		 if( arrayFinalParts[4] < 1
                && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultShoes.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultShoes.ToString() ));	
			arrayFinalParts[4] = Temp;
		}

		// 헤어가 없으면 기본 헤어를 체크한다. 
		 if( arrayFinalParts[9] < 1
                && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultHair.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultHair.ToString() ));	
			arrayFinalParts[9] = Temp;
		}

        // 파츠에 기반한 덮어쓰기 체크
        KEY_ITEMDB[] arrayOverrideKey2 =
        {
                KEY_ITEMDB.i_OverrideBone,       
                KEY_ITEMDB.i_OverrideHat,
                KEY_ITEMDB.i_OverrideTop,
                KEY_ITEMDB.i_OverridePants,
                KEY_ITEMDB.i_OverrideGloves,
                KEY_ITEMDB.i_OverrideShoes
        };

        // Each final part's override keys write their IDs into the slot their own code gives.
        // Because foreach over an array reads each element when reached, an override that lands in
        // a later slot is checked as well.
        foreach (int itemID in arrayFinalParts)
        {
            foreach (KEY_ITEMDB tempKey in arrayOverrideKey2)
            {
                if (rDataBinder.Contains(itemID, System.Enum.GetName(typeof(KEY_ITEMDB), tempKey)))
                {
                    int partID = (int)rDataBinder.GetItemDB(itemID, System.Enum.GetName(typeof(KEY_ITEMDB), tempKey));
                    // Example: override 10299000 → 99000 → 99 → FACE, so a part can swap the bone
                    // this way.
                    arrayFinalParts[(int)ConvertPartIDToType((partID % 100000) / 1000)] = partID;
                }
            }
        }

        // Play models are used whenever a game manager or the play tool exists; otherwise the
        // character is built from display models.
        bool isPlay = false;
        if (ZpGameGlobals.m_ScriptGM != null || GlobalsPlayTool.m_ScriptTool != null)
        {
			isPlay = true;
        }
		else
        {
			isPlay = false;
		}


        // baseBone은 기본적으로 만들어지는 아이디로 생성함.
        Object FaceObject = LoadCharacterBone(arrayFinalParts[11], isPlay);

        if (FaceObject == null)
        {
            return null;
        }

        GameObject RetObject = Object.Instantiate(FaceObject) as GameObject;
        // AddLodGroup returns at once in display mode, so only play characters get a face LOD
        // group.
        AddLodGroup(RetObject, BMCharacterPartsType.FACE, !isPlay);


        // 파츠 오브젝트를 캐릭터 본에 모두 달아준다.
        for (int i = 0; i < arrayFinalParts.Length; ++i)
        {
            // 파츠들을 읽어온다.
            if (arrayFinalParts[i] > 0)
            {
                BMCharacterPartsType PartType = ConvertPartIDToType((arrayFinalParts[i] % 100000) / 1000);

                // Face IDs are skipped, because the face was already instantiated as the bone from
                // slot 11.
                if (PartType == BMCharacterPartsType.FACE)
                {
                    continue;
                }

                string subKey = (isPlay ? "Play" : "Display") + "/Prefabs/Item" + arrayFinalParts[i];
                
                string szLocalKey = ZpUtility.GetModelPathForLocale() + subKey;
                Object RawItemObject = isPlay ? ZpGlobals.AssetM.LoadCharacterPlay(szLocalKey) : ZpGlobals.AssetM.LoadCharacterDisplay(szLocalKey);

                if (RawItemObject == null)
                {
                    RawItemObject = isPlay ? ZpGlobals.AssetM.LoadCharacterPlay(m_ConstCharacterPath + subKey) : ZpGlobals.AssetM.LoadCharacterDisplay(m_ConstCharacterPath + subKey);
                }

                if (RawItemObject == null)
                {
					ZpLog.Normal(ZpLog.E_Category.None, "Can't Find Actors/Chracters/" + (isPlay ? "Play" : "Display") + "/Prefabs/Item" + arrayFinalParts[i] );
                    continue;//에러가 떠도 이어 달기 최대한 진행
                }

				GameObject itemObject = Object.Instantiate( RawItemObject ) as GameObject;

                if (PartType == BMCharacterPartsType.HAIR)
                {
                    GameObject hairRoot = itemObject;

                    // The hair variant comes from the hat's i_RequireHair in slot 0. Values
                    // outside 0 to 2 fall back to 0, so 5 becomes 0.
                    int hairType = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_RequireHair.ToString()));
                    if (hairType < 0)
                        hairType = 0;
                    else if (hairType > 2)
                        hairType = 0;

                    foreach (Transform t in itemObject.transform)
                    {
                        // Takes the first direct child whose name ends in _<type>, for example _2.
                        // That child is moved under the character, and the rest of the hair prefab
                        // is destroyed.
                        if (t.gameObject.name.Substring(t.gameObject.name.Length-2) == ("_" + hairType))
                        {
                            itemObject = t.gameObject;
                            break;
                        }
                    }

                    itemObject.transform.parent = RetObject.transform;
                    Object.DestroyImmediate(hairRoot);
                }
                else
                {
                    itemObject.transform.parent = RetObject.transform;
                }

                AddLodGroup(itemObject, PartType, !isPlay);

				// 파츠 로드 이후에 본을 기반으로 파츠 테이터 리분석 및 설정
                SkinnedMeshRenderer smr = itemObject.GetComponent<SkinnedMeshRenderer>();
                ZpCharacterMakePrefabsBoneName bn = itemObject.GetComponent<ZpCharacterMakePrefabsBoneName>();
				if (smr != null && bn != null)
				{
					Transform[] bornTransforms = new Transform[bn.m_strBoneNames.Length];
					for (int j = 0; j < bn.m_strBoneNames.Length; j++)
					{
						bornTransforms[j] = ZpUtility.FindGameObjectByNameRecursive(RetObject, bn.m_strBoneNames[j]).transform;
					}
					smr.bones = bornTransforms;
				}
			}
        }

		// Play characters get ZpCharacterAnimation. Display characters get the community
		// animation, initialised with the character root.
		if (isPlay)
		{
			RetObject.AddComponent<ZpCharacterAnimation>();
		}
		else
		{
            ZpCharacterAnimationCommunity tr = RetObject.AddComponent<ZpCharacterAnimationCommunity>();
            tr.Init(RetObject, false);
		}


        // 등록된 타겟이 시간 체크
        if (ZpGlobals.SceneM)
        {
            ZpGlobals.SceneM.m_TimeInstantiateCharacter = Time.realtimeSinceStartup - LastTime;
        }

        return RetObject;
    }

    /// <summary>
    /// Maps the two-digit part code taken from a character ID to a part type: 0–4 clothing, 70–72
    /// colours, 81–83 eyes, hair and mouth, 99 face. Any other code gives END.
    /// </summary>
    public static BMCharacterPartsType ConvertPartIDToType(int id)
    {
        if (id == 0) return BMCharacterPartsType.HAT ;
        if (id == 1) return BMCharacterPartsType.TOP ;
        if (id == 2) return BMCharacterPartsType.PANTS ;
        if (id == 3) return BMCharacterPartsType.GLOVES ;
        if (id == 4) return BMCharacterPartsType.SHOES ;
        if (id == 70) return BMCharacterPartsType.SKIN ;
        if (id == 71) return BMCharacterPartsType.EYE_COLOR ;
        if (id == 72) return BMCharacterPartsType.HAIR_COLOR ;
        if (id == 81) return BMCharacterPartsType.EYES ;
        if (id == 82) return BMCharacterPartsType.HAIR ;
        if (id == 83) return BMCharacterPartsType.MOUTH ;
        if (id == 99) return BMCharacterPartsType.FACE ;
        return BMCharacterPartsType.END ;
    }

    /// <summary>
    /// Simplified vehicle builder. It always uses play prefabs and the default body's bone, adds no
    /// controllers, effects, animation, LOD or shadow, and never reads a combined set. The default
    /// passes match CreateVehicle; the DB remapping and player-type handling are absent.
    /// </summary>
    public static GameObject CreateVehicle2(int[] ArrayPartsIndex)
    {
        ZpItemDB rDataBinder = ZpItemDB.Instance;
        int[] ArrayResultPartsIndex = new int[11];
        // 들어온 파츠 아이디를 타입대로 분류한다.		// ★★:0이면 굳이 담지 않음.
        foreach (int itemID in ArrayPartsIndex)
        {
            // Keeps only IDs in [20000000, 30000000) and does not reduce by 10. For example,
            // 20612345 → 612345 → 6.
            if (itemID >= m_ConstDefaultBodyPartsIndex
                && itemID < (m_ConstDefaultBodyPartsIndex + (1 * 10000000)))
            {
                ArrayResultPartsIndex[(itemID % (10000000)) / 100000] = itemID;
            }
        }

        // ★★★★: 필요한 파츠들이 빠져있는 경우, 기본 파츠 체크.
        int[] arrayFinalParts = new int[11];
        System.Array.Copy(ArrayResultPartsIndex, arrayFinalParts, 11);

        int Temp = 0;

        // 바디가 없는 경우 차종, 차랑에따라서 기본 바디를 체크한다.
        if (arrayFinalParts[0] < 1)
        {
            arrayFinalParts[0] = m_ConstDefaultBodyPartsIndex;
        }

        // 핸들이 없으면 차종에 따라서 기본 핸들을 체크한다. 
        if (arrayFinalParts[1] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultHandle.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultHandle.ToString()));	// 기본 핸들 가져옮.
            arrayFinalParts[1] = Temp;
        }

        // 의자가 없으면 차종에 따라서 기본 의자를 체크한다. 
        if (arrayFinalParts[2] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultChair.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultChair.ToString()));	// 기본 핸들 가져옮.
            arrayFinalParts[2] = Temp;
        }

        // 스포일러가 없으면 차종에 따라서 기본 스포일러를 체크한다. 
        if (arrayFinalParts[3] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSpoiler.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSpoiler.ToString()));	// 기본 머플러 가져옮.
            arrayFinalParts[3] = Temp;
        }


        // 머플러가 없으면 차종에 따라서 기본 머플러를 체크한다. 
        if (arrayFinalParts[4] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultMuffler.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultMuffler.ToString()));	// 기본 머플러 가져옮.
            arrayFinalParts[4] = Temp;
        }

        // 서스펜션이 없으면 차종에 따리서 기본 머플러를 체크한다.
        if (arrayFinalParts[5] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSuspension.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSuspension.ToString()));	// 기본 머플러 가져옮.
            arrayFinalParts[5] = Temp;
        }

        // 휠이 없으면 차종에 따라서 기본 휠을 체크한다. 
        if (arrayFinalParts[6] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultWheel.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultWheel.ToString()));	// 기본 휠 가져옮.
            arrayFinalParts[6] = Temp;
        }

        // 엔진이 없으면 차종에 따라서 기본 엔진를 체크한다. 
        if (arrayFinalParts[7] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultEngine.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultEngine.ToString()));	// 기본 엔진 가져옮.
            arrayFinalParts[7] = Temp;
        }

        // 페인트가 없으면  차종에 따라서 기본 페인트를 체크한다. 
        if (arrayFinalParts[9] < 1
            && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultPaint.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultPaint.ToString()));	// 기본 페인트 가져옮.
            arrayFinalParts[9] = Temp;
        }

        // 서스펜션 기본링크가 없으면  차종에 따라서 기본 페인트를 체크한다. 
        if (arrayFinalParts[10] < 1
               && rDataBinder.Contains(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSuspensionBase.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_DefaultSuspensionBase.ToString()));	// 기본 페인트 가져옮.
            arrayFinalParts[10] = Temp;
        }
        // 디폴트 파츠 탑재 완료 인덱스배열 채움

        /////////
        // 핸들이 없으면 차종에 따라서 기본 핸들을 체크한다. 
        if (arrayFinalParts[1] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultHandle.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultHandle.ToString()));	// 기본 핸들 가져옮.
            arrayFinalParts[1] = Temp;
        }

        // 의자가 없으면 차종에 따라서 기본 의자를 체크한다. 
        if (arrayFinalParts[2] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultChair.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultChair.ToString()));  // 기본 핸들 가져옮.
            arrayFinalParts[2] = Temp;
        }

        // 스포일러가 없으면 차종에 따라서 기본 스포일러를 체크한다. 
        if (arrayFinalParts[3] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSpoiler.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSpoiler.ToString()));	// 기본 머플러 가져옮.
            arrayFinalParts[3] = Temp;
        }


        // 머플러가 없으면 차종에 따라서 기본 머플러를 체크한다. 
        if (arrayFinalParts[4] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultMuffler.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultMuffler.ToString()));	// 기본 머플러 가져옮.
            arrayFinalParts[4] = Temp;
        }

        // 서스펜션이 없으면 차종에 따리서 기본 머플러를 체크한다.
        if (arrayFinalParts[5] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspension.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspension.ToString()));	// 기본 머플러 가져옮.
            arrayFinalParts[5] = Temp;
        }

        // 휠이 없으면 차종에 따라서 기본 휠을 체크한다. 
        if (arrayFinalParts[6] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultWheel.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultWheel.ToString()));	// 기본 휠 가져옮.
            arrayFinalParts[6] = Temp;
        }

        // 엔진이 없으면 차종에 따라서 기본 엔진를 체크한다. 
        if (arrayFinalParts[7] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultEngine.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultEngine.ToString()));	// 기본 엔진 가져옮.
            arrayFinalParts[7] = Temp;
        }

        // 페인트가 없으면  차종에 따라서 기본 페인트를 체크한다. 
        if (arrayFinalParts[9] < 1
            && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultPaint.ToString()))
        {
            // Unlike CreateVehicle, the second-pass paint fallback reads i_DefaultPaint of the
            // default body.
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultPaint.ToString()));	// 기본 페인트 가져옮.
            arrayFinalParts[9] = Temp;
        }

        // 서스펜션 기본링크가 없으면  차종에 따라서 기본 페인트를 체크한다. 
        if (arrayFinalParts[10] < 1
               && rDataBinder.Contains(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspensionBase.ToString()))
        {
            Temp = (int)(rDataBinder.GetItemDB(m_ConstDefaultBodyPartsIndex, KEY_ITEMDB.i_DefaultSuspensionBase.ToString()));	// 기본 페인트 가져옮.
            arrayFinalParts[10] = Temp;
        }

        /////////

        // 차종에 기반한 덮어쓰기 체크
        // 기준이 되는 파츠 아이디들
        KEY_ITEMDB[] arrayOverrideKey =
        {
				KEY_ITEMDB.i_OverrideHandle,
				KEY_ITEMDB.i_OverrideChair,
				KEY_ITEMDB.i_OverrideSpoiler,
				KEY_ITEMDB.i_OverrideMuffler,
				KEY_ITEMDB.i_OverrideSuspension,
				KEY_ITEMDB.i_OverrideWheel,
				KEY_ITEMDB.i_OverrideEngine,
				KEY_ITEMDB.i_OverridePaint,
                KEY_ITEMDB.i_OverrideSuspensionBase
        };

        // 기준이 되는 파츠 아이디를 기준으로 덮어씌우기
        foreach (int itemID in arrayFinalParts)
        {
            // There is no zero-clear branch and no exclusion of slot 9 here. Each override is
            // written into the slot its own ID gives, paint included.
            foreach (KEY_ITEMDB tempKey in arrayOverrideKey)
            {
                if (rDataBinder.Contains(itemID)
                    && rDataBinder.Contains(itemID, System.Enum.GetName(typeof(KEY_ITEMDB), tempKey)))
                {
                    int nOverrideTemp = (int)rDataBinder.GetItemDB(itemID, System.Enum.GetName(typeof(KEY_ITEMDB), tempKey));
                    arrayFinalParts[(nOverrideTemp % (10000000)) / 100000] = nOverrideTemp;
                }
            }
        }



        // 파츠 조합 데이터 체크.
        // 차체 파츠 가져오기
        string subKey = "Play/Prefabs/Bone" + m_ConstDefaultBodyPartsIndex;
        // The bone is always the default body's play prefab, whatever body slot 0 holds.
        string szLocalKey = ZpUtility.GetModelPathForLocale() + subKey;

        Object RawBodyObject = ZpGlobals.AssetM.LoadVehicle(szLocalKey);

        if (RawBodyObject == null)
        {
            RawBodyObject = ZpGlobals.AssetM.LoadVehicle(m_ConstVehiclePath + subKey);
        }
        if (RawBodyObject == null)
        {
            return null;
        }
        VehicleModelChangeTextureForLocale(RawBodyObject as GameObject, false);
        
        GameObject targetBody = Object.Instantiate(RawBodyObject) as GameObject;
        Renderer[] parents = targetBody.GetComponentsInChildren<Renderer>();
        // 차량 충돌박스 처리
        for (int iTemp = 0; iTemp < parents.Length; iTemp++)
        {
            // Collision renderers are hidden as in CreateVehicle.
            if (parents[iTemp].name == "Collision")
            {
                parents[iTemp].enabled = false;
            }
        }

        // 차량 효과용
        ZpVehicleEffect VehicleEffectScript = null;


        // 파츠 오브젝트를 차체(P_BB)에 차종에 맞는 부분에 모두 달아준다.
        for (int iTemp = 0; iTemp < arrayFinalParts.Length; iTemp++)
        {
            // 파츠들을 읽어온다.
            if (arrayFinalParts[iTemp] > 0)
            {
                // Parts are always loaded from Play prefabs, and the locale swap uses play
                // textures.
                string itemAvatarLocalKey = "Play/Prefabs/Item" + arrayFinalParts[iTemp];

                subKey = itemAvatarLocalKey;
                szLocalKey = ZpUtility.GetModelPathForLocale() + subKey;   // Actors/Vehicles/Play/Prefabs/Item10xxxxx
                Object RawItemObject = ZpGlobals.AssetM.LoadVehicle(szLocalKey);
                if (RawItemObject == null)
                {
                    RawItemObject = ZpGlobals.AssetM.LoadVehicle(m_ConstVehiclePath + subKey);
                }

                // 파츠가 로드 되지않은 경우 (페인트는 별도로 취급)
                if (RawItemObject == null && iTemp != 9)
                {
                    if (iTemp == 5 || iTemp == 10)
                    {

                    }
                    else
                    {
                        ZpLog.Error(ZpLog.E_Category.None, "Can't Find Actors/Vehicles/Play/Item" + arrayFinalParts[iTemp]);
                    }
                    continue;//에러가 떠도 이어 달기 최대한 진행
                }
                
                VehicleModelChangeTextureForLocale(RawItemObject as GameObject, false);

				GameObject ItemObject = null;
                if (iTemp != 9) // 페인트는 파츠로서는 존재하지 않는다.
                {
                    ItemObject = Object.Instantiate(RawItemObject) as GameObject;
                }

                Transform parentTransform = null;

                switch ((BMVehiclePartsType)iTemp)
                {
					case BMVehiclePartsType.BODY:
						// The body is parented under BodyKeyRoot only, without LOD groups or an
						// animation script.
						GameObject BodyKeyRootObject = ZpUtility.FindGameObjectByNameRecursive(targetBody, "BodyKeyRoot");
						if (BodyKeyRootObject != null)
						{
							parentTransform = BodyKeyRootObject.transform;
							ItemObject.transform.parent = parentTransform;
						}
						break;
					case BMVehiclePartsType.HANDLE:
						// These mount lookups are used without a null check, so the bone must
						// contain M_Handle_C1, M_Chair_C1 and M_Spoiler_C1 whenever those slots
						// hold parts.
						parentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, "M_Handle_C1").transform;
						
						ItemObject.transform.position = parentTransform.position;
						ItemObject.transform.rotation = parentTransform.rotation;
						ItemObject.transform.parent = parentTransform;
						break;
					case BMVehiclePartsType.CHAIR:
						parentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, "M_Chair_C1").transform;
						
						ItemObject.transform.position = parentTransform.position;
						ItemObject.transform.rotation = parentTransform.rotation;
						ItemObject.transform.parent = parentTransform;
						break;
					case BMVehiclePartsType.SPOILER:
						parentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, "M_Spoiler_C1").transform;
						
						ItemObject.transform.position = parentTransform.position;
						ItemObject.transform.rotation = parentTransform.rotation;
						ItemObject.transform.parent = parentTransform;
						break;
                    case BMVehiclePartsType.MUFFLER:
                        // The mount choice from the mesh name's last token matches CreateVehicle.
                        // Here ItemObject is moved to each clone, so the next key clones the
                        // latest copy.
                        string[] ObjectName = ItemObject.GetComponent<MeshFilter>().sharedMesh.name.Split('_');
                        string[] szPositionKeys = new string[] { "L", "Z", "R" };
						foreach( string key in szPositionKeys )
						{
							if (ObjectName[ObjectName.Length-1].Contains(key))
                            {
								parentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, "M_Muffler_" + key + "1").transform;
								if( ItemObject.transform.parent)
								{
									GameObject otherSideObject = Object.Instantiate(ItemObject) as GameObject;
									otherSideObject.transform.position = parentTransform.position;
									otherSideObject.transform.rotation = parentTransform.rotation;
									otherSideObject.transform.parent = parentTransform;
	
									ItemObject = otherSideObject;
								}														
								else
								{
									ItemObject.transform.position = parentTransform.position;
									ItemObject.transform.rotation = parentTransform.rotation;
									ItemObject.transform.parent = parentTransform;
								}


                                if (VehicleEffectScript != null)
                                {
                                    Transform[] subTransform = ItemObject.GetComponentsInChildren<Transform>();

									GameObject Target = null;

                                    for (int jTemp = 0; jTemp < subTransform.Length; ++jTemp)
                                    {
                                        if(  subTransform[jTemp].gameObject.name.Contains ( "M$E1" )
											)
                                        {
											Target = subTransform[jTemp].gameObject;

											GameObject EffectMufflerObject = InstanciateMufflerEffect(key);														

											List<string> szList = VehicleEffectScript.m_OriListOfEffects;
											Transform [] subTransforms = EffectMufflerObject.GetComponentsInChildren<Transform>();
											foreach (Transform subTrans in subTransforms)
											{
												for (int kTemp = 0; kTemp < szList.Count; ++kTemp)
												{
													if ( subTrans.gameObject.name.Equals(szList[kTemp]) )
													{
														subTrans.gameObject.name = subTrans.gameObject.name + '_' + key;

														if (jTemp > 1)
														{
															subTrans.gameObject.name = subTrans.gameObject.name + jTemp;
														}
														break;
													}
												}
											}
											
											
											EffectMufflerObject.transform.parent = Target.transform;
											
											EffectMufflerObject.transform.localPosition = Vector3.zero;
                                        }
                                    }
                                }
                            }
						}
						 
						break;
					case BMVehiclePartsType.SUSPENSION:
						// All four upper suspension mounts are looked up without a check. The
						// first receives ItemObject and the rest receive clones.
						string[] PartsNames = new string[] {"M_Sus_FLU", "M_Sus_FRU", "M_Sus_RLU", "M_Sus_RRU"};
						
						foreach(string PartsName in PartsNames)
						{
							parentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, PartsName).transform;

							if( ItemObject.transform.parent)
							{
								GameObject otherSideObject = Object.Instantiate(ItemObject) as GameObject;
								otherSideObject.transform.position = parentTransform.position;
								otherSideObject.transform.rotation = parentTransform.rotation;
								otherSideObject.transform.parent = parentTransform;
							}														
							else
							{
								ItemObject.transform.position = parentTransform.position;
								ItemObject.transform.rotation = parentTransform.rotation;
								ItemObject.transform.parent = parentTransform;
							}
						}
						break;
					case BMVehiclePartsType.WHEEL:
                        // 휠
                        string[] PartsPositionNames = new string[] { "DiscBrakeFL", "DiscBrakeFR", "DiscBrakeRL", "DiscBrakeRR" };
						
						// Every corner needs its DiscBrake mount. Wheels keep unit scale, skip hub
						// alignment and always use the car left/right child pruning, even for bike
						// bodies.
						foreach(string PartsReadName in PartsPositionNames)
						{
							parentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, PartsReadName).transform;

							GameObject otherSideObject = Object.Instantiate(RawItemObject) as GameObject;

                            otherSideObject.transform.localScale = new Vector3(1, 1, 1);

                            otherSideObject.transform.position = parentTransform.position;
							otherSideObject.transform.rotation = parentTransform.rotation;
							otherSideObject.transform.parent = parentTransform;
							
							GameObject[] wheelChilds = new GameObject[otherSideObject.transform.GetChildCount()];
							
							for (int nCnt = 0; nCnt < wheelChilds.Length; ++nCnt)
							{
								wheelChilds[nCnt] = otherSideObject.transform.GetChild(nCnt).gameObject;
							}

							// 오른쪽 휠에는 (className)R이, 왼쪽 휠에는 (className)L이 포함된 차량부품이 어태치됨.
							for (int nCnt = 0; nCnt < wheelChilds.Length; ++nCnt)
							{
								if ( (PartsReadName[PartsReadName.Length - 1] == 'L' && wheelChilds[nCnt].name[wheelChilds[nCnt].name.Length - 1] == 'R') 
									||(PartsReadName[PartsReadName.Length - 1] == 'R' && wheelChilds[nCnt].name[wheelChilds[nCnt].name.Length - 1] == 'L') )
								{
									Object.DestroyImmediate(wheelChilds[nCnt]);
								}
							}
						}
						Object.DestroyImmediate(ItemObject);
						break;
					// Base link parts follow the same four-mount cloning on the M_Sus_*T mounts,
					// again expecting every mount to exist.
					case BMVehiclePartsType.SUSPENSION_BASELINK:
						// 서스펜션 원형은 네개가 필요하다.
						string[] PartsNames2 = new string[] {"M_Sus_FLT", "M_Sus_FRT", "M_Sus_RLT", "M_Sus_RRT"};
						
						foreach(string PartsName in PartsNames2)
						{
							parentTransform = ZpUtility.FindGameObjectByNameRecursive(targetBody, PartsName).transform;

							if( ItemObject.transform.parent)
							{
								GameObject otherSideObject = Object.Instantiate(ItemObject) as GameObject;
								otherSideObject.transform.position = parentTransform.position;
								otherSideObject.transform.rotation = parentTransform.rotation;
								otherSideObject.transform.parent = parentTransform;
							}														
							else
							{
								ItemObject.transform.position = parentTransform.position;
								ItemObject.transform.rotation = parentTransform.rotation;
								ItemObject.transform.parent = parentTransform;
							}
						}
						break;
					case BMVehiclePartsType.PAINT:
						ZpLog.Normal(ZpLog.E_Category.None, "=================BMVehiclePartsType.PAINT================");
						// Paint is applied with DISPLAY as the player type, so the Play material
						// folder is never searched here.
						SetVehiclePaint(targetBody, arrayFinalParts, BMPlayerType.DISPLAY );
						break;
                    default:
                        // Slots without a case, such as 7, have their instance destroyed at once.
                        Object.DestroyImmediate(ItemObject);
                        break;
                }
            }
        }

        return targetBody;
    }

	/// <summary>
	/// Simplified character builder. It always uses play models and skips the top's bone override
	/// and part removal. It adds no LOD groups and no animation component, and returns the bare
	/// rigged character.
	/// </summary>
	public static GameObject CreateCharacter2(int[] ArrayPartsIndex)
	{
		ZpItemDB rDataBinder = ZpItemDB.Instance;
        int[] ArrayResultPartsIndex = new int[12];

		// 들어온 파츠 아이디를 타입대로 분류한다.		// ★★:0이면 굳이 담지 않음.
        foreach (int itemID in ArrayPartsIndex)
        {
            // Same ID range and slot arithmetic as CreateCharacter. For example, 10301003 → 1003 →
            // 1 → TOP.
            if (itemID >= 10000000 && itemID < m_ConstDefaultBodyPartsIndex)
            {
                ArrayResultPartsIndex[(int)ConvertPartIDToType((itemID % 100000) / 1000)] = itemID;
            }
        }


		// ★★★★: 필요한 파츠들이 빠져있는 경우, 기본 파츠 체크.
		int[] arrayFinalParts = new int[12];
        System.Array.Copy(ArrayResultPartsIndex, arrayFinalParts, 12);

        // 캐릭터 본이 없는 경우 
        if (arrayFinalParts[11] < 1)
        {
            arrayFinalParts[11] = ZpFactory.m_ConstDefaultFacePartsIndex;
        }

		// 모자가 없으면 기본 모자를 체크한다. 
		if( arrayFinalParts[0] < 1
            && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultHat.ToString()))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultHat.ToString() ));
			arrayFinalParts[0] = Temp;
		}
		
		// 상의가 없으면 기본 상의를 체크한다. 
		if( arrayFinalParts[1] < 1
            && rDataBinder.Contains(arrayFinalParts[11],  KEY_ITEMDB.i_DefaultTop.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultTop.ToString() ));	
			arrayFinalParts[1] = Temp;
		}
		
		// 하의가 없으면 기본 하의를 체크한다. 
		if( arrayFinalParts[2] < 1
            && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultPants.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultPants.ToString() ));	
			arrayFinalParts[2] = Temp;
		}
		
		// 장갑이 없으면 기본 장갑을 체크한다. 
		if( arrayFinalParts[3] < 1
            && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultGloves.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultGloves.ToString() ));	
			arrayFinalParts[3] = Temp;
		}

		// 신발이 없으면 기본 신발을 체크한다. 
		if( arrayFinalParts[4] < 1
            && rDataBinder.Contains(arrayFinalParts[11], KEY_ITEMDB.i_DefaultShoes.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultShoes.ToString() ));	
			arrayFinalParts[4] = Temp;
		}

		// 헤어가 없으면 기본 헤어를 체크한다. 
		 if( arrayFinalParts[9] < 1
            && rDataBinder.Contains( arrayFinalParts[11], KEY_ITEMDB.i_DefaultHair.ToString() ))
		{
			int Temp = (int)( rDataBinder.GetItemDB( arrayFinalParts[11], KEY_ITEMDB.i_DefaultHair.ToString() ));	
			arrayFinalParts[9] = Temp;
		}

		// 파츠에 기반한 덮어쓰기 체크
		KEY_ITEMDB[] arrayOverrideKey =
		{
				KEY_ITEMDB.i_OverrideHat,
				KEY_ITEMDB.i_OverrideTop,
				KEY_ITEMDB.i_OverridePants,
				KEY_ITEMDB.i_OverrideGloves,
				KEY_ITEMDB.i_OverrideShoes
        };

        // Overrides never clear slots here, and the bone override key is not checked. Each present
        // override writes its ID into the slot its own code gives.
        foreach (int itemID in arrayFinalParts)
        {
            foreach (KEY_ITEMDB tempKey in arrayOverrideKey)
            {
                if (rDataBinder.Contains(itemID, System.Enum.GetName(typeof(KEY_ITEMDB), tempKey)))
                {
					int nOverrideTemp = (int)rDataBinder.GetItemDB(itemID, System.Enum.GetName(typeof(KEY_ITEMDB), tempKey));
					arrayFinalParts[(int)ConvertPartIDToType((nOverrideTemp % 100000) / 1000)] = nOverrideTemp;
                }
            }
        }
		

			
		// Fixed to play models, regardless of whether a game manager or the play tool exists.
		bool isPlay = true;
			
		// baseBone은 기본적으로 만들어지는 아이디로 생성함.
        Object FaceObject = LoadCharacterBone(arrayFinalParts[11], isPlay);
        if (FaceObject == null)
        {
            return null;
        }

        GameObject RetObject = Object.Instantiate(FaceObject) as GameObject;


        // 파츠 오브젝트를 캐릭터 본에 모두 달아준다.
        for (int i = 0; i < arrayFinalParts.Length; ++i)
        {
            // 파츠들을 읽어온다.
            if (arrayFinalParts[i] > 0)
            {
				if( ConvertPartIDToType((arrayFinalParts[i] % 100000) / 1000) == BMCharacterPartsType.FACE )
				{
		            continue;
				}
				
                string subKey = (isPlay ? "Play" : "Display") + "/Prefabs/Item" + arrayFinalParts[i];

                string szLocalKey = ZpUtility.GetModelPathForLocale() + subKey;
                Object RawItemObject = isPlay ? ZpGlobals.AssetM.LoadCharacterPlay(szLocalKey) : ZpGlobals.AssetM.LoadCharacterDisplay(szLocalKey);

                if (RawItemObject == null)
                {
                    RawItemObject = isPlay ? ZpGlobals.AssetM.LoadCharacterPlay(m_ConstCharacterPath + subKey) : ZpGlobals.AssetM.LoadCharacterDisplay(m_ConstCharacterPath + subKey);
                }

                if (RawItemObject == null)
                {
                    // Missing parts are logged as errors here rather than as normal messages, and
                    // building continues with the next slot.
                    ZpLog.Error(ZpLog.E_Category.None, "Can't Find Actors/Chracters/" + (isPlay ? "Play" : "Display") + "/Item" + arrayFinalParts[i]);
                    continue;//에러가 떠도 이어 달기 최대한 진행
                }

                GameObject itemObject = Object.Instantiate(RawItemObject) as GameObject;

                if (ConvertPartIDToType((arrayFinalParts[i] % 100000) / 1000) == BMCharacterPartsType.HAIR)
                {
                    GameObject hairRoot = itemObject;

                    // Hair variant selection matches CreateCharacter: the hat's i_RequireHair,
                    // with values outside 0 to 2 treated as 0.
                    int hairType = (int)(rDataBinder.GetItemDB(arrayFinalParts[0], KEY_ITEMDB.i_RequireHair.ToString()));
                    if (hairType < 0)
                        hairType = 0;
                    else if (hairType > 2)
                        hairType = 0;

                    foreach (Transform t in itemObject.transform)
                    {
                        if (t.gameObject.name.Substring(t.gameObject.name.Length-2) == ("_" + hairType))
                        {
                            itemObject = t.gameObject;
                            break;
                        }
                    }

                    itemObject.transform.parent = RetObject.transform;
                    Object.DestroyImmediate(hairRoot);
                }
                else
                {
                    itemObject.transform.parent = RetObject.transform;
                }
				
				// 파츠 로드 이후에 본을 기반으로 파츠 테이터 리분석 및 설정
                SkinnedMeshRenderer smr = itemObject.GetComponent<SkinnedMeshRenderer>();
                ZpCharacterMakePrefabsBoneName bn = itemObject.GetComponent<ZpCharacterMakePrefabsBoneName>();
				// Rebinds skinned bones by name to the new skeleton, in the order given by
				// ZpCharacterMakePrefabsBoneName, as CreateCharacter does.
				if (smr != null && bn != null)
				{
					Transform[] bornTransforms = new Transform[bn.m_strBoneNames.Length];
					for (int j = 0; j < bn.m_strBoneNames.Length; j++)
					{
						bornTransforms[j] = ZpUtility.FindGameObjectByNameRecursive(RetObject, bn.m_strBoneNames[j]).transform;
					}
					smr.bones = bornTransforms;
				}
			}
        }


        // The character is returned without an animation component, so the caller adds whatever
        // animation it needs.
        return RetObject;
    }
}

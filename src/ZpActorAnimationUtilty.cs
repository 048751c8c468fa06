/*
 * Loads character and vehicle prefab lists from Resources and shows one chosen character and one
 * vehicle assembled from chosen parts. It can seat the character in the vehicle's cockpit, and for
 * play models it fits wheel colliders and moves the wheel graphics every frame. Awake allocates
 * the part-slot arrays and fills the static lists. After that, callers read choices through
 * GetActorObjectList, GetVehicleObjectList and GetPaintList, and spawn models through
 * SelectActorObject. All state is static, so every caller shares one loaded character, one
 * vehicle, the part selections and the wheel arrays. Update records model rotations so that a
 * replacement model can take the previous pose when is_HoldRotation is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only Awake and Update need an instance; the other members are static, but the lists stay null
/// until some instance's Awake has run.
/// </summary>
public class ZpActorAnimationUtilty : MonoBehaviour
{
    /// <summary>
    /// GetPathForAniType joins one of these type prefixes with one of these mode roots; for
    /// example, VEHICLE_PLAY loads from Actors/Vehicles/Play/Prefabs/.
    /// </summary>
    private const string kPathNameVehicleModel = "Actors/Vehicles/";
    private const string kPathNameCharacterModel = "Actors/Characters/";
    private const string kRootDisplayModel = "Display/Prefabs/";
    private const string kRootPlayModel = "Play/Prefabs/";

    /// <summary>
    /// Each value names one Resources folder to load, and the CHARACTER_ values send
    /// SelectActorObject down its character branch.
    /// </summary>
    public enum eActorAniType
    {
        CHARACTER_DISPLAY,
        CHARACTER_PLAY,
        VEHICLE_DISPLAY,
        VEHICLE_PLAY,
    }

    /// <summary>
    /// Values serve both as indexes into select_parts_array (length 11) and as keys of the per-part
    /// dictionaries. GetPartsType derives them from a prefab id, and GetVehicleObjectList maps list
    /// positions 5 and 6 onto WHEEL and PAINT.
    /// </summary>
    public enum eVehiclePartsType
    {
        BODY,
        HANDLE,
        CHAIR,
        SPOILER,
        MUFFLER,
        WHEEL = 6,
        PAINT = 9
    }

    /// <summary>
    /// Prefab last chosen of each kind; its name is parsed for the id handed to the factory, and
    /// IsTransferParts treats a null vehicle prefab as nothing loaded.
    /// </summary>
    public static GameObject CurrentCharacterPrefab;
    public static GameObject CurrentVehiclePrefab;

    /// <summary>
    /// Scene instances built from the prefabs; each is destroyed before its replacement is created,
    /// and the vehicle instance is also the root for the wheel colliders and the cockpit mount.
    /// </summary>
    private static GameObject currentLoadedCharacterObject;
    private static GameObject currentLoadedVehicleObject;

    /// <summary>
    /// Every prefab per load folder; a type gets a key only if its folder returned at least one
    /// asset.
    /// </summary>
    private static Dictionary<eActorAniType, List<GameObject>> actor_obj_list;
    /// <summary>
    /// Vehicle prefabs grouped by parts type for the display and play folders; a name containing
    /// Bone still creates its key but is not added, so a list can be empty.
    /// </summary>
    private static Dictionary<eVehiclePartsType, List<GameObject>> vehicle_display_obj_list;
    private static Dictionary<eVehiclePartsType, List<GameObject>> vehicle_play_obj_list;
    /// <summary>
    /// Paint material names with any _BB suffix removed, in the form offered to SelectPaintItem.
    /// </summary>
    private static List<string> paint_list;

    public static bool is_active_util = false;
    /// <summary>
    /// Chooses the play lists and models over the display ones; wheel colliders are fitted only to
    /// play models.
    /// </summary>
    public static bool is_play_model = false;
    public static eActorAniType selected_type;
    public static eVehiclePartsType selected_parts_type;
    
    /// <summary>
    /// Indexed by (int)eVehiclePartsType, each slot holds the id of the part chosen for that type,
    /// and zero means nothing has been picked since the last release. SetVehicle passes the whole
    /// array to the factory.
    /// </summary>
    public static int[] select_parts_array;
    public static int[] default_parts_array;

    /// <summary>
    /// Both must be non-null before SelectActorObject runs, because it calls them without checks.
    /// </summary>
    public static ZpActorAnimationCamera camera_;
    public static ZpActorAnimationControll character_controll_;

    /// <summary>
    /// Last name passed to SelectPaintItem.
    /// </summary>
    public static string current_paint;

    /// <summary>
    /// When set, the character is parented to the vehicle's CockpitRoot, ReleaseCurrentObject(true)
    /// leaves both models in place, and the avatar camera option is skipped.
    /// </summary>
    public static bool is_CharacterInVehicle = false;
    /// <summary>
    /// When set, SetAvatar and SetVehicle give a new model the rotation that Update recorded from
    /// the previous one.
    /// </summary>
    public static bool is_HoldRotation = false;
    /// <summary>
    /// Passed to CreateVehicle; change it through SetIndividual so that the vehicle built with the
    /// old value is released.
    /// </summary>
    public static bool is_Individual = false;

    /// <summary>
    /// Overwritten by Update each frame with the local rotations of the loaded models.
    /// </summary>
    public static Quaternion current_character_rotation;
    public static Quaternion current_vehicle_rotation;

    /// <summary>
    /// The 11 slots cover every eVehiclePartsType value up to PAINT = 9; InitActorObject must
    /// follow because the lists are null until it runs.
    /// </summary>
    private void Awake()
    {
        is_active_util = true;

        select_parts_array = new int[11];
        default_parts_array = new int[11];

        InitActorObject();
    }

    /// <summary>
    /// Passing true does nothing, so a seated setup survives. Passing false clears both prefabs,
    /// gives both part arrays fresh zeroed slots, resets the part type to BODY and destroys both
    /// loaded objects, which keeps their fields referencing destroyed objects.
    /// </summary>
    public static void ReleaseCurrentObject(bool is_characterinvehicle)
    {
        if (!is_characterinvehicle)
        {
            ZpActorAnimationControll.is_active_actor = false;

            CurrentCharacterPrefab = null;
            CurrentVehiclePrefab = null;

            select_parts_array = null;
            select_parts_array = new int[11];

            default_parts_array = null;
            default_parts_array = new int[11];

            selected_parts_type = eVehiclePartsType.BODY;
            GameObject.Destroy(currentLoadedCharacterObject);
            GameObject.Destroy(currentLoadedVehicleObject);
        }
    }

    /// <summary>
    /// Only a change of value does anything: the flag is stored and both models are released, since
    /// the loaded vehicle was built with the old value.
    /// </summary>
    public static void SetIndividual(bool is_Individual_)
    {
        if (is_Individual != is_Individual_)
        {
            is_Individual = is_Individual_;
            ReleaseCurrentObject(false);
        }
    }

    /// <summary>
    /// The branch comes from selected_type, not from go, so selected_type must be set to match the
    /// kind of prefab passed in.
    /// </summary>
    public static void SelectActorObject(GameObject go)
    {
        Debug.LogError(go.ToString());

        if (IsCharacterType())
        {
            if (currentLoadedCharacterObject != null)
            {
                GameObject.Destroy(currentLoadedCharacterObject);
                currentLoadedCharacterObject = null;
            }
            CurrentCharacterPrefab = go;

            if (is_CharacterInVehicle == false)
                camera_.SetCameraOption(eModelCameraOption.MainMenu_MyRoom_Avatar_DISNEY);

            SetAvatar();

            // Mounting needs both objects, so it happens only when a vehicle already exists;
            // otherwise the character stays at its own spot.
            if (is_CharacterInVehicle && currentLoadedVehicleObject != null)
            {
                SetCharacterInVehiclePos();
            }

            // Raised on every pick and cleared only by ReleaseCurrentObject(false).
            ZpActorAnimationControll.is_active_actor = true;
            character_controll_.SetAnimation(currentLoadedCharacterObject, true);
        }
        else
        {
            // Detaching first keeps a seated character alive, because Unity destroys children
            // together with their parent.
            if (is_CharacterInVehicle && currentLoadedCharacterObject != null)
                currentLoadedCharacterObject.transform.parent = null;

            if (currentLoadedVehicleObject != null)
            {
                GameObject.Destroy(currentLoadedVehicleObject);
                currentLoadedVehicleObject = null;
            }
            CurrentVehiclePrefab = go;

            camera_.SetCameraOption(eModelCameraOption.MainMenu_MyRoom_Vehicle);

            // Only the slot for this part's type changes, so earlier picks in other slots are kept
            // and SetVehicle rebuilds the vehicle from all of them. A parts type above 10 would
            // fall outside the array.
            select_parts_array[(int)GetPartsType(go.name)] = GetAvatarID(go.name);

            SetVehicle();
            // The character detached above is seated again on the rebuilt vehicle.
            if (is_CharacterInVehicle && currentLoadedCharacterObject != null)
            {
                SetCharacterInVehiclePos();
            }

            ZpActorAnimationControll.is_active_actor = true;
            character_controll_.SetAnimation(currentLoadedVehicleObject, false);
        }
    }

    /// <summary>
    /// Needs a CockpitRoot node somewhere under the vehicle and a ZpCharacterAnimationCommunity
    /// component on the character, and uses both without null checks. The rotation helper and box
    /// collider are switched off while seated, then the character is reparented and its local pose
    /// reset so it sits exactly on the mount at unit scale.
    /// </summary>
    private static void SetCharacterInVehiclePos()
    {
        GameObject mount_point = ZpUtility.FindGameObjectByNameRecursive(currentLoadedVehicleObject, "CockpitRoot");
        if (currentLoadedCharacterObject.GetComponent<ZpActorAnimationRotation>() != null)
            currentLoadedCharacterObject.GetComponent<ZpActorAnimationRotation>().enabled = false;
        if (currentLoadedCharacterObject.GetComponent<BoxCollider>() != null)
            currentLoadedCharacterObject.GetComponent<BoxCollider>().enabled = false;

        currentLoadedCharacterObject.GetComponent<ZpCharacterAnimationCommunity>().Init(currentLoadedCharacterObject, true);

        currentLoadedCharacterObject.transform.parent = mount_point.transform;
        currentLoadedCharacterObject.transform.localPosition = Vector3.zero;
        currentLoadedCharacterObject.transform.localRotation = Quaternion.identity;
        currentLoadedCharacterObject.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// The vehicle must already be loaded; the material is looked up by the exact name given.
    /// </summary>
    public static void SelectPaintItem(string name)
    {
        current_paint = name;
        ZpActorAnimationFactory.SetVehiclePaint(currentLoadedVehicleObject, GetPaintMaterial(name));
    }

    /// <summary>
    /// Reads the same folder InitPaintList scans; Resources.Load returns null when no asset has
    /// that name.
    /// </summary>
    private static Material GetPaintMaterial(string name)
    {
        string path = "Materials/Paint/Display/Material/";

        Material material = Resources.Load<Material>(path + name);
        return material;
    }

    /// <summary>
    /// Needs CurrentCharacterPrefab, whose name is parsed into the factory id. The character stands
    /// at x 6.9 and the vehicle at x -7.3, which puts them 14.2 units apart until the character is
    /// seated.
    /// </summary>
    private static void SetAvatar()
    {
        GameObject.Destroy(currentLoadedCharacterObject);
        currentLoadedCharacterObject = ZpActorAnimationFactory.CreateCharacter(GetAvatarID(CurrentCharacterPrefab.name), is_play_model);
        currentLoadedCharacterObject.transform.localPosition = new Vector3(6.9f, 0.05f, 5f);

        if (is_HoldRotation)
            currentLoadedCharacterObject.transform.localRotation = current_character_rotation;

        // Every new instance gets its own rotation helper, whose one-slot stand array is left
        // holding null.
        ZpActorAnimationRotation ref_ = currentLoadedCharacterObject.AddComponent<ZpActorAnimationRotation>();
        ref_.m_Stand = new GameObject[1];
    }

    /// <summary>
    /// Builds from the whole of select_parts_array rather than from CurrentVehiclePrefab alone, at
    /// a fixed spot left of the character.
    /// </summary>
    private static void SetVehicle()
    {
        GameObject.Destroy(currentLoadedVehicleObject);
        currentLoadedVehicleObject = ZpActorAnimationFactory.CreateVehicle(select_parts_array, is_play_model, is_Individual, false, 1);
        currentLoadedVehicleObject.transform.localPosition = new Vector3(-7.3f, 0, 5f);

        if (is_HoldRotation)
            currentLoadedVehicleObject.transform.localRotation = current_vehicle_rotation;

        ZpActorAnimationRotation ref_ = currentLoadedVehicleObject.AddComponent<ZpActorAnimationRotation>();
        ref_.m_Stand = new GameObject[1];

        //wheel
        if (is_play_model && select_parts_array[(int)eVehiclePartsType.WHEEL] > 0)
        {
            // Colliders are fitted only when a play model has a WHEEL slot above zero.
            SetupWheels();
        }
    }

    private void Update()
    {
        if (currentLoadedVehicleObject != null && currentLoadedVehicleObject.GetComponent<BoxCollider>() != null)
        {
            // A box collider narrower than 3 on x, say 2, becomes a 3x3x3 cube; wider ones are
            // left alone, and the check repeats every frame.
            if (currentLoadedVehicleObject.GetComponent<BoxCollider>().size.x < 3.0f)
            {
                currentLoadedVehicleObject.GetComponent<BoxCollider>().size = new Vector3(3,3,3);
            }
        }

        // These are local rotations, so once seated the character records its rotation relative to
        // CockpitRoot, which is identity right after mounting.
        if(currentLoadedVehicleObject != null && current_vehicle_rotation != currentLoadedVehicleObject.transform.localRotation)
        {
            current_vehicle_rotation = currentLoadedVehicleObject.transform.localRotation;
        }
        if (currentLoadedCharacterObject != null && current_character_rotation != currentLoadedCharacterObject.transform.localRotation)
        {
            current_character_rotation = currentLoadedCharacterObject.transform.localRotation;
        }

        // Runs only after SetupWheels has filled both wheel arrays.
        UpdateWheelGraphicsBase();
    }

    /// <summary>
    /// Names longer than 8 characters drop their first 4 characters before parsing, while shorter
    /// names are parsed whole. For example, a 12-character name parses its last 8, and an
    /// 8-character name parses all 8. Names need at least 4 characters because Substring runs
    /// before the length test, and the parsed part must be digits.
    /// </summary>
    private static int GetAvatarID(string obj_name)
    {
        int id;
        string substring = obj_name.Substring(4);
        if (obj_name.Length > 8)
            id = int.Parse(substring);
        else
            id = int.Parse(obj_name);

        return id;
    }

    public static bool IsTransferParts()
    {
        // check old asset for reject character idle state transfer
        if (CurrentVehiclePrefab == null)
            return false;
        // Needs the loaded vehicle whenever a vehicle prefab is set, and searches its whole
        // hierarchy for the component.
        if (currentLoadedVehicleObject.GetComponentInChildren<ZpVehicleTransferPartsAnimation>() == null)
            return false;
        return true;
    }

    public static bool IsCharacterType()
    {
        if (selected_type == eActorAniType.CHARACTER_PLAY || selected_type == eActorAniType.CHARACTER_DISPLAY)
            return true;

        return false;
    }

    /// <summary>
    /// Returns a fresh copy, or null when the folder for that type loaded nothing.
    /// </summary>
    public static GameObject[] GetActorObjectList(eActorAniType type)
    {
        if (actor_obj_list.ContainsKey(type))
            return actor_obj_list[type].ToArray();

        return null;
    }

    /// <summary>
    /// type_idx is a list position, not an enum value. Positions 0 to 4 cast directly to BODY
    /// through MUFFLER, while 5 becomes WHEEL and 6 becomes PAINT, because those enum values are 6
    /// and 9. The result is a copy, or null when no prefab of that part type was found.
    /// </summary>
    public static GameObject[] GetVehicleObjectList(bool is_play_model, int type_idx)
    {
        eVehiclePartsType type_tmp = (eVehiclePartsType)type_idx;

        if (type_idx == 6)
            type_tmp = eVehiclePartsType.PAINT;
        else if (type_idx == 5)
            type_tmp = eVehiclePartsType.WHEEL;

        if (is_play_model)
        {
            if (vehicle_play_obj_list.ContainsKey(type_tmp))
                return vehicle_play_obj_list[type_tmp].ToArray();
        }
        else
        {
            if (vehicle_display_obj_list.ContainsKey(type_tmp))
                return vehicle_display_obj_list[type_tmp].ToArray();
        }

        return null;
    }

    /// <summary>
    /// Matching is by substring of the decimal id, so id 12 also matches a name containing 3125.
    /// The VEHICLE_PLAY or VEHICLE_DISPLAY key must exist, since the indexer is used directly.
    /// </summary>
    public static bool IsGetObjectListInItemID(int item_ID)
    {
        if (is_play_model)
        {
            foreach (GameObject go in actor_obj_list[eActorAniType.VEHICLE_PLAY])
            {
                if (go.name.Contains(item_ID.ToString()))
                {
                    return true;
                }
            }
        }
        else
        {
            foreach (GameObject go in actor_obj_list[eActorAniType.VEHICLE_DISPLAY])
            {
                if (go.name.Contains(item_ID.ToString()))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static string[] GetPaintList()
    {
        return paint_list.ToArray();
    }

    /// <summary>
    /// The dictionaries are created anew, and every folder is loaded before the grouping step,
    /// which reads the vehicle entries of actor_obj_list.
    /// </summary>
    private static void InitActorObject()
    {
        actor_obj_list = new Dictionary<eActorAniType, List<GameObject>>();
        vehicle_display_obj_list = new Dictionary<eVehiclePartsType, List<GameObject>>();
        vehicle_play_obj_list = new Dictionary<eVehiclePartsType, List<GameObject>>();
        paint_list = new List<string>();
        
        foreach (eActorAniType type in Enum.GetValues(typeof(eActorAniType)))
        {
            InitLoadActorList(type);
        }

        InitPartsListForType();
        InitPaintList();

    }

    private static void InitPaintList()
    {
        string path = "Materials/Paint/Display/Material/";
        Material[] ref_list = Resources.LoadAll<Material>(path);

        List<int> unlock_paint_list = new List<int>();
        unlock_paint_list = ZpItemDB.Instance.GetPaintList();

        foreach (Material material in ref_list)
        {
            // Wherever _BB appears, the last three characters are removed, so Red_BB becomes Red,
            // and a material and its _BB twin both add the same name.
            if (material.name.Contains("_BB"))
            {
                string paint_name = material.name.Remove(material.name.Length - 3);
                paint_list.Add(paint_name);
            }
            else
            {
                paint_list.Add(material.name);
            }
        }
    }

    /// <summary>
    /// Both loops group by GetPartsType, so every vehicle prefab name must parse through
    /// GetAvatarID, and both vehicle keys must exist in actor_obj_list.
    /// </summary>
    private static void InitPartsListForType()
    {
        foreach (GameObject parts in actor_obj_list[eActorAniType.VEHICLE_DISPLAY])
        {
            if(vehicle_display_obj_list.ContainsKey(GetPartsType(parts.name)))
            {
                if(parts.name.Contains("Bone") == false)
                    vehicle_display_obj_list[GetPartsType(parts.name)].Add(parts);
            }
            else
            {
                vehicle_display_obj_list.Add(GetPartsType(parts.name), new List<GameObject>());
                if (parts.name.Contains("Bone") == false)
                    vehicle_display_obj_list[GetPartsType(parts.name)].Add(parts);
            }
        }

        foreach (GameObject parts in actor_obj_list[eActorAniType.VEHICLE_PLAY])
        {
            if(vehicle_play_obj_list.ContainsKey(GetPartsType(parts.name)))
            {
                if (parts.name.Contains("Bone") == false)
                    vehicle_play_obj_list[GetPartsType(parts.name)].Add(parts);
            }
            else
            {
                vehicle_play_obj_list.Add(GetPartsType(parts.name), new List<GameObject>());
                if (parts.name.Contains("Bone") == false)
                    vehicle_play_obj_list[GetPartsType(parts.name)].Add(parts);
            }
        }
    }

    /// <summary>
    /// Keeps the millions and hundred-thousands digits: 10600123 % 10000000 is 600123, and / 100000
    /// is 6, which is WHEEL. Results run from 0 to 99, and values without an enum member are still
    /// cast.
    /// </summary>
    private static eVehiclePartsType GetPartsType(string obj_name)
    {
        int id = GetAvatarID(obj_name);
        int table_idx = id % 10000000 / 100000;

        return (eVehiclePartsType)table_idx;
    }

    /// <summary>
    /// Appends to any existing list, so a second call for a type without a fresh InitActorObject
    /// adds each prefab twice.
    /// </summary>
    public static void InitLoadActorList(eActorAniType type_)
    {
        string prefab_folder_path = GetPathForAniType(type_);

        GameObject[] ref_list = Resources.LoadAll<GameObject>(prefab_folder_path);
        foreach (GameObject go in ref_list)
        {
            if (actor_obj_list.ContainsKey(type_))
                actor_obj_list[type_].Add(go);
            else
            {
                actor_obj_list.Add(type_, new List<GameObject>());
                actor_obj_list[type_].Add(go);
            }
        }
    }

    /// <summary>
    /// Every enum value has a case; the empty path remains only for values outside the enum.
    /// </summary>
    private static string GetPathForAniType(eActorAniType type)
    {
        string path = string.Empty;

        switch (type)
        {
            case eActorAniType.CHARACTER_DISPLAY:
                path = kPathNameCharacterModel + kRootDisplayModel;
                break;
            case eActorAniType.CHARACTER_PLAY:
                path = kPathNameCharacterModel + kRootPlayModel;
                break;
            case eActorAniType.VEHICLE_DISPLAY:
                path = kPathNameVehicleModel + kRootDisplayModel;
                break;
            case eActorAniType.VEHICLE_PLAY:
                path = kPathNameVehicleModel + kRootPlayModel;
                break;
        }

        return path;
    }

    //--------------------------WHEEL SET UP----------------------------------
    protected const float m_ConstSuspentionLerpRatio = 0.5f;

    /// <summary>
    /// Forward-curve stiffness, also given to the sideways curve when UseLesserStiffness runs.
    /// </summary>
    private static float m_ConstDefaultStiffness = 27500.0f;

    /// <summary>
    /// When true, SetupWheels calls UseLesserStiffness before the curves are copied into the
    /// colliders.
    /// </summary>
    [HideInInspector]
    private static bool m_bUseVehicleSlip;
                    
    /// <summary>
    /// Used as the suspension distance, with a spring target of one fifth of it: 0.1 / 5 = 0.02.
    /// </summary>
    public static float m_SuspentionRangeFront = 0.1f;

    public static float m_SuspentionRangeRear = 0.1f;

    public static float m_SuspentionDamper = 50f;

    public static float m_SuspentionSpringFront = 18500f;

    /// <summary>
    /// The rear spring is half the front one, 9250 against 18500.
    /// </summary>
    public static float m_SuspentionSpringRear = 9250f;

    public static float m_SuspentionActionDefaultLength = 0.1f;

    private static float m_ConstWheelMass = 50.0f;

    /// <summary>
    /// Collider radius is the axle radius times this ratio, 0.26 × 1 = 0.26.
    /// </summary>
    public static float m_WheelRadiusRatio = 1f;

    public static float m_WheelRadiusFront = 0.26f;

    public static float m_WheelRadiusRear = 0.26f;

    /// <summary>
    /// Looked up recursively under the vehicle; index 0 is left and 1 is right.
    /// </summary>
    private static string[] m_ArrayNameFrontDisk = { "DiscBrakeFL", "DiscBrakeFR" };

    private static string[] m_ArrayNameRearDisk = { "DiscBrakeRL", "DiscBrakeRR" };

    /// <summary>
    /// WheelFrictionCurve is a struct, so each collider receives its own copy, and later edits to
    /// these fields don't reach colliders already set up.
    /// </summary>
    private static WheelFrictionCurve m_WFCureveSideway;

    private static WheelFrictionCurve m_WFCureveForward;

    private static float m_CurrentStiffness;

    /// <summary>
    /// Null until SetupWheels succeeds; a later setup that returns early leaves the previous
    /// vehicle's wheels here.
    /// </summary>
    public static ZpWheel[] m_ArrayFWheel;

    private static ZpWheel[] m_ArrayRWheel;

    private static List<WheelCollider> m_ListFWCollider;

    private static List<WheelCollider> m_ListRWCollider;

    public static Transform[] m_ArrayFWheelTransform;

    public static Transform[] m_ArrayRWheelTransform;

    /// <summary>
    /// Four after a successful setup, two per axle.
    /// </summary>
    public static int m_NumOfTotalWheel;

    /// <summary>
    /// Needs all four disc brake nodes under the loaded vehicle. If any is missing it logs and
    /// returns before touching the wheel arrays.
    /// </summary>
    public static void SetupWheels()
    {
        GameObject disk_break_fl = ZpUtility.FindGameObjectByNameRecursive(currentLoadedVehicleObject, m_ArrayNameFrontDisk[0]);
        GameObject disk_break_fr = ZpUtility.FindGameObjectByNameRecursive(currentLoadedVehicleObject, m_ArrayNameFrontDisk[1]);

        GameObject disk_break_rl = ZpUtility.FindGameObjectByNameRecursive(currentLoadedVehicleObject, m_ArrayNameRearDisk[0]);
        GameObject disk_break_rr = ZpUtility.FindGameObjectByNameRecursive(currentLoadedVehicleObject, m_ArrayNameRearDisk[1]);

        if (
            !disk_break_fl ||
            !disk_break_fr ||
            !disk_break_rl ||
            !disk_break_rr)
        {
            ZpLog.Error(ZpLog.E_Category.None, "Can not find disk break node for wheel set up...", currentLoadedVehicleObject);
            return;
        }

        m_ArrayFWheelTransform = new Transform[2];
        m_ArrayFWheelTransform[0] = disk_break_fl.transform;
        m_ArrayFWheelTransform[1] = disk_break_fr.transform;

        m_ArrayRWheelTransform = new Transform[2];
        m_ArrayRWheelTransform[0] = disk_break_rl.transform;
        m_ArrayRWheelTransform[1] = disk_break_rr.transform;


        int index = 0;

        // Both curves get identical slip points, and only stiffness differs; the sideways curve
        // keeps the struct's zero stiffness unless UseLesserStiffness runs.
        m_WFCureveSideway = new WheelFrictionCurve();
        m_WFCureveSideway.extremumSlip = 1.0f;
        m_WFCureveSideway.extremumValue = 0.02f;
        m_WFCureveSideway.asymptoteSlip = 2.0f;
        m_WFCureveSideway.asymptoteValue = 0.01f;

        m_WFCureveForward = new WheelFrictionCurve();
        m_WFCureveForward.extremumSlip = 1.0f;
        m_WFCureveForward.extremumValue = 0.02f;
        m_WFCureveForward.asymptoteSlip = 2.0f;
        m_WFCureveForward.asymptoteValue = 0.01f;

        m_WFCureveForward.stiffness = m_ConstDefaultStiffness;

        // This has to come before the wheel loops because each collider copies the curve at
        // assignment.
        if (m_bUseVehicleSlip)
        {
            UseLesserStiffness();
        }

        //1.First, Create Front Wheel Collider(s)		
        //	Create wheel collider game object(s) and attach them to wheel transform(s)
        //	Add wheel collider script to each collider game object
        index = 0;
        m_ListFWCollider = new List<WheelCollider>();
        m_ArrayFWheel = new ZpWheel[m_ArrayFWheelTransform.Length];
        foreach (Transform wheel in m_ArrayFWheelTransform)
        {
            ////Create collider game object
            GameObject collider_gameobject = new GameObject(wheel.name + "Collider");
            ////Attach collider to wheel
            collider_gameobject.transform.parent = currentLoadedVehicleObject.transform;
            ////Adjust position
            collider_gameobject.transform.position = wheel.position;

            //Set rotation as world
            collider_gameobject.transform.rotation = wheel.rotation;

            //Set position for scaled wheel graphic
            if (wheel.localScale != Vector3.one)
            {
                // Lowers the collider by 1.6 times the height gained from a scaled wheel graphic.
                // With local y 0.3 and scale y 1.2: scaled_y is 0.36, extra_offset is 0.06, and the
                // new y is 0.3 - 0.06 - 0.036 = 0.204.
                float scaled_y = collider_gameobject.transform.localPosition.y * wheel.localScale.y;
                float extra_offset = scaled_y - collider_gameobject.transform.localPosition.y;
                collider_gameobject.transform.localPosition = new Vector3(
                    collider_gameobject.transform.localPosition.x,
                    collider_gameobject.transform.localPosition.y - extra_offset - extra_offset * 0.6f,
                    collider_gameobject.transform.localPosition.z
                    );
            }

            //Set Layer Number
            collider_gameobject.layer = ZpGameGlobals.m_LayerWheel;

            //Attach wheel collider script
            WheelCollider collider = collider_gameobject.AddComponent(typeof(WheelCollider)) as WheelCollider;

            //Adjust wheel collider
            collider.suspensionDistance = m_SuspentionRangeFront;

            // suspensionSpring is a struct property, so it is read, edited and written back;
            // editing only the copy would leave the collider unchanged.
            JointSpring tempSpring = collider.suspensionSpring;
            tempSpring.spring = m_SuspentionSpringFront;
            tempSpring.damper = m_SuspentionDamper;
            tempSpring.targetPosition = m_SuspentionRangeFront / 5.0f;

            collider.suspensionSpring = tempSpring;

            collider.mass = m_ConstWheelMass;

            //Add Wcollider to list
            m_ListFWCollider.Add(collider);

            ZpWheel w = new ZpWheel();
            w.m_Collider = collider;
            w.m_Collider.sidewaysFriction = m_WFCureveSideway;
            w.m_Collider.forwardFriction = m_WFCureveForward;

            w.m_WheelGraphic = wheel;
            // GetComponentsInChildren includes the wheel itself at index 0, so index 1 is a
            // descendant. That node needs a child, and the child needs a renderer.
            w.m_TireGraphic = wheel.GetComponentsInChildren<Transform>()[1];

            Transform temp_transform = w.m_TireGraphic.GetChild(0);
            // The graphic radius is half the rendered height, so 0.52 tall gives 0.26; it offsets
            // the suspension in UpdateWheelGraphicsBase, while the collider radius comes from
            // m_WheelRadiusFront.
            w.m_WheelRadius = temp_transform.renderer.bounds.size.y / 2.0f;
            w.m_Collider.radius = m_WheelRadiusFront * m_WheelRadiusRatio;

            w.m_CurrentSuspention = m_SuspentionRangeFront;

            //Make steering wheel pivot at its center
            //Create steer column for steerable wheel
            GameObject steer = new GameObject(wheel.name + "SteerColumn");
            // The column copies the wheel's world pose and takes its place under the old parent;
            // reparenting keeps the wheel's world pose, so it sits at the column origin. Zeroing
            // the column's local y then lowers column and wheel to the parent's height, and the
            // column starts with only this wheel as its child.
            steer.transform.position = wheel.position;
            steer.transform.rotation = wheel.rotation;
            steer.transform.parent = wheel.parent;
            wheel.parent = steer.transform;
            steer.transform.localPosition = new Vector3(steer.transform.localPosition.x, 0, steer.transform.localPosition.z);

            //We are done adding wheel collider, 
            //now add this wheel into wheel array
            m_ArrayFWheel[index++] = w;
        }

        //2.Second, Create Rear Wheel Collider(s)		
        //	Create wheel collider game object(s) and attach them to wheel transform(s)
        //	Add wheel collider script to each collider game object

        index = 0;
        m_ListRWCollider = new List<WheelCollider>();
        m_ArrayRWheel = new ZpWheel[m_ArrayRWheelTransform.Length];
        // Rear wheels repeat the front steps with rear range and spring, but get no steer column,
        // so they keep their original parent.
        foreach (Transform wheel in m_ArrayRWheelTransform)
        {
            Debug.LogError(wheel.name);

            //Create collider game object
            GameObject collider_gameobject = new GameObject(wheel.name + "Collider");

            //Attach collider to wheel
            collider_gameobject.transform.parent = currentLoadedVehicleObject.transform;

            //Adjust position
            collider_gameobject.transform.position = wheel.position;

            //Set rotation as world
            collider_gameobject.transform.rotation = wheel.rotation;

            //Set position for scaled wheel graphic
            if (wheel.localScale != Vector3.one)
            {
                // Same collider lowering as for front wheels.
                float scaled_y = collider_gameobject.transform.localPosition.y * wheel.localScale.y;
                float extra_offset = scaled_y - collider_gameobject.transform.localPosition.y;
                collider_gameobject.transform.localPosition = new Vector3(
                    collider_gameobject.transform.localPosition.x,
                    collider_gameobject.transform.localPosition.y - extra_offset - extra_offset * 0.6f,
                    collider_gameobject.transform.localPosition.z
                    );
            }

            //Set Layer Number
            collider_gameobject.layer = ZpGameGlobals.m_LayerWheel;

            //Attach wheel collider script
            WheelCollider collider = collider_gameobject.AddComponent(typeof(WheelCollider)) as WheelCollider;

            //Adjust wheel collider
            collider.suspensionDistance = m_SuspentionRangeRear;
            // Rear target position is 0.1 / 5 = 0.02.
            JointSpring tempSpring = collider.suspensionSpring;
            tempSpring.spring = m_SuspentionSpringRear;
            tempSpring.damper = m_SuspentionDamper;
            tempSpring.targetPosition = m_SuspentionRangeRear / 5.0f;

            collider.suspensionSpring = tempSpring;

            collider.mass = m_ConstWheelMass;

            //Add Wcollider to list
            m_ListRWCollider.Add(collider);

            ZpWheel w = new ZpWheel();
            w.m_Collider = collider;
            w.m_Collider.sidewaysFriction = m_WFCureveSideway;
            w.m_Collider.forwardFriction = m_WFCureveForward;

            w.m_WheelGraphic = wheel;

            w.m_TireGraphic = wheel.GetComponentsInChildren<Transform>()[1];
            Transform temp_transform = w.m_TireGraphic.GetChild(0);
            w.m_WheelRadius = temp_transform.renderer.bounds.size.y / 2.0f;
            w.m_Collider.radius = m_WheelRadiusRear * m_WheelRadiusRatio;

            w.m_CurrentSuspention = m_SuspentionRangeRear;

            //We are done, now add this wheel into wheel array
            m_ArrayRWheel[index++] = w;
        }

        //	Calculate the number of all tires
        m_NumOfTotalWheel = m_ArrayRWheel.Length + m_ArrayFWheel.Length;
    }

    /// <summary>
    /// Sets only the sideways curve and m_CurrentStiffness, both to 27500, and affects only
    /// colliders set up after the call.
    /// </summary>
    public static void UseLesserStiffness()
    {
        m_WFCureveSideway.stiffness = m_ConstDefaultStiffness;
        m_CurrentStiffness = m_ConstDefaultStiffness;
    }

    protected virtual void UpdateWheelGraphicsBase()
    {
        if (m_ArrayFWheel == null || m_ArrayFWheel.Length == 0) return;
        if (m_ArrayRWheel == null || m_ArrayRWheel.Length == 0) return;
        // A collider on a destroyed vehicle compares equal to null in Unity, so wheels left over
        // from an earlier vehicle are skipped here.
        if (m_ArrayFWheel[0].m_Collider == null || m_ArrayRWheel[0].m_Collider == null) return;

        int wheel_index = 0;
        WheelHit wheel_hit;
        wheel_hit = new WheelHit();

        //1.First, update transformation of all front wheel(s)
        foreach (ZpWheel wheel in m_ArrayFWheel)
        {
            //Get WheelCollider component
            WheelCollider collider = wheel.m_Collider;
            float wheel_radius = wheel.m_WheelRadius;

            //Update suspention
            collider.GetGroundHit(out wheel_hit);
            // Ground hit point in the collider's local space; adding the graphic radius gives the
            // target height, so radius 0.26 and hit y -0.3 give -0.04.
            Vector3 local_position = collider.transform.InverseTransformPoint(wheel_hit.point);
            float target_suspention;

            target_suspention = wheel_radius + local_position.y;

            // A ratio of 0.5 moves halfway each frame: from 0.1 toward -0.04 gives 0.03, then
            // -0.005.
            wheel.m_CurrentSuspention = Mathf.Lerp(wheel.m_CurrentSuspention, target_suspention, m_ConstSuspentionLerpRatio);

            //Update wheel graphic parent transformation
            if (wheel.m_WheelGraphic.parent)
            {
                // Iterating a Transform visits its children, so this sets local y on every child
                // of the wheel's parent, which is the steer column's children for a front wheel.
                foreach (Transform wheel_parent in wheel.m_WheelGraphic.parent)
                {
                    wheel_parent.localPosition = new Vector3(wheel_parent.localPosition.x, wheel.m_CurrentSuspention, wheel_parent.localPosition.z);
                }
            }
            //If no parent, update wheel graphic itself
            else
            {
                // Without a parent, the wheel itself moves straight up or down by the suspension
                // value.
                wheel.m_WheelGraphic.localPosition = Vector3.up * wheel.m_CurrentSuspention;
            }
            wheel_index++;
        }

        //2.Second, update transformation of all rear wheel(s)
        wheel_index = 0;
        // Same update as the front loop; here the parent is the rear wheel's original node, so the
        // wheel and any siblings it has all move.
        foreach (ZpWheel wheel in m_ArrayRWheel)
        {
            //Get WheelCollider component
            WheelCollider collider = wheel.m_Collider;
            float wheel_radius = wheel.m_WheelRadius;

            //Update suspention
            collider.GetGroundHit(out wheel_hit);
            Vector3 local_position = collider.transform.InverseTransformPoint(wheel_hit.point);
            float target_suspention;

            target_suspention = wheel_radius + local_position.y;

            wheel.m_CurrentSuspention = Mathf.Lerp(wheel.m_CurrentSuspention, target_suspention, m_ConstSuspentionLerpRatio);

            //Update wheel graphic parent transformation
            if (wheel.m_WheelGraphic.parent)
            {
                foreach (Transform wheel_parent in wheel.m_WheelGraphic.parent)
                {
                    wheel_parent.localPosition = new Vector3(wheel_parent.localPosition.x, wheel.m_CurrentSuspention, wheel_parent.localPosition.z);
                }
            }
            //If no parent, update wheel graphic itself
            else
            {
                wheel.m_WheelGraphic.localPosition = Vector3.up * wheel.m_CurrentSuspention;
            }
            wheel_index++;
        }
    }

}

/*
 * Keeps two display copies of the player's vehicle and character for the main menu. One copy is a
 * vehicle with the character seated in its cockpit (m_Vehicle and m_Player). The other is a pair
 * of standalone clones at fixed world spots: the vehicle near x -7 and the character near x 7.
 * Part changes go through the OnChange methods, which copy the 11-slot parts array, set the body,
 * spoiler, wheel or paint slot and resolve all-in-one sets before calling CreateVehicle.
 * CreateVehicle rebuilds both vehicle copies only when the array differs from the stored one. The
 * active camera decides which copy gets a ZpActorAnimationRotation, and SetVehicleAnimation plays
 * a part animation, then eases the clone toward a part-specific angle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRo;
using UnityEngine;

public class ZpAvatar : ZpSingleton<ZpAvatar>
{
	/// <summary>
	/// Cockpit object found by name inside m_Vehicle; SetLobbyPosition parents m_Player under it.
	/// </summary>
	private GameObject AvatarRoot;

	/// <summary>
	/// Character seated in m_Vehicle's cockpit; m_PlayerClone is instantiated from it.
	/// </summary>
	private GameObject m_Player;

	/// <summary>
	/// Vehicle parented under this object; the lobby, ready room and waiting room cameras use this
	/// copy.
	/// </summary>
	private GameObject m_Vehicle;

	/// <summary>
	/// Standalone character clone, posed on the dress room stand by SetDressRoomPosition.
	/// </summary>
	private GameObject m_PlayerClone;

	/// <summary>
	/// Vehicle clone placed near x -7; the my-room and store vehicle cameras rotate this copy.
	/// </summary>
	private GameObject m_VehicleClone;

	/// <summary>
	/// Last object passed to SetModelViewTarget; ResetPosRotCurrentView matches it by reference
	/// against the three copies.
	/// </summary>
	private GameObject m_CurrentView;

	/// <summary>
	/// Parts by slot: 0 body, 3 spoiler, 6 wheel, 9 paint, as the inventory calls below use them.
	/// CreateVehicle stores the caller's array by reference, so the OnChange methods edit a copy
	/// from GetVehiclePartsClone instead.
	/// </summary>
	private int[] VehicleParts = new int[11];

	/// <summary>
	/// Avatar class and costume of the current m_Player; IsChangeAvatar compares against these to
	/// skip needless rebuilds.
	/// </summary>
	private BMAvatarClass m_AvatarClass;

	private int m_CostumeId;

	/// <summary>
	/// Stays at END until SetGaragePosition or OnChangePoseVehicleOnly records a part.
	/// </summary>
	private BMVehiclePartsType nCurrentVehiclePart = BMVehiclePartsType.END;

	/// <summary>
	/// Length in seconds of the SetVehiclePose easing loop.
	/// </summary>
	private const float m_fChangeAngleDuration = 0.5f;

	public bool m_IsLocalPlayer;

	/// <summary>
	/// Clone yaw in degrees for each part view: 18 for body and paint, -180 for spoiler, 60 for
	/// wheel.
	/// </summary>
	public readonly float m_fBodyAngle = 18f;

	public readonly float m_fSpoilerAngle = -180f;

	public readonly float m_fWheelAngle = 60f;

	public static BMAvatarClass s_DefaultAvatarType = BMAvatarClass.TOTO;

	/// <summary>
	/// One-shot flag: CreateVehicle clears it the first time it is seen while the menu is in the
	/// store.
	/// </summary>
	private bool m_bForcedUseMyPaintInStore;

	public BMVehiclePartsType m_nGetCurrentVehiclePart => nCurrentVehiclePart;

	public bool SetForcedUseMyPaintInStore
	{
		set
		{
			m_bForcedUseMyPaintInStore = value;
		}
	}

	/// <summary>
	/// Registers this object for four event names, three of which match public methods in this
	/// class.
	/// </summary>
	private void Awake()
	{
		ZpEventListener.AddListener("SetLobbyModelViewTarget", this);
		ZpEventListener.AddListener("SetVehicleModelViewTarget", this);
		ZpEventListener.AddListener("SetAvatarModelViewTarget", this);
		ZpEventListener.AddListener("ShowVehicleUpgradeEffect", this);
	}

	/// <summary>
	/// Seeds the body, spoiler and wheel slots with inventory defaults, leaving the other slots at
	/// zero; IsChangeVehicle compares later arrays against these values.
	/// </summary>
	private void Start()
	{
		VehicleParts[0] = ZpInventory.Instance.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.BODY);
		VehicleParts[3] = ZpInventory.Instance.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.SPOILER);
		VehicleParts[6] = ZpInventory.Instance.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.WHEEL);
	}

	private void OnDestroy()
	{
		// Only the two vehicle objects are destroyed here.
		ZpEventListener.RemoveListener(this);
		if (m_Vehicle != null)
		{
			UnityEngine.Object.Destroy(m_Vehicle);
		}
		if (m_VehicleClone != null)
		{
			UnityEngine.Object.Destroy(m_VehicleClone);
		}
	}

	/// <summary>
	/// Builds the models from the inventory's equipped parts and avatar type. The costume comes
	/// from the stored value for that avatar type, or from the type's default when none is stored.
	/// </summary>
	public void CreateCurrentModels()
	{
		int[] partsArray = ZpInventory.Instance.GetCurrnetVehiclePartsArray();
		BMAvatarClass currentAvatarType = ZpInventory.Instance.getCurrentAvatarType;
		int defaultCostume = ZpInventory.Instance.GetDefaultCostume(currentAvatarType);
		KMUserItem value = new KMUserItem();
		if (ZpInventory.Instance.getCurrentAvatarValue.TryGetValue(currentAvatarType, out value))
		{
			defaultCostume = value.itemId;
		}
		CreateModels(partsArray, currentAvatarType, defaultCostume, isAnimation: false);
	}

	/// <summary>
	/// The vehicle is built first so that CreateAvatar's SetLobbyPosition can find the new
	/// CockpitRoot. The final SetGaragePosition, with animation on and isRot false, plays
	/// ChangeBody1 on both vehicle copies.
	/// </summary>
	public void CreateModels(int[] partsArray, BMAvatarClass avatarClass, int costumeId, bool isAnimation)
	{
		CreateVehicle(partsArray);
		CreateAvatar(avatarClass, costumeId, isAnimation);
		SetGaragePosition(BMVehiclePartsType.BODY, isAnimationFlag: true);
	}

	public void CreateVehicle(int[] partsArray)
	{
		// Decides whether slot 9 should take the body's store-override paint instead of the
		// player's own paint.
		bool isOverridePantInStore = false;
		if (ZpGlobals.SceneM.MainMenuScene != null)
		{
			isOverridePantInStore = ZpGlobals.SceneM.MainMenuScene.IsUseDefaultPaintInStore();
		}
		// The forced flag beats the store default once; it is reset here so later store views use
		// the default paint again.
		if (m_bForcedUseMyPaintInStore && ZpGlobals.SceneM.MainMenuScene.IsInStore())
		{
			isOverridePantInStore = false;
			m_bForcedUseMyPaintInStore = false;
		}
		if (isOverridePantInStore)
		{
			// Writes into the caller's array, so the override paint becomes part of the stored
			// VehicleParts if a rebuild follows.
			partsArray[9] = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(partsArray[0], KEY_ITEMDB.i_OverridePaint.ToString());
		}
		// A body id of zero or less is replaced by the default body before the change check.
		if (partsArray[0] <= 0)
		{
			partsArray[0] = ZpGlobals.s_ScriptInventoryM.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.BODY);
		}
		// Nothing is rebuilt when every slot matches; an array of a different length also counts
		// as no change.
		if (IsChangeVehicle(partsArray))
		{
			VehicleParts = partsArray;
			if (m_Vehicle != null)
			{
				// Materials on the child mesh renderers are cleaned up before the old vehicle is
				// destroyed.
				ZpUtility.DestoryChildInMeshRendererMaterial(m_Vehicle);
				UnityEngine.Object.Destroy(m_Vehicle);
			}
			m_Vehicle = ZpFactory.CreateVehicle(partsArray, BMPlayerType.DISPLAY, isOverridePantInStore, 1);
			m_Vehicle.transform.parent = base.gameObject.transform;
			m_Vehicle.GetComponent<ZpVehicleAnimationDisplay>().Init(m_Vehicle);
			// The old clone's yaw and the shared drag flag are saved before the old clone is
			// destroyed, so the new clone takes the same facing.
			float fAngle = 0f;
			bool isDrag = false;
			if (m_VehicleClone != null)
			{
				ZpActorAnimationRotation cloneRotation = m_VehicleClone.gameObject.GetComponent<ZpActorAnimationRotation>();
				fAngle = m_VehicleClone.transform.eulerAngles.y;
				if (cloneRotation != null)
				{
					isDrag = ZpActorAnimationRotation.m_Draging;
				}
				ZpUtility.DestoryChildInMeshRendererMaterial(m_VehicleClone);
				UnityEngine.Object.Destroy(m_VehicleClone);
			}
			// The clone is copied from the freshly initialised m_Vehicle, then placed at (-7, 0,
			// 5) and given its own Init and shadow setup.
			m_VehicleClone = (UnityEngine.Object.Instantiate(m_Vehicle) as GameObject);
			m_VehicleClone.transform.position = new Vector3(-7f, 0f, 5f);
			m_VehicleClone.GetComponent<ZpVehicleAnimationDisplay>().Init(m_VehicleClone);
			ZpVehicleShadow componentInChildren = m_VehicleClone.GetComponentInChildren<ZpVehicleShadow>();
			if (componentInChildren != null)
			{
				componentInChildren.VehicleShadowInit(m_VehicleClone, true);
			}
			// Writes the saved drag state back into the static field shared by all rotation
			// components.
			ZpActorAnimationRotation.m_Draging = isDrag;
			// With the flag true, reset uses the saved yaw, or 0 when there was no earlier clone.
			// The camera decides whether that is the clone or m_Vehicle.
			SetVehicleRotation(true, fAngle);
			// m_Player was a child of the old vehicle. Unity defers Destroy to the end of the
			// frame, so reparenting it into the new cockpit here keeps it alive.
			SetLobbyPosition(true);
		}
	}

	public void CreateAvatar(BMAvatarClass avatarClass, int costumeId, bool isAnimation)
	{
		ZpLog.Normal(ZpLog.E_Category.sjYoon, "CreateAvatar : " + avatarClass);
		// A costume unknown to the item DB falls back to the TOTO class with its default costume.
		if (!ZpGlobals.s_ScriptItemDB.Contains(costumeId))
		{
			avatarClass = BMAvatarClass.TOTO;
			costumeId = ZpGlobals.s_ScriptInventoryM.GetDefaultCostume(avatarClass);
		}
		if (IsChangeAvatar(avatarClass, costumeId))
		{
			m_AvatarClass = avatarClass;
			m_CostumeId = costumeId;
			if (m_Player != null)
			{
				UnityEngine.Object.Destroy(m_Player);
			}
			m_Player = ZpFactory.CreateCharacter(avatarClass, costumeId);
			// When the factory returns null, a default TOTO character is built instead.
			// m_AvatarClass and m_CostumeId still record the requested values.
			if (m_Player == null)
			{
				m_Player = ZpFactory.CreateCharacter(BMAvatarClass.TOTO, ZpGlobals.s_ScriptInventoryM.GetDefaultCostume(BMAvatarClass.TOTO));
			}
			if (m_PlayerClone != null)
			{
				UnityEngine.Object.Destroy(m_PlayerClone);
			}
			// The clone is taken before SetLobbyPosition seats m_Player, so it starts from the
			// unseated character.
			m_PlayerClone = (UnityEngine.Object.Instantiate(m_Player) as GameObject);
			m_PlayerClone.GetComponent<ZpCharacterAnimationCommunity>().Init(m_PlayerClone, in_VehicleSit: false);
			Vector3 localPosition = m_PlayerClone.transform.localPosition;
			m_PlayerClone.transform.position = new Vector3(7f, localPosition.y + 0.05f, 5f);
			m_PlayerClone.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		// These run even when the avatar is unchanged: the character is seated again and the dress
		// room pose and animation are reset.
		SetLobbyPosition();
		SetDressRoomPosition(isAnimation);
	}

	public void ChangeAvatar(int itemId, bool isAnimationFlag)
	{
		OnChangePlayer(itemId, isAnimationFlag);
	}

	/// <summary>
	/// Body items go by uid so that the paint saved on that specific body is used; other parts go
	/// by item id.
	/// </summary>
	public void ChangeVehicle(KMUserItem item, bool isAnimationFlag, bool isGachaRotation = false)
	{
		if (ZpItemUtil.GetPartsType(item.itemId) == ZpInventory.VEHICLE_PARTS.BODY)
		{
			OnChangeBodyByItemUid(item.itemUid, item.itemId, isAnimationFlag, isGachaRotation);
		}
		else
		{
			ChangeVehicle(item.itemId, isAnimationFlag, isGachaRotation);
		}
	}

	/// <summary>
	/// Dispatches on the item's part type; any other type is ignored.
	/// </summary>
	public void ChangeVehicle(int itemId, bool isAnimationFlag, bool isGachaRotation = false, bool isRecipe = false)
	{
		switch (ZpItemUtil.GetPartsType(itemId))
		{
		case ZpInventory.VEHICLE_PARTS.BODY:
			OnChangeBody(itemId, isAnimationFlag, isGachaRotation, isRecipe);
			break;
		case ZpInventory.VEHICLE_PARTS.SPOILER:
			OnChangeSpoiler(itemId, isAnimationFlag, isGachaRotation);
			break;
		case ZpInventory.VEHICLE_PARTS.WHEEL:
			OnChangeWheel(itemId, isAnimationFlag, isGachaRotation);
			break;
		case ZpInventory.VEHICLE_PARTS.PAINT:
			OnChangePaint(itemId, isAnimationFlag, isGachaRotation);
			break;
		}
	}

	/// <summary>
	/// Turns the clone's rotation component to the angle for the given part. PAINT and other types
	/// leave it unchanged, and m_VehicleClone must already exist.
	/// </summary>
	public void ResetStandAngle(ZpInventory.VEHICLE_PARTS partsType = ZpInventory.VEHICLE_PARTS.BODY)
	{
		ZpActorAnimationRotation componentInChildren = m_VehicleClone.GetComponentInChildren<ZpActorAnimationRotation>();
		if (componentInChildren != null)
		{
			switch (partsType)
			{
			case ZpInventory.VEHICLE_PARTS.BODY:
				componentInChildren.reset(m_fBodyAngle);
				break;
			case ZpInventory.VEHICLE_PARTS.SPOILER:
				componentInChildren.reset(m_fSpoilerAngle);
				break;
			case ZpInventory.VEHICLE_PARTS.WHEEL:
				componentInChildren.reset(m_fWheelAngle);
				break;
			}
		}
	}

	/// <summary>
	/// Element-wise comparison. For example, stored [100,0,0,200,…] against a new array that
	/// differs only in slot 9 returns true.
	/// </summary>
	private bool IsChangeVehicle(int[] partsArray)
	{
		if (VehicleParts.Length == partsArray.Length)
		{
			for (int i = 0; i < VehicleParts.Length; i++)
			{
				if (VehicleParts[i] != partsArray[i])
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool IsChangeAvatar(BMAvatarClass avatarClass, int costumeId)
	{
		if (m_AvatarClass == avatarClass && m_CostumeId == costumeId)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Seats m_Player in m_Vehicle's cockpit at zero local offset and rotation, and pins the
	/// vehicle's local x at -0.13 while keeping its y and z.
	/// </summary>
	private void SetLobbyPosition(bool isAnimationFlag = false)
	{
		if (!(m_Vehicle == null))
		{
			AvatarRoot = ZpUtility.FindGameObjectByNameRecursive(m_Vehicle, "CockpitRoot");
			m_Vehicle.transform.localPosition = new Vector3(-0.13f, m_Vehicle.transform.localPosition.y, m_Vehicle.transform.localPosition.z);
			if (AvatarRoot != null && m_Player != null)
			{
				// The seated copy is initialised as sitting in the vehicle. The standalone clones use
				// in_VehicleSit false.
				m_Player.GetComponent<ZpCharacterAnimationCommunity>().Init(m_Player, in_VehicleSit: true);
				m_Player.transform.parent = AvatarRoot.transform;
				m_Player.transform.localPosition = Vector3.zero;
				m_Player.transform.localRotation = Quaternion.identity;
				m_Player.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	public void SetRotationScript()
	{
		// Only the model shown by the active camera keeps a ZpActorAnimationRotation. Adding it to one
		// copy strips the rotation and collider from the other copy.
		switch (ZpCameraManager.GetCamera)
		{
		case ZpCameraManager.eCameraList.MYROOM_VEHICLE:
		case ZpCameraManager.eCameraList.STORE_VEHICLE:
			// The clone gets the rotation component only if it lacks one. m_Vehicle's rotation and
			// MeshCollider are then queued for destruction, along with a BoxCollider that is added
			// and destroyed at once.
			if (m_VehicleClone == null)
			{
				break;
			}
			if (m_VehicleClone.gameObject.GetComponent<ZpActorAnimationRotation>() == null)
			{
				ZpActorAnimationRotation zpMobileRotation3 = m_VehicleClone.gameObject.AddComponent<ZpActorAnimationRotation>();
				zpMobileRotation3.m_Stand = new GameObject[2];
				zpMobileRotation3.m_Stand[0] = GameObject.Find("Info_Stand");
				zpMobileRotation3.m_Stand[1] = GameObject.Find("Garage_Stand");
				zpMobileRotation3.reset(m_fBodyAngle);
				ZpActorAnimationRotation vehicleRotation = m_Vehicle.gameObject.GetComponent<ZpActorAnimationRotation>();
				Collider vehicleCollider = m_Vehicle.gameObject.GetComponent<MeshCollider>();
				Collider o = m_Vehicle.gameObject.AddComponent<BoxCollider>();
				UnityEngine.Object.Destroy(o);
				UnityEngine.Object.Destroy(vehicleCollider);
				UnityEngine.Object.Destroy(vehicleRotation);
			}
			break;
		// The lobby and ready room rotate m_Vehicle starting at 0 degrees; the waiting room case
		// below starts it at the body angle.
		case ZpCameraManager.eCameraList.LOBBY:
		case ZpCameraManager.eCameraList.READYROOM:
			if (m_Vehicle == null)
			{
				break;
			}
			if (m_Vehicle.gameObject.GetComponent<ZpActorAnimationRotation>() == null)
			{
				ZpActorAnimationRotation zpMobileRotation = m_Vehicle.gameObject.AddComponent<ZpActorAnimationRotation>();
				zpMobileRotation.m_Stand = new GameObject[2];
				zpMobileRotation.m_Stand[0] = GameObject.Find("Info_Stand");
				zpMobileRotation.m_Stand[1] = GameObject.Find("Garage_Stand");
				zpMobileRotation.reset(0f);
				ZpActorAnimationRotation cloneRotation = m_VehicleClone.gameObject.GetComponent<ZpActorAnimationRotation>();
				Collider cloneCollider = m_VehicleClone.gameObject.GetComponent<MeshCollider>();
				Collider o2 = m_VehicleClone.gameObject.AddComponent<BoxCollider>();
				UnityEngine.Object.Destroy(o2);
				UnityEngine.Object.Destroy(cloneCollider);
				UnityEngine.Object.Destroy(cloneRotation);
			}
			break;
		case ZpCameraManager.eCameraList.WAITINGROOM:
			if (m_Vehicle == null)
			{
				break;
			}
			if (m_Vehicle.gameObject.GetComponent<ZpActorAnimationRotation>() == null)
			{
				ZpActorAnimationRotation zpMobileRotation2 = m_Vehicle.gameObject.AddComponent<ZpActorAnimationRotation>();
				zpMobileRotation2.m_Stand = new GameObject[2];
				zpMobileRotation2.m_Stand[0] = GameObject.Find("Info_Stand");
				zpMobileRotation2.m_Stand[1] = GameObject.Find("Garage_Stand");
				zpMobileRotation2.reset(m_fBodyAngle);
				ZpActorAnimationRotation cloneRotation = m_VehicleClone.gameObject.GetComponent<ZpActorAnimationRotation>();
				Collider cloneCollider = m_VehicleClone.gameObject.GetComponent<MeshCollider>();
				Collider o3 = m_VehicleClone.gameObject.AddComponent<BoxCollider>();
				UnityEngine.Object.Destroy(o3);
				UnityEngine.Object.Destroy(cloneCollider);
				UnityEngine.Object.Destroy(cloneRotation);
			}
			break;
		}
	}

	/// <summary>
	/// Moves the clone to (-7.3, 0, 5), records the part and re-runs rotation and part animation.
	/// The clone's current yaw is kept only when animation is requested and the clone has a
	/// rotation component; otherwise the angle is 0.
	/// </summary>
	private void SetGaragePosition(BMVehiclePartsType partsType, bool isAnimationFlag, bool isRot = false)
	{
		if (m_Vehicle == null)
		{
			return;
		}
		float angle = 0f;
		if (null != m_VehicleClone)
		{
			ZpActorAnimationRotation cloneRotation = m_VehicleClone.gameObject.GetComponent<ZpActorAnimationRotation>();
			if (null != cloneRotation && isAnimationFlag)
			{
				angle = m_VehicleClone.transform.eulerAngles.y;
			}
		}
		nCurrentVehiclePart = partsType;
		m_VehicleClone.transform.position = new Vector3(-7.3f, 0f, 5f);
		SetVehicleRotation(isAnimationFlag, angle);
		// isRot suppresses the part animation but not the pose coroutine. For example,
		// isAnimationFlag true with isRot true keeps the yaw and skips ChangeBody1, yet still
		// eases toward 18.
		SetVehicleAnimation(partsType, isAnimationFlag & !isRot);
	}

	private void SetVehicleRotation(bool _bAnimationFlag, float _fAngle)
	{
		// Cameras outside the listed cases keep the clone as target with a default angle of 0.
		GameObject vehicle = m_VehicleClone;
		float fAngle = 0f;
		switch (ZpCameraManager.GetCamera)
		{
		case ZpCameraManager.eCameraList.MYROOM_VEHICLE:
		case ZpCameraManager.eCameraList.STORE_VEHICLE:
		case ZpCameraManager.eCameraList.WAITINGROOM:
			vehicle = m_VehicleClone;
			fAngle = m_fBodyAngle;
			break;
		case ZpCameraManager.eCameraList.MODELVIEW:
		case ZpCameraManager.eCameraList.LOBBY:
		case ZpCameraManager.eCameraList.READYROOM:
			vehicle = m_Vehicle;
			fAngle = 0f;
			break;
		}
		// A missing rotation component is created with the info and garage stands. With
		// _bAnimationFlag false, reset uses the camera default, e.g. 18 under MYROOM_VEHICLE or 0
		// under LOBBY.
		ZpActorAnimationRotation zpMobileRotation = vehicle.GetComponent<ZpActorAnimationRotation>();
		if (zpMobileRotation == null)
		{
			zpMobileRotation = vehicle.AddComponent<ZpActorAnimationRotation>();
			zpMobileRotation.m_Stand = new GameObject[2];
			zpMobileRotation.m_Stand[0] = GameObject.Find("Info_Stand");
			zpMobileRotation.m_Stand[1] = GameObject.Find("Garage_Stand");
			zpMobileRotation.reset(_bAnimationFlag ? _fAngle : fAngle);
		}
		else
		{
			zpMobileRotation.reset(_bAnimationFlag ? _fAngle : fAngle);
		}
	}

	/// <summary>
	/// Places the character clone at (6.9, 0.05, 5) at unit scale, resets its rotation to 0 on the
	/// dress room stand, and then plays its greeting or shirt-change animation.
	/// </summary>
	private void SetDressRoomPosition(bool _isAnimationFlag)
	{
		m_PlayerClone.GetComponent<ZpCharacterAnimationCommunity>().Init(m_PlayerClone, in_VehicleSit: false);
		m_PlayerClone.transform.position = new Vector3(6.9f, 0.05f, 5f);
		m_PlayerClone.transform.localScale = new Vector3(1f, 1f, 1f);
		ZpActorAnimationRotation zpMobileRotation = m_PlayerClone.gameObject.GetComponent<ZpActorAnimationRotation>();
		if (zpMobileRotation == null)
		{
			zpMobileRotation = m_PlayerClone.gameObject.AddComponent<ZpActorAnimationRotation>();
			zpMobileRotation.m_Stand = new GameObject[1];
			zpMobileRotation.m_Stand[0] = GameObject.Find("DressRoom_Stand");
			zpMobileRotation.reset(0f);
		}
		else
		{
			zpMobileRotation.reset(0f);
		}
		SetCharactorAnimation(_isAnimationFlag);
	}

	/// <summary>
	/// Resets the animator first, then plays ChangeShirt1 when true or Greeting1 when false.
	/// Nothing plays if the clone has no ZpCharacterAnimationCommunity.
	/// </summary>
	public void SetCharactorAnimation(bool istrue)
	{
		ZpCharacterAnimationCommunity characterAnimation = m_PlayerClone.GetComponent<ZpCharacterAnimationCommunity>();
		if (characterAnimation != null)
		{
			characterAnimation.Reset();
			if (istrue)
			{
				m_PlayerClone.GetComponent<ZpCharacterAnimationCommunity>().PlayAnimation("ChangeShirt1");
			}
			else
			{
				m_PlayerClone.GetComponent<ZpCharacterAnimationCommunity>().PlayAnimation("Greeting1");
			}
		}
	}

	/// <summary>
	/// Each frame, moves m_Angle a fraction t = elapsed/0.5 of the remaining distance toward the
	/// target. The start point moves every frame, so early frames close the gap quickly. The loop
	/// stops once elapsed passes 0.5 s, and t only reaches 1 if a frame lands exactly on 0.5 s.
	/// </summary>
	private IEnumerator SetVehiclePose(float _fAngle)
	{
		float accrueTime = 0f;
		ZpActorAnimationRotation rot = m_VehicleClone.GetComponent<ZpActorAnimationRotation>();
		if ((bool)rot)
		{
			while (true)
			{
				accrueTime += Time.deltaTime;
				if (accrueTime > m_fChangeAngleDuration)
				{
					break;
				}
				rot.m_Angle = Mathf.LerpAngle(rot.m_Angle, _fAngle, accrueTime / m_fChangeAngleDuration);
				// Yields once per frame, after rendering.
				yield return new WaitForEndOfFrame();
			}
			// The drag timer is cleared only after the pose finishes, not when the object has no
			// ZpActorAnimationRotation.
			rot.m_DragAfterStime = 0f;
		}
	}

	public void SetVehicleAnimation(BMVehiclePartsType partsType, bool isRot)
	{
		ZpVehicleAnimationDisplay cloneDisplay = m_VehicleClone.GetComponent<ZpVehicleAnimationDisplay>();
		if (null == cloneDisplay)
		{
			return;
		}
		StopCoroutine("SetVehiclePose");
		float y = 0f;
		switch (partsType)
		{
		case BMVehiclePartsType.BODY:
			// Only the body change also animates m_Vehicle; spoiler, wheel and paint animate the
			// clone alone.
			if (isRot)
			{
				cloneDisplay.PlayAnimation("ChangeBody1");
				ZpVehicleAnimationDisplay vehicleDisplay = m_Vehicle.GetComponent<ZpVehicleAnimationDisplay>();
				vehicleDisplay.PlayAnimation("ChangeBody1");
			}
			y = m_fBodyAngle;
			break;
		case BMVehiclePartsType.SPOILER:
			if (isRot)
			{
				cloneDisplay.PlayAnimation("ChangeParts1");
			}
			y = m_fSpoilerAngle;
			break;
		case BMVehiclePartsType.WHEEL:
			if (isRot)
			{
				cloneDisplay.PlayAnimation("ChangeTire1");
			}
			y = m_fWheelAngle;
			break;
		// Paint uses the body angle and a greeting animation.
		case BMVehiclePartsType.PAINT:
			if (isRot)
			{
				cloneDisplay.PlayAnimation("Greeting1");
			}
			y = m_fBodyAngle;
			break;
		}
		StartCoroutine("SetVehiclePose", y);
	}

	/// <summary>
	/// Re-initialises both vehicle displays without moving or rotating them. m_Vehicle is used
	/// without its own null check.
	/// </summary>
	public void OnChangePoseVehicleOnly(BMVehiclePartsType partsState = BMVehiclePartsType.BODY)
	{
		if (!(null == m_VehicleClone))
		{
			nCurrentVehiclePart = partsState;
			m_VehicleClone.GetComponent<ZpVehicleAnimationDisplay>().Init(m_VehicleClone);
			m_Vehicle.GetComponent<ZpVehicleAnimationDisplay>().Init(m_Vehicle);
		}
	}

	/// <summary>
	/// Rebuilds from the inventory's equipped parts, then poses the clone, with isPreserveRot
	/// passed as the animation flag. The body animation event fires only in the two my-room menu
	/// states.
	/// </summary>
	public void OnRestoreVehicle(BMVehiclePartsType animationPartsState = BMVehiclePartsType.BODY, bool isPreserveRot = false)
	{
		CreateVehicle(ZpGlobals.s_ScriptInventoryM.GetCurrnetVehiclePartsArray());
		SetGaragePosition(animationPartsState, isPreserveRot);
		if (ZpGlobals.SceneM.MainMenuScene.GetMenuState() == ZpMainMenuScene.MENU.MYROOM || ZpGlobals.SceneM.MainMenuScene.GetMenuState() == ZpMainMenuScene.MENU.MYROOM_VEHICLE)
		{
			StartBodyPartsAnimation();
		}
	}

	/// <summary>
	/// Picks a costume for the avatar class and makes that class current in the inventory before
	/// building. For DISNEY with no stored value, it switches to TOTO and uses TOTO's stored
	/// costume, or TOTO's default.
	/// </summary>
	public void OnRestorePlayer(BMAvatarClass avatar, bool isAnimationFlag = false)
	{
		ZpLog.Normal(ZpLog.E_Category.None, "[ZpAvatar] - OnRestorePlayer :" + avatar);
		int costumeId = ZpGlobals.s_ScriptInventoryM.GetDefaultCostume(avatar);
		if (avatar == BMAvatarClass.DISNEY)
		{
			costumeId = ZpGlobals.s_ScriptInventoryM.GetDefaultCostume(BMAvatarClass.TOTO);
			if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(avatar, out var value))
			{
				costumeId = value.itemId;
			}
			else
			{
				avatar = BMAvatarClass.TOTO;
				ZpLog.Error(ZpLog.E_Category.None, "Set :" + avatar);
				if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(avatar, out var value2))
				{
					costumeId = value2.itemId;
					ZpLog.Error(ZpLog.E_Category.None, "avatar == BMAvatarClass.DISNEY avatar : " + avatar + " : " + costumeId);
				}
			}
		}
		else if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(avatar, out var value3))
		{
			costumeId = value3.itemId;
		}
		ZpGlobals.s_ScriptInventoryM.setCurrentAvatarType = avatar;
		OnChangePlayer(costumeId, isAnimationFlag);
	}

	/// <summary>
	/// The avatar class is read from the costume's item DB entry only to detect DISNEY. For any
	/// other costume, the inventory's current type is kept: a non-DISNEY costume builds under
	/// whatever type is current.
	/// </summary>
	public void OnChangePlayer(int costumeItemID, bool isAnimationFlag)
	{
		BMAvatarClass currentAvatarType = ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;
		BMAvatarClass bMAvatarClass = (BMAvatarClass)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(costumeItemID, KEY_ITEMDB.i_AvartarType.ToString());
		if (bMAvatarClass == BMAvatarClass.DISNEY)
		{
			currentAvatarType = BMAvatarClass.DISNEY;
			ZpGlobals.s_ScriptInventoryM.setCurrentAvatarType = BMAvatarClass.DISNEY;
		}
		CreateAvatar(currentAvatarType, costumeItemID, isAnimationFlag);
	}

	/// <summary>
	/// Adds a new ZpVehicleAurora to each vehicle copy whose screen object is active, so both
	/// copies can play the effect at once.
	/// </summary>
	public void ShowVehicleUpgradeEffect(int _ItemLv)
	{
		if (null != m_Vehicle && ZpGlobals.SceneM.MainMenuScene.Lobby != null && ZpUtility.GetActive(ZpGlobals.SceneM.MainMenuScene.Lobby.gameObject))
		{
			ZpVehicleAurora zpVehicleAurora = m_Vehicle.AddComponent<ZpVehicleAurora>();
			zpVehicleAurora.PlayOnce(_ItemLv, m_Vehicle.transform);
		}
		if (null != m_VehicleClone && ZpGlobals.SceneM.MainMenuScene.MyRoom != null && ZpUtility.GetActive(ZpGlobals.SceneM.MainMenuScene.MyRoom.gameObject))
		{
			ZpVehicleAurora zpVehicleAurora2 = m_VehicleClone.AddComponent<ZpVehicleAurora>();
			zpVehicleAurora2.PlayOnce(_ItemLv, m_VehicleClone.transform);
		}
	}

	/// <summary>
	/// There is one shared effect instance. When both screens are active, it ends up under
	/// m_PlayerClone because that block runs second.
	/// </summary>
	public void ShowAvatarUpgradeEffect()
	{
		if (null != m_Player && ZpGlobals.SceneM.MainMenuScene.Lobby != null && ZpUtility.GetActive(ZpGlobals.SceneM.MainMenuScene.Lobby.gameObject))
		{
			ZpGlobals.SceneM.MainMenuScene.ItemUpgrade.ItemUpgradeManager.m_avatarAuroraEffectInstance.transform.parent = m_Player.transform;
			ZpGlobals.SceneM.MainMenuScene.ItemUpgrade.ItemUpgradeManager.m_avatarAuroraEffectInstance.transform.localPosition = Vector3.zero;
			ZpGlobals.SceneM.MainMenuScene.ItemUpgrade.ItemUpgradeManager.m_avatarAuroraEffectInstance.transform.localRotation = Quaternion.identity;
		}
		if (null != m_PlayerClone && ZpGlobals.SceneM.MainMenuScene.MyRoom != null && ZpUtility.GetActive(ZpGlobals.SceneM.MainMenuScene.MyRoom.gameObject))
		{
			ZpGlobals.SceneM.MainMenuScene.ItemUpgrade.ItemUpgradeManager.m_avatarAuroraEffectInstance.transform.parent = m_PlayerClone.transform;
			ZpGlobals.SceneM.MainMenuScene.ItemUpgrade.ItemUpgradeManager.m_avatarAuroraEffectInstance.transform.localPosition = Vector3.zero;
			ZpGlobals.SceneM.MainMenuScene.ItemUpgrade.ItemUpgradeManager.m_avatarAuroraEffectInstance.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Paint slot choice: the body's override paint in store-default mode or for a recipe;
	/// otherwise the paint saved on the currently equipped body uid.
	/// </summary>
	public void OnChangeBody(int bodyItemID, bool isPreserveRot = false, bool isGachaRotation = false, bool isRecipe = false)
	{
		int[] vehiclePartsClone = GetVehiclePartsClone();
		int paintPartsItemID = ZpGlobals.s_ScriptInventoryM.GetPaintPartsItemID(ZpGlobals.s_ScriptInventoryM.getCurrentBodyItemUID());
		if (ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.IsUseDefaultPaintInStore())
		{
			vehiclePartsClone[9] = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(bodyItemID, KEY_ITEMDB.i_OverridePaint.ToString());
		}
		else if (isRecipe)
		{
			vehiclePartsClone[9] = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(bodyItemID, KEY_ITEMDB.i_OverridePaint.ToString());
		}
		else
		{
			vehiclePartsClone[9] = paintPartsItemID;
		}
		// Rebuilds only when the body or the chosen paint differs. Slot 0 is set after the
		// all-in-one check, so the requested id replaces any set BodyID.
		if (vehiclePartsClone[0] != bodyItemID || vehiclePartsClone[9] != paintPartsItemID)
		{
			vehiclePartsClone = CheckAllInOneByItemId(ref vehiclePartsClone, bodyItemID);
			vehiclePartsClone[0] = bodyItemID;
			CreateVehicle(vehiclePartsClone);
		}
		SetGaragePosition(BMVehiclePartsType.BODY, isPreserveRot, isGachaRotation);
		StartBodyPartsAnimation();
	}

	/// <summary>
	/// Uses the paint saved on the given body uid and rebuilds only when that paint or the body id
	/// differs from the stored parts.
	/// </summary>
	public void OnChangeBodyByItemUid(long bodyItemUid, int bodyItemId, bool isPreserveRot = false, bool isGachaRotation = false)
	{
		int[] vehiclePartsClone = GetVehiclePartsClone();
		if (vehiclePartsClone[0] != bodyItemId || vehiclePartsClone[9] != ZpInventory.Instance.GetPaintPartsItemID(bodyItemUid))
		{
			vehiclePartsClone = CheckAllInOneByItemId(ref vehiclePartsClone, bodyItemId);
			vehiclePartsClone[0] = bodyItemId;
			vehiclePartsClone[9] = ZpGlobals.s_ScriptInventoryM.GetPaintPartsItemID(bodyItemUid);
			CreateVehicle(vehiclePartsClone);
		}
		SetGaragePosition(BMVehiclePartsType.BODY, isPreserveRot, isGachaRotation);
		StartBodyPartsAnimation();
	}

	/// <summary>
	/// Rebuilds when the spoiler differs. Otherwise, in store-default mode, it re-applies the
	/// body's override paint. The SetGaragePosition call below then replaces the body pose that
	/// OnChangePaint set.
	/// </summary>
	public void OnChangeSpoiler(int SpoilerItemID, bool isPreserveRot = false, bool isGachaRotation = false)
	{
		int[] vehiclePartsClone = GetVehiclePartsClone();
		if (vehiclePartsClone[3] != SpoilerItemID)
		{
			vehiclePartsClone = CheckAllInOneByItemId(ref vehiclePartsClone, SpoilerItemID);
			vehiclePartsClone[3] = SpoilerItemID;
			CreateVehicle(vehiclePartsClone);
		}
		else if (!ZpGlobals.SceneManagerIsNull() && ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.IsUseDefaultPaintInStore())
		{
			OnChangePaint((int)ZpGlobals.s_ScriptItemDB.GetItemDB(vehiclePartsClone[0], KEY_ITEMDB.i_OverridePaint.ToString()), isPreserveRot, isGachaRotation);
		}
		SetGaragePosition(BMVehiclePartsType.SPOILER, isPreserveRot, isGachaRotation);
		StartWingPartsAnimation();
	}

	/// <summary>
	/// Same flow as OnChangeSpoiler, but for the wheel slot, and no part animation event is
	/// broadcast.
	/// </summary>
	public void OnChangeWheel(int wheelItemID, bool isPreserveRot = false, bool isGachaRotation = false)
	{
		int[] vehiclePartsClone = GetVehiclePartsClone();
		if (vehiclePartsClone[6] != wheelItemID)
		{
			vehiclePartsClone = CheckAllInOneByItemId(ref vehiclePartsClone, wheelItemID);
			vehiclePartsClone[6] = wheelItemID;
			CreateVehicle(vehiclePartsClone);
		}
		else if (!ZpGlobals.SceneManagerIsNull() && ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.IsUseDefaultPaintInStore())
		{
			OnChangePaint((int)ZpGlobals.s_ScriptItemDB.GetItemDB(vehiclePartsClone[0], KEY_ITEMDB.i_OverridePaint.ToString()), isPreserveRot, isGachaRotation);
		}
		SetGaragePosition(BMVehiclePartsType.WHEEL, isPreserveRot, isGachaRotation);
	}

	/// <summary>
	/// Changes paint in place on both existing copies without rebuilding. An all-in-one body keeps
	/// its look, although slot 9 is still updated.
	/// </summary>
	public void OnChangePaint(int paintItemID, bool isPreserveRot = false, bool isGachaRotation = false)
	{
		if (m_Vehicle != null && VehicleParts[9] != paintItemID)
		{
			VehicleParts[9] = paintItemID;
			int bodyPartsID = VehicleParts[0];
			if (!ZpItemUtil.IsAllInOneParts(bodyPartsID))
			{
				ZpFactory.SetVehiclePaint(m_Vehicle, VehicleParts, BMPlayerType.DISPLAY);
				ZpFactory.SetVehiclePaint(m_VehicleClone, VehicleParts, BMPlayerType.DISPLAY);
			}
		}
		SetGaragePosition(BMVehiclePartsType.BODY, isPreserveRot, isGachaRotation);
	}

	/// <summary>
	/// The three setters below choose which copy the view model event receives; the bool tells
	/// listeners whether it is a vehicle.
	/// </summary>
	public void SetLobbyModelViewTarget()
	{
		SetModelViewTarget(m_Vehicle, _bVehicle: true);
	}

	public void SetVehicleModelViewTarget()
	{
		SetModelViewTarget(m_VehicleClone, _bVehicle: true);
	}

	public void SetAvatarModelViewTarget()
	{
		SetModelViewTarget(m_PlayerClone, _bVehicle: false);
	}

	private void SetModelViewTarget(GameObject _Target, bool _bVehicle)
	{
		m_CurrentView = _Target;
		ZpEventListener.Broadcast("OnSetViewModel", m_CurrentView, _bVehicle);
	}

	/// <summary>
	/// Re-applies the default pose of whichever copy is the current view; a null or unmatched view
	/// does nothing.
	/// </summary>
	public void ResetPosRotCurrentView()
	{
		if (m_CurrentView == m_Vehicle)
		{
			SetLobbyPosition();
		}
		else if (m_CurrentView == m_VehicleClone)
		{
			SetGaragePosition(BMVehiclePartsType.BODY, isAnimationFlag: true);
		}
		else if (m_CurrentView == m_PlayerClone)
		{
			SetDressRoomPosition(_isAnimationFlag: false);
		}
	}

	/// <summary>
	/// Notifies listeners by event name; the my-room restore and body change paths use it.
	/// </summary>
	private void StartBodyPartsAnimation()
	{
		ZpEventListener.Broadcast("EVENT_ANIM_PART_BODY_ACTIVATE_ONCE");
	}

	private void StartWingPartsAnimation()
	{
		ZpEventListener.Broadcast("EVENT_ANIM_PART_WING_ACTIVATE_ONCE");
	}

	/// <summary>
	/// Moves every object in the hierarchy, the root included, from the Default layer to Light3;
	/// objects on other layers are left alone.
	/// </summary>
	private void SetLayerProjecter(GameObject obj)
	{
		Transform[] componentsInChildren = obj.GetComponentsInChildren<Transform>();
		int light3Layer = LayerMask.NameToLayer("Light3");
		int defaultLayer = LayerMask.NameToLayer("Default");
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].gameObject.layer == defaultLayer)
			{
				componentsInChildren[i].gameObject.layer = light3Layer;
			}
		}
	}

	/// <summary>
	/// An all-in-one item fills the body, spoiler and wheel slots from its set. Any other item
	/// clears an equipped all-in-one set back to defaults.
	/// </summary>
	private int[] CheckAllInOneByItemId(ref int[] partsArray, int itemId)
	{
		if (ZpItemUtil.IsAllInOneParts(itemId))
		{
			return EquipAllInOne(ref partsArray, itemId);
		}
		return UnEquipAllInOne(ref partsArray);
	}

	/// <summary>
	/// If the set lookup fails, the array is returned unchanged. The same array reference is
	/// returned either way.
	/// </summary>
	private int[] EquipAllInOne(ref int[] partsArray, int itemId)
	{
		if (ZpItemUtil.GetSetItemInfo(itemId, out var value, false))
		{
			partsArray[0] = value.BodyID;
			partsArray[3] = value.SpoilerID;
			partsArray[6] = value.WheelID;
		}
		return partsArray;
	}

	/// <summary>
	/// Resets paint as well as the three parts, but only when the stored body is an all-in-one
	/// item.
	/// </summary>
	private int[] UnEquipAllInOne(ref int[] partsArray)
	{
		if (ZpItemUtil.IsAllInOneParts(partsArray[0]))
		{
			partsArray[0] = ZpInventory.Instance.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.BODY);
			partsArray[3] = ZpInventory.Instance.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.SPOILER);
			partsArray[6] = ZpInventory.Instance.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.WHEEL);
			partsArray[9] = ZpInventory.Instance.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.PAINT);
		}
		return partsArray;
	}

	/// <summary>
	/// Returns a fresh 11-slot copy, so edits stay out of VehicleParts until CreateVehicle compares
	/// and adopts them.
	/// </summary>
	private int[] GetVehiclePartsClone()
	{
		int[] array = new int[11];
		for (int i = 0; i < VehicleParts.Length; i++)
		{
			array[i] = VehicleParts[i];
		}
		return array;
	}
}

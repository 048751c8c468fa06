using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Helpers that screens, the race and the asset manager share: the object tree, layers,
/// particles, units, times, strings, files and the messenger.
/// </summary>
public class ZpUtility
{
	#region Object tree

	public static bool GetActive(GameObject go)
	{
		return go.activeInHierarchy;
	}

	public static void SetActiveSelf(GameObject go, bool active)
	{
		go.SetActive(active);
	}

	/// <summary>
	/// The first object named name in the tree under root, root included; null when none.
	/// </summary>
	public static GameObject FindGameObjectByNameRecursive(GameObject root, string name)
	{
		if (root.name == name)
		{
			return root;
		}
		foreach (Transform child in root.transform)
		{
			GameObject found = FindGameObjectByNameRecursive(child.gameObject, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// The direct child of root named name; null when none.
	/// </summary>
	public static GameObject FindGameObjectByNameInChild(GameObject root, string name)
	{
		Transform child = root.transform.Find(name);
		return (child != null) ? child.gameObject : null;
	}

	/// <summary>
	/// The first object under root, root included, whose name contains keyword; null when none.
	/// </summary>
	public static GameObject FindGameObjectByContainedKeywordRecursive(GameObject root, string keyword)
	{
		if (root.name.Contains(keyword))
		{
			return root;
		}
		foreach (Transform child in root.transform)
		{
			GameObject found = FindGameObjectByContainedKeywordRecursive(child.gameObject, keyword);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Adds every object under root, root included, whose name contains keyword to list.
	/// </summary>
	public static void FindGameObjectByContainedKeywordRecursive(GameObject root, string keyword, ref List<GameObject> list)
	{
		if (root.name.Contains(keyword))
		{
			list.Add(root);
		}
		foreach (Transform child in root.transform)
		{
			FindGameObjectByContainedKeywordRecursive(child.gameObject, keyword, ref list);
		}
	}

	/// <summary>
	/// The first T on go or on one of its parents; null when none.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T component = t.GetComponent<T>();
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	public static void DestroyAllChildren(GameObject go)
	{
		foreach (Transform child in go.transform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	public static void DestoryGameObjectsForChildren(GameObject go)
	{
		DestroyAllChildren(go);
	}

	/// <summary>
	/// Destroys the materials that the renderers under go made for themselves.
	/// </summary>
	public static void DestoryChildInMeshRendererMaterial(GameObject go)
	{
		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material material in renderer.materials)
			{
				UnityEngine.Object.Destroy(material);
			}
		}
	}

	public static void EnableRendererRecursive(GameObject go, bool enable)
	{
		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
		{
			renderer.enabled = enable;
		}
	}

	#endregion

	#region Layers

	/// <summary>
	/// An object's layer kept so it can be put back.
	/// </summary>
	public class LayerBackup
	{
		public GameObject	m_GameObject;
		public int			m_Layer;

		public LayerBackup(GameObject go, int layer)
		{
			m_GameObject = go;
			m_Layer = layer;
		}
	}

	/// <summary>
	/// Puts go and everything under it on layer.
	/// </summary>
	public static void ChangeLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			ChangeLayer(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Puts go and everything under it on layer, first keeping each object's layer in backup
	/// (a new list replaces the old one).
	/// </summary>
	public static void ChangeLayerWithBackup(GameObject go, int layer, ref List<LayerBackup> backup)
	{
		backup = new List<LayerBackup>();
		ChangeLayerWithBackupAll(go, layer, ref backup);
	}

	/// <summary>
	/// Puts go and everything under it on layer, adding each object's layer to backup.
	/// </summary>
	public static void ChangeLayerWithBackupAll(GameObject go, int layer, ref List<LayerBackup> backup)
	{
		backup.Add(new LayerBackup(go, go.layer));
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			ChangeLayerWithBackupAll(child.gameObject, layer, ref backup);
		}
	}

	/// <summary>
	/// Puts back the layers kept in backup and empties it.
	/// </summary>
	public static void RestoreLayerWithBackup(GameObject go, ref List<LayerBackup> backup)
	{
		foreach (LayerBackup element in backup)
		{
			if (element.m_GameObject != null)
			{
				element.m_GameObject.layer = element.m_Layer;
			}
		}
		backup.Clear();
	}

	#endregion

	#region Particles

	/// <summary>
	/// Turns the particle emitters under go on or off.
	/// </summary>
	public static void EmitChildren(GameObject go, bool emit)
	{
		foreach (ParticleEmitter emitter in go.GetComponentsInChildren<ParticleEmitter>(true))
		{
			emitter.emit = emit;
		}
	}

	/// <summary>
	/// Makes each particle emitter under go emit once.
	/// </summary>
	public static void EmitOneShotChildren(GameObject go)
	{
		EmitOneshotParticleArray(go.GetComponentsInChildren<ParticleEmitter>(true));
	}

	public static void EmitOneshotParticleArray(ParticleEmitter[] emitters)
	{
		foreach (ParticleEmitter emitter in emitters)
		{
			emitter.Emit();
		}
	}

	public static void EmitParticleArray(ParticleEmitter[] emitters, bool emit)
	{
		foreach (ParticleEmitter emitter in emitters)
		{
			emitter.emit = emit;
		}
	}

	/// <summary>
	/// Plays or stops the particle systems under go.
	/// </summary>
	public static void ShurikenEmitChildren(GameObject go, bool play)
	{
		foreach (ParticleSystem particle in go.GetComponentsInChildren<ParticleSystem>(true))
		{
			if (play)
			{
				particle.Play();
			}
			else
			{
				particle.Stop();
			}
		}
	}

	#endregion

	#region Physics

	public static float ConvertKMPerHourToMetersPerSecond(float kmPerHour)
	{
		return kmPerHour / 3.6f;
	}

	public static float ConvertMeterPerSecondToKMPerHour(float meterPerSecond)
	{
		return meterPerSecond * 3.6f;
	}

	/// <summary>
	/// vector without its part along normal.
	/// </summary>
	public static Vector3 RemoveNormalComponent(Vector3 vector, Vector3 normal)
	{
		Vector3 n = normal.normalized;
		return vector - Vector3.Dot(vector, n) * n;
	}

	/// <summary>
	/// The launch velocity that carries a body from start to target on a parabola whose top is
	/// height above the higher of the two, under gravity (a positive acceleration downward).
	/// </summary>
	public static Vector3 CalculateVelocityParabolicMotion(Vector3 start, Vector3 target, float height, float gravity)
	{
		float top = Mathf.Max(start.y, target.y) + height;
		float up = Mathf.Sqrt(2f * gravity * (top - start.y));
		float time = up / gravity + Mathf.Sqrt(2f * (top - target.y) / gravity);
		Vector3 flat = new Vector3(target.x - start.x, 0f, target.z - start.z);
		return flat / time + Vector3.up * up;
	}

	/// <summary>
	/// Steers the vehicle toward target: the signed angle from its heading, over the largest
	/// steering angle, goes through the PID controller and becomes the steering input (-1 to 1).
	/// </summary>
	public static void ApplyPIDSteering(ZpVehicleBase vehicle, ZpPIDController pid, Vector3 target, float deltaTime, float maxAngle)
	{
		Transform t = vehicle.transform;
		Vector3 toTarget = target - t.position;
		toTarget -= Vector3.Dot(toTarget, t.up) * t.up;
		float angle = Vector3.Angle(t.forward, toTarget);
		if (Vector3.Dot(Vector3.Cross(t.forward, toTarget), t.up) < 0f)
		{
			angle = -angle;
		}
		vehicle.m_CurrentSteer = Mathf.Clamp(pid.Update(angle / maxAngle, deltaTime), -1f, 1f);
	}

	/// <summary>
	/// Makes physic materials for the vehicle's colliders.
	/// </summary>
	public class FactoryPhysicsMaterial
	{
		/// <summary>
		/// The body slides along walls and other karts: no friction and no bounce.
		/// </summary>
		public static PhysicMaterial CreatePMaterialVehicle()
		{
			PhysicMaterial material = new PhysicMaterial();
			material.name = "Vehicle";
			material.dynamicFriction = 0f;
			material.staticFriction = 0f;
			material.bounciness = 0f;
			return material;
		}
	}

	/// <summary>
	/// A push after a crash: the object moves along direction at speed, which drops by
	/// deceleration each step until it is spent. Update returns true once done.
	/// </summary>
	public class MoveWithInpulse
	{
		private Vector3	m_Direction;
		private float	m_Speed;
		private float	m_Deceleration;

		public MoveWithInpulse()
		{
		}

		public MoveWithInpulse(Vector3 direction, float speed, float deceleration)
		{
			m_Direction = direction.normalized;
			m_Speed = speed;
			m_Deceleration = deceleration;
		}

		public bool Update(GameObject go)
		{
			if (m_Speed <= 0f)
			{
				return true;
			}
			go.transform.position += m_Direction * m_Speed * Time.fixedDeltaTime;
			m_Speed -= m_Deceleration;
			return m_Speed <= 0f;
		}
	}

	/// <summary>
	/// A spin after a crash: the object turns about axis, left or right, through angle degrees in
	/// time seconds. Update returns true once done.
	/// </summary>
	public class RotateWithInpulse
	{
		private bool	m_Left;
		private Vector3	m_Axis;
		private float	m_Remain;
		private float	m_SpeedPerSecond;

		public RotateWithInpulse()
		{
		}

		public RotateWithInpulse(bool left, Vector3 axis, float angle, float time)
		{
			m_Left = left;
			m_Axis = axis;
			m_Remain = angle;
			m_SpeedPerSecond = angle / Mathf.Max(Mathf.Abs(time), 0.1f);
		}

		public bool Update(GameObject go)
		{
			if (m_Remain <= 0f)
			{
				return true;
			}
			float step = Mathf.Min(m_SpeedPerSecond * Time.fixedDeltaTime, m_Remain);
			go.transform.rotation = Quaternion.AngleAxis(m_Left ? -step : step, m_Axis) * go.transform.rotation;
			m_Remain -= step;
			return m_Remain <= 0f;
		}
	}

	/// <summary>
	/// A damped spring on one axis: Update advances it and gives its position, or positive
	/// infinity once it has come to rest at the target.
	/// </summary>
	public class Spring1D
	{
		private float m_SpringK;
		private float m_DampingK;
		private float m_Velocity;
		private float m_Position;
		private float m_Target;

		public static Spring1D Create(float springK, float dampingK, float velocity, float position, float target)
		{
			Spring1D spring = new Spring1D();
			spring.m_SpringK = springK;
			spring.m_DampingK = dampingK;
			spring.m_Velocity = velocity;
			spring.m_Position = position;
			spring.m_Target = target;
			return spring;
		}

		public float Update(float deltaTime)
		{
			float force = -m_SpringK * (m_Position - m_Target) - m_DampingK * m_Velocity;
			m_Velocity += force * deltaTime;
			m_Position += m_Velocity * deltaTime;
			if (Mathf.Abs(m_Position - m_Target) < 0.001f && Mathf.Abs(m_Velocity) < 0.001f)
			{
				return float.PositiveInfinity;
			}
			return m_Position;
		}
	}

	/// <summary>
	/// Objects kept by the GameObject they belong to.
	/// </summary>
	public class ObjectDictionary<T>
	{
		public Dictionary<GameObject, T> m_DicryObject = new Dictionary<GameObject, T>();

		public void AddElement(GameObject key, T value)
		{
			m_DicryObject[key] = value;
		}

		public bool GetElement(GameObject key, out T value)
		{
			return m_DicryObject.TryGetValue(key, out value);
		}

		public void RemoveElement(GameObject key)
		{
			m_DicryObject.Remove(key);
		}

		public void ClearAll()
		{
			m_DicryObject.Clear();
		}
	}

	/// <summary>
	/// True with the chance percent, from 0 (never) to 1 (always).
	/// </summary>
	public static bool RandomPercent(float percent)
	{
		return UnityEngine.Random.value < percent;
	}

	#endregion

	#region Strings and values

	public static string ConvertToString(object value)
	{
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The enum member named text; the type's default when text names none.
	/// </summary>
	public static T ParsingStringToEnumType<T>(string text) where T : struct
	{
		T value;
		return Enum.TryParse<T>(text, out value) ? value : default(T);
	}

	/// <summary>
	/// Reads key from a parsed JSON dictionary into value, converting numbers to value's type.
	/// False, with value left as it was, when the key is missing.
	/// </summary>
	public static bool ParseDict<T>(IDictionary dictionary, string key, ref T value)
	{
		if (dictionary == null || !dictionary.Contains(key))
		{
			return false;
		}
		object obj = dictionary[key];
		value = (obj is T) ? (T)obj : (T)Convert.ChangeType(obj, typeof(T), CultureInfo.InvariantCulture);
		return true;
	}

	/// <summary>
	/// Turns a null string into an empty one.
	/// </summary>
	public static void CheckAndEmptyString(ref string text)
	{
		if (text == null)
		{
			text = string.Empty;
		}
	}

	/// <summary>
	/// text without a leading byte order mark.
	/// </summary>
	public static string GetStringNoBOM(string text)
	{
		return text.TrimStart('\uFEFF');
	}

	/// <summary>
	/// Undoes the escaping that the store plug-in puts on its JSON: the string's own quotes
	/// around it and backslashes before quotes and slashes.
	/// </summary>
	public static string NomalizeJsonString(string json)
	{
		json = json.Trim();
		if (json.Length >= 2 && json[0] == '"' && json[json.Length - 1] == '"')
		{
			json = json.Substring(1, json.Length - 2);
		}
		return json.Replace("\\\"", "\"").Replace("\\/", "/");
	}

	/// <summary>
	/// True when text is a whole number, e.g. "1200".
	/// </summary>
	public static bool IsNumberLetter(string text)
	{
		long value;
		return long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
	}

	public static string ScoreIntToString(int score)
	{
		return score.ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string ScoreLongToString(long score)
	{
		return score.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A race time in seconds as minutes:seconds.hundredths, e.g. 83.456 gives "01:23.45".
	/// </summary>
	public static string RecordTimeToString(float time)
	{
		int hundredths = (int)(time * 100f);
		return string.Format("{0:D2}:{1:D2}.{2:D2}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}

	/// <summary>
	/// A span given in ticks in its largest whole unit: days, hours or minutes, e.g. "3d".
	/// </summary>
	public static string TickToPastTimeString(long ticks)
	{
		TimeSpan span = new TimeSpan(ticks);
		if (span.Days > 0)
		{
			return span.Days + "d";
		}
		if (span.Hours > 0)
		{
			return span.Hours + "h";
		}
		return span.Minutes + "m";
	}

	/// <summary>
	/// The hex colour "rrggbb" of NGUI colour markup at the start of text ("[rrggbb]..."), or of
	/// defaultColor when there is none.
	/// </summary>
	public static string GetRGBColorString(string text, Color defaultColor)
	{
		if (text.Length >= 8 && text[0] == '[' && text[7] == ']')
		{
			return text.Substring(1, 6);
		}
		return string.Format("{0:x2}{1:x2}{2:x2}", Mathf.RoundToInt(defaultColor.r * 255f), Mathf.RoundToInt(defaultColor.g * 255f), Mathf.RoundToInt(defaultColor.b * 255f));
	}

	/// <summary>
	/// text without NGUI colour markup ("[rrggbb]" and "[-]").
	/// </summary>
	public static string GetStringAfterRemoveColor(string text)
	{
		return System.Text.RegularExpressions.Regex.Replace(text, @"\[([0-9a-fA-F]{6}|-)\]", string.Empty);
	}

	/// <summary>
	/// The colour of a hex string "rrggbb".
	/// </summary>
	public static Color ConvertHexToRGBcolor(string hex)
	{
		int rgb = int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
		return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f);
	}

	#endregion

	#region Times

	/// <summary>
	/// True once the send time refreshTick (ticks of ZpRealTime) has come.
	/// </summary>
	public static bool CheckSendEnergyTime(long refreshTick)
	{
		return ZpRealTime.NowRealTime().Ticks >= refreshTick;
	}

	/// <summary>
	/// The time left until refreshTick, as hours:minutes:seconds.
	/// </summary>
	public static string CheckSendDelayEnergyTime(long refreshTick)
	{
		TimeSpan remain = new TimeSpan(Math.Max(0L, refreshTick - ZpRealTime.NowRealTime().Ticks));
		return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)remain.TotalHours, remain.Minutes, remain.Seconds);
	}

	/// <summary>
	/// True when now lies between the event's start and end times; false when either does not
	/// read as a time.
	/// </summary>
	public static bool CheckEventTime(DateTime now, string startTime, string endTime)
	{
		DateTime start, end;
		if (!DateTime.TryParse(startTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
			|| !DateTime.TryParse(endTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
		{
			return false;
		}
		return start <= now && now <= end;
	}

	/// <summary>
	/// Orders two access times, older first when ascending.
	/// </summary>
	public static int CompareItemAccessTimeStandard(long left, long right, bool ascending)
	{
		return ascending ? left.CompareTo(right) : right.CompareTo(left);
	}

	/// <summary>
	/// A player with a logout time has logged out; one without is on line.
	/// </summary>
	public static CLIENT_PLAYER_STATE GetPlayerState(long logoutTick)
	{
		return (logoutTick > 0) ? CLIENT_PLAYER_STATE.LOGOUT : CLIENT_PLAYER_STATE.WAITING;
	}

	#endregion

	#region Device, files and downloads

	public static string GetDeviceUniqueID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>
	/// A new social ID for a guest player.
	/// </summary>
	public static string GenerateGuestKakaoID()
	{
		return "guest_" + Guid.NewGuid().ToString("N");
	}

	/// <summary>
	/// This machine's first IPv4 address; empty when it has none.
	/// </summary>
	public static string GetLocalIPAddress()
	{
		foreach (System.Net.IPAddress address in System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()))
		{
			if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
			{
				return address.ToString();
			}
		}
		return string.Empty;
	}

	public static bool IsNotSupportGrapicsBlit()
	{
		return !SystemInfo.supportsRenderTextures;
	}

	/// <summary>
	/// True for the kinds of asset that are read from the patch's asset bundles. None are here: the
	/// data files ship under Resources and art is a blank placeholder, so every loader of the asset
	/// manager takes its Resources path, offline (where no bundle was ever loaded) as online.
	/// </summary>
	public static bool IsAssetBundle(ZpAssetManager.KIND kind)
	{
		return false;
	}

	/// <summary>
	/// The folder of the vehicle models of the current country, e.g. "Actors/Vehicles/KR/"; the
	/// factory falls back to the common folder when a model is not there.
	/// </summary>
	public static string GetModelPathForLocale()
	{
		return "Actors/Vehicles/" + ZpGlobals.SceneM.m_Country + "/";
	}

	/// <summary>
	/// The folder of the vehicle textures of the current country, for display or play models,
	/// e.g. "Actors/Vehicles/KR/Display/Textures/".
	/// </summary>
	public static string GetVehicleTextureForLocale(bool isDisplay, bool isIcon)
	{
		return GetModelPathForLocale() + (isDisplay ? "Display" : "Play") + "/Textures/";
	}

	public static void DeleteDirectory(string path)
	{
		if (Directory.Exists(path))
		{
			Directory.Delete(path, true);
		}
	}

	/// <summary>
	/// Deletes the downloaded pictures.
	/// </summary>
	public static void CleanImageCache()
	{
		DeleteDirectory(Application.temporaryCachePath + "/Picture/");
	}

	/// <summary>
	/// Writes texture as PNG to temporaryCachePath/Picture/fileName.
	/// </summary>
	public static void SaveTextureToFile(Texture2D texture, string fileName)
	{
		string directory = Application.temporaryCachePath + "/Picture/";
		Directory.CreateDirectory(directory);
		File.WriteAllBytes(directory + fileName, texture.EncodeToPNG());
	}

	/// <summary>
	/// Runs until www is done.
	/// </summary>
	public static IEnumerator CoroutineWWW(WWW www)
	{
		while (!www.isDone)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Waits for www, logging the progress of the size bytes it brings.
	/// </summary>
	public static IEnumerator WaitForWWW(WWW www, long size)
	{
		while (!www.isDone)
		{
			ZpLog.Normal(ZpLog.E_Category.Asset, string.Format("WWW {0} {1}/{2}", www.url, (long)(www.progress * size), size));
			yield return null;
		}
	}

	#endregion

	#region Messenger

	/// <summary>
	/// Sends the messenger message of the template whose id the constant table holds under
	/// templateKey to the friend platformID; callback gets the result.
	/// </summary>
	public static void SendKakaoMessage(bool isInvite, string platformID, string templateKey, NMKakao.SendMessageDelegate callback = null)
	{
		long templateID = 0;
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue(templateKey, out templateID);
		NMKakao.SendMessage(templateID, platformID, isInvite, callback);
	}

	public static bool OnKakaoMessageResult(NMResult result)
	{
		return result.IsSuccess();
	}

	public static string GetKakaoSendMsgResultErrorMsg(NMResult result)
	{
		return result.ToString();
	}

	#endregion
}

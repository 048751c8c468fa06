using UnityEngine;
using System.Collections;

/// <summary>
/// Renders the vehicle body through camera_ into a 512x512 texture, turns its alpha into gray and
/// projects it under the vehicle; otherwise it uses the stock shadow texture.
/// </summary>
public class ZpVehicleShadow : MonoBehaviour
{
	// blur 처리 중인 object 들의 parent를 이 카메라 아래에 둔다.
	public Camera camera_;

	// blur시에만 필요한 texture들.
	private RenderTexture render_tex_;

	// blur시에만 필요한 UnityEngine.Projector들.
	private Projector projector_;

	public Shader projector_shader;

	public Texture2D original_shadow_texture;

	// 모두.
	public Shader AlphatoGrayShader;
	private RenderTexture render_texture_alphatogray;

	// 모두.
	private Material material_alphatogray;

	private GameObject body_root;

	// blur시에만 필요한 Shader, UnityEngine.Material 들.
	public Shader blur_shader;
	private RenderTexture render_texture_blur;
	private Material material_blur;

	private float shadow_tex_size = 1.7f; // 투명도가 0보다 작은 가장 어두운 상태를 1f 으로 하고, 0.1f 단위로 증가.
	
	/// <summary>
	/// Without a network (loading scene or lobby) the rendered shadow is always used. In game it is
	/// used only when SceneM has shadows enabled.
	/// </summary>
	public void VehicleShadowInit(GameObject Inbody_root, bool is_display)
	{
        body_root = Inbody_root;

        if (ZpGlobals.Network == null)
        {
            SetCustomShadow();  // 로딩씬이나 로비에서
            return;
        }

        if (ZpGlobals.SceneM && ZpGlobals.SceneM.m_isShadowActive)
        {
            SetCustomShadow();
        }
        else
        {
            SetDefaultShadow();
        }

	}

	private void SetCustomShadow()
	{
		// Stops a running creation by name first, so calling init again never leaves two creation
		// coroutines running.
		StopCoroutine("CoroutineCreateShadow");

		ChangeLayer(this.gameObject, 0); // Ground : 기본 레이어로 그림자 초기화.

		render_tex_ = new RenderTexture(512, 512, 0);
		camera.targetTexture = render_tex_;

		render_texture_blur = null;
		material_blur = null;
	
		StartCoroutine("CoroutineCreateShadow");
	}
	
	private void SetDefaultShadow()
	{
		projector_ = body_root.GetComponentInChildren<Projector>();

		projector_.material.SetTexture("_ShadowTex", original_shadow_texture);

		projector_.orthoGraphicSize = 1; // frame하락.
	}

	private IEnumerator CoroutineCreateShadow()
	{
		yield return new WaitForSeconds(0.1f); // camera가 vehicle shaddow script 보다 나중에 start되어 camera 위치가 잘못 잡히는 걸 피하기 위해.

		GameObject spoiler_ojb = GetFindObject(body_root, "M_Spoiler_C1");
		ZpUVAnim[] anim_obj = body_root.GetComponentsInChildren<ZpUVAnim>();
		int original_layer = 0;
		if (spoiler_ojb != null)
		{
			original_layer = spoiler_ojb.layer;
			// The spoiler and the UV-animated parts stay on Light3 only while the shadow is
			// captured. They get their original layer back at the end (after the grow-in, if any).
			foreach (ZpUVAnim ret_item in anim_obj) { ChangeLayer(ret_item.gameObject, LayerMask.NameToLayer("Light3")); } // uv anim을 보일 레이어 가져옴. // Light3
			ChangeLayer(spoiler_ojb, LayerMask.NameToLayer("Light3"));
		}
		
		camera_.enabled = true;
		yield return null;

		// render texture
		render_texture_alphatogray = new RenderTexture(render_tex_.width, render_tex_.height, 0, RenderTextureFormat.ARGB32);
		// Clamp keeps the projected texture from repeating past its edges onto the ground.
		render_texture_alphatogray.wrapMode = TextureWrapMode.Clamp;
		render_texture_alphatogray.filterMode = FilterMode.Point;

		render_texture_blur = new RenderTexture(render_tex_.width, render_tex_.height, 0, RenderTextureFormat.ARGB32);
		render_texture_blur.wrapMode = TextureWrapMode.Clamp;
		render_texture_blur.filterMode = FilterMode.Point;
		
        bool is_LowScpec = false;

		// 그림자 texture 생성

		RenderTexture.active = render_tex_;
		Texture2D merge = new Texture2D(render_tex_.width, render_tex_.height, TextureFormat.ARGB32, false);
		merge.wrapMode = TextureWrapMode.Clamp;
		merge.ReadPixels(new Rect(0, 0, render_tex_.width, render_tex_.height), 0, 0);
		merge.Apply();
        if (gameObject.name.Contains("InGame"))
		{
			Debug.LogError("InGame");
			RenderTexture.active = render_tex_;
			Texture2D texture = new Texture2D(render_tex_.width, render_tex_.height, TextureFormat.ARGB32, false);
			texture.wrapMode = TextureWrapMode.Clamp;
			texture.ReadPixels(new Rect(0, 0, render_tex_.width, render_tex_.height), 0, 0);
			texture.Apply();
			merge = null;
			merge = new Texture2D(texture.width, texture.height, TextureFormat.ARGB32, false);
			merge.wrapMode = TextureWrapMode.Clamp;
			for (int y = 0; y < texture.height; ++y)
			{
				for (int x = 0; x < texture.width; ++x)
				{
					if(x >= 0 && x<=128)
					{
						merge.SetPixel(x, y, new Color(255.0f, 0, 255));
					}
					if (x >= 348 && x <= 512)
					{
						merge.SetPixel(x, y, new Color(255.0f, 0, 255));
					}

					if ( x>128 && x <348)
					{
						merge.SetPixel(x, y, texture.GetPixel(x-128, y));
					}
				}
			}
			merge.Apply();
		
		}
       
       

		// On devices without Blit support the projector gets the stock texture, not the rendered
		// one, and the coroutine ends here.
		if (ZpUtility.IsNotSupportGrapicsBlit()) // GraphicsBlit()이 지원되지 않는 기기라면.
		{
			shadow_tex_size = 1.3f;
            is_LowScpec = true;
			
			projector_ = body_root.GetComponentInChildren<Projector>();
			if (projector_ != null)
			{
				projector_.material = new Material(projector_shader);
				projector_.material.SetTexture("_ShadowTex", original_shadow_texture);
				projector_.orthoGraphicSize = shadow_tex_size;
			}
			if (spoiler_ojb != null)
			{
				foreach (ZpUVAnim ret_item in anim_obj) { ChangeLayer(ret_item.gameObject, original_layer); }
				ChangeLayer(spoiler_ojb, original_layer);
			}
			camera_.enabled = false;

			yield break; // uv animation 그림자 깜빡임 버그는 그대로 두자.
		}
		// The grow-in climbs from 0 in steps of 0.1 and stops once it reaches 3.5, which takes
		// about 35 waits.
		shadow_tex_size = 3.5f;

		// set material
		material_alphatogray = new Material(AlphatoGrayShader);

		
		Graphics.Blit(merge,render_texture_alphatogray, material_alphatogray);


		projector_ = body_root.GetComponentInChildren<Projector>();

        if (projector_ != null)
        {
            // Starting at size 0 lets the shadow grow in instead of appearing all at once.
            projector_.orthoGraphicSize = 0;
            projector_.material = null;
            projector_.material = new Material(projector_shader);

            if (is_LowScpec)
            {
                projector_.material.SetTexture("_ShadowTex", original_shadow_texture);
            } else
            {
                projector_.material.SetTexture("_ShadowTex", render_texture_alphatogray);
            }
        }
        
		// Blur단계가 다 처리될 때까지 기다림. 애니메이션 처리.
		while (projector_.orthoGraphicSize < shadow_tex_size)
		{
			yield return new WaitForSeconds(0.005f);

			projector_.orthoGraphicSize = projector_.orthoGraphicSize + 0.1f; // frame하락.
		}

		if (spoiler_ojb != null)
		{
			foreach (ZpUVAnim ret_item in anim_obj) { ChangeLayer(ret_item.gameObject, original_layer); } // UV animation 레이어.
			ChangeLayer(spoiler_ojb, original_layer); // 원래의 레이어.
		}
		camera_.enabled = false;

		// Ground distance is tracked only after the shadow has finished growing in.
		StopCoroutine("CoroutineCalculateDistanceOnRoad");
		StartCoroutine("CoroutineCalculateDistanceOnRoad");
	}

	private IEnumerator CoroutineCalculateDistanceOnRoad()
	{
		ZpVehicleBase vehicle = ZpUtility.FindInParents<ZpVehicleBase>(body_root); // 이게 안 쓰이는 script스러움.
		// Runs once per physics step for as long as a ZpVehicleBase is found in the parents. If
		// none is found it ends at once.
		while (vehicle != null)
		{
			// Far clip is the ground distance plus 1. A hit at 0.6 gives 1.6, and no ground hit
			// gives 1.0.
			projector_.farClipPlane = (vehicle.GroundHitData.collider != null) ? (vehicle.GroundHitData.distance + 1.0f) : 1.0f;

			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Sets the layer on obj and every descendant at any depth.
	/// </summary>
	public void ChangeLayer(GameObject obj, int layer)
	{
		obj.layer = layer;

		// 하위 오브젝트 계속 들어가도록.
		foreach (Transform T1 in obj.transform)
		{
			if (T1.childCount > 0)
				{ ChangeLayer(T1.gameObject, layer); }
			else
				{ T1.gameObject.layer = layer; }
		}
	}

	/// <summary>
	/// Textures and materials created at runtime are not released with the object, so they are
	/// destroyed here.
	/// </summary>
	public void OnDestroy()
	{
		this.StopAllCoroutines();

		if (material_alphatogray != null) { Destroy(material_alphatogray); }
		if (render_tex_ != null) { Destroy(render_tex_); }
		if (render_texture_alphatogray != null) { Destroy(render_texture_alphatogray); }

		if (material_blur != null) { Destroy(material_blur); }
		if (projector_ != null && projector_.material != null) { Destroy(projector_.material); }
		if (render_texture_blur != null) { Destroy(render_texture_blur); }
	}

	private GameObject GetFindObject(GameObject target_parent, string target_name)
	{
        GameObject ret_object = ZpUtility.FindGameObjectByNameRecursive(target_parent, target_name);
		return ret_object;
	}
}

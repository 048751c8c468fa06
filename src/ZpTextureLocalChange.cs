/*
 * On Awake, replaces the main texture of this object's MeshRenderer and SkinnedMeshRenderer with a
 * texture of the same name. The replacement comes from a per-country folder under
 * Icon/Text_Texture/ and is loaded through ZpGlobals.AssetM.LoadIconTexture. GetLocalTexture
 * builds that path from the scene manager's country setting; it is public and static, so other
 * code can use it directly.
 */
using UnityEngine;

public class ZpTextureLocalChange : MonoBehaviour 
{
    private const string kTextruePath = "Icon/Text_Texture/";

	void Awake()
    {
        string          TextureName;

        // MeshRenderer
        if (gameObject.GetComponent<MeshRenderer>() != null)
        {
            TextureName = gameObject.GetComponent<MeshRenderer>().material.mainTexture.name;
            
            // A missing localized texture returns from Awake entirely, so the SkinnedMeshRenderer
            // step below is skipped as well.
            if(GetLocalTexture(TextureName) == null)
            {
                return;
            }

            gameObject.GetComponent<MeshRenderer>().material.mainTexture = GetLocalTexture(TextureName);
        }

        // SkinnedMeshRenderer
        if (gameObject.GetComponent<SkinnedMeshRenderer>() != null)
        {
            // Reached only when the MeshRenderer step either did not apply or found its texture.
            TextureName             = gameObject.GetComponent<SkinnedMeshRenderer>().material.mainTexture.name;

            if (GetLocalTexture(TextureName) == null)
            {
                return;
            }

            gameObject.GetComponent<SkinnedMeshRenderer>().material.mainTexture = GetLocalTexture(TextureName);
        }
	}

    public static Texture2D GetLocalTexture(string texturename)
    {
        Debug.LogWarning("Texture Name : " + texturename);
       
        string texturePath = string.Empty;

        // Without a scene manager the country cannot be read, so the KR folder is used. For
        // example, country JP with the name "title" gives Icon/Text_Texture/JP/title.
        if( ZpGlobals.SceneM != null )
        {
            switch (ZpGlobals.SceneM.m_Country)
            {
                case ZpSceneManager.RMCountry.CN:
                    texturePath = kTextruePath + "CN/" + texturename;
                    break;
                case ZpSceneManager.RMCountry.KR:
                    texturePath = kTextruePath + "KR/" + texturename;
                    break;
                case ZpSceneManager.RMCountry.TW:
                    texturePath = kTextruePath + "TW/" + texturename;
                    break;
                case ZpSceneManager.RMCountry.EN:
                    texturePath = kTextruePath + "EN/" + texturename;
                    break;
                case ZpSceneManager.RMCountry.JP:
                    texturePath = kTextruePath + "JP/" + texturename;
                    break;
            }
        }
        else
        {
            texturePath = kTextruePath + "KR/" + texturename;
        }
        
        Texture2D   texture = ZpGlobals.AssetM.LoadIconTexture( texturePath );

        // A failed load logs the path and returns null, which Awake treats as "leave the texture
        // as it is".
        if( texture == null )       { Debug.LogError( "Texture Load Fail : " + texturePath ); return null; }
            
        return  texture;
    }
}

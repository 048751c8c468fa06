/*
 * Loads CSV text assets. It first tries "CSV/" plus the name, then retries under a country
 * subfolder. Both attempts go through the asset manager's LoadCSVText when one exists, and
 * otherwise through Resources.Load. The path helpers choose the country folder from the scene
 * manager's country, using "KR/" when there is no scene manager.
 */
using UnityEngine;

public class ZpLocalResource : MonoBehaviour
{
    public static TextAsset GetCSVTextAsset(string csv_name)
    {
        string path = "CSV/";

        TextAsset res;

        if (ZpGlobals.AssetM) //let's try use cache of assetManager - 이미 같은 파일을 로드했을 경우 캐시되어 있는 TextAsset값을 리턴한다.
        {
            res = ZpGlobals.AssetM.LoadCSVText(path + csv_name);
        }
        else
        {
            res = Resources.Load(path + csv_name) as TextAsset;
        }

        // For example, if "CSV/Item" is missing and the country is KR, the retry loads
        // "CSV/KR/Item". For a country not mapped in GetLocalDefinePath, the subfolder is empty,
        // so the retry uses the same path again. The result can still be null.
        if (res == null)//if nothing to find, fall back to international csv res.
        {
            path += GetLocalDefinePath();
            Debug.Log(path);

            if (ZpGlobals.AssetM) //let's try use cache of assetManager - 이미 같은 파일을 로드했을 경우 캐시되어 있는 TextAsset값을 리턴한다.
            { 
                res = ZpGlobals.AssetM.LoadCSVText(path + csv_name);
            }
            else
            {
                res = Resources.Load(path + csv_name) as TextAsset;
            }
        }

        return res;
    }

    /// <summary>
    /// This uses the country enum's name for any country, whereas GetLocalDefinePath returns an
    /// empty folder for unmapped ones.
    /// </summary>
    public static string GetCSVPathToLocal()
    {
        string path = "CSV/";

        if (ZpGlobals.SceneM != null)
        {
            path += ZpGlobals.SceneM.m_Country.ToString() + '/';
        }
        else
        {
            path += "KR/";
        }

        return path;
    }

    /// <summary>
    /// Only CN, KR, EN, TW and JP map to folders. Any other country gives an empty string, and a
    /// missing scene manager gives "KR/".
    /// </summary>
    public static string GetLocalDefinePath()
    {
        string local_define = string.Empty;

        if (ZpGlobals.SceneM != null)
        {
            switch (ZpGlobals.SceneM.m_Country)
            {
                case ZpSceneManager.RMCountry.CN:
                    local_define = "CN/";
                    break;

                case ZpSceneManager.RMCountry.KR:
                    local_define = "KR/";
                    break;

                case ZpSceneManager.RMCountry.EN:
                    local_define = "EN/";
                    break;

                case ZpSceneManager.RMCountry.TW:
                    local_define = "TW/";
                    break;

                case ZpSceneManager.RMCountry.JP:
                    local_define = "JP/";
                    break;

                default:
                    local_define = string.Empty;
                    break;
            }

            return local_define;
        }

        return "KR/";
    }
}

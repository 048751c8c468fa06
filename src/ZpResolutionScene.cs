/*
 * Startup scene component that runs in two steps. On Android, Awake compares the device model
 * against a list of model codes and, on a match, makes the camera background fully transparent
 * black. Start then waits one frame, stops the global waiting indicator if the global GUI exists,
 * and enters the TITLE scene.
 */
using UnityEngine;
using System.Collections;

public class ZpResolutionScene : MonoBehaviour
{
    const int m_ConstResolutionWidth_MIN = 800;
    const int m_ConstResolutionHeight_MIN = 480;
    const float m_ConstDecreaseRatioOnLOWPEC = 0.7f;

    // Camera
    public Camera m_Camera;

    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            bool isLowPEC = false;
            string Model = SystemInfo.deviceModel;
            string[] isLowPECs =
            {
                "SHV-E160", "SHV-E120",
                "LG-F120", "LG-SU640", "LG-LU6200",
                "IM-A810", "IM-A820", "IM-A800",
                "IM-T100", "M-A760", "IM-A770", "M-A780",
                "PH39110", "PG86200", "PG58120",
                "KM-S330", "KM-S300", "KM-S200", "KM-S220"
            };

            foreach (var item in isLowPECs)
            {
                // This is a substring match, so a longer model string such as "SHV-E160S" still
                // matches "SHV-E160"; the first hit ends the scan.
                if (Model.Contains(item))
                {
                    isLowPEC = true;
                    break;
                }
            }

            if (isLowPEC)
            {
                // Only the background colour changes here; other platforms and unmatched models
                // keep the camera's configured colour.
                m_Camera.backgroundColor = new Color(0, 0, 0, 0);
            }
        }
    }

    // Use this for initialization
    IEnumerator Start()
    {
        // Resumes on the next frame, so the rest runs after this frame's Awake and Start calls.
        yield return null;

        // GlobalGUI may be absent, so the null check guards only StopWaitingCircle; the scene
        // change below happens either way.
        if( !ZpGlobals.GlobalGUIIsNull() )
        {
            ZpGlobals.GlobalGUI.StopWaitingCircle( C2SPacketEnum.CMD_NONE, false );
        }

        ZpGlobals.SceneM.EnterScene( ZpSceneManager.RMScene.TITLE );
    }

    /// <summary>
    /// Classifies Android devices in order. One CPU counts as low end, and more than two counts as
    /// high end. A two-CPU device is low end if its model matches the list or it reports between 1
    /// and 1024 MB of memory. All other platforms count as high end, so 2 CPUs with 0 MB reported
    /// is high end.
    /// </summary>
    private bool isHighSpec()
    {

        if (Application.platform == RuntimePlatform.Android)
        {

            // CPU数が1の場合はローエンドとみなす
            if (SystemInfo.processorCount == 1)
            {
                return false;
            }

            // CPU数が3以上の場合はハイエンドとみなす
            if (SystemInfo.processorCount > 2)
            {
                return true;
            }

            // ローエンドの機種かどうか
            string Model = SystemInfo.deviceModel;
            string[] isLowPECs =
            {
                "SHV-E160", "SHV-M420",
                "LG-SU870", "LG-SU540",
                "LG-KU5400", "LG-LU5400",
                "LG-F120", "LG-LU6500", "LG-SU880", "LG-SU760", "LG-SU660",
                "XT910", "MB860", "MB861",
                "PH39110", "PG86200", "PG58120",
                "IMD501", "V889F",
                "IM-A800", "IM-A810", "IM-A820", "KM-S300"
            };

            foreach (var item in isLowPECs)
            {
                if (Model.Contains(item))
                {
                    return false;
                }
            }

            // メモリ情報が取得できない場合はハイエンドとする
            if(SystemInfo.systemMemorySize > 0 && SystemInfo.systemMemorySize <= 1024)
            {
                return false;
            }
            return true;
        }
        else
        {
            return true;
        }
    }
}

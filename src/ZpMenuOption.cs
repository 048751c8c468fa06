/*
 * Drives the options screen. While enabled, it registers itself with ZpEventListener under event
 * names that match its handler methods, and it removes those registrations on disable. Each open
 * handler runs OpenOptionList, which waits for the end of the frame, shows only the direct child
 * named for the chosen page and hides all the others. After a fixed update, SetSwitchOn resets the
 * tutorial to its first page. The tutorial arrows step nCurrentPage through 0 to 4 with
 * wraparound, and OnResetSound sets the sound sliders and the global volumes back to 0.5.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Net.Sockets;

public class ZpMenuOption : MonoBehaviour
{
    public GameObject OptionButton;
    public GameObject BackButton;
    public GameObject m_TutorialList;

    /// <summary>
    /// Tutorial page index, kept within nMinPage..nMaxPage by the arrow handlers and set to 0
    /// whenever the tutorial page opens.
    /// </summary>
    int nCurrentPage;
    /// <summary>
    /// Never assigned, so it stays 0 and the pages run from Page0 to Page4.
    /// </summary>
    int nMinPage;
    int nMaxPage = 4;

    void OnEnable()
    {
        // Every name added here has a matching RemoveListener in OnDisable; a new event needs both
        // lines.
        ZpEventListener.AddListener("BTN_ExitOption", this);

        ZpEventListener.AddListener("OpenConfigListBTN", this);
        ZpEventListener.AddListener("OpenSoundControl", this);
        ZpEventListener.AddListener("OpenLoginBTN", this);
        ZpEventListener.AddListener("OpenDriveControlBTN", this);
        ZpEventListener.AddListener("OpenTutorialBTN", this);
        ZpEventListener.AddListener("OpneLogOutBTN", this);
        ZpEventListener.AddListener("OnTutorialLeft", this);
        ZpEventListener.AddListener("OnTutorialRight", this);

        ZpEventListener.AddListener("OnResetSound", this);
        ZpEventListener.AddListener("BNT_SelectdControlType", this);


        StopCoroutine("OpenOptionList");
        // Each enable opens the screen on the config list page.
        StartCoroutine(OpenOptionList("1.OPTION_CONFIG_LIST"));
    }

    void OnDisable()
    {
        ZpEventListener.RemoveListener("BTN_ExitOption", this);

        ZpEventListener.RemoveListener("OpenConfigListBTN", this);
        ZpEventListener.RemoveListener("OpenSoundControl", this);
        ZpEventListener.RemoveListener("OpenLoginBTN", this);
        ZpEventListener.RemoveListener("OpenDriveControlBTN", this);
        ZpEventListener.RemoveListener("OpenTutorialBTN", this);
        ZpEventListener.RemoveListener("OpneLogOutBTN", this);
        ZpEventListener.RemoveListener("OnTutorialLeft", this);
        ZpEventListener.RemoveListener("OnTutorialRight", this);
        ZpEventListener.RemoveListener("BNT_SelectdControlType", this);
        ZpEventListener.RemoveListener("OnResetSound", this);
    }

    void Start()
    {
    }

    void OpenConfigListBTN()
    {
        StartCoroutine(OpenOptionList("1.OPTION_CONFIG_LIST"));
    }

    void OpenSoundControl()
    {
        StartCoroutine(OpenOptionList("1.OPTION_SOUND"));
    }

    void OpenLoginBTN()
    {
        StartCoroutine(OpenOptionList("2.OPTION_LOGIN"));
    }

    void OpenDriveControlBTN()
    {
        StartCoroutine(OpenOptionList("3.OPTION_CONTROL"));
    }

    void OpenTutorialBTN()
    {
        StartCoroutine(OpenOptionList("4.OPTION_TUTORIAL"));
    }

    void OpneLogOutBTN()
    {
        StartCoroutine(OpenOptionList("5.OPTION_LOGOUT"));
    }

    void OnResetSound()
    {
        // Searches only direct children for an exact name match; the break stops after the first
        // match, so only that page's sliders are reset.
        int nCount = gameObject.transform.childCount;
        for (int i = 0; i < nCount; i++)
        {
            if (gameObject.transform.GetChild(i).name.Equals("1.OPTION_SOUND"))
            {
                UISlider[] sliders = gameObject.transform.GetChild(i).gameObject.GetComponentsInChildren<UISlider>();

                foreach (UISlider slider in sliders)
                {
                    slider.sliderValue = 0.5f;
                }
                break;
            }
        }
        // The global volumes are reset even when no sound page child was found.
        ZpGameGlobals.m_SoundVolmn_BGM = 0.5f;
        ZpGameGlobals.m_SoundVolmn_EFF = 0.5f;
    }

    void OnTutorialLeft()
    {
        // Example: on page 0, decrementing gives -1, which is below nMinPage, so the index wraps
        // to 4 and Page4 opens.
        nCurrentPage--;
        if (nCurrentPage < nMinPage)
        {
            nCurrentPage = nMaxPage;
        }

        OpenSelectedTutorialHelpList("Page" + nCurrentPage.ToString());
    }

    void OnTutorialRight()
    {
        // Example: on page 4, incrementing gives 5, which is above nMaxPage, so the index wraps to
        // 0 and Page0 opens.
        nCurrentPage++;
        if (nCurrentPage > nMaxPage)
        {
            nCurrentPage = nMinPage;
        }

        OpenSelectedTutorialHelpList("Page" + nCurrentPage.ToString());
    }

    void OpenSelectedTutorialHelpList(string name)
    {
        // The list is activated first because page children of an inactive parent would not appear
        // even when set active.
        if (!ZpUtility.GetActive(m_TutorialList))
        {
            ZpUtility.SetActiveSelf(m_TutorialList, true);
        }

        // Exactly one child whose name equals the requested page, such as "Page3", stays active;
        // if none matches, every page is hidden.
        int nCount = m_TutorialList.transform.childCount;
        for (int i = 0; i < nCount; i++)
        {
            if (m_TutorialList.transform.GetChild(i).name.Equals(name))
            {
                m_TutorialList.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                m_TutorialList.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    IEnumerator OpenOptionList(string Name)
    {
        // Defers the page switch to the end of the current frame.
        yield return new WaitForEndOfFrame();

        // Only direct children are compared against the full page name, so a name with no matching
        // child hides every page.
        foreach (Transform child in gameObject.transform)
        {
            if (child.name.Equals(Name))
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }

        // SetSwitchOn runs after the next fixed update, once the newly shown page is active.
        yield return new WaitForFixedUpdate();

        SetSwitchOn(Name);
    }


    void SetSwitchOn(string Name)
    {
        // Only the tutorial page needs extra setup: it always opens at Page0.
        if (Name.Equals("4.OPTION_TUTORIAL"))
        {
            nCurrentPage = 0;
            OpenSelectedTutorialHelpList("Page" + nCurrentPage.ToString());
        }
    }

    void BTN_ExitOption()
    {
        // Exit goes through the back button's ZpBackButton.OnClick, the same handler the back
        // button itself uses.
        BackButton.GetComponent<ZpBackButton>().OnClick();
    }

    void BNT_SelectdControlType(string val)
    {
        // int.Parse throws a FormatException on non-numeric text; values outside 0–3 become 1.
        int type = int.Parse(val);
        if (type < 0 || type > 3)
            type = 1;
    }
}

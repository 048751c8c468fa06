/*
 * Keeps the player's posts in memory, split by type into an energy list (FLOWER posts) and a list
 * of every other post. UpdatePost sends one load request and blocks further updates until the
 * matching NET_POST_LOAD reply has rebuilt both lists and CheckComplete has run the caller's
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpPostDataManager : ZpSingleton<ZpPostDataManager>
{
    private List<AldaRo.KMPost> m_PostListTotal = null;
    private List<AldaRo.KMPost> m_PostListEnergy = null;
    private List<AldaRo.KMPost> m_PostListRest = null;

	private E_PostType m_UpdateState = E_PostType.ALL;
    private System.Action m_UpdateCompleteNoticeFunc = null;

    private bool m_IsStandbyUpdate = true;
    private int m_LoadPostCount = 0;

    #region ================================================================ List Acces

    /// <summary>
    /// Both getters return the manager's own lists, so removals made through RemovePost are seen by
    /// every holder of the reference.
    /// </summary>
    public static List<AldaRo.KMPost> GetEnergyPostList()
    {
        return instance.m_PostListEnergy;
    }

    public static List<AldaRo.KMPost> GetRestPostList()
    {
        return instance.m_PostListRest;
    }

    #endregion
    #region ================================================================ Extra Function

    public static void UpdatePost(E_PostType updateState, System.Action completeNoticeFunc = null)
    {
        // A call made while an update is pending is dropped, along with its callback. If the reply
        // never arrives, m_IsStandbyUpdate stays false and no later update starts.
        if (instance.m_IsStandbyUpdate)
        {
            instance.m_UpdateState = updateState;
            instance.m_UpdateCompleteNoticeFunc = completeNoticeFunc;
            instance.m_IsStandbyUpdate = false;
            instance.m_LoadPostCount = 0;
            instance.UpdateStart();
        }
    }

    public static bool RemovePost(AldaRo.KMPost removePost)
    {
        // Chooses the list with the same FLOWER test as Categorize. Returns false when the post is
        // not in that list.
        if (removePost.type == (int)KMPostType.FLOWER)
            return instance.m_PostListEnergy.Remove(removePost);
        else
            return instance.m_PostListRest.Remove(removePost);
    }

    public static void RemovePostAll()
    {
        instance.m_PostListEnergy.Clear();
        instance.m_PostListRest.Clear();
    }

    #endregion
    #region ================================================================ Network

    private void UpdateStart()
    {
        // Counted before sending, so CheckComplete sees a pending request until the reply
        // decrements the count.
        m_LoadPostCount++;
        ZpGlobals.Network.SendTCP_Post_LoadPostBox();
    }

    public void NET_POST_LOAD(ZpParameter parms)
    {
        m_LoadPostCount--;

        AldaRo.KMPost[] posts = (AldaRo.KMPost[])parms[0];

        // Each reply replaces both lists completely rather than merging into them.
        m_PostListEnergy.Clear();
        m_PostListRest.Clear();

        for (int i = 0; i < posts.Length; i++)
            Categorize(posts[i]);

        CheckComplete();
    }

    #endregion
    #region ================================================================ Interface (Init / Update)

    private void Categorize(AldaRo.KMPost post)
    {
        if (post.type == (int)KMPostType.FLOWER)
            m_PostListEnergy.Add(post);
        else
            m_PostListRest.Add(post);
    }

    private void CheckComplete()
    {
        // The callback runs only once every outstanding request has answered.
        if (m_LoadPostCount > 0)
            return;

        if (m_UpdateCompleteNoticeFunc != null)
            m_UpdateCompleteNoticeFunc();

        m_IsStandbyUpdate = true;
    }

    public override void Init()
    {
        m_PostListTotal = new List<AldaRo.KMPost>();
        m_PostListEnergy = new List<AldaRo.KMPost>();
        m_PostListRest = new List<AldaRo.KMPost>();

        ZpEventListener.AddListener(NETEVENT.NET_POST_LOAD.ToString(), this);

        // Keeps the manager and its lists alive across scene loads.
        DontDestroyOnLoad(transform.gameObject);
    }

    private void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    #endregion
}

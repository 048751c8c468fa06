/*
 * Shared base for the mailbox tabs. Each tab filters a post list by its postType, sorts it newest
 * first, and wraps each post in a ZpParameter in m_contentsList, which drives the draggable grid.
 * Removals update both m_contentsList and ZpPostDataManager, then refresh the grid and the count
 * labels and broadcast a new-post check.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IPostTabBasis
{
    void Initialize();                  // Tab을 활성화시켰을때 초기화
    void Release();                     // Tab을 비활성화 시켰을때 비활성화
    void AcceptPostAll();               // 전체 수락버튼
}

public abstract class ZpPostTab_Basis : MonoBehaviour, IPostTabBasis
{
    public enum POSTTYPE
    {
        NONE = 0,
        ENERGY,
        GOLD,
        STAR,
        MAGICPOINT,
        ITEM,
    }

    /// <summary>
    /// Chooses the filter used by SetPostCount and SetPostList. ENERGY, GOLD and STAR each take one
    /// post type; every other value takes posts that are none of FLOWER, GOLD or STAR.
    /// </summary>
    public POSTTYPE	postType = POSTTYPE.NONE;
    public ZpUICheckbox      m_checkBtnTab = null;
    public ZpUIDraggablePanelEx m_DragPanelEx = null;

    public UILabel m_LabelPostCount  = null;
    public UILabel m_LabelNoMessage = null;

    public GameObject m_Balloon = null;
    public GameObject m_MiKy = null;
    public GameObject m_NewMark;

    public abstract void Initialize();
    public abstract void Release();
    public abstract void AcceptPostAll();

    // Dynamic Contents Setting
    protected List<ZpParameter> m_contentsList = new List<ZpParameter>();

    public UILabel m_Postcount;
	public GameObject m_goPostCount;

    #region ================================================================ SetPostCount

    /// <summary>
    /// Builds the label as the description text followed by "count/50", such as "… 3/50" for three
    /// posts. A count of zero or less shows the empty-state label, balloon and character, and hides
    /// the count badge and the new mark.
    /// </summary>
    protected void SetPostCount(int count)
    {
        string strMessage = ZpGlobalText.Instance.GetString("MailBox_Description");
        strMessage = string.Format("{0} {1}/50", strMessage, count);
        m_LabelPostCount.text = strMessage;

        bool bState = false;

        if (count <= 0)
            bState = true;

        NGUITools.SetActive(m_LabelNoMessage.gameObject, bState);
        NGUITools.SetActive(this.m_Balloon, bState);
        NGUITools.SetActive(this.m_MiKy, bState);
        NGUITools.SetActive(this.m_goPostCount, !bState);

        m_Postcount.text = count.ToString();

        if (count <= 0)
        {
            NGUITools.SetActive(this.m_NewMark, false);
        }
    }

    #endregion
    #region ================================================================ Finding Data

    protected ZpParameter FindContents(long postUid)
    {
        return m_contentsList.Find((ZpParameter p) => ((AldaRo.KMPost)(p.Parameter[0])).postUid == postUid);
    }

    #endregion
    #region ================================================================ PostBox Tab

    /// <summary>
    /// Passing false for bRefreshPanel lets a batch remove many posts and refresh only once. An
    /// unknown id is ignored.
    /// </summary>
    protected void RemovePost(long postUid, bool bRefreshPanel = true)
    {
        ZpParameter parms = FindContents(postUid);

        if (parms != null)
        {
            // Post Container에서 검색 삭제
            m_contentsList.Remove(parms);

            // PostManager에서 Post 검색 삭제
            ZpPostDataManager.RemovePost((AldaRo.KMPost)parms[0]);

            // 스크롤뷰 갱신
            if (bRefreshPanel)
                RefreshGridPanel();
        }
    }

    /// <summary>
    /// A null array is ignored, while an empty one still refreshes the grid.
    /// </summary>
    protected void RemovePostList(long[] _arrayPostUID)
    {
        if (_arrayPostUID == null)
            return;

        for (int i = 0; i < _arrayPostUID.Length; ++i)
            RemovePost(_arrayPostUID[i], false);

        RefreshGridPanel();
    }

    protected void RefreshGridPanel()
    {
        m_DragPanelEx.RefreshAll(m_contentsList.Count);
        // 우편 갯수 표시
        SetPostCount(m_contentsList.Count);

        // 뉴체크 표시
        ZpEventListener.Broadcast("Category_NewPostCheck");
    }

    /// <summary>
    /// Only counts: it updates the badge and returns whether this tab has at least one matching
    /// post, without touching m_contentsList.
    /// </summary>
    public bool SetPostCount(List<AldaRo.KMPost> postList)
    {
        List<AldaRo.KMPost> sortPostList = new List<AldaRo.KMPost>();

        foreach (AldaRo.KMPost post in postList)
        {
            switch (this.postType)
            {
                case ZpPostTab_Basis.POSTTYPE.ENERGY:
                    if (post.type == (int)KMPostType.FLOWER)
                        sortPostList.Add(post);
                    break;

                case ZpPostTab_Basis.POSTTYPE.GOLD:
                    if (post.type == (int)KMPostType.GOLD)
                        sortPostList.Add(post);
                    break;

                case ZpPostTab_Basis.POSTTYPE.STAR:
                    if (post.type == (int)KMPostType.STAR)
                        sortPostList.Add(post);
                    break;
                default:
                    if (post.type != (int)KMPostType.STAR &&
                        post.type != (int)KMPostType.GOLD &&
                        post.type != (int)KMPostType.FLOWER)
                        sortPostList.Add(post);
                    break;
            }
        }

		m_Postcount.text = sortPostList.Count.ToString();
		NGUITools.SetActive(m_goPostCount, sortPostList.Count > 0);

        var bShowTab = true;
		if(sortPostList.Count <= 0)
            bShowTab = false;
        return bShowTab;

    }

    /// <summary>
    /// Appends to m_contentsList without clearing it, so it depends on Release having emptied the
    /// list. The grid is then built for the new count, with SetPostContents as its fill callback.
    /// </summary>
    protected void SetPostList(List<AldaRo.KMPost> postList)
    {
        List<AldaRo.KMPost> sortPostList = new List<AldaRo.KMPost>();

        foreach (AldaRo.KMPost post in postList)
        {
            switch (this.postType)
            {
                case ZpPostTab_Basis.POSTTYPE.ENERGY:
                    if (post.type == (int)KMPostType.FLOWER)
                        sortPostList.Add(post);
                    break;

                case ZpPostTab_Basis.POSTTYPE.GOLD:
                    if (post.type == (int)KMPostType.GOLD)
                        sortPostList.Add(post);
                    break;

                case ZpPostTab_Basis.POSTTYPE.STAR:
                    if (post.type == (int)KMPostType.STAR)
                        sortPostList.Add(post);
                    break;
                default:
                    if (post.type != (int)KMPostType.STAR &&
                        post.type != (int)KMPostType.GOLD &&
                        post.type != (int)KMPostType.FLOWER)
                        sortPostList.Add(post);
                    break;
            }
        }

        sortPostList.Sort(this.SortDayPost);
 
        foreach (AldaRo.KMPost post in sortPostList)
            m_contentsList.Add(new ZpParameter(post));

        m_DragPanelEx.Initialize(m_contentsList.Count, this.SetPostContents);
    }

    /// <summary>
    /// The grid calls this for each slot. Indexes outside m_contentsList are ignored.
    /// </summary>
    protected void SetPostContents(ZpUIDraggablePanelEx.GridContents contents, int index)
    {
        if (index < 0 || m_contentsList.Count <= index)
            return;

        contents.index = index;
        contents.contents.Initialize(m_contentsList[index]);
    }

    /// <summary>
    /// Returns null when this tab holds no post with that id.
    /// </summary>
    protected AldaRo.KMPost FindPost(long postUid)
    {
        ZpParameter parms = FindContents(postUid);

        if (parms != null)
            return (AldaRo.KMPost)parms[0];

        return null;
    }
    #endregion
    #region ================================================================ Sort
    /// <summary>
    /// Orders by descending tickTime. For example, tickTime 200 against 100 returns -1, which puts
    /// the later post first; every other case returns 1.
    /// </summary>
    public int SortDayPost(AldaRo.KMPost lhs, AldaRo.KMPost rhs)
    {
        if (lhs.tickTime > rhs.tickTime)
            return -1;

        return 1;
    }

    #endregion
}

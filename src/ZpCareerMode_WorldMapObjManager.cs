/*
 * Manages the animated objects that move over a career-mode world map. Setting m_nSetEpisod
 * records the episode and collects every child ZpCareerMode_WorldMapMoveObj, inactive ones
 * included, grouped by type. Move starts objects of a type on random path numbers and records
 * those numbers per type, so concurrent objects avoid sharing a path. Each object reports back
 * through RemoveUnVisibleObj, which frees the number and broadcasts the episode and type.
 */
using System.Collections.Generic;

public class ZpCareerMode_WorldMapObjManager : UnityEngine.MonoBehaviour
{
    ZpCareerMode_WorldMapMoveObj[]                                          m_ArrayObj;
    int                                                                     m_nEpisod;
    Dictionary<ZpCareerMode_WorldMapMoveObj.eMapObjType, List<ZpCareerMode_WorldMapMoveObj>> m_DicMapObj = new Dictionary<ZpCareerMode_WorldMapMoveObj.eMapObjType, List<ZpCareerMode_WorldMapMoveObj>>();
    /// <summary>
    /// Path numbers in use per type. Lists exist only for types ordered before CELEBRITY_PEOPLE,
    /// because Move creates no list for the others.
    /// </summary>
    Dictionary<ZpCareerMode_WorldMapMoveObj.eMapObjType, List<int>>        m_DicVisiblePathNumber = new Dictionary<ZpCareerMode_WorldMapMoveObj.eMapObjType, List<int>>();

    public int m_nSetEpisod
    {
        set
        {
            m_nEpisod = value;
            // Initialize runs on every assignment, and this setter is the only caller in the
            // class.
            Initialize();
        }
    }

    void Initialize()
    {
        m_ArrayObj = GetComponentsInChildren<ZpCareerMode_WorldMapMoveObj>(true);
        if (m_DicMapObj == null)
        {
            m_DicMapObj = new Dictionary<ZpCareerMode_WorldMapMoveObj.eMapObjType, List<ZpCareerMode_WorldMapMoveObj>>();
        }
        else
        {
            // Cleared so that assigning the episode again doesn't add each object twice.
            m_DicMapObj.Clear();
        }

        foreach (ZpCareerMode_WorldMapMoveObj obj in m_ArrayObj)
        {
            AddMapObj(obj.m_Type, obj);
            // Each object gets RemoveUnVisibleObj as its callback, along with this object's parent
            // transform.
            obj.Initialize(RemoveUnVisibleObj, transform.parent);
        }
    }

    public void Move(ZpCareerMode_WorldMapMoveObj.eMapObjType _Type, int _nMaxPathCount, float _fDuration, bool _bReverse)
    {
        // Gets the hidden objects of the type, or all of them for types ordered after BLANKET.
        List<ZpCareerMode_WorldMapMoveObj> ListObj = GetUnVisibleMapObj(_Type);
        if (ListObj != null && ListObj.Count > 0)
        {
            for (int i = 0; i < ListObj.Count; i++)
            {
                int nPathNumber = GetPathNumber(_Type, _nMaxPathCount);
                ListObj[i].StartMove(nPathNumber, _fDuration, _bReverse);

                List<int> ListNumber;
                if (TryGetVisiblePathNumber(_Type, out ListNumber))
                {
                    // Recording the number right away makes the next object in this loop draw a
                    // different path.
                    ListNumber.Add(nPathNumber);
                }
                else
                {
                    // Types at or after CELEBRITY_PEOPLE never get a list, so their paths are not
                    // tracked and may repeat.
                    if (_Type < ZpCareerMode_WorldMapMoveObj.eMapObjType.CELEBRITY_PEOPLE)
                    {
                        ListNumber = new List<int>();
                        ListNumber.Add(nPathNumber);
                        m_DicVisiblePathNumber.Add(_Type, ListNumber);
                    }
                }
            }
        }
    }

    public void HideAllVisibleObj()
    {
        List<ZpCareerMode_WorldMapMoveObj> ListMapObj;
        foreach (ZpCareerMode_WorldMapMoveObj.eMapObjType type in m_DicMapObj.Keys)
        {
            if (TryGetMapObj(type, out ListMapObj))
            {
                foreach (ZpCareerMode_WorldMapMoveObj obj in ListMapObj)
                {
                    if (obj.m_bGetVisible)
                    {
                        obj.Show(false);
                    }
                }
            }
        }
    }

    void RemoveUnVisibleObj(ZpCareerMode_WorldMapMoveObj.eMapObjType _Type, int _nPathNumber)
    {
        List<int> ListVisiblePathNumber;
        // Untracked types have no list here, so they neither free a number nor trigger the
        // broadcast.
        if (TryGetVisiblePathNumber(_Type, out ListVisiblePathNumber))
        {
            ListVisiblePathNumber.Remove(_nPathNumber);
            ZpEventListener.Broadcast("MoveObjectInEpisod", m_nEpisod, _Type);
        }
    }

    public void SetActiveAllObj(bool _bActive)
    {
        NGUITools.SetActive(gameObject, _bActive);
    }

    #region private 함수
    void AddMapObj(ZpCareerMode_WorldMapMoveObj.eMapObjType _Type, ZpCareerMode_WorldMapMoveObj _Obj)
    {
        List<ZpCareerMode_WorldMapMoveObj> ListObj;
        if (TryGetMapObj(_Type, out ListObj))
        {
            ListObj.Add(_Obj);
        }
        else
        {
            ListObj = new List<ZpCareerMode_WorldMapMoveObj>();
            ListObj.Add(_Obj);
            m_DicMapObj.Add(_Type, ListObj);
        }
    }

    bool TryGetMapObj(ZpCareerMode_WorldMapMoveObj.eMapObjType _Type, out List<ZpCareerMode_WorldMapMoveObj> _ListObj)
    {
        return m_DicMapObj.TryGetValue(_Type, out _ListObj);
    }

    bool TryGetVisiblePathNumber(ZpCareerMode_WorldMapMoveObj.eMapObjType _Type, out List<int> _ListVisiblePathNumber)
    {
        return m_DicVisiblePathNumber.TryGetValue(_Type, out _ListVisiblePathNumber);
    }

    List<ZpCareerMode_WorldMapMoveObj> GetUnVisibleMapObj(ZpCareerMode_WorldMapMoveObj.eMapObjType _Type)
    {
        List<ZpCareerMode_WorldMapMoveObj> ListObj;
        List<ZpCareerMode_WorldMapMoveObj> ListResult = new List<ZpCareerMode_WorldMapMoveObj>();
        if (TryGetMapObj(_Type, out ListObj))
        {
            // Types after BLANKET return the stored list itself, visible objects included. Other
            // types get a new list of hidden objects only, and an unknown type gets an empty list.
            if (_Type > ZpCareerMode_WorldMapMoveObj.eMapObjType.BLANKET)
            {
                return ListObj;
            }

            foreach (ZpCareerMode_WorldMapMoveObj obj in ListObj)
            {
                if (!obj.m_bGetVisible)
                {
                    ListResult.Add(obj);
                }
            }
        }
        return ListResult;
    }

    public bool IsExistVisibleObject(ZpCareerMode_WorldMapMoveObj.eMapObjType _Type)
    {
        List<ZpCareerMode_WorldMapMoveObj> ListObj;
        if (TryGetMapObj(_Type, out ListObj))
        {
            foreach (ZpCareerMode_WorldMapMoveObj obj in ListObj)
            {
                if (obj.m_bGetVisible)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Draws candidates until one is not in the type's in-use list; with no list or an empty list,
    /// the first draw is kept.
    /// </summary>
    int GetPathNumber(ZpCareerMode_WorldMapMoveObj.eMapObjType _Type, int _nMaxPathCount)
    {
        bool bExsit = true;
        int nPath = 1;
        while (bExsit)
        {
            // NGUITools.RandomRange includes both ends, so candidates run from 1 to
            // _nMaxPathCount.
            nPath = NGUITools.RandomRange(1, _nMaxPathCount);
            List<int> ListVisiblePathNumber;
            if (TryGetVisiblePathNumber(_Type, out ListVisiblePathNumber))
            {
                if (ListVisiblePathNumber.Count == 0)
                {
                    break; // while문 탈출
                }

                // bExsit ends true only when a match breaks the loop. For example, with {2, 3} in
                // use and a max of 3, a draw of 2 retries and a draw of 1 returns 1.
                foreach (int number in ListVisiblePathNumber)
                {
                    if (nPath == number)
                    {
                        bExsit = true;
                        break;
                    }
                    bExsit = false;
                }
            }
            else
            {
                bExsit = false;
            }
        }
        return nPath;
    }
    #endregion
}

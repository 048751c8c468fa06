/*
 * On Awake picks one entry of _TrackList at random, activates it and deactivates all the others,
 * so one track is shown per run. SelectNumTrackVisible can switch later; a number outside the list
 * deactivates every entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpTrackManager : MonoBehaviour
{
    public List<GameObject> _TrackList;

    public int _TestTrackNum;

    private int _SelectTrackNum;

    private void Awake()
    {
        this.InitTrack();
    }

    private void Start()
    {
    }

    public void InitTrack()
    {
        this.SettingTrack();
    }

    public void SettingTrack()
    {
        int count = this._TrackList.Count;
        if (count <= 0)
        {
            return;
        }
        // Random.Range with int arguments excludes the upper bound, so sel is a valid index from 0
        // to count - 1.
        int sel = UnityEngine.Random.Range(0, count);
        this.SelectNumTrackVisible(sel);
    }

    public void SelectNumTrackVisible(int InNumber)
    {
        int count = this._TrackList.Count;
        for (int i = 0; i < count; i++)
        {
            if (i == InNumber)
            {
                this._TrackList[i].gameObject.SetActive(true);
            }
            else
            {
                this._TrackList[i].gameObject.SetActive(false);
            }
        }
    }
}

/*
 * Steps a vehicle's parts through numbered stages. Children whose names contain "TRANS_" and a
 * number are grouped by that number, with stage 1 shown and the rest hidden. The begin coroutine
 * walks up from the current stage, showing each and hiding the one before, and the end coroutine
 * walks back down. The boost event starts one and stops both, and the one-shot event runs begin,
 * then end. Because current_transform_position is shared, either direction resumes where the other
 * stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class ZpVehicleTransferPartsAnimation : MonoBehaviour {

    const string kNameTransferParts = "TRANS_";

    /// <summary>
    /// Stage number mapped to its parts; loops read keys 1 through the key count, so stages must
    /// run from 1 without gaps or a lookup throws.
    /// </summary>
    Dictionary<int, List<GameObject>> transfer_parts_list;
    

    /// <summary>
    /// Seconds for a full pass; each step waits transfer_time / transfer_count, so 0.1 s over 4
    /// stages is 0.025 s per step.
    /// </summary>
    public float transfer_time = 0.1f;

    public float begin_post_delay_time;
    public float end_post_delay_time;

    int transfer_count;
    /// <summary>
    /// Last stage shown, kept between coroutines so a reversal continues from it.
    /// </summary>
    int current_transform_position = 1;

    GameObject m_ObjectRoot;
    bool m_IsAnimPart = false;
    bool m_OnAnimation = false;

    bool is_begin_animation = false;
    bool is_end_animation = false;

    // Use this for initialization
    void Awake() {
        transfer_parts_list = new Dictionary<int, List<GameObject>>();
    }

    void Start() {
        InitPartsList();

        ZpEventListener.AddListener("EVENT_ANIM_PART_BOOST_ACTIVATE", this);
        ZpEventListener.AddListener("EVENT_ANIM_PART_BODY_ACTIVATE_ONCE", this);
    }

    void InitPartsList() {
        List<GameObject> lstAnimPart = new List<GameObject>();

        ZpUtility.FindGameObjectByContainedKeywordRecursive(this.gameObject, kNameTransferParts, ref lstAnimPart);
        if (lstAnimPart.Count == 0) {
            return;
        }

        foreach (GameObject animPart in lstAnimPart) {
            int first_position = animPart.name.IndexOf(kNameTransferParts);
            // Example: "Wheel_TRANS_2_L" yields "TRANS_2_L", and the split gives "2" as the stage;
            // a non-numeric part makes int.Parse throw.
            string keyword = animPart.name.Substring(first_position);

            string[] keyword_parts = keyword.Split('_');
            AddPartsToOrder(int.Parse(keyword_parts[1]), animPart);
        }
        for (int i = 1; i <= transfer_parts_list.Keys.Count; i++) {
            for (int j = 0; j < transfer_parts_list[i].Count; j++) {
                if (i == 1) {
                    transfer_parts_list[i][j].SetActive(true);
                }
                else {
                    transfer_parts_list[i][j].SetActive(false);
                }
            }
        }
        transfer_count = transfer_parts_list.Keys.Count;
    }




    /// <summary>
    /// Groups parts of one stage into a single list, creating the list on first use.
    /// </summary>
    void AddPartsToOrder(int order, GameObject obj) {
        if (transfer_parts_list.ContainsKey(order)) {
            transfer_parts_list[order].Add(obj);
        }
        else {
            transfer_parts_list.Add(order, new List<GameObject>());
            transfer_parts_list[order].Add(obj);
        }
    }

    /// <summary>
    /// Restarting by name lets a repeat trigger cancel a pending play-once.
    /// </summary>
    void EVENT_ANIM_PART_BODY_ACTIVATE_ONCE() {
        StopCoroutine("CoroutinePlayOnce");
        StartCoroutine("CoroutinePlayOnce");
    }

    /// <summary>
    /// Shows the boost stages 0.25 s after the trigger and walks them back one second later.
    /// </summary>
    IEnumerator CoroutinePlayOnce() {
        yield return new WaitForSeconds(0.25f);

        EVENT_ANIM_PART_BOOST_ACTIVATE(true, null);

        yield return new WaitForSeconds(1.0f);

        EVENT_ANIM_PART_BOOST_ACTIVATE(false, null);
    }



    /// <summary>
    /// Returns if the requested direction is already running, so repeated events do not restart it;
    /// otherwise the opposite direction is stopped first.
    /// </summary>
    void EVENT_ANIM_PART_BOOST_ACTIVATE(bool IsActive, GameObject InRoot) {
        if (IsActive) {
            if(is_begin_animation) {
                return;
            }

            StopCoroutine("CoroutineEndTransferParts");
            StopCoroutine("CoroutineBeginTransferParts");
            StartCoroutine("CoroutineBeginTransferParts");

        }
        else { 
            if (is_end_animation) {
                return;
            }
            StopCoroutine("CoroutineBeginTransferParts");
            StopCoroutine("CoroutineEndTransferParts");
            StartCoroutine("CoroutineEndTransferParts");
        }
    }

    IEnumerator CoroutineBeginTransferParts() {
        is_begin_animation = true;
        is_end_animation = false;
        yield return new WaitForSeconds(begin_post_delay_time);
        for (int i = current_transform_position; i <= transfer_count; i++) {
            // Hides stage i-1 using the same index j, so each stage is expected to have at least
            // as many parts as the next.
            for (int j = 0; j < transfer_parts_list[i].Count; j++) {
                current_transform_position = i;
                transfer_parts_list[i][j].SetActive(true);
                if (i > 1) {
                    transfer_parts_list[i - 1][j].SetActive(false);
                }
            }
            yield return new WaitForSeconds(transfer_time / transfer_count);
        }

        is_begin_animation = false;

    }

    IEnumerator CoroutineEndTransferParts() {
        is_end_animation = true;
        is_begin_animation = false;
        yield return new WaitForSeconds(end_post_delay_time);
        // Walks down from the current stage, hiding stage i+1 part by part as stage i is shown.
        for (int i = current_transform_position; i >= 1; i--) {
            for (int j = 0; j < transfer_parts_list[i].Count; j++) {
                current_transform_position = i;
                transfer_parts_list[i][j].SetActive(true);
                if (i < transfer_count) {
                    transfer_parts_list[i + 1][j].SetActive(false);
                }
            }
            yield return new WaitForSeconds(transfer_time / transfer_count);
        }
        is_end_animation = false;
    }

    void SetBeginPosition() {
        for (int i = transfer_count; i >= 1; i--) {
            for (int j = 0; j < transfer_parts_list[i].Count; j++) {
                if (i < transfer_parts_list[i].Count) {
                    transfer_parts_list[i + 1][j].SetActive(false);
                }
                transfer_parts_list[i][j].SetActive(true);
            }
        }
    }
    void Update() {
        if (Input.GetKeyDown(KeyCode.I)) {
            InitPartsList();
        }

        if (Input.GetKeyDown(KeyCode.T)) {
            StopCoroutine("CoroutineBeginTransferParts");
            StopCoroutine("CoroutineEndTransferParts");
            StartCoroutine("CoroutineBeginTransferParts");
        }

        if (Input.GetKeyDown(KeyCode.Y)) {
            StopCoroutine("CoroutineEndTransferParts");
            StopCoroutine("CoroutineBeginTransferParts");
            StartCoroutine("CoroutineEndTransferParts");
        }
    }


}

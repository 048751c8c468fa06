/*
 * Reveals eight letter sprites one by one, then hides them. StartAni resets every letter and arms
 * a timer-driven state machine in Update. State 1 starts one letter's animation roughly every 0.1
 * s, and state 2 holds for 2 s. DisAppear then hides all letters, and the state returns to 0.
 */
using UnityEngine;

public class ZpGUIRaceOver : MonoBehaviour
{
    public GameObject[]  texts;
    private int          state;
    private float        startTime;
    private int          index;

    public string[] textures = new string[] { 
        "Raceover-R1", "Raceover-A", "Raceover-C", "Raceover-E1", "Raceover-O", "Raceover-V", "Raceover-E2", "Raceover-R2"
    };

    void Start()
    {
        state = 0;
        // Needs at least eight entries in texts, each with a UISprite, and Update also needs a
        // ZpGUIAlphaDownTextAni on each.
        texts[0].GetComponent<UISprite>().spriteName = textures[0];
        texts[1].GetComponent<UISprite>().spriteName = textures[1];
        texts[2].GetComponent<UISprite>().spriteName = textures[2];
        texts[3].GetComponent<UISprite>().spriteName = textures[3];
        texts[4].GetComponent<UISprite>().spriteName = textures[4];
        texts[5].GetComponent<UISprite>().spriteName = textures[5];
        texts[6].GetComponent<UISprite>().spriteName = textures[6];
        texts[7].GetComponent<UISprite>().spriteName = textures[7];
    }

    void Update()
    {
        if ( state == 1 ) {
            float AElapsed = Time.time - startTime;
            if (AElapsed > 0.1f) {
                startTime = Time.time;
                index++;
                // After letter index 7, the next tick switches to the hold; startTime was just
                // reset, so the 2 s hold counts from this tick.
                if (index > 7) {
                    state = 2;
                } else  {
                    ZpGUIAlphaDownTextAni ilMyPic = texts[index].GetComponent<ZpGUIAlphaDownTextAni>();
                    ilMyPic.StartAni();
                }
            }
        }
    
        if (state == 2) {
            float AElapsed = Time.time - startTime;
            if (AElapsed > 2f) {
                state = 0;
                DisAppear();
            }
        }
    }

    public void StartAni()
    {
        foreach (GameObject text in texts) {
            ZpGUIAlphaDownTextAni ilMyPic = text.GetComponent<ZpGUIAlphaDownTextAni>();
            ilMyPic.ReSet();
        }
        
        state = 1;
        // Starts at -1 because Update increments before use, so the first tick animates letter 0.
        index = -1;
        startTime = Time.time;
    }

    public void DisAppear()
    {
        foreach (GameObject text in texts) {
            ZpGUIAlphaDownTextAni ilMyPic = text.GetComponent<ZpGUIAlphaDownTextAni>();
            ilMyPic.DisAppear();
        }       
    }
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns pooled copies of vehicleObj at random intervals and plays each copy's clip once, until
/// the game state reaches FINISH.
/// </summary>
public class ZpVehicleObj : MonoBehaviour
{
    public GameObject vehicleObj; // 차량 오브젝트(프리팹의 차량)
    public GameObject startPos; // 차량 출발지의 위치

    Animation vehicleAni; // 차량 애니메이션
    float m_fAnimationLength; // 차량 애니메이션의 길이(게임 종료 시까지 얼마나 생성해야 하는지 계산하기 위해)

    public float m_RestartTimeMin;  // 차량 애니메이션 재시작 최소 시간
    public float m_RestartTimeMax;  // 차량 애니메이션 재시작 최대 시간

    List<GameObject> vehiclePool=new List<GameObject>();  // 차량을 미리 생성해 두고 비활성화 시켜 놓음  
    int m_iNumOfVehicle; // 차량의 생성 개수
    float m_fMaxInterval;

	// Use this for initialization
	void Start () {
        vehicleAni = vehicleObj.GetComponent<Animation>();
        m_fAnimationLength = vehicleAni.clip.length;
         
        // 차량 오브젝트(프리팹의 차량)와 차량 출발지의 위치를 일치
        vehicleObj.transform.position = startPos.transform.position;
        vehicleObj.transform.rotation = startPos.transform.rotation;

        float fMeanInterval = (m_RestartTimeMax + m_RestartTimeMin) * 0.5f; // (차량 animation 시작 시간의 최소, 최대 평균)
        // Pool size is the clip length divided by the mean restart gap, plus one. For example, a
        // 10s clip with gaps of 2–4s gives a mean of 3, so 10/3 = 3, plus 1 = 4 copies.
        m_iNumOfVehicle = (int)(m_fAnimationLength / fMeanInterval) + 1;

        for (int i = 0; i < m_iNumOfVehicle; i++)
        {
            // Copies are made after the alignment above, so each copy starts at startPos.
            GameObject newVehicle = Instantiate(vehicleObj) as GameObject;
            newVehicle.SetActive(false);

            vehiclePool.Add(newVehicle); // 차량 리스트에 추가
        }

        if (vehiclePool != null)
        {
            StartCoroutine(CreateVehicle());
        }
        m_fMaxInterval = m_RestartTimeMax - m_RestartTimeMin;
	}

    void Update()
    {
        foreach (GameObject item in vehiclePool)
        {
            // Runs every frame: a copy whose clip has ended is hidden, which frees it for reuse.
            if (item.GetComponent<Animation>().isPlaying == false)
            {
                item.SetActive(false);
            }
        }
    }

    IEnumerator CreateVehicle() {
        while (ZpGameGlobals.m_ScriptGM.GetGameState() < ZpGameMaster.GameState.ENDING)
        {      
            // The gap falls between m_RestartTimeMin and m_RestartTimeMax.
            float fTimeInterval = m_RestartTimeMin + Random.Range(0f, m_fMaxInterval);
            yield return new WaitForSeconds(fTimeInterval);

            // Checked again after the wait, so no vehicle starts if the race finished during it.
            if (ZpGameGlobals.m_ScriptGM.GetGameState() >= ZpGameMaster.GameState.ENDING)
                break;

            //애니메이션이 플레이 중이 아닌 한 개의 차량을 활성화 하고 애니메이션을 재생함
            foreach (GameObject vehicle in vehiclePool)
            {

                // This pass frees finished copies first, so the next pass can pick them up in the
                // same tick.
                if (vehicle.GetComponent<Animation>().isPlaying == false)
                {
                    vehicle.SetActive(false);
                }
            }
            foreach (GameObject vehicle in vehiclePool)
            {

                // At most one copy starts per tick. If every copy is still playing, this tick
                // spawns nothing.
                if (vehicle.activeSelf == false)
                {
                    vehicle.SetActive(true);
                    vehicle.GetComponent<Animation>().wrapMode = WrapMode.Once;
                    vehicle.GetComponent<Animation>().Play(vehicleAni.animation.clip.name);
                    break;
                }
            }
        }
    }

    IEnumerator DisableVehicle()
    {
        while (ZpGameGlobals.m_ScriptGM.GetGameState() < ZpGameMaster.GameState.ENDING)
        {
            yield return new WaitForFixedUpdate();

            if (ZpGameGlobals.m_ScriptGM.GetGameState() >= ZpGameMaster.GameState.ENDING)
                break;

            foreach (GameObject vehicle in vehiclePool)
            {
                if (vehicle.GetComponent<Animation>().isPlaying == false)
                {
                    vehicle.SetActive(false);
                }
            }
        }
    }
}

/*
 * Unity component that, on Start, puts each NMSSSV integer and floating wrapper through set, add
 * and sub in turn, then logs the value read back with get.
 */
using UnityEngine;
using NMSSSV;

public class NmssSvExamCode : MonoBehaviour
{
    void Start()
    {
        // None of these objects calls release(), so each handle is freed by its finalizer after
        // collection.
        NmssSvByte svByte = new NmssSvByte();
        svByte.set(10);
        svByte.add(5);
        svByte.sub(2);

        Debug.Log("resultByte : " + svByte.get());

        NmssSvShort svShort = new NmssSvShort();
        svShort.set(1000);
        svShort.add(500);
        svShort.sub(200);

        Debug.Log("resultShort : " + svShort.get());

        NmssSvInt svInt = new NmssSvInt();
        // The inputs stay in range: the int sequence peaks at 1,500,000,000, below the int maximum
        // of 2,147,483,647, and the long sequence peaks at 1.5e18.
        svInt.set(1000000000);
        svInt.add(500000000);
        svInt.sub(200000000);

        Debug.Log("resultInt : " + svInt.get());

        NmssSvLong svLong = new NmssSvLong();
        svLong.set((long)1000000000000000000);
        svLong.add((long)500000000000000000);
        svLong.sub((long)200000000000000000);

        Debug.Log("resultLong : " + svLong.get());

        NmssSvFloat svFloat = new NmssSvFloat();
        svFloat.set((float)10.1);
        svFloat.add((float)5.1);
        svFloat.sub((float)2.1);

        Debug.Log("resultFloat : " + svFloat.get());    
        
        NmssSvDouble svDouble = new NmssSvDouble();
        svDouble.set((double)10.1);
        svDouble.add((double)5.1);
        svDouble.sub((double)2.1);

        Debug.Log("resultDouble : " + svDouble.get());
    }

    // Update is called once per frame
    void Update()
    {
    }
}

/*
 * Decodes the server's guild lesson replies from m_GameSocket.m_RecvCache. OnMessage switches on
 * the sub code, lets the matching data class read its fields in wire order, then raises a
 * ReceiveState through ReceiveTest.LockMsgMethod; these are the states UISchoolLesson.ReceiveData
 * switches on. The data objects are created once in the constructor and overwritten by each
 * message, except buffs, which are queued. The constructor does not set m_GameSocket, so it must
 * be assigned before OnMessage runs.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SchoolLessonMessage {

    public GameSocket m_GameSocket;

    public SchoolLessonOpen schoolLessonOpen;
    public SchoolLessonTime schoolLessonTime;
    public SchoolLessonBuff schoolLessonBuff;
    /// <summary>
    /// Holds each buff message until UISchoolLesson.UpdateBuffEffect dequeues it, one per call, so
    /// buffs that arrive close together are all kept.
    /// </summary>
    public Queue<SchoolLessonBuff> schoolLessonBuffQueue;
    public SchoolLessonBox schoolLessonBox;
    public SchoolLessonJingxiang schoolLessonJingxiang;
    public SchoolLessonState schoolLessonState;

    public SchoolLessonMessage() {
        schoolLessonBuffQueue = new Queue<SchoolLessonBuff>();
        schoolLessonOpen = new SchoolLessonOpen();
        schoolLessonTime = new SchoolLessonTime();
        schoolLessonBox=new SchoolLessonBox();
        schoolLessonJingxiang=new SchoolLessonJingxiang();
        schoolLessonState = new SchoolLessonState();
    }

    public void OnMessage(int nSub) {
        Cache cache = m_GameSocket.m_RecvCache;
        Debug.Log("SchoolLessonMessage:" + nSub);
        // Sub codes with no case here, such as 1, are ignored and nothing is read from the cache.
        switch (nSub) {
            case 0:  //养心课开启
                schoolLessonOpen.result = cache.ReadByte();
                Debug.Log(" schoolLessonOpen.result" + schoolLessonOpen.result);
                break;
            case 2:
                schoolLessonTime.ReadInfo(cache);
                Debug.Log(" surtime" + schoolLessonTime.surTime);
                ReceiveTest.LockMsgMethod(ReceiveState.SchoolLessonSurTime);
                break;
            case 3:
                // A fresh object per message keeps entries already in the queue from being
                // overwritten; the schoolLessonBuff field only keeps the newest one.
                schoolLessonBuff = new SchoolLessonBuff();
                schoolLessonBuff.ReadInfo(cache);
                schoolLessonBuffQueue.Enqueue(schoolLessonBuff);
                ReceiveTest.LockMsgMethod(ReceiveState.SchoolLessonBuff);
                Debug.LogError("得到BUFF");
                break;
            case 4:
                schoolLessonBox.result = cache.ReadByte();
            	Debug.Log(" schoolLessonBox.result " + schoolLessonBox.result);
                // Only a result of 1 raises the state, which UISchoolLesson turns into a failure
                // tip. Any other value is stored without notice.
                if (schoolLessonBox.result == 1) {
                    ReceiveTest.LockMsgMethod(ReceiveState.SchoolLessonBox);
                }
                break;
            case 5:
                schoolLessonJingxiang.ReadInfo(cache);
                ReceiveTest.LockMsgMethod(ReceiveState.SchoolLessonImage);
                break;
            case 6:
                // This sub code carries no payload.
                ReceiveTest.LockMsgMethod(ReceiveState.SchoolLessonEnd);
                break;
            case 7:
                schoolLessonState.ReadInfo(cache);
                ReceiveTest.LockMsgMethod(ReceiveState.SchoolLessonState);
                break;

        }
    }

}

public class SchoolLessonOpen {
    public byte result;

    public void ReadInfo(Cache cache) {
        result = cache.ReadByte();
    }
}
public class SchoolLessonTime {
    public int surTime;

    public void ReadInfo(Cache cache) {
        surTime = cache.ReadInt();
    }
}
public class SchoolLessonBuff {
    public short playerLen;
    public int[] playerId;

    public void ReadInfo(Cache cache) {
        // The payload is a short count followed by that many ints. A count of 0 gives an empty
        // array, and a negative count makes the array allocation throw.
        playerLen = cache.ReadShort();
        Debug.Log("playerLen" + +playerLen);
        playerId = new int[playerLen];
        for (int i = 0; i < playerLen; i++) {
            playerId[i] = cache.ReadInt();
            Debug.Log("playerId" + i + ":" + playerId);
        }

    }

}
public class SchoolLessonBox {
    public byte result;
    public void ReadInfo(Cache cache) {
        result = cache.ReadByte();
    }

}
public class SchoolLessonJingxiang {
    public string name;
    public byte career;
    public int weaponId;
    public int clotheId;

    public void ReadInfo(Cache cache) {
        // The fields must be read in this order (string, byte, int, int) to match the message
        // layout.
        name = cache.ReadString();
        career = cache.ReadByte();
        weaponId = cache.ReadInt();
        clotheId = cache.ReadInt();
        Debug.Log("name:" + name + "career:" + career + "weaponId:" + weaponId + "clotheId:" + clotheId);
    }

    /// <summary>
    /// Fills fixed sample values and logs them without reading a cache.
    /// </summary>
    public void ReadTest() {
        this.name = "sdsdfsdf";
        this.career = 1;
        this.weaponId = 1002;
        this.clotheId = 1003;
        Debug.Log("name:" + name + "career:" + career + "weaponId:" + weaponId + "clotheId:" + clotheId);
    }
}
public class SchoolLessonState {
    public byte state;
    /// <summary>
    /// UISchoolLesson.SchoolLessonStateIcon runs SchoolLessonBegin_Event for 0 and
    /// HideSchoolLesson_Event for any other value.
    /// </summary>
    public void ReadInfo(Cache cache) {
        state = cache.ReadByte();
        Debug.LogWarning("state" + state);
    }
}

/*
 * Static helpers for scene and UI work: splitting an int into digits, looking up clothing models,
 * mapping world points into UI space, formatting seconds as a clock, working out list offsets,
 * setting layers on a hierarchy, and loading half-body textures. SetMainUI places the main
 * window's corner anchors to fit the screen's aspect ratio, then moves chosen panels out of view
 * according to a mode number. Several helpers read components from the MainScript anchor, and they
 * expect the named children and components to exist.
 */
using UnityEngine;
using System;

public static class StaticTool
{
    //把整数拆成每一位数字
    public static int[] GetIntGroud(int num)
    {
        // Reads each character of the decimal text as one digit, so 305 gives {3, 0, 5}. A
        // negative number throws, because the minus sign is converted as if it were a digit.
        int[] digits = new int[num.ToString().Length];
        int index = 0;
        string numStr = num.ToString();
        foreach (char one in numStr)
        {
            digits[index] = Convert.ToInt32(one.ToString());
            index++;
        }
        return digits;
    }

    public static string ChangeToModelName(int num)
    {
        // num is 1-based here: 1 to 4 pick one of these four clothing IDs. Any other value throws
        // IndexOutOfRangeException.
        int[] clothesIds = new int[] { 1002, 2002, 3002, 4002 };
        BaseClothesTemplate clothes = MainScript.GetDataBase.clothes[clothesIds[num - 1]];
        return clothes.m_model;
    }

    public static Vector3 WorldToUIPoint(Vector3 worldPoint)
    {
        // Screen z is the depth from the main camera. It is divided by 10000 (for example, 50
        // becomes 0.005) before the UI camera turns the point back into world space, so the result
        // sits that close in front of the UI camera.
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(worldPoint);
        screenPoint.z = screenPoint.z / 10000f;
        return UICamera.currentCamera.ScreenToWorldPoint(screenPoint);
    }

    public static double NowTimeToFloat()
    {
        // Day and month are both 01, so the parse gives the same date in day-first and month-first
        // cultures. DateTime.Now is local time, so the result includes the local UTC offset.
        DateTime startTime = DateTime.Parse("01/01/1970");
        TimeSpan span = DateTime.Now - startTime;
        double seconds = span.TotalSeconds;
        return seconds;
    }

    public static string SecondToTime(float totleSecond)
    {
        string timeStr = string.Empty;

        // Fractions are dropped by the int cast. 3725 seconds gives 1 h, 125 % 60... minutes
        // 125/60=2 and seconds 5, so "01:02:05". 125 seconds has no hours and gives "02:05".
        int hour = (int)totleSecond / 3600;
        string hourStr = hour >= 10 ? hour.ToString() : "0" + hour.ToString();

        int minute = (int)totleSecond % 3600 / 60;
        string minuteStr = minute >= 10 ? minute.ToString() : "0" + minute.ToString();

        int second = (int)totleSecond % 60;
        string secondStr = second >= 10 ? second.ToString() : "0" + second.ToString();

        if (hour > 0)
        {
            timeStr = string.Format("{0}:{1}:{2}", hourStr, minuteStr, secondStr);
        }
        else
        {
            timeStr = string.Format("{0}:{1}", minuteStr, secondStr);
        }

        return timeStr;
    }

    public static float ListOffset(float spriteWidth, float spacing, int count)
    {
        // This is half the distance between the first and last item centers when items are placed
        // width plus spacing apart. Width 80, spacing 20 and count 3 give 2 * (40 + 10) = 100. A
        // count of 1 gives 0.
        float offset = (count - 1) * (spriteWidth / 2f + spacing / 2f);
        return offset;
    }

    public static void SetLayerRecursively(GameObject go, int layer)
    {
        // Sets the root first, then each child depth-first, so every descendant ends up on the
        // same layer.
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Transform child = go.transform.GetChild(i);
            if (child == null)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, layer);
        }
    }

    public static UITexture SetHalfBody(UITexture uiTexture, string halfBodyName, bool black = false)
    {
        // Both named textures are loaded even when black is true, and then replaced by the
        // Unknown_h pair. A path that does not exist leaves the texture null. The mask goes into
        // the material's _MaskTex property.
        Texture mainTex = Resources.Load("Texture/HalfBody/" + halfBodyName) as Texture;
        Texture maskTex = Resources.Load("Texture/HalfBody/" + halfBodyName + "_mask") as Texture;
        if (black)
        {
            mainTex = Resources.Load("Texture/HalfBody/Unknown_h") as Texture;
            maskTex = Resources.Load("Texture/HalfBody/Unknown_h_mask") as Texture;
        }
        uiTexture.material.mainTexture = mainTex;
        uiTexture.material.SetTexture("_MaskTex", maskTex);
        return uiTexture;
    }

    public static string JobToHeadName(int job)
    {
        // Indexes the array directly, so job is 0-based here (0 to 3), unlike ChangeToModelName,
        // which takes 1 to 4. A job of 4 throws.
        string[] headNames = new string[] { "firearms_lb", "mage_lb", "warrior_lb", "ninja_lb" };
        return headNames[job];
    }

    //根据屏幕宽高比调整主界面布局
    public static void SetMainUI(int type)
    {
        // The design size is 960x640, a ratio of 1.5, and scale = 1.5 / aspect. At 4:3 (aspect
        // about 1.333, scale 1.125) the corners stay at x ±480 and y stretches to ±360. At 16:9
        // (scale 0.84375) y stays at ±320 and x widens to about ±568.9.
        GameObject mainWindow = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow;
        int designWidth = 960;
        int designHeight = 640;
        float aspect = (float)Screen.width / (float)Screen.height;
        float scale = 1.5f / aspect;

        // Each of these children must exist; a missing one makes the later localPosition
        // assignment throw NullReferenceException.
        Transform topLeft = mainWindow.transform.Find("M_TopLeft");
        Transform topRight = mainWindow.transform.Find("M_TopRight");
        Transform bottomLeft = mainWindow.transform.Find("M_BottomLeft");
        Transform bottomRight = mainWindow.transform.Find("M_BottomRight");
        Transform worldBoss = mainWindow.transform.Find("WorldBossTopRight");

        if (aspect < 1.5f)
        {
            topLeft.localPosition = new Vector3((float)(-designWidth / 2), designHeight / 2 * scale, 0f);
            topRight.localPosition = new Vector3((float)(designWidth / 2), designHeight / 2 * scale, 0f);
            bottomLeft.localPosition = new Vector3((float)(-designWidth / 2), -designHeight / 2 * scale, 0f);
            bottomRight.localPosition = new Vector3((float)(designWidth / 2), -designHeight / 2 * scale, 0f);
            mainWindow.transform.Find("M_TopLeft/MainPanel_QuestShow").localPosition = new Vector3(895.26f, -95.54f * scale, 0f);

            // The bottom-left tween runs from the new corner position to 100 units lower. That
            // drop is scaled by scale on narrow screens and left unscaled on wide ones.
            TweenPosition tween = bottomLeft.GetComponent<TweenPosition>();
            tween.from = new Vector3((float)(-designWidth / 2), -designHeight / 2 * scale, 0f);
            tween.to = new Vector3((float)(-designWidth / 2), -designHeight / 2 * scale - 100f * scale, 0f);

            worldBoss.localPosition = new Vector3(536f, 313f * scale, 0f);
        }
        else if (aspect >= 1.5f)
        {
            topLeft.localPosition = new Vector3(-designWidth / 2 / scale, (float)(designHeight / 2), 0f);
            topRight.localPosition = new Vector3(designWidth / 2 / scale, (float)(designHeight / 2), 0f);
            bottomLeft.localPosition = new Vector3(-designWidth / 2 / scale, (float)(-designHeight / 2), 0f);
            bottomRight.localPosition = new Vector3(designWidth / 2 / scale, (float)(-designHeight / 2), 0f);
            mainWindow.transform.Find("M_TopLeft/MainPanel_QuestShow").localPosition = new Vector3(895.26f / scale, -95.54f, 0f);

            TweenPosition tween = bottomLeft.GetComponent<TweenPosition>();
            tween.from = new Vector3(-designWidth / 2 / scale, (float)(-designHeight / 2), 0f);
            tween.to = new Vector3(-designWidth / 2 / scale, (float)(-designHeight / 2 - 100), 0f);

            worldBoss.localPosition = new Vector3(536f / scale, 313f, 0f);
        }

        // Middle is reset to the origin before the mode decides which panels to hide.
        mainWindow.transform.Find("Middle").localPosition = new Vector3(0f, 0f, 0f);

        // Panels are hidden by moving them to x 20000, not by deactivating them, so they stay
        // active.
        Vector3 hidePos = new Vector3(20000f, 0f, 0f);
        // Mode 1 keeps every panel in place and destroys the battle UI if there is one. Mode 2
        // moves all four corners, the quest panel and Middle away. Mode 3 moves only the top-right
        // corner and the quest panel. Any other value only applies the layout.
        if (type == 1)
        {
            BattleHandle battle = MainScript.GetAnchor.GetComponent<BattleHandle>();
            if (battle.m_gBattleUI != null)
            {
                LoadResources.DestoryObject(battle.m_gBattleUI);
            }
        }
        else if (type == 2)
        {
            mainWindow.transform.Find("M_TopRight").localPosition = hidePos;
            mainWindow.transform.Find("M_BottomLeft").localPosition = hidePos;
            mainWindow.transform.Find("M_BottomRight").localPosition = hidePos;
            mainWindow.transform.Find("M_TopLeft").localPosition = hidePos;
            mainWindow.transform.Find("M_TopLeft/MainPanel_QuestShow").localPosition = hidePos;
            mainWindow.transform.Find("Middle").localPosition = hidePos;
        }
        else if (type == 3)
        {
            mainWindow.transform.Find("M_TopRight").localPosition = hidePos;
            mainWindow.transform.Find("M_TopLeft/MainPanel_QuestShow").localPosition = hidePos;
        }
    }
}

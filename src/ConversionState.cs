/*
 * Static helpers for turning config strings into int arrays or reward groups, turning escaped line
 * breaks into real ones, masking blocked words, converting Unix seconds to local time, checking
 * the platform and mapping job numbers to names. The blocked-word list and its longest length are
 * static state, loaded from a text resource on the first call to GetValidWords and reused by every
 * later call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ConversionState
{
    private static Camera s_sceneCamera = null;
    private static float s_mapStartY = 6144f;
    /// <summary>
    /// Strips every square bracket, then splits on the full-width comma and converts each piece
    /// with Convert.ToInt32; "[1，2，3]" gives {1, 2, 3}. An empty result after stripping returns
    /// null, and a piece that is not a number throws FormatException, so an ASCII comma is not
    /// accepted as a separator.
    /// </summary>
    public static int[] StringToConIntGround(string n)
    {
        string tempN = n.Replace("[", string.Empty);
        string tempAll = tempN.Replace("]", string.Empty);
        if (tempAll.Length <= 0) return null;
        string[] tempStr = tempAll.Split(new char[] { '，' });
        
        int[] tempNumIDs = new int[tempStr.Length];

        for (int i = 0; i < tempStr.Length; i++)
        {
            tempNumIDs[i] = Convert.ToInt32(tempStr[i]);
        }
        return tempNumIDs;

    }

    /// <summary>
    /// Same parsing as StringToConIntGround, but strips curly braces instead of square brackets, so
    /// "{4，5}" gives {4, 5}.
    /// </summary>
    public static int[] StringToConIntGround2(string n)
    {
        string tempN = n.Replace("{", string.Empty);
        string tempAll = tempN.Replace("}", string.Empty);
        if (tempAll.Length <= 0) return null;
        string[] tempStr = tempAll.Split(new char[] { '，' });

        int[] tempNumIDs = new int[tempStr.Length];

        for (int i = 0; i < tempStr.Length; i++)
        {
            tempNumIDs[i] = Convert.ToInt32(tempStr[i]);
        }
        return tempNumIDs;

    }

    //多个奖励用[{,},{,}]表示
    public static string[] StringToStringList(string n)
    {
        // After the outer brackets go, each group is cut off at its closing brace, and one
        // separator character after it is skipped. For "[{1,2},{3,4}]" the text is "{1,2},{3,4}"
        // (11 chars): the brace is at 4, "{1,2}" is taken, and 11-4-2=5 chars remain from index 6.
        // Next pass takes "{3,4}", and 5-4-2=-1 ends the loop. The format needs exactly one
        // character between groups.
        string tempStr = n.Replace("[", string.Empty);
        string tempAll = tempStr.Replace("]", string.Empty);
        if (tempAll.Length <= 0) return null;

        List<string> tempStrList = new List<string>();
        while (true)
        {
            int tempIndex = tempAll.IndexOf("}");
            string tempOne = tempAll.Substring(0, tempIndex + 1);
            tempStrList.Add(tempOne);

            int tempResetLen = tempAll.Length - tempIndex - 2;
            if (tempResetLen <= 0) break;
            tempAll = tempAll.Substring(tempIndex + 2, tempResetLen);

        }

        return tempStrList.ToArray();

    }

    public static void setSceneCamera()
    {
        GameObject role = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine;
        if (role == null)
        {
            Debug.LogWarning("设置摄像机,myPlayer为空");
            return;
        }
    }

    public static void setSceneCamera(Vector3 pos, Vector3 targetPos, float time )
    {
    }

    //把\n符号，解译成换行符号
    public static string GetTextWithNewLine(string strText)
    {
        // Splitting on the backslash drops every backslash. A piece starting with n gets a real
        // newline in place of that n, and one starting with r gets a space. Any other piece is
        // appended unchanged. For the text a\nb the pieces are "a" and "nb", which gives "a", a
        // newline, then "b". The first piece is checked too, so text that starts with n or r is
        // changed even with no backslash before it.
        if (strText == null || strText.Length == 0) return string.Empty;

        string strT = strText;

        string strR = string.Empty;

        string[] strTS = strT.Split('\\');
        foreach (string one in strTS)
        {
            if (one.Length >= 1)
            {
                if (one[0] == 'n' || one[0] == 'r')
                {
                    if (one[0] == 'n')
                    {
                        strR += "\n" + one.Substring(1);
                    }
                    else if (one[0] == 'r')
                    {
                        strR += " " + one.Substring(1);
                    }

                    continue;
                }
            }
            strR += one;

        }
        return strR;
    }


    // 根据一段话，获取它的屏蔽文字，并处理成*
    private static List<string> s_badWordList = new List<string>();
    /// <summary>
    /// UTF-8 byte length of the longest blocked word. It is used as a character-length bound, and a
    /// byte count is never below the character count, so the bound covers every word.
    /// </summary>
    private static int s_wordMaxLen = 0;
    public static string GetValidWords(string str)
    {
        // The list is loaded once. The resource text is split on the ideographic comma and sorted
        // longest first, and then the seven shortest entries are dropped. After that the first
        // entry is the longest, which sets s_wordMaxLen.
        if (s_badWordList.Count == 0)
        {
            TextAsset textFile = (TextAsset)Resources.Load("badword", typeof(TextAsset));
            string badWordText = textFile.text;
            string[] badWords = badWordText.Split('、');
            s_badWordList.AddRange(badWords);
            s_badWordList.Sort(compStrLen);
            s_badWordList.RemoveRange(s_badWordList.Count - 7, 7);
            s_wordMaxLen = System.Text.Encoding.UTF8.GetByteCount(s_badWordList[0]);                      
        }

   

        // Every substring of length 1 up to the bound is collected. For "abc" with a bound of 3
        // that is a, b, c, ab, bc, abc, so the work grows with length times bound.
        List<string> word = new List<string>();
        int strLen = str.Length;
        for (int bigP = Math.Min(strLen, s_wordMaxLen), i = 0; i < bigP; ++i)
        {
            for (int j = 0; j + i < strLen; ++j)
            {

                string one = str.Substring(j, i + 1);
                word.Add(one);

            }
        }

        char[] c1 = str.ToCharArray();

        string ret = new string(c1);

        List<string> wordReplace = new List<string>();

        // Each candidate is checked with List.Contains, a linear scan of the whole blocked list.
        foreach (string one in word)
        {
            if (s_badWordList.Contains(one))
            {
                Debug.Log("有屏蔽字:" + one);
                wordReplace.Add(one);
            }
        }

        // Matches are replaced longest first, so a long blocked word is masked whole before a
        // shorter one inside it can break it up. Each one becomes as many asterisks as it has
        // characters, and every occurrence is replaced.
        wordReplace.Sort(compStrLen);

        foreach (string one in wordReplace)
        {
            string tempStr = string.Empty;

            for (int i = 0; i < one.Length; ++i)
            {
                tempStr += "*";
            }

            ret = ret.Replace(one, tempStr);
        }

        return ret;
    }

    /// <summary>
    /// s2 is compared against s1, so sorting with this orders strings from most UTF-8 bytes to
    /// fewest.
    /// </summary>
    private static int compStrLen(string s1, string s2)
    {
        int s1Len = System.Text.Encoding.UTF8.GetByteCount(s1);
        int s2Len = System.Text.Encoding.UTF8.GetByteCount(s2);

        return s2Len.CompareTo(s1Len);
    }

    /// <summary>
    /// Adds the seconds to the Unix epoch and converts the result with
    /// TimeZone.CurrentTimeZone.ToLocalTime.
    /// </summary>
    public static DateTime FROM_UNIXTIME(long timeStamp)
    {
        DateTime UnixBaseTime = new DateTime(1970, 1, 1);
        DateTime dt = UnixBaseTime.AddSeconds(timeStamp);
        dt = TimeZone.CurrentTimeZone.ToLocalTime(dt);
        return dt;
    }

    /// <summary>
    /// Returns true for iPhone and Android, and also for the macOS editor and macOS player.
    /// </summary>
    public static bool IsMobilePlatform()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer
            || Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.OSXPlayer
            || Application.platform == RuntimePlatform.Android)
        {
            return true;
        }

        return false;
        
    }

    public static bool IsIOSPlatform()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Job numbers 1 to 4 map to the four names below. Any other number gives an empty string.
    /// </summary>
    public static string GetRoleJob(int job)
    {
        string jobName=string.Empty;

        switch (job)
        { 
            case 1 :
                jobName="枪械师";
                break;
            case 2 :
                jobName="法师";
                break;
            case 3:
                jobName="战士";
                break;
            case 4:
                jobName="忍者";
                break;
            default :
                break;
        }

        return jobName;
    }

    /// <summary>
    /// Takes the NGUI bounds of the widget and its children and multiplies their x size by the
    /// widget's own localScale.x. A null widget gives 0.
    /// </summary>
    public static float WidgetWidth(Transform widget)
    {
        float add=0;

        if(widget==null)
        {
            return add;
        }

        add=NGUIMath.CalculateRelativeWidgetBounds(widget).size.x*widget.localScale.x;

        return add;
    }
}

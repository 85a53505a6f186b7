/*
 * Holds fixed RGB colors and wraps text in NGUI color tags of the form [rrggbb]text[-], either
 * with a given color or through one wrapper per named color. Refine levels are also mapped to one
 * of these colors.
 */
using UnityEngine;

public class GameColor
{
    /*
     * 
     * 白 (225, 255, 255)
     * 绿 (50, 180, 50)
     * 蓝 (0, 223, 255)
     * 紫 (251, 149, 255)
     * 橙 (243, 152, 0)
     * 
     */

    public static Color32 BTN_YELLOW = new Color32(224, 190, 97, 255);
    public static Color32 BTN_GRAY = new Color32(135, 107, 70, 255);
    public static Color32 BTN_DARK = new Color32(150, 150, 150, 255);

    /// <summary>
    /// These are static fields, not constants, so assigning one changes the color for every later
    /// caller.
    /// </summary>
    public static Color32 WHITE = new Color32(225, 255, 255, 255);
    public static Color32 YELLOW = new Color32(255,230,0, 255);
    public static Color32 RED = new Color32(255, 50, 50, 255);
    public static Color32 GREEN = new Color32(50, 180, 50, 255);
    public static Color32 BLUE = new Color32(0, 223, 255, 255);
    public static Color32 PURPLE = new Color32(251, 149, 255, 255);
    public static Color32 ORGANE = new Color32(243, 152, 0, 255);

    public static string GetColorStr(string str, Color32 color)
    {
        // Empty text comes back without tags. Null text throws when Length is read.
        if (str.Length == 0)
        {
            return str;
        }
        // Packs r, g and b into one 24-bit number and writes it as lowercase hex. Alpha is
        // ignored. GREEN (50,180,50) is 0x32B432, which gives "[32b432]text[-]". BLUE (0,223,255)
        // gives "dfff", which is padded on the left to "00dfff".
        int colorInt = (color.r << 16) + (color.g << 8) + color.b;
        string colorStr = System.Convert.ToString(colorInt, 16);

        if (colorStr.Length != 6)
        {
            colorStr = colorStr.PadLeft(6, '0');
        }

        string colorStrAdd = "[" + colorStr.ToString() +"]" + str + "[-]";

       return colorStrAdd;
    }

    /// <summary>
    /// Levels 1 to 5 give white, green, blue, purple and orange, and levels 6 to 10 all give
    /// yellow. Any other level logs a warning and stays white.
    /// </summary>
    public static Color32 GetRefineColor(int refineLv)
    {
        Color32 colorValue = WHITE;

        switch (refineLv)
        {
            case 1:
                colorValue = WHITE;
                break;

            case 2:
                colorValue = GREEN;
                break;

            case 3:
             colorValue = BLUE;
             break;

            case 4:
             colorValue = PURPLE;
             break;

            case 5:
                colorValue = ORGANE;
                break;

            case 6:
                colorValue = YELLOW;
                break;
            case 7:
            case 8:
            case 9:
            case 10:
                colorValue = YELLOW;
                break;

            default:
                Debug.LogWarning("not this color:" + refineLv);
                break;

        }

        return colorValue;
    }

    public static string ColorStrBtnDark(string str)
    {
        return GetColorStr(str, GameColor.BTN_DARK);
    }

    public static string ColorStrBtnYellow(string str)
    {
        return GetColorStr(str, GameColor.BTN_YELLOW);
    }

    public static string ColorStrBtnGray(string str)
    {
        return GetColorStr(str, GameColor.BTN_GRAY);
    }

    public static string ColorStrWhite(string str)
    {
        return GetColorStr(str, GameColor.WHITE);
    }

    public static string ColorStrYellow(string str)
    {
        return GetColorStr(str, GameColor.YELLOW);
    }

    public static string ColorStrRed(string str)
    {
        return GetColorStr(str, GameColor.RED);
    }

    public static string ColorStrGreen(string str)
    {
        return GetColorStr(str, GameColor.GREEN);
    }


    public static string ColorStrBlue(string str)
    {
        return GetColorStr(str, GameColor.BLUE);
    }

    public static string ColorStrPurple(string str)
    {
        return GetColorStr(str, GameColor.PURPLE);
    }

    public static string ColorStrOrange(string str)
    {
        return GetColorStr(str, GameColor.ORGANE);
    }

}

/*
 * Static helpers for string and file work. They build the Android asset bundle path, split
 * delimited strings into int or float arrays, and join ints. They also fill '#' placeholders with
 * numbers, format scaled integers as decimals and append lines to a file.
 */
using UnityEngine;
using System;

public class SKUtils
{
    public SKUtils()
    {
    }

    public static string GetAssetsPath(string filePath)
    {
        return "jar:file://" + Application.dataPath + "!/assets/assetbundles/" + filePath;
    }

    /// <summary>
    /// Divides by scaleNum and writes the remainder as a fraction without trailing zeros. 1250 with
    /// scale 100 gives remainder 50, padded to 2 digits as "50", trimmed to "12.5"; 1205 gives
    /// "12.05". A scaleNum of 0 throws.
    /// </summary>
    public static string ConvertScaleNum(int num, int scaleNum)
    {
        string str = string.Empty;
        str += (num / scaleNum);
        int remainder = num % scaleNum;
        if (remainder != 0)
        {
            string ss = remainder.ToString().PadLeft((scaleNum - 1).ToString().Length, '0');
            int i = ss.Length - 1;
            // Strips trailing zeros; remainder is non-zero here, so at least one digit always survives.
            while (ss[i] == '0')
            {
                ss = ss.Remove(i);
                i--;
                if (i < 0)
                {
                    break;
                }
            }
            str = str + "." + ss;
        }
        return str;
    }

    public static int[] Explode(string separator, string str)
    {
        // Every character of separator splits, and an empty piece, as in "1,,2", makes int.Parse
        // throw.
        string[] res = str.Split(separator.ToCharArray());
        int[] ans = new int[res.Length];
        for (int i = 0; i < res.Length; ++i)
        {
            ans[i] = int.Parse(res[i]);
        }
        return ans;
    }
    public static float[] ExplodeFloat(string separator, string str)
    {
        string[] res = str.Split(separator.ToCharArray());
        float[] ans = new float[res.Length];
        for (int i = 0; i < res.Length; ++i)
        {
            // Invariant culture keeps '.' as the decimal point whatever the device locale.
            ans[i] = float.Parse(res[i], System.Globalization.CultureInfo.InvariantCulture);
        }
        return ans;
    }
    public static int[][] ExplodeEx(string sepH, string sepL, string str)
    {
        // Splits on the outer separator, then each piece on the inner one: ExplodeEx(";", ",",
        // "1,2;3") gives [[1,2],[3]].
        string[] arr = str.Split(sepH.ToCharArray());
        int[][] ans = new int[arr.Length][];
        for (int i = 0; i < arr.Length; ++i)
        {
            ans[i] = Explode(sepL, arr[i]);
        }
        return ans;
    }

    public static string Implode(string separator, int[] arr)
    {
        // Separator goes only between items; an empty array returns an empty string.
        string str = string.Empty;
        for (int i = 0; i < arr.Length; ++i)
        {
            if (i == arr.Length - 1)
            {
                str += arr[i];
            }
            else
            {
                str = str + arr[i] + separator;
            }
        }
        return str;
    }

    public static string StringCombine(string info, int[] data)
    {
        if (data.Length <= 0)
            return info;

        // Number i replaces the i-th '#': "a#b#c" with {1,2} gives "a1b2c". With {1} it gives
        // "a1b", because text after later '#'s is not appended; more numbers than '#'s throws.
        string[] prevArr = info.Split('#');
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(prevArr[0]);

        for (int i = 0; i < data.Length; i++)
        {
            sb.Append(data[i]).Append(prevArr[i + 1]);
        }
        return sb.ToString();
    }

    public static void WriteFile(string str, string fileName)
    {
        System.IO.FileStream fos;
        try
        {
            // Append mode creates the file if it is missing; any exception is only logged.
            fos = new System.IO.FileStream(fileName, System.IO.FileMode.Append);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fos);
            sw.WriteLine(str);
            sw.Flush();
            sw.Close();
            fos.Close();
        }
        catch
        {
            Debug.LogError("write File error");
        }
    }

    /// <summary>
    /// The body is empty, so calls have no effect.
    /// </summary>
    public static void DebugLog(string str)
    {
    }
}

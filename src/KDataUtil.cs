using System.Collections.Generic;

/// <summary>Decoders of packed server data.</summary>
public class KDataUtil
{
    /// <summary>Flag i = bit i of data; 32 entries.</summary>
    public static bool[] sDecodeIntData(int data)
    {
        bool[] flags = new bool[32];
        for (int i = 0; i < 32; i++)
        {
            flags[i] = (data & (1 << i)) != 0;
        }
        return flags;
    }

    /// <summary>"type,id,num;type,id,num" -> rows {type, id, num}; empty for null, "" or "-1".</summary>
    public static int[][] sParseAwardData(string award)
    {
        List<int[]> rows = new List<int[]>();
        if (string.IsNullOrEmpty(award) || award == "-1")
        {
            return rows.ToArray();
        }
        foreach (string part in award.Split(';'))
        {
            if (part.Trim() == "")
            {
                continue;
            }
            string[] f = part.Split(',');
            rows.Add(new int[] { int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2]) });
        }
        return rows.ToArray();
    }
}

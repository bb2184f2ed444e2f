using UnityEngine;

/// <summary>
/// Coin grids sprayed by kills: a cell holds an item code, 0 for none.
/// </summary>
public class BonusCoinPattern
{
    public int[,] GetRandom()
    {
        return Fill(Random.Range(0, 2) == 0 ? 16 : 12, 16);
    }

    public int[,] GetMinorBonus()
    {
        return Fill(8, 8);
    }

    static int[,] Fill(int ln, int col)
    {
        int[,] p = new int[ln, col];
        for (int i = 0; i < ln; i++)
        {
            for (int j = 0; j < col; j++)
            {
                p[i, j] = 1;
            }
        }
        return p;
    }

    // Code n is the n-th coin type (1 is COIN1).
    public static StageObjectType ConvertItemCode(int code)
    {
        return code == 0 ? StageObjectType.NONE : StageObjectType.COIN1 + (code - 1);
    }
}

/*
 * Loads the txt/wlw_exp text resource into a jagged grid of cells and serves lookups by row and
 * column or by id and header name. Start splits the text at each CR and then each line at commas,
 * so rows may differ in width, and every other method reads the grid built there.
 */
using UnityEngine;

public class LoadWLWData : MonoBehaviour
{
    string[][] Array;

    void Start()
    {
        TextAsset txt = Resources.Load("txt/wlw_exp", typeof(TextAsset)) as TextAsset;
        string[] line = txt.text.Split("\r"[0]);
        Array = new string[line.Length][];

        for (int i = 0; i < line.Length; i++)
        {
            Array[i] = line[i].Split(','); ;
        }
    }
    public string GetDataByRowAndCol(int nRow, int nCol)
    {
        // Out-of-range rows or columns return an empty string rather than throwing. The column
        // limit is checked against the row's own width, so a shorter row reads as empty too.
        if (Array.Length <= 0 || nRow >= Array.Length)
        {
            return string.Empty;
        }
        if (nCol >= Array[nRow].Length)
        {
            return string.Empty;
        }
        return Array[nRow][nCol];
    }
    /// <summary>
    /// Looks for a first cell equal to "\n" plus nId, which is how a row begins once CR LF text is
    /// split at CR; for nId 3 it matches "\n3". The column is then found by its name in row 0.
    /// </summary>
    public string GetDataByIdAndName(int nId, string strName)
    {
        if (Array.Length <= 0)
        {
            return string.Empty;
        }
        int nRowCount = Array.Length;
        int nColCount = Array[0].Length;
        //从第1行开始，我们直接选择的二行数据
        for (int i = 1; i < nRowCount; ++i)
        {
            string id = string.Format("\n{0}", nId);
            if (Array[i][0] == id)
            {
                for (int j = 0; j < nColCount; ++j)
                {
                    if (Array[0][j] == strName)
                    {
                        return Array[i][j];
                    }
                }
            }
        }
        return string.Empty;
    }
    public string GetName(int num)
    {
        return Array[num][0];
    }

    public int GetSize()
    {
        return Array.Length;
    }
}

/*
 * Loads the text asset txt/Shop from Resources at Start and splits it into a jagged table of rows
 * and comma-separated cells, with row 0 holding column names. Rows are split on '\r' only, so with
 * CRLF line endings every later row's first cell starts with '\n'; GetDataByIdAndName matches ids
 * with that prefix. The getters read the table, so they must not be called before Start has run.
 */
using UnityEngine;

public class LoadShopInfo : MonoBehaviour
{
    string[][] Array;

    private void Start()
    {
        TextAsset txt = Resources.Load("txt/Shop", typeof(TextAsset)) as TextAsset;
        string[] text = txt.text.Split('\r');
        Array = new string[text.Length][];
        for (int i = 0; i < text.Length; i++)
        {
            Array[i] = text[i].Split(',');
        }
    }

	/// <summary>
    /// 根据行列获取的数据
    /// </summary>
    /// <param name="nRow">行</param>
    /// <param name="nCol">列</param>
    public string GetDataByRowAndCol(int nRow, int nCol)
    {
        // Rows or columns past the end give an empty string; negative indices are not checked.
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
    /// 根据索引时的Id 和 列名称 获取数据
    /// </summary>
    /// <param name="nId">Id</param>
    /// <param name="strName">列名称</param>
    public string GetDataByIdAndName(int nId, string strName)
    {
        if (Array.Length <= 0)
        {
            return string.Empty;
        }
        int nRowMaxCount = Array.Length;
        // Column names are searched across the header row's width.
        int nColMaxCount = Array[0].Length;
        for (int i = 1; i < nRowMaxCount; i++)
        {
            // For example, nId 800035 is compared against the cell text "\n800035".
            string strId = string.Format("\n{0}", nId);
            if (Array[i][0] == strId)                          //假设每一行第一列保存的是Id
            {
                for (int k = 0; k < nColMaxCount; k++)
                {
                    if (Array[0][k] == strName)                //第一行保存的是列名称
                    {
                        return Array[i][k];
                    }
                }
            }
        }
        return string.Empty;
    }

    public string GetName(int num)
    {
        // Returns column 4 of the row with no bounds check, so a short row or a bad index throws.
        return Array[num][4];
    }

    public int GetSize()
    {
        return Array.Length;
    }
}

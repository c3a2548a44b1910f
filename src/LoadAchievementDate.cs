/*
 * Loads the text asset "txt/AchievementDate" from Resources in Start and splits it into rows on
 * '\r' and cells on ','; every getter reads that grid, so none may run before Start.
 */
using UnityEngine;

public class LoadAchievementDate : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        TextAsset asset = Resources.Load("txt/AchievementDate", typeof(TextAsset)) as TextAsset;
        // Rows are split on '\r' only, so with "\r\n" line endings each row after the first begins
        // with '\n', which is why GetDataByIdAndName matches ids with that prefix.
        string[] strArray = asset.text.Split('\r');

        Array = new string[strArray.Length][];
        for (int i = 0; i < strArray.Length; i++)
        {
            Array[i] = strArray[i].Split(',');
        }
    }

    string[][] Array;

    public string GetDataByRowAndCol(int nRow, int nCol)
    {
        if (Array.Length <= 0 || nRow >= Array.Length)
        {
            return string.Empty;
        }
        // The column limit is checked against the row's own width, so a shorter row reads as empty.
        if (nCol >= Array[nRow].Length)
        {
            return string.Empty;
        }
        return Array[nRow][nCol];
    }

    public string GetDataByIdAndName(int nId, string strName)
    {
        if (Array.Length <= 0)
        {
            return string.Empty;
        }

        int nRowCount = Array.Length;
        int nColCount = Array[0].Length;
        // Row 0 is the header, so the search starts at 1; for nId 5 a row matches when its first
        // cell is exactly "\n5", and the column is the one whose header equals strName.
        for (int i = 1; i < nRowCount; i++)
        {
            string strId = string.Format("\n{0}", nId);
            if (Array[i][0] == strId)
            {
                for (int j = 0; j < nColCount; j++)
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
        // Reads column 2 of row num by direct index, so num must be a valid row with at least
        // three cells.
        return Array[num][2];
    }

    /// <summary>
    /// The count includes the header row and any trailing row produced by a final '\r'.
    /// </summary>
    public int GetSize()
    {
        return Array.Length;
    }
}

using UnityEngine;

public class LoadMonsterNum : MonoBehaviour
{
    string[][] Array;

    private void Start()
    {
        TextAsset txt = Resources.Load("txt/MonsterNum", typeof(TextAsset)) as TextAsset;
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
        if (Array.Length <= 0 || nRow >= Array.Length)
        {
            return string.Empty;
        }
        if (nCol >= Array[0].Length)
        {
            return string.Empty;
        }
        return Array[nRow][nCol];
    }

    public int GetSize()
    {
        return Array.Length;
    }
}

using UnityEngine;

/// <summary>
/// 读表 : 把 Resources 下的 txt 表格按 '\r' 分行, 按 ',' 分列, 供 LoadTXT 按行列取值. 每个表格一个子类, 给出自己的路径
/// </summary>
public abstract class LoadTable : MonoBehaviour
{
    string[][] Array;

    //表格路径
    protected abstract string Path { get; }

    private void Start()
    {
        TextAsset txt = Resources.Load(Path, typeof(TextAsset)) as TextAsset;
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
        if (nCol >= Array[nRow].Length)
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

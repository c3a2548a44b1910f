/*
 * Holds static state for one scrollable list that any script can read: its panel, entry count,
 * selected index and offset.
 */
using UnityEngine;

public class Globe : MonoBehaviour {

    public static GameObject ListPanel;
    public static int list_count = 0;      //被链接到可滚动列表中的子列表的条目总数                      
    public static int list_currentIndex;  //此列表中当前选择的条目
    public static int list_offset = 0;     //指示当前列表中所选条目下索引（可针对列表时的索引偏离进行处理）
    public static string list_go_name;
    public Globe()
    {

    }

}

/*
 * Declares the network reachability states and the callback type that updates one list item, given
 * its Transform and index.
 */
using UnityEngine;



public enum NetWorkState
{
    UnReachable,
    Wifi,
    DataNetwork
}



/// <summary>
/// 更新列表的元素的委托
/// </summary>
/// <param name="item"></param>
/// <param name="index"></param>
public delegate void UpdateListItem(Transform item, int index);

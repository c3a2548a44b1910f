/*
 * Describes one gift pack: an id, a price string, and three item id and count pairs that
 * LibaoPanel grants; an item id of "-1" is skipped.
 */
using UnityEngine;

public struct LibaoData
{
    public string id;
    public string price;
    public string item1id;
    public int item1num;
    public string item2id;
    public int item2num;
    public string item3id;
    public int item3num;
}

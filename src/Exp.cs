/*
 * Pairs a level number with an experience amount in one value type.
 */
using UnityEngine;



/// <summary>经验数据</summary>
public struct Exp
{
    public int _Lv;
    public int _Exp;
}

/*
 * On Start, copies IsFightScene onto the Player instance's ISFightScene flag.
 */
using UnityEngine;

public class ISFightScene : MonoBehaviour
{
    public bool IsFightScene;
    void Start()
    {
        Player.GetInstance().ISFightScene = IsFightScene;
    }
}

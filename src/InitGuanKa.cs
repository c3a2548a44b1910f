/*
 * Builds the scrollable level map when the scene starts. For each level in the player's list it
 * picks one of three button prefabs and places it under gen at a descending vertical position. It
 * labels the button with the level ID and sets up its GuanKaButton with the id and a clickable
 * flag. Before that it shows the newcomer object when Xinshou is false. Afterwards it moves the
 * scrollbar according to the last unlocked level that is not yet cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitGuanKa : MonoBehaviour
{
    /// <summary>
    /// Prefab for an unlocked level whose tongguan flag is false; the index of such a level is
    /// remembered in now.
    /// </summary>
    public GameObject dangqian;
    /// <summary>
    /// Prefab for any unlocked level whose tongguan flag is true.
    /// </summary>
    public GameObject tongguan;
    /// <summary>
    /// Prefab for a level whose suo flag is false; its button is made unclickable.
    /// </summary>
    public GameObject suo;
    /// <summary>
    /// Parent of every button; prefabs are spawned at its world position and then placed in its
    /// local space.
    /// </summary>
    public GameObject gen;
    float positionY;
    /// <summary>
    /// Running y coordinate, starting at 5937, lowered by 80 for the first level and by 119.8 for
    /// each later one. For example, level 0 sits at 5857, level 1 at 5737.2 and level 98 at 5857 −
    /// 98 × 119.8 = −5883.4.
    /// </summary>
    float InfoY;

    public GameObject _object_xinshou;
    public Scrollbar bar;

    void Start()
    {
        Player player = Player.GetInstance();
        if (!player.Xinshou)
        {
            _object_xinshou.SetActive(true);
        }
        else
        {
            _object_xinshou.SetActive(false);
        }
        InfoY = 5937;
        int all = 0;
        // Index used for the scrollbar; stays 0 when no later level qualifies.
        int now = 0;
        // A fixed count of 99 is assumed, so player.guanka must hold at least 99 entries.
        for (int i = 0; i < 99; i++)
        {
            // The first level is always built as clickable; its suo flag is never checked.
            if (i == 0)
            {
                InfoY -= 80;
                if (player.guanka[i].tongguan)
                {
                    GameObject guankabtn = Instantiate(tongguan, gen.transform.position, gen.transform.rotation) as GameObject;

                    guankabtn.transform.SetParent(gen.transform);
                    guankabtn.transform.localScale = Vector3.one;
                    guankabtn.transform.localPosition = new Vector3(-20, InfoY, 0);
                    Transform child = guankabtn.transform.Find("GuankaNumber");
                    child.GetComponent<Text>().text = player.guanka[i].ID.ToString();

                    GuanKaButton script = guankabtn.GetComponent<GuanKaButton>();
                    script.SetOR(true);
                    script.SetID(player.guanka[i].ID);
                }
                else
                {
                    GameObject guankabtn = Instantiate(dangqian, gen.transform.position, gen.transform.rotation) as GameObject;

                    guankabtn.transform.SetParent(gen.transform);
                    guankabtn.transform.localScale = Vector3.one;
                    guankabtn.transform.localPosition = new Vector3(-20, InfoY, 0);
                    Transform child = guankabtn.transform.Find("GuankaNumber");
                    child.GetComponent<Text>().text = player.guanka[i].ID.ToString();

                    GuanKaButton script = guankabtn.GetComponent<GuanKaButton>();
                    script.SetOR(true);
                    script.SetID(player.guanka[i].ID);
                    now = i;
                }

            }
            else 
            {
                InfoY -= 119.8f;
                // Here suo being true means the level is open; only a false suo produces the
                // locked prefab.
                if (player.guanka[i].suo)
                {
                    if (player.guanka[i].tongguan)
                    {
                        GameObject guankabtn = Instantiate(tongguan, gen.transform.position, gen.transform.rotation) as GameObject;

                        guankabtn.transform.SetParent(gen.transform);
                        guankabtn.transform.localScale = Vector3.one;
                        guankabtn.transform.localPosition = new Vector3(-20, InfoY, 0);
                        Transform child = guankabtn.transform.Find("GuankaNumber");
                        child.GetComponent<Text>().text = player.guanka[i].ID.ToString();

                        GuanKaButton script = guankabtn.GetComponent<GuanKaButton>();
                        script.SetOR(true);
                        script.SetID(player.guanka[i].ID);
                    }
                    else
                    {
                        GameObject guankabtn = Instantiate(dangqian, gen.transform.position, gen.transform.rotation) as GameObject;

                        guankabtn.transform.SetParent(gen.transform);
                        guankabtn.transform.localScale = Vector3.one;
                        guankabtn.transform.localPosition = new Vector3(-20, InfoY, 0);
                        Transform child = guankabtn.transform.Find("GuankaNumber");
                        child.GetComponent<Text>().text = player.guanka[i].ID.ToString();

                        GuanKaButton script = guankabtn.GetComponent<GuanKaButton>();
                        script.SetOR(true);
                        script.SetID(player.guanka[i].ID);
                        // Later qualifying levels overwrite this, so the highest such index wins.
                        now = i;
                    }
                }
                else
                {
                    GameObject guankabtn = Instantiate(suo, gen.transform.position, gen.transform.rotation) as GameObject;

                    guankabtn.transform.SetParent(gen.transform);
                    guankabtn.transform.localScale = Vector3.one;
                    guankabtn.transform.localPosition = new Vector3(-20, InfoY, 0);
                    Transform child = guankabtn.transform.Find("GuankaNumber");
                    child.GetComponent<Text>().text = player.guanka[i].ID.ToString();

                    GuanKaButton script=guankabtn.GetComponent<GuanKaButton>();
                    // The locked button still gets its id but will ignore clicks.
                    script.SetOR(false);
                    script.SetID(player.guanka[i].ID);
                }
            }
        }
        // Maps now onto the scrollbar range as (98 − now) / 98, so now 0 gives 1, now 49 gives 0.5
        // and now 98 gives 0.
        bar.value = (98 - now) / (float)98;
    }
   
}

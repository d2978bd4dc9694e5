/*
 * Runs a repeating storm cycle: a warning countdown, then a storm phase that flags the "denemy"
 * object's dEnemy as damaging and spawns crystal shards at this object's position, then a reset
 * that makes each later storm longer. The three timers run one after another in a single Update
 * chain, so only one phase advances per frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class CrystalStormEvent : MonoBehaviour
{
    /// <summary>
    /// btimer counts finished storms (capped at 10), Timer is the warning countdown, timer the
    /// storm length, and htimer the delay until the next shard.
    /// </summary>
    public float btimer = 0, Timer = 180, timer = 10,htimer=0.5f;
    public GameObject CrystalShardPrefab, fbtext;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns a fixed 10 degrees per frame, so orbit speed follows frame rate.
        transform.RotateAround(Vector3.zero, Vector3.forward, 10f);
        if (Timer>0)
        {
            Timer -= Time.deltaTime;
            fbtext.GetComponent<Text>().text = "距黑水晶风暴来袭还有-" + (int)Timer+"s";
        }else if (timer>0)
        {
            timer -= Time.deltaTime;
            fbtext.GetComponent<Text>().text = "黑水晶风暴持续中-" + (int)timer + "s";
            GameObject.Find("denemy").GetComponent<dEnemy>().isDamaging = true;
            if (htimer>0)
            {
                htimer -= Time.deltaTime;
            }
            else
            {
                Instantiate(CrystalShardPrefab, transform.position, Quaternion.identity);
                // The first shard comes after 0.5 s and later ones every 0.8 s; htimer is not
                // reset between storms.
                htimer = 0.8f;

            }
        }
        else
        {
            Timer = 120;
            GameObject.Find("denemy").GetComponent<dEnemy>().isDamaging = false;
            btimer++;
            if (btimer > 10)
            {
                btimer = 10;
            }
            // After the first storm btimer is 1, so the next storm lasts 11 s; from the tenth
            // storm on it stays at 20 s.
            timer = 10 + btimer;
        }
        
    }
}

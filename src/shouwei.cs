/*
 * Fires guard projectiles that are paid for from the money counter, and runs three timed skills
 * from Update, each switched on by its public flag. _money holds the signed cost per shot. At -1
 * each shot costs 1, and the unlimited-fire skill sets it to 0 so shots are free. All three skills
 * share one Timer field, so two skills running at once would both count it down. The planet-power
 * skill also hands off to a separate shrinking step once it ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class shouwei : MonoBehaviour
{
    public Transform moneytext;
    [SerializeField]
    private GameObject BParticle;
    public List<GameObject> ProjectilePrefabs=new List<GameObject>();
    /// <summary>
    /// Signed cost added to Money on each shot; Fire requires Money to be at least its negation.
    /// </summary>
    public int _money = -1;
    public bool isTimer01;
    public bool isTimer02;
    public bool isTimer03;
    public GameObject Lane1Text;
    public GameObject Lane2Text;
    public GameObject Lane3Text;
    public GameObject SkillTimerText;
    public GameObject PlanetPowerEffect;
    public Transform PlanetTransform;
    /// <summary>
    /// Shared countdown for every skill, reset to 10 s each time a skill ends.
    /// </summary>
    private float Timer = 10f;
    /// <summary>
    /// isShrinking carries the planet back to normal size after planet power ends; isDiscReady
    /// makes the final-defense prefab spawn only once per activation.
    /// </summary>
    private bool isShrinking =false, isDiscReady = true;
    public GameObject FinalDefensePrefab;
    // Start is called before the first frame update
    void Start()
    {
        SkillTimerText.SetActive(false);
        PlanetPowerEffect.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // While unlimited fire is active, the lane labels and the cost stay at 0 each frame, and
        // both are restored to 1 and -1 when the 10 s run out.
        if (isTimer01)
        {
            Lane1Text.GetComponent<Text>().text = "0";
            Lane2Text.GetComponent<Text>().text = "0";
            Lane3Text.GetComponent<Text>().text = "0";
            _money = 0;
            Timer -= Time.deltaTime;
            SkillTimerText.SetActive(true);
            SkillTimerText.GetComponent<Text>().text = "无限火力-" + (int)Timer + "s";
            if (Timer<=0)
            {
                Lane1Text.GetComponent<Text>().text = "1";
                Lane2Text.GetComponent<Text>().text = "1";
                Lane3Text.GetComponent<Text>().text = "1";
                _money = -1;
                SkillTimerText.SetActive(false);
                Timer = 10f;
                isTimer01 = false;
            }
        }
        if (isTimer02)
        {

            // Growth adds 0.02 per frame, so scale y goes from 1 to 2.5 in about 75 frames, and
            // the countdown only starts after that.
            if (PlanetTransform.localScale.y < 2.5f)
            {
                PlanetTransform.localScale += (new Vector3(0, 0.02f, 0));
            }
            else
            {
                PlanetPowerEffect.SetActive(true);
                Timer -= Time.deltaTime;
                SkillTimerText.SetActive(true);
                SkillTimerText.GetComponent<Text>().text = "星球力量-" + (int)Timer + "s";
            }
            // This check runs even while the planet is still growing, so a Timer already lowered
            // by another skill can end planet power early.
            if (Timer <= 0)
            {
                PlanetPowerEffect.SetActive(false);
                SkillTimerText.SetActive(false);
                isShrinking = true;
                Timer = 10f;
                isTimer02 = false;
            }
        }
        if (isShrinking)
        {
            // Shrinks by 0.02 per frame until scale y is no longer above 1, then the next frame
            // clears the flag.
            if (PlanetTransform.localScale.y > 1f)
            {
                PlanetTransform.localScale -=( new Vector3(0, 0.02f, 0));
            }
            else if (PlanetTransform.localScale.y <= 1.05f)
            {
                isShrinking = false;
            }
        }
        if (isTimer03)
        {
            if (isDiscReady) {
                // The disc spawns at the object tagged "XQ", which must exist when the skill
                // starts.
                Instantiate(FinalDefensePrefab, GameObject.FindGameObjectWithTag("XQ").transform.position, Quaternion.identity);
                isDiscReady = false;
            }
            Timer -= Time.deltaTime;
            SkillTimerText.SetActive(true);
            SkillTimerText.GetComponent<Text>().text = "最终防御-" + (int)Timer + "s";
            if (Timer <= 0)
            {
                SkillTimerText.SetActive(false);
                isDiscReady=true;
                Timer = 10f;
                isTimer03 = false;
            }
        }
    }
    public void Fire(int guardIndex) {
        // Indices 0 to 2 choose the matching projectile prefab. For example, with Money 0 and
        // _money -1 the check 0 >= 1 fails and the failure sound plays, while during unlimited
        // fire 0 >= 0 passes and Money does not change.
        if (guardIndex==0&& GameObject.FindGameObjectWithTag("money").GetComponent<money>().Money >= -_money) {
            GameObject.FindGameObjectWithTag("money").GetComponent<money>().Money += _money;
            Instantiate(ProjectilePrefabs[0], transform.position, Quaternion.identity);
            Instantiate(BParticle, transform.position, Quaternion.identity);
            GameObject.FindGameObjectWithTag("Music").GetComponent<Musicmanage>().Play(4);
        } else if (guardIndex==1&& GameObject.FindGameObjectWithTag("money").GetComponent<money>().Money >= -_money)
        {
            GameObject.FindGameObjectWithTag("money").GetComponent<money>().Money += _money;
            Instantiate(ProjectilePrefabs[1], transform.position, Quaternion.identity);
            Instantiate(BParticle, transform.position, Quaternion.identity);
            GameObject.FindGameObjectWithTag("Music").GetComponent<Musicmanage>().Play(4);
        }
        else if (guardIndex == 2 && GameObject.FindGameObjectWithTag("money").GetComponent<money>().Money >= -_money)
        {
            GameObject.FindGameObjectWithTag("money").GetComponent<money>().Money += _money;
            Instantiate(ProjectilePrefabs[2], transform.position, Quaternion.identity);
            Instantiate(BParticle, transform.position, Quaternion.identity);
            GameObject.FindGameObjectWithTag("Music").GetComponent<Musicmanage>().Play(4);
        }
        else
        {
            GameObject.FindGameObjectWithTag("Music").GetComponent<Musicmanage>().Play(3);
        }
    }
}

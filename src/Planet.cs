/*
 * Tracks planet health, score and destruction. TakeDamage queues amounts instead of applying them,
 * and Update drains the queue one point per frame, which animates the health bar. Positive entries
 * lower health and negative entries raise it. When health reaches zero, the death effects fire
 * once and the object is disabled a second later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Planet : MonoBehaviour
{
    public float Health;
    public Transform hptext,HealthBarFill;
    public Transform ScoreText;
    private int score = 0;
    [SerializeField]
    private AudioSource boom;
    [SerializeField]
    private AudioSource hit;
    [SerializeField]
    private GameObject DestroyParticle;
    [SerializeField]
    private GameObject DdParticle;
    /// <summary>
    /// Pending health changes, applied in order from the front by Update.
    /// </summary>
    public List<float> damages = new List<float>();

    /// <summary>
    /// Keeps the death effects from repeating on later frames while health stays at or below zero.
    /// </summary>
    bool isDestroyed = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward * -2);
        HealthBarFill.GetComponent<Image>().fillAmount = Health / 100f;
        if (damages.Count > 0)
        {
            if (damages[0] > 0)
            {
                // For example, TakeDamage(3) costs one health point on each of three frames, and
                // the emptied entry is removed on the fourth frame.
                Health--;
                damages[0]--;
            }
            else if (damages[0] < 0)
            {
                Health++;
                damages[0]++;
            }
            else
            {
                damages.RemoveAt(0);
            }
        }
        if (Health > 0)
        {
            // The clamp to 100 only runs while health is positive, so healing entries cannot push
            // the value shown above 100%.
            if (Health > 100)
            {
                Health = 100;
            }
            hptext.GetComponent<Text>().text = Health + "%";
        }
        else
        {
            hptext.GetComponent<Text>().text="0%";
        }
        if (Health <= 0 && !isDestroyed)
        {
            GameObject.FindGameObjectWithTag("Music").GetComponent<Musicmanage>().Stop(1);
            boom.Play();
            // The one-second delay lets the explosion sound and particles start before d hides the
            // planet.
            Invoke("d", 1f);
            Instantiate(DestroyParticle, transform.position, Quaternion.identity);
            isDestroyed = true;
        }
    }
    public void TakeDamage(float Damage) {
        // Hits after death are ignored, so no new entries, particles or sounds are added.
        if (Health <= 0) {
            return;
        }
        damages.Add(Damage);
        Instantiate(DdParticle, transform.position, Quaternion.identity);
        hit.Play();
    }
    public void AddScore(int points) {

        score += points;
        ScoreText.GetComponent<Text>().text = score + "";
        // The running total is pushed to the GameManage on the main camera so that it holds the
        // same score.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().Score = score;
    }
        void d()
    {
        gameObject.SetActive(false);
    }
}

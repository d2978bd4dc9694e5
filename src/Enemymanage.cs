/*
 * Moves a spawner sideways, wrapping at plus or minus HorizontalBound, and drops enemies from the
 * Enemies list on a frame-driven countdown. Timers scheduled in Start toggle the second and third
 * enemy types, flip the drift direction and periodically spawn Enemies[3] and Enemies[4], so the
 * list needs at least five entries. The spawner destroys itself once no object tagged XQ exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemymanage : MonoBehaviour {
    public List<GameObject> Enemies = new List<GameObject>();
    public float Speed;
    public float HorizontalBound;
    private float driftStep;

    [SerializeField] private float _time = 0.01f;

    private bool isSpawningSecond;
    private bool isSpawningThird;

    public float Timer;
    public float timr;

    // Use this for initialization
    void Start() {
        // is_02 first toggles at 60 s and then every 12 s, so type two is on from 60 to 72 s, off
        // from 72 to 84 s and so on; is_03 toggles from 120 s every 20 s, and sd rerolls the drift
        // every 1.5 s.
        InvokeRepeating("is_02", 60, 12);
        InvokeRepeating("is_03", 120, 20);
        InvokeRepeating("sd", 0, 1.5f);
        InvokeRepeating("boss01", 120, 60);
        InvokeRepeating("xb", 60, 40);
    }

    // Update is called once per frame
    void Update() {
        if (transform.position.x < -HorizontalBound) {
            transform.position = new Vector3(HorizontalBound, transform.position.y);
        }
        else if (transform.position.x > HorizontalBound) {
            transform.position = new Vector3(-HorizontalBound, transform.position.y);
        }

        // These bounds force the drift back, keeping Speed swinging roughly between 3 and 5 while
        // sd picks random directions in between.
        if (Speed <= 3) {
            driftStep = 0.01f;
        }else if(Speed >= 5) {
            driftStep = -0.01f;
        }

        Speed += driftStep;
        // _time grows by 0.000001 per frame, reaching 0.03 from 0.01 after about 20000 frames,
        // then drops back to 0.02.
        _time += 0.000001f;
        if (_time >= 0.03f) {
            _time = 0.02f;
        }

        // The countdown runs per frame, not per second: with Timer 1 and _time 0.01, a spawn
        // happens about every 100 frames.
        timr -= _time;
        if (timr <= 0) {
            SpawnEnemies();
            timr = Timer;
        }
        transform.position = new Vector3(transform.position.x + Speed * 0.03f, transform.position.y, transform.position.z);

        if(GameObject.FindGameObjectWithTag("XQ") == null) {
            Destroy(this.gameObject);
        }
    }
    void SpawnEnemies() {
        Instantiate(Enemies[0], transform.position, transform.rotation);
        if (isSpawningSecond == true) {
            // The y offset takes the sign of the spawner's y, placing extra enemies further from y
            // = 0.
            if (this.gameObject.transform.position.y > 0) {
                Instantiate(Enemies[1], transform.position + new Vector3(2, 5, 0), transform.rotation);
            }  else {
                Instantiate(Enemies[1], transform.position + new Vector3(2, -5, 0), transform.rotation);
            }
        }
        if(isSpawningThird == true) {
            if (this.gameObject.transform.position.y > 0) {
                Instantiate(Enemies[2], transform.position + new Vector3(-3, 10, 0), transform.rotation);
            }else {
                Instantiate(Enemies[2], transform.position + new Vector3(-3, -10, 0), transform.rotation);
            }
        }
    }

    void sd() {
        float[] steps = { -0.01f, 0.01f };
        driftStep = steps[Random.Range(0, 2)];
    }

    void is_02() {
        if(isSpawningSecond == true) {
            isSpawningSecond = false;
        }else {
            isSpawningSecond = true;
        }
    }

    void is_03() {
        if (isSpawningThird == true) {
            isSpawningThird = false;
        } else {
            isSpawningThird = true;
        }
    }

    void boss01() {
        Instantiate(Enemies[3], transform.position, transform.rotation);
    }

    void xb() {
        Instantiate(Enemies[4], transform.position, transform.rotation);
    }
}

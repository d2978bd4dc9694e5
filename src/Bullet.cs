/*
 * Steers a projectile radially from the world origin each frame and, on hitting an Enemy, applies
 * damage and spawns a hit effect.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public int damage = 10;
    public float speed = -4;

    [SerializeField] private GameObject BParticle;
    private float angle;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Example: at (1,0) the angle becomes 90, and translating by the negative default speed
        // along the rotated up axis moves the bullet toward +x, away from the origin.
        angle = Mathf.Rad2Deg * Mathf.Atan(transform.position.y / transform.position.x);

        if (transform.position.x < 0) {
            angle = angle - 90;
        }
        else {
             angle = angle + 90;
        }

        transform.localEulerAngles = new Vector3(0, 0, angle);
        transform.Translate(Vector3.up * speed * Time.deltaTime);

        Destroy(this.gameObject, 1.5f);
    }
    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Enemy") {
            col.GetComponent<enemy>().TakeDamage(damage);
            Instantiate(BParticle, transform.position, Quaternion.identity);


            // Only bullets with damage 20 are removed on a hit; any other bullet keeps flying
            // through.
            if(damage == 20) {
                Destroy(this.gameObject);
            }
        }
    }
}

/*
 * Repeats a turret shot while the pointer is held on this UI element: each time delay seconds
 * pass, Update fires the shouwei chosen by ButtonIndex, and releasing or leaving the element stops
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RepeatPressEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

    private bool isDown = false;

    private float lastIsDownTime;
    public int ButtonIndex;

    public float delay = 0.1f;

    void Update() {
        if (isDown && Time.time - lastIsDownTime > delay) {
            if (ButtonIndex == 0) {
               GameObject.Find("xq").transform.Find("s1").GetComponent<shouwei>().Fire(0);
            } else if(ButtonIndex == 1) {
                GameObject.Find("xq").transform.Find("s2").GetComponent<shouwei>().Fire(1);
            }else if(ButtonIndex == 2) {
                GameObject.Find("xq").transform.Find("s3").GetComponent<shouwei>().Fire(2);
            }else {
                // Indexes other than 0 to 2 do nothing and leave the clock unchanged.
                return;
            }
            lastIsDownTime = Time.time;
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        isDown = true;

        // Starting the clock here means the first shot comes after delay rather than on press;
        // with delay 0.1, holding for 0.35 s fires about three times.
        lastIsDownTime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData) {
        isDown = false;
    }

    public void OnPointerExit(PointerEventData eventData) {
        isDown = false;
    }

}

using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {
    private Color Color;
    // The alpha being faded to: 0 from opaque, 1 from transparent.
    private float target;

    public float speed = 1;

    void Start () {
        // Caches a copy of the colour; alpha changes live in this copy.
        Color = GetComponent<Image> ().color;

    }

    // Update is called once per frame
    void Update () {
        // Alpha runs from 0 to 1, so the image fades out and back in, 1 / speed seconds each way.
        if (Color.a == 1) {
            target = 0;
        }
        if (Color.a == 0) {
            target = 1;

        }
        Color.a = Mathf.MoveTowards (Color.a, target, Time.deltaTime * speed);
        // Writes the cached colour back every frame.
        GetComponent<Image> ().color = Color;
    }

}

using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {
    private Color Color;

    public float speed = 1;

    void Start () {
        // Caches a copy of the colour; alpha changes live in this copy.
        Color = GetComponent<Image> ().color;

    }

    // Update is called once per frame
    void Update () {
        if (Color.a == 255) {
            Color.a = Mathf.Lerp (255, 0, Time.deltaTime * speed);
        }
        if (Color.a == 0) {
            Color.a = Mathf.Lerp (0, 255, Time.deltaTime * speed);

        }
        // Writes the cached colour back every frame.
        GetComponent<Image> ().color = Color;
    }

}

/*
 * Moves the object each frame around an ellipse in its parent's space with radii width and height,
 * starting at the left-most point and advancing speedBall radians per second.
 */
using UnityEngine;

public class BallR : MonoBehaviour {

        public float speedBall = 5f;
        public float width = 200f;
        public float height = 200f;
        float counter;


    public void SetballParameters(float w, float h, float s)
    {
        width = w;
        height = h;
        speedBall = s;
    }

    // Update is called once per frame
    void Update()
    {
        counter += Time.deltaTime * speedBall;

        float x = Mathf.Cos(counter) * width;
        float y = Mathf.Sin(counter) * height;
        float z = 0f;
        transform.localPosition = new Vector3(-x, y, z);
    }
}

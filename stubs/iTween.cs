// Stand-in for the outside tween package iTween, which cannot be had here: only RotateBy, which
// turns an object by amount x 360 degrees, spread evenly over the given time.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 degreesPerSecond;
    float timeLeft;

    public static void RotateBy(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.degreesPerSecond = amount * 360f / time;
        tween.timeLeft = time;
    }

    void Update()
    {
        float step = Time.deltaTime < timeLeft ? Time.deltaTime : timeLeft;
        Vector3 turn = degreesPerSecond * step;
        transform.Rotate(turn.x, turn.y, turn.z);
        timeLeft -= step;
        if (timeLeft <= 0)
        {
            Destroy(this);
        }
    }
}

/*
 * Moves the object around a closed loop of four patrol points, 0 to 1 to 2 to 3 and back to 0,
 * turning its Rigidbody2D to face each target, and never reacts to the player.
 */
using UnityEngine;

public class TestMove : MonoBehaviour
{
    public Transform[] points; //array pentru punctele de patrule
    private float speed = 5f;
    private Rigidbody2D rb; //obtinem componenta rigidbody
    /// <summary>
    /// Index of the current target; starts at 0. points needs at least four entries, and any value
    /// outside 0–3 makes MoveToPoint do nothing.
    /// </summary>
    int destPoint;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        MoveToPoint();
    }

    void MoveToPoint()
    {
        // Each branch moves straight toward its point at speed units per second by setting the
        // transform directly, then switches target once within 1 unit, before the point is reached
        // exactly.
        if (destPoint == 0)
        {
            transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speed * Time.deltaTime);
            rb.rotation = CalculateAngle(points[destPoint]);
            if (Vector2.Distance(transform.position, points[destPoint].position) < 1)
                destPoint = 1;
        }
        else if (destPoint == 1)
        {
            transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speed * Time.deltaTime);
            rb.rotation = CalculateAngle(points[destPoint]);
            if (Vector2.Distance(transform.position, points[destPoint].position) < 1)
                destPoint = 2;
        }
        else if (destPoint == 2)
        {
            transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speed * Time.deltaTime);
            rb.rotation = CalculateAngle(points[destPoint]);
            if (Vector2.Distance(transform.position, points[destPoint].position) < 1)
                destPoint = 3;
        }
        else if (destPoint == 3)
        {
            transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speed * Time.deltaTime);
            rb.rotation = CalculateAngle(points[destPoint]);
            if (Vector2.Distance(transform.position, points[destPoint].position) < 1)
                destPoint = 0;
        }
    }

    float CalculateAngle(Transform point)
    {
        Vector2 lookDir = point.position - transform.position;
        // Atan2 gives the angle from the +x axis; subtracting 90 makes the object's up side face
        // the target, so a point straight above gives 90 - 90 = 0.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;
        return angle;
    }
}

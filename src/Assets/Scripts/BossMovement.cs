/*
 * Moves a boss through an ordered list of patrol points and turns its Rigidbody2D to face the
 * current target. It stops patrolling once the referenced player's health drops to zero. Update
 * checks that health each frame, and PatrolArea walks the target index downward, wrapping from 0
 * back to the last point.
 */
using UnityEngine;

public class BossMovement : MonoBehaviour
{
    private float speedPatrol = 12f;
    private Rigidbody2D rb; //obtinem componenta rigidbody
    public Transform[] points; //array pentru punctele de patrule
    private int destPoint;
    public PlayerHealth playerHealth;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // The patrol starts at the last point and counts down; with four points the order is 3, 2,
        // 1, 0, then 3 again.
        destPoint = points.Length - 1;
    }

    // Update is called once per frame
    void Update()
    {
        // At zero or negative health PatrolArea is skipped, so the boss stays where it is.
        if (playerHealth.health <= 0)
        {
            transform.position = transform.position;
        }
        else
        {
            PatrolArea();
        }
    }

    void PatrolArea()
    {
        switch (destPoint)
        {
            case 0:
                transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speedPatrol * Time.deltaTime);
                rb.rotation = CalculateAngle(points[destPoint]);
                // Being within 1 unit counts as arrival; at index 0 the target wraps to the last
                // point instead of going negative.
                if (Vector2.Distance(transform.position, points[destPoint].position) < 1)
                    destPoint = points.Length - 1;
                break;
            case 1:
                transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speedPatrol * Time.deltaTime);
                rb.rotation = CalculateAngle(points[destPoint]);
                if (Vector2.Distance(transform.position, points[destPoint].position) < 1)
                    destPoint--;
                break;
            case 2:
                transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speedPatrol * Time.deltaTime);
                rb.rotation = CalculateAngle(points[destPoint]);
                if (Vector2.Distance(transform.position, points[destPoint].position) < 1)
                    destPoint--;
                break;
            case 3:
                transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speedPatrol * Time.deltaTime);
                rb.rotation = CalculateAngle(points[destPoint]);
                if (Vector2.Distance(transform.position, points[destPoint].position) < 1)
                    destPoint--;
                break;
            default:
                break;
        }
    }

    float CalculateAngle(Transform point)
    {
        Vector2 lookDir = point.position - transform.position;
        // Atan2 measures from the +x axis, so subtracting 90 aims the sprite's up direction; a
        // point straight above gives 90 - 90 = 0.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;
        return angle;
    }
}

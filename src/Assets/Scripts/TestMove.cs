using UnityEngine;

public class TestMove : MonoBehaviour
{
    public Transform[] points; //array pentru punctele de patrule
    private float speed = 5f;
    private Rigidbody2D rb; //obtinem componenta rigidbody
    int distance;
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
        if (distance == 0)
        {
            transform.position = Vector3.MoveTowards(transform.position, points[distance].position, speed * Time.deltaTime);
            rb.rotation = CalculateAngle(points[distance]);
            if (Vector2.Distance(transform.position, points[distance].position) < 1)
                distance = 1;
        }
        else if (distance == 1)
        {
            transform.position = Vector3.MoveTowards(transform.position, points[distance].position, speed * Time.deltaTime);
            rb.rotation = CalculateAngle(points[distance]);
            if (Vector2.Distance(transform.position, points[distance].position) < 1)
                distance = 2;
        }
        else if (distance == 2)
        {
            transform.position = Vector3.MoveTowards(transform.position, points[distance].position, speed * Time.deltaTime);
            rb.rotation = CalculateAngle(points[distance]);
            if (Vector2.Distance(transform.position, points[distance].position) < 1)
                distance = 3;
        }
        else if (distance == 3)
        {
            transform.position = Vector3.MoveTowards(transform.position, points[distance].position, speed * Time.deltaTime);
            rb.rotation = CalculateAngle(points[distance]);
            if (Vector2.Distance(transform.position, points[distance].position) < 1)
                distance = 0;
        }
    }

    float CalculateAngle(Transform point)
    {
        Vector2 lookDir = point.position - transform.position;
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;
        return angle;
    }
}

using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public Transform player;
    public int destPoint, howFarPlayer;
    private float speedPatrol = 5f, speedFollow = 2f;
    private Rigidbody2D rb; //obtinem componenta rigidbody
    private Vector2 movement;
    public Transform[] points; //array pentru punctele de patrule
    public bool playerEnter = false;
    public PlayerHealth playerHealth;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        destPoint = points.Length - 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (playerHealth.health <= 0)
        {
            playerEnter = false;
            transform.position = transform.position;
        }
        else
        {
            //Verificam daca player-ul e in raza inamicului
            if (playerEnter == false)
            {
                PatrolArea(); //in caz nu, inamicul doar patruleaza

                //in caz da vom obtine directiile pentru spre player
                if (Vector3.Distance(transform.position, player.position) < howFarPlayer)
                {
                    playerEnter = true;
                    return;
                }
            }
            else //in caz ca player-ul e in raza, inamicul se indreapta spre player
            {
                Vector2 lookDir = player.position - transform.position; //vedem in partea player-ului
                float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f; //Trigonometrie pentru a indrepta spre player
                rb.rotation = angle;
                lookDir.Normalize();
                movement = lookDir;
            }
        }
    }

    //aici se actioneaza miscarea player-ului si inamicului, functie care ne ajuta
    void FixedUpdate()
    {
        if(playerEnter)
             rb.MovePosition(rb.position + movement * speedFollow * Time.deltaTime);
    }

    void PatrolArea()
    {
        switch (destPoint)
        {
            case 0:
                transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speedPatrol * Time.deltaTime);
                rb.rotation = CalculateAngle(points[destPoint]);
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
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;
        return angle;
    }
}

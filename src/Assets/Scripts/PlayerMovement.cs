using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 5f; //Variabila pentru viteza player-ului
    private Vector2 movement;
    public Rigidbody2D rb; //obtinem componenta rigidbody
    public GameObject player; //obtinem player-ul

    // Update is called once per frame
    void Update()
    {
        //Asta ne ajuta sa detectam apasarile speciale
        movement.x = Input.GetAxisRaw("Horizontal");
        movement.y = Input.GetAxisRaw("Vertical");

        //Pentru ca Player-ul sa se rotesca in functie de apasare
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            //apasare dreapta sus
            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                player.transform.eulerAngles = new Vector3(0, 0, -45);
            }
            else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) //apasare stanga sus
            {
                player.transform.eulerAngles = new Vector3(0, 0, 45);
            }
            else //apasare sus
            {
                player.transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
        else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            //apasare dreapta jos
            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                player.transform.eulerAngles = new Vector3(0, 0, -135); //apasare dreapta jos
            }
            else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))//apasare stanga jos
            {
                player.transform.eulerAngles = new Vector3(0, 0, 135);
            }
            else //apasare jos
            {
                player.transform.eulerAngles = new Vector3(0, 0, 180);
            }
        }
        else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) //apasare stanga
        {
            player.transform.eulerAngles = new Vector3(0, 0, 90);
        }
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) // apasare dreapta
        {
            player.transform.eulerAngles = new Vector3(0, 0, -90);
        }
    }

    //aici se actioneaza miscarea player-ului si inamicului, functie care ne ajuta
    void FixedUpdate()
    {
        rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
    }
}

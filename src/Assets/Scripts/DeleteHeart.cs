using UnityEngine;

public class DeleteHeart : MonoBehaviour
{
    public GameObject[] hearts;
    int count = 0;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Destroy(hearts[count]);
            count++;
        }
    }
}

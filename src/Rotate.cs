using UnityEngine;

public class Rotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins 50 degrees per second about Y, scaled by timeScale so it stops while paused.
        transform.Rotate(new Vector3(0, 5, 0) * Time.deltaTime * 10);

    }
}

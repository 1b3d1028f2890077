using UnityEngine;

public class cameraController : MonoBehaviour
{
    public GameObject personaje;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float posicionHorizontal = personaje.transform.position.x;
        float posicionVertical = personaje.transform.position.y;

        // Keeps the camera's own z so it stays in front of the 2D scene.
        transform.position = new Vector3(posicionHorizontal, posicionVertical, transform.position.z);
    }
}

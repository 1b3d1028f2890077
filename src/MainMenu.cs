using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void EmpezarJuego()
    {
        // Loads the scene right after this one in the build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void CerrarJuego()
    {
        // Quit has no effect in the editor, so the log line is the only sign there.
        Application.Quit();
        Debug.Log("Salir");
    }

    public void Volver()
    {
        // Goes back two scenes in the build order, so this menu must sit at least two places after
        // index 0.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 2);
    }
}

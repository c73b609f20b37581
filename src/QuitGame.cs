using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitGame : MonoBehaviour
{
    // Start is called before the first frame update

    void Start()
    {
        
    }


    // Exit game funciton
    public void ExitGame()
    {
      
        // This has no effect when playing inside the Unity Editor.
        Application.Quit();
    }
}

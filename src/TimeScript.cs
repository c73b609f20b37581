using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class TimeScript : MonoBehaviour
{
    public float elapsedTime;
    public float min;
    public float sec;
    public TextMeshProUGUI timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    // Every frame the time is updated after the game has started
    void Update()
    {
        // This keeps counting from when the object is enabled. Nothing in this script stops it.
        elapsedTime += Time.deltaTime;
        min = Mathf.Floor(elapsedTime / 60);
        // For example, 125.7 seconds gives min 2 and sec 5, shown as "02:05".
        sec = Mathf.Floor(elapsedTime % 60);
        timer.text = string.Format("{0:00}:{1:00}", min, sec);
    }
}

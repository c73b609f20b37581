using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

//Player movement, the player is rotated when a key is pressed on a keyboard. 

public class PlayerMovement : MonoBehaviour
{
    public GameObject timerGO;
    // Player movement
    [SerializeField] private float playerSpeed = 10f;
    [SerializeField] private float verticalInput;
    [SerializeField] private float rotationSpeed = 3f;
    [SerializeField] private float rotationTime = 1f;
    // Wall raycast
    [SerializeField] private float interactionDistance;
    [SerializeField] private bool wall;
    private bool _static = true;
    private bool _turning;
    RaycastHit hit;
    Ray ray;


    public GameObject walls;
    public TextMeshProUGUI winText;
    public TextMeshProUGUI timer;
    public Animator animator;


    void Update()
    {
        // A new coroutine starts every frame. wincheck runs the controls straight away because it
        // does not yield first.
        StartCoroutine(wincheck());
    }

    //Rotates the player once
    IEnumerator RotatePlayer(Quaternion targetRotation)
    {
        if (_turning) yield break;
        _turning = true;
        while (this.transform.rotation != targetRotation)
        {
            float elapsedTime = 0;
            Quaternion startingRotation = transform.rotation;
            while (elapsedTime < rotationTime)
            {
                // The Slerp factor is elapsedTime, which grows by deltaTime * rotationSpeed. With
                // rotationSpeed 3 and rotationTime 1, a turn takes about a third of a second.
                transform.rotation = Quaternion.Slerp(startingRotation, targetRotation, elapsedTime);
                elapsedTime += Time.deltaTime * rotationSpeed;
                yield return null;
            }
            // Snapping to the exact target makes the outer loop's inequality test end.
            transform.rotation = targetRotation;
        }
        _turning = false;
        yield return null;
    }

    // Raycast check if the player can move forward in the world
    bool InteractWithWall()
    {
        ray = new Ray(transform.position, transform.forward);

        // Only colliders tagged "Wall" within interactionDistance block movement. Other hits let
        // the player walk on.
        if (Physics.Raycast(ray, out hit, interactionDistance) && hit.collider.CompareTag("Wall"))
        {
            return true;
        }
        return false;
    }

    // When the player wins the maze, the game will end and congratulate the player
    IEnumerator wincheck()
    {
        // The player wins once they are more than 3 units past the walls' z position.
        if (transform.position.z >= walls.transform.position.z+3f)
        {

            animator.SetBool("Static_b", true);
            // The timer text is read before its object is hidden, so the time shown is the finish
            // time.
            string time = timer.text;
            timerGO.SetActive(false);
            winText.text = "You Completed in " + time;
            enabled = false;
            yield return new WaitForSeconds(5);
            SceneManager.LoadSceneAsync(0);
        }
        else
        {
            PlayerControls();
        }
    }
    // Controls which decides if the player can move, is static or where the player is facing.
    void PlayerControls()
    {

        verticalInput = Input.GetAxis("Vertical");

        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            wall = InteractWithWall();
            if (wall)
            {
                _static = true;
            }
            else
            {
                // Translate works in local space, so the player moves in the direction they face.
                transform.Translate(Vector3.forward * Time.deltaTime * playerSpeed);
                _static = false;

            }
            animator.SetBool("Static_b", _static);


        }
        // If player pressed 'S' or "down arrow", the player will rotate 180 degrees
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            // Multiplying on the right turns the player about their own up axis, relative to where
            // they face now.
            Quaternion targetRotation = transform.rotation * Quaternion.Euler(0f, 180f, 0f);
            StartCoroutine(RotatePlayer(targetRotation));

        }
        // If player pressed 'A' or left arow, the player will rotate -90 degrees
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Quaternion targetRotation = transform.rotation * Quaternion.Euler(0f, -90f, 0f);
            StartCoroutine(RotatePlayer(targetRotation));

        }
        // If player pressed 'D' or right arrow, the player will rotate 90 degrees
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            Quaternion targetRotation = transform.rotation * Quaternion.Euler(0f, 90f, 0f);
            StartCoroutine(RotatePlayer(targetRotation));

        }

        // animator booleon
        animator.SetBool("Static_b", _static);
        // Standing still is the default each frame unless a forward move clears it.
        _static = true;
        animator.SetFloat("Speed_f", verticalInput);
    }

}

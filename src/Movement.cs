/*
 * Drives the player each frame. Update reads axis input unless the minigame panel is open, sets
 * sprite sorting and animator flags, and handles keys for clearing saved data, loading build index
 * 0 and switching masks. FixedUpdate then applies the resulting velocity. The chosen mask is
 * stored in PlayerPrefs under currentMask, and the inventoryMasks component on the same object is
 * refreshed to show it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Movement : MonoBehaviour
{
    SpriteRenderer sr;
    Rigidbody2D rb;
    Animator anim;

    public float moveSpeed = 5f;
    Vector2 moveInput;

    [SerializeField] private GameObject miniGamePanel;
    private inventoryMasks inventoryMask;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        inventoryMask = GetComponent<inventoryMasks>();
        // Refreshing once at start makes masks already saved in PlayerPrefs visible straight away.
        inventoryMask.updateMasks();

    }

    void Update()
    {
        if (!miniGamePanel.activeSelf)
        {
            // WASD Input
            moveInput.x = Input.GetAxisRaw("Horizontal");
            moveInput.y = Input.GetAxisRaw("Vertical");
            // Normalizing keeps diagonal speed equal to straight speed; raw input (1,1) becomes
            // about (0.707,0.707).
            moveInput = moveInput.normalized;
            // Lower sprites draw on top: at y = -2.5 the order is 250, and at y = 1 it is -100.
            sr.sortingOrder = Mathf.RoundToInt(-transform.position.y * 100);
        }
        else {
            // Zeroing input stops the body in FixedUpdate and gives the idle animation while the
            // panel is open.
            moveInput = Vector2.zero;
        }

        // Animations
        UpdateAnimations();

        // Inventory
        if (Input.GetKeyDown(KeyCode.Backspace) && !miniGamePanel.activeSelf)
        {
            // Clears every PlayerPrefs key, including collected item flags and currentMask.
            PlayerPrefs.DeleteAll();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }


        if (!miniGamePanel.activeSelf) HandleMaskInput();

    }

    void UpdateAnimations()
    {
        bool isMoving = moveInput.magnitude > 0;

        anim.SetBool("isIdle", !isMoving);

        // Reset movement flags
        anim.SetBool("upMove", false);
        anim.SetBool("downMove", false);
        anim.SetBool("leftMove", false);
        anim.SetBool("rightMove", false);

        // Exactly one direction flag is set; ties such as an exact diagonal favour vertical,
        // giving up or down.
        if (isMoving)
        {
            // Vertical priority
            if (Mathf.Abs(moveInput.y) >= Mathf.Abs(moveInput.x))
            {
                if (moveInput.y > 0) anim.SetBool("upMove", true);
                else anim.SetBool("downMove", true);
            }
            else // Horizontal priority
            {
                if (moveInput.x > 0) anim.SetBool("rightMove", true);
                else anim.SetBool("leftMove", true);
            }
        }
    }

    void HandleMaskInput()
    {
        bool maskChanged = false;

        // Key 1 always selects guestMask; keys 2 to 4 switch only when that mask's PlayerPrefs
        // flag is 1.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            PlayerPrefs.SetString("currentMask", "guestMask");
            maskChanged = true;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2) && PlayerPrefs.GetInt("chefMask") == 1)
        {
            PlayerPrefs.SetString("currentMask", "chefMask");
            maskChanged = true;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3) && PlayerPrefs.GetInt("securityMask") == 1)
        {
            PlayerPrefs.SetString("currentMask", "securityMask");
            maskChanged = true;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4) && PlayerPrefs.GetInt("vipMask") == 1)
        {
            PlayerPrefs.SetString("currentMask", "vipMask");
            maskChanged = true;
        }

        // APPLY CHANGE
        if (maskChanged)
        {
            inventoryMask.updateMasks();
        }
    }


    void FixedUpdate()
    {
        rb.linearVelocity = moveInput * moveSpeed;
    }
}

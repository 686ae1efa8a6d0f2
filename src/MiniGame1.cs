using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Any complete entry ends the game. A match saves the item and reveals nextDigit, while a mismatch
/// only closes the panel.
/// </summary>
public class MiniGame1 : MonoBehaviour
{
    [Header("UI")]
    public InputField inputField;

    [Header("Game Settings")]
    public string correctCode;
   

    [SerializeField] private GameObject nextDigit;
    [SerializeField] private saveItem itemSaver;
    void OnEnable()
    {
        inputField.text = "";                     // clear previous input
        inputField.characterLimit = correctCode.Length; // only allow correct number of digits
        inputField.ActivateInputField();          // focus so player can type
    }

    void Update()
    {
        // Auto-check when player has typed enough digits
        if (inputField.text.Length == correctCode.Length)
        {
            // characterLimit stops the text from growing past this length. Win or Lose disables
            // the object, which stops Update, so each entry is checked once.
            CheckInput();
        }
    }

    void CheckInput()
    {
        if (inputField.text == correctCode)
        {
            Win();
        }
        else
        {
            Lose();
        }
    }

    void Win()
    {
        Debug.Log("Minigame WON");

        itemSaver.storeItem();
        nextDigit.SetActive(true);
        gameObject.SetActive(false);
    }

    void Lose()
    {
        Debug.Log("Minigame LOST");

        // Close minigame if they got it wrong
        gameObject.SetActive(false);
    }
}

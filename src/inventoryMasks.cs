/*
 * Shows the inventory image of each mask whose PlayerPrefs flag is 1; other scripts call
 * updateMasks after saving a flag.
 */
using UnityEngine;




public class inventoryMasks : MonoBehaviour
{
    [SerializeField] private GameObject chefMaskImage;
    [SerializeField] private GameObject securityMaskImage;
    [SerializeField] private GameObject vipMaskImage;


    public void updateMasks()
    {

        // Images are only switched on, never off, so cleared flags leave shown images active.
        if (PlayerPrefs.GetInt("chefMask") == 1)
        {
            chefMaskImage.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("securityMask") == 1)
        {
            securityMaskImage.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("vipMask") == 1)
        {
            vipMaskImage.gameObject.SetActive(true);
        }
    }
}

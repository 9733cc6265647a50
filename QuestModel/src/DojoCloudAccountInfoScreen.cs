/*
 * Fills the account panel with the logged-in user's institution id and username, then shows it.
 * When no one is logged in, both fields stay empty.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class DojoCloudAccountInfoScreen : MonoBehaviour
{
    [Header("GUI")]
    public Text institutionId = null;
    public Text username = null;

    public void Show()
    {
        // Both fields are cleared first, so a previous user's values don't linger after logout.
        institutionId.text = username.text = string.Empty;

        if(GetDojoCloudService().IsLoggedIn())
        {
            institutionId.text = GetDojoCloudService().GetUser().GetInstitutionId();
            username.text = GetDojoCloudService().GetUser().GetUsername();
        }

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    protected DojoCloudService GetDojoCloudService()
    {
        return AlvaLor.Singleton<ServiceContainer>.instance.GetDojoCloudService();
    }
}

/*
 * Manual credential entry. The log-in button is enabled only while all three fields meet their
 * minimum lengths. Pressing it sends the raw field texts to onAuthDataEntered.
 */
using UnityEngine;
using UnityEngine.UI;

public class DojoCloudAuthWithDataScreen : AbstractDojoAuthScreen
{
    [Header("GUI")]
    public InputField institutionIdField = null;
    public InputField usernameField = null;
    public InputField passwordField = null;
    public Button logInButton = null;

    private void Awake()
    {
        // The new value passed in is ignored; every edit revalidates all three fields together.
        institutionIdField.onValueChanged.AddListener((string dummy) => OnAuthDataFieldChanged());
        usernameField.onValueChanged.AddListener((string dummy) => OnAuthDataFieldChanged());
        passwordField.onValueChanged.AddListener((string dummy) => OnAuthDataFieldChanged());

        logInButton.onClick.AddListener(() => OnLoginRequest());
    }

    public override void Show()
    {
        base.Show();

        institutionIdField.text = string.Empty;
        usernameField.text = string.Empty;
        passwordField.text = string.Empty;

        // Forced off after clearing, so the button starts disabled until the user types valid
        // data.
        logInButton.interactable = false;
    }

    protected void OnAuthDataFieldChanged()
    {
        bool isValid = true;

        // Rules: the institution id needs at least 1 character, and the username and password at
        // least 4 each. For example, the username "abc" keeps the button disabled.
        if(institutionIdField.text.Length < 1)
        {
            isValid = false;
        }

        if(usernameField.text.Length < 4)
        {
            isValid = false;
        }

        if(passwordField.text.Length < 4)
        {
            isValid = false;
        }

        logInButton.interactable = isValid;
    }

    protected void OnLoginRequest()
    {
        string institutionId = institutionIdField.text;
        string username = usernameField.text;
        string password = passwordField.text;

        // The texts are passed untrimmed, and this screen doesn't hide itself; what happens next
        // is up to the listener.
        onAuthDataEntered.Invoke( 
            new DojoCloudService.DojoAuthData(institutionId, username, password)    
        );
    }

}

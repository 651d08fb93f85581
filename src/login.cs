/*
 * Checks the login form locally, hands non-empty credentials to web.This.Login as a coroutine, and
 * toggles password masking.
 */
using UnityEngine;
using UnityEngine.UI;

public class login : MonoBehaviour
{
    public InputField UsernameInput, PasswordIput;
    public Button LoginButton;
    public int Val;
    public Text Error;

    public void loginNow()
    {
        if (UsernameInput.text != string.Empty && PasswordIput.text != string.Empty)
        {
            StartCoroutine(web.This.Login(UsernameInput.text, PasswordIput.text));
            // The error label is cleared right after the request starts, before any reply.
            Error.text = string.Empty;
        }
        else
        {
            Error.text = "Please input your email and password";
        }
    }

    /// <summary>
    /// Val 1 unmasks the password in LogShowpass; any other value masks it.
    /// </summary>
    public void Passsu(int val)
    {
        Val = val;
    }

    //Switch from hide password to type of text
    public void LogShowpass()
    {
        if (Val == 1)
        {
            PasswordIput.contentType = InputField.ContentType.Standard;
            PasswordIput.ForceLabelUpdate();
        }
        else
        {
            PasswordIput.contentType = InputField.ContentType.Password;
            PasswordIput.ForceLabelUpdate();
        }
    }
}

/*
 * Posts a login form to LoginURL from a coroutine and, once the reply arrives, turns its status
 * number into the login screen's error text or swaps that screen for the signed-in view. Awake
 * stores the component in the static This, which stays null until then.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class web : MonoBehaviour
{
    public static web This;

    public string LoginURL; //Login API

    private void Awake()
    {
        This = this;
    }

    public IEnumerator Login(string username, string password)
    {
        WWWForm form = new WWWForm();

        form.AddField("loginUser", username);
        form.AddField("loginPass", password);

        using (UnityWebRequest www = UnityWebRequest.Post(LoginURL, form))
        {
            yield return www.SendWebRequest();

            Debug.Log(www.downloadHandler.text);

            int webnumber = int.TryParse(www.downloadHandler.text, out int parsed) ? parsed : 1; //No number (no answer): Error

            // Codes 101 and 102 show the same text, and any number other than 0, 1, 101 and 102
            // changes nothing on screen.
            if (webnumber == 102 || webnumber == 101)
            {
                main.instance.login.Error.text = "Invalid Username or password";
            }
            else if (webnumber == 1) //Error
            {
                main.instance.login.Error.text = "Error Failed Please Try again";
            }
            else if (webnumber == 0) //Success
            {
                main.instance.login.gameObject.SetActive(false); //Closeview
                main.instance.SuccessfullyIn.SetActive(true); //Openview
            }
        }
    }
}

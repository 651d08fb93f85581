using UnityEngine;

public class main : MonoBehaviour
{
    public static main instance;
    public web web;
    public login login;
    public GameObject UserProfile, SuccessfullyIn, showdata, showjoin, showprofile;

    // Start is called before the first frame update
    void Start()
    {
        // Set in Start, so anything reading instance in Awake sees null.
        instance = this;
        web = GetComponent<web>();
    }
}

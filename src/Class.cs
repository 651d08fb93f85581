using UnityEngine;
using UnityEngine.UI;

public class Class : MonoBehaviour
{
    public int slot; //Class number, names the save files of its students
    public string yr_Sec; //Year and section of the class
    public Text label; //Class name on the class list

    //Load class info, activated only if it has data
    public void LoadClass()
    {
        label.text = yr_Sec;
        // An empty yr_Sec hides the entry; the label is set either way.
        gameObject.SetActive(yr_Sec != string.Empty);
    }

    //WHEN CLICK
    public void ViewClass()
    {
        Manager.This.Activeclass = slot; //Get active class
        Manager.This.yr_Sec = yr_Sec;
        Manager.This.ActiveClassScript = this; //Get active class script

        foreach (var item in Manager.This.studentList)
        {
            item.studentData(); //Show students of this class
        }

        Manager.This.ClassView.SetActive(false); //Closeview
        Manager.This.StudentView.SetActive(true); //Openview
    }
}

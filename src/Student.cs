using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;

public class Student : MonoBehaviour
{
    public Student next; //To manage students to MoveToAnotherView

    public Text Sname; //Student Name input
    public Text Classname; //Get Data from the class that the student has enrolled
    public int hasData;
    public int slot; //For Identify student for their pocision to the list
    public int Pnum; //there data counts for PRESENT
    public int Anum; //their data counts for ABSENT
    public string db; //Database for store
    public string Status; //Attendance status returned by the backend
    public string StatusURL = "a";

    public GameObject presentbtn;
    public GameObject absentbtn;
    public GameObject from; //From view Example: Studentview
    public GameObject to; //To view Example: StudentInfo

    public void _trigger() //Function to trigger going to another view
    {
        to.SetActive(true);
    }

    public void _refresh() //Function to refresh the students info
    {
        hasData = 0;
        Sname.text = string.Empty;
    }

    /// <summary>
    /// Reads Manager.This, so Manager must already have run Awake. The attendance buttons stay
    /// hidden until a class is started.
    /// </summary>
    private void Awake()
    {
        from = Manager.This.StudentView; //StudentView will set to Default
        to = Manager.This.StudentInfo; //StudentInfo will set to Default
        presentbtn.SetActive(false);
        absentbtn.SetActive(false);
        // The Inspector value is always replaced here.
        StatusURL = "https://records.example/unitybackend/attendance.php";
        load();
    }

    /// <summary>
    /// Walks the next chain and activates the first inactive student. If every student is active,
    /// nothing changes. Recursion depth is at most the chain length.
    /// </summary>
    public void _checkOther()
    {
        if (next) //Trigger next active only if there is active student 
        {
            if (next.gameObject.activeSelf == false)
                next.gameObject.SetActive(true);
            else
                next._checkOther(); //Recurring function to manage to travers otther students
        }
    }

    public void studentData() //Function to check if the slot has data
    {
        db = Manager.This.Activeclass.ToString() + "_" + slot.ToString() + ".txt";
        // If the tag is missing, hasData keeps its current value. refresh sets it to 0 before a
        // cleared slot is checked.
        if (ES2.Exists(db + "?tag=data"))
        {
            hasData = ES2.Load<int>(db + "?tag=data");
        }
        if (hasData == 1)
        {
            using (ES2Reader read = ES2Reader.Create(db))
            {
                Sname.text = read.Read<string>("name");
            }
            load();
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        // Set for hidden slots too.
        Classname.text = Manager.This.yr_Sec;
    }

    //WHEN CLICK
    public void ViewStudent()
    {
        db = Manager.This.Activeclass.ToString() + "_" + slot.ToString() + ".txt";
        Manager.This.resetProfile(); //Reset Input Fields
        Manager.This.ActiveStudentScript = this; //Get active student script
        Manager.This.ActiveStudent = slot; //get slot for to identify student in their slot
        if (ES2.Exists(db))
        {
            Manager.This.Load(); //Load student data if exist
        }
        _trigger();

        // An empty slot opens with editable fields and Save. A filled slot opens locked by
        // blocker.
        if (hasData == 0) //No data
        {
            Manager.This.blocker.SetActive(false);
            Manager.This.savebtn.SetActive(true);
            Manager.This.editsavebtn.SetActive(false);
        }
        else //Data
        {
            Manager.This.blocker.SetActive(true);
            Manager.This.savebtn.SetActive(false);
            Manager.This.editsavebtn.SetActive(false);

        }

    }
    public void Present()
    {
       StartCoroutine(IsPresent());
    }

    //implements for data of present and absent students
    private IEnumerator IsPresent()
    {

        //get and fetch data
        //This instatiate WWWfrom class
        WWWForm form = new WWWForm();

        //These are our input field from our database

        form.AddField("DateAndTimePost", DateTime.Now.ToString("yyyy-MM-dd"));
        form.AddField("ClassNamePost", Manager.This.yr_Sec);
        form.AddField("StudentNamePost", Sname.text);
        form.AddField("Status", "Present");

        //This code will actually call the API

        WWW www = new WWW(StatusURL, form);

        yield return www;

        Status = www.text;

        int webnumber = int.TryParse(Status, out int parsed) ? parsed : 1; //No number (no answer): Error

        if (webnumber == 1 || webnumber == 101 || webnumber == 2)
        {
            Debug.Log("Error Failed Please Try Again");
            Manager.This.AttendanceErrormessage.SetActive(true);
        }
        else if (webnumber == 0) //Success
        {
            Debug.Log("Success");
            Pnum++;
            // Same slot file as Manager's student file with the "Attendance" prefix, so Manager's
            // delete also removes it.
            db = "Attendance" + Manager.This.Activeclass.ToString() + "_" + this.slot.ToString() + ".txt";

            // Both counters are written together so load always finds both keys.
            using (ES2Writer writer = ES2Writer.Create(db))
            {
                writer.Write(Anum, "Anum");
                writer.Write(Pnum, "Pnum");
                writer.Save();
            }
            // Hiding both buttons allows one mark per student until the class is started again.
            presentbtn.SetActive(false);
            absentbtn.SetActive(false);
        }

    }


    public void Absent()
    {
        StartCoroutine(IsAbsent());
    }
    private IEnumerator IsAbsent()
    {
        WWWForm form = new WWWForm();


        //These are our input field from our database 

        form.AddField("DateAndTimePost", DateTime.Now.ToString("yyyy-MM-dd"));
        form.AddField("ClassNamePost", Manager.This.yr_Sec);
        form.AddField("StudentNamePost", Sname.text);
        form.AddField("Status", "Absent");

        WWW www = new WWW(StatusURL, form);

        yield return www;

        Status = www.text;

        int webnumber = int.TryParse(Status, out int parsed) ? parsed : 1; //No number (no answer): Error

        if (webnumber == 1 || webnumber == 101 || webnumber == 2)
        {
            Debug.Log("Error Failed Please Try Again");
            Manager.This.AttendanceErrormessage.SetActive(true);
        }
        else if (webnumber == 0) //Success
        { 
            Debug.Log("Success");
            Anum++;
            db = "Attendance" + Manager.This.Activeclass.ToString() + "_" + this.slot.ToString() + ".txt";

            using (ES2Writer writer = ES2Writer.Create(db))
            {
                writer.Write(Anum, "Anum");
                writer.Write(Pnum, "Pnum");
                writer.Save();
            }

            presentbtn.SetActive(false);
            absentbtn.SetActive(false);
        }
    }

    //load offline data of present and absent students
    private void load()
    {
        db = "Attendance" + Manager.This.Activeclass.ToString() + "_" + this.slot.ToString() + ".txt";

        // With no file the counters keep their current values.
        if (ES2.Exists(db))
        {
            using (ES2Reader read = ES2Reader.Create(db))
            {
                Anum = read.Read<int>("Anum");
                Pnum = read.Read<int>("Pnum");
            }
        }
    }

    public void refresh()
    {
        // Unlike _refresh, this also zeroes the attendance counters. The files are not touched.
        Anum = Pnum = hasData = 0;  // reset counters
        Sname.text = string.Empty;  // clear text
    }
}

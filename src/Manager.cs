/*
 * Drives the teacher attendance app's screens and talks to its backend through form POSTs, keeping
 * one instance in This so Student objects can reach shared views, input fields and the active
 * class and student. Registration and login post their form, parse the reply as an integer code (a
 * reply that is not a number counts as 1, an error) and switch panels only on 0. Adding, editing
 * and deleting a student also post first, and only on code 0 write or remove the per-slot ES2 file
 * named from Activeclass and the student's slot, then call studentData to redraw that slot. Update
 * runs every frame to handle Escape navigation, the no-connection banner and the add-student
 * button.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Manager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by awakeThis; Student.Awake reads StudentView and StudentInfo through it, so
    /// this Manager's Awake has to run before any Student's.
    /// </summary>
    public static Manager This;

    //All onjects needs to be assigned

    #region Gameobject

    [Header("Gameobjects")]

    public GameObject Register;
    public GameObject Login;
    public GameObject ClassView;
    public GameObject StudentView;
    public GameObject StudentInfo;
    public GameObject addStudent; //Add Student button gameobject
    /// <summary>
    /// Student.ViewStudent shows it when the slot already has data and hides it for an empty slot.
    /// </summary>
    public GameObject blocker; //Help to manage Input Fields activation
    public GameObject savebtn;
    public GameObject editsavebtn;
    public GameObject popupsave;
    public GameObject editpopupsave;
    public GameObject startclass;
    public GameObject endclass;
    public GameObject AttendanceErrormessage;
    public GameObject AddstudentErrormessage;
    public GameObject myprofile;
    public GameObject menu;
    public GameObject deletepopup;
    #endregion

    #region MyProfile

    [Header("MyProfile")]

    public Text Nameee;
    public Text TID;
    public Text userNameee;
    public Text Ageee;
    public Text Geeender;
    public Text Numberrr;

    public string Nameeee;
    public string Tidd;
    public string userNameeee;
    public string Ageeee;
    public string Geeenderr;
    public string Numberrrr;

    #endregion

    #region Connectivityyy

    [Header("Connectivityyy")]

    public bool loged;
    public bool verified;
    public GameObject NOConnection;

    #endregion

    #region Registerrrrr

    [Header("Registerrrrr")]

    public string RegisterURL; //Register API

    //Register
    public InputField Reguser;
    public InputField RegTID;
    public InputField Regpass;
    public InputField RegName;
    public InputField RegAge;
    public InputField RegNum;

    public Toggle TMalee;
    public Toggle TFemalee;

    public Text errormessage1;

    public string errorrr1;
    public string errorrr2;
    public string errorrr3;

    public string Tgender;
    public string RegisterStatus;

    public string number;
    public string password;

    #endregion

    #region Login

    [Header("Login")]

    public string LoginURL; //Login API

    public InputField Loguser;
    public InputField Logpass;
    public Text errormessage;
    public string LoginStatus;
    public int Has_User;

    #endregion

    #region Active Class

    [Header("Active Class")]

    public string StartclassURL; //Start Class API
    public string EndclassURL; //End Class API

    /// <summary>
    /// Together with a student's slot this forms the save file names, e.g. Activeclass 2 and slot 7
    /// give "2_7.txt" and "Attendance2_7.txt".
    /// </summary>
    public int Activeclass; //To identify if you are in the active class
    /// <summary>
    /// Sent as the class name with the start, end and per-student attendance posts, and shown on
    /// each student row by studentData.
    /// </summary>
    public string yr_Sec; //Get Class data

    public Class ActiveClassScript;

    public string StartClassStatus;
    public string EndClassStatus;

    #endregion 

    #region ListForClass

    [Header("ListForClass")]

    public Class[] classList;

    #endregion

    #region Active Students

    [Header("Active Students")]

    public int ActiveStudent; //to identify the active student

    /// <summary>
    /// Set by Student.ViewStudent; Load, AddStudentt, editStudentt and deleteStudentt all build
    /// their file name from its slot, so each of them needs a student to have been viewed first.
    /// </summary>
    public Student ActiveStudentScript;

    #endregion

    #region ListForStudents

    [Header("ListForStudents")]

    public Student[] studentList; //50 students lists

    #endregion

    #region Students

    [Header("Students")]
    public int count;
    /// <summary>
    /// Running height of the scroll content; AddStudent adds 150 per call.
    /// </summary>
    public int addheight;
    public RectTransform content; //content of view port, to manage add student

    #endregion

    #region Profile

    [Header("Profile")]

    public string db;
    public string AddStudentURL;
    public string DeleteStudentURL;
    public string EditStudentURL;

    //Student
    public InputField StudentID;
    public InputField SName;
    public InputField GName;
    public InputField GNum;
    public Text errorcredential;

    public string AddStudentStatus;

    //Attendance
    public InputField presentCount;
    public InputField absentCount;

    #endregion

    #region Gender

    [Header("Gender")]

    //Gender
    public Toggle Malee;
    public Toggle Femalee;

    public string gender; //Student gender

    #endregion

    #region SMS

    [Header("SMS")]

    private AndroidJavaObject currentActivity;

    /// <summary>
    /// 0 makes SendProcess fill phone and text with the password reminder; any other value sends
    /// whatever phone and text already hold.
    /// </summary>
    public int smsOn;

    public string phone;
    public string text;

    /// <summary>
    /// Set by Passsu from the show-password control and read by LogShowpass and RegShowpass, where
    /// 1 shows plain text and any other value masks it.
    /// </summary>
    public int Val;

    public string passwurd;

    #endregion

    public void Passsu(int val)
    {
        Val = val;
    }

    //LOGIN
    public void LogShowpass()
    {
        // Only 1 unmasks; ForceLabelUpdate redraws the text so the switch appears without further
        // typing.
        if (Val == 1)
        {
            Logpass.contentType = InputField.ContentType.Standard;
            Logpass.ForceLabelUpdate();
        }
        else
        {
            Logpass.contentType = InputField.ContentType.Password;
            Logpass.ForceLabelUpdate();
        }
    }

    //TEACHER REGISTER
    public void RegShowpass()
    {
        // Same rule as LogShowpass, applied to the registration password field.
        if (Val == 1)
        {
            Regpass.contentType = InputField.ContentType.Standard;
            Regpass.ForceLabelUpdate();
        }
        else
        {
            Regpass.contentType = InputField.ContentType.Password;
            Regpass.ForceLabelUpdate();
        }
    }

    //PROFILE

    //ES2 For My PROFILE
    private void _loaduser()
    {
        // Reads the teacher record saved by Registerr, so the tags must match those written there;
        // when user.txt is absent the profile strings, number and password keep their inspector
        // values.
        if (ES2.Exists("user.txt"))
        {
            using (ES2Reader reader = ES2Reader.Create("user.txt"))
            {
                Nameeee = reader.Read<string>("Name");
                Tidd = reader.Read<string>("TID");
                userNameeee = reader.Read<string>("username");
                Ageeee = reader.Read<string>("Age");
                Geeenderr = reader.Read<string>("Gender");
                Numberrrr = reader.Read<string>("Number");
                password = reader.Read<string>("Tpass");
                number = reader.Read<string>("Tnum");
                Debug.Log("LOAD");
            }
        }
    }

    //LOAD MY PROFILE
    public void LoadProfile()
    {
        // Copies the cached profile strings into the labels; those strings change only through
        // _loaduser or a successful Registerr.
        Nameee.text = Nameeee;
        TID.text = Tidd;
        userNameee.text = userNameeee;
        Ageee.text = Ageeee;
        Geeender.text = Geeenderr;
        Numberrr.text = Numberrrr;    
        myprofile.SetActive(true);
        ClassView.SetActive(false);
    }

    private void Awake()
    {
        awakeThis();
        // Runs after awakeThis, so This is set and the classes are loaded before the teacher
        // record is read.
        _loaduser(); //Teacher data

        // The banner is only touched here when both flags are set; Update re-evaluates it every
        // frame anyway.
        if (loged == true && verified == true)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                NOConnection.SetActive(true);
            }
            else
            {
                NOConnection.SetActive(false);
            }
        }
    }

    private void Update()
    {
        //Manager controller for Keycode Esc

        if (Input.anyKeyDown && Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape steps back one screen: from the student list to the class list (clearing
            // every student row through _backToClass), from student info back to the list, or from
            // the profile back to the class view and menu. Only the first matching case runs.
            if (StudentView.activeSelf && StudentInfo.activeSelf == false)
            {
                StudentView.SetActive(false);
                ClassView.SetActive(true);
                _backToClass();
            }
            else if (StudentInfo.activeSelf && StudentView.activeSelf)
            {
                StudentView.SetActive(true);
                StudentInfo.SetActive(false);
            }
            else if (myprofile.activeSelf && ClassView.activeSelf == false)
            {
                myprofile.SetActive(false);
                ClassView.SetActive(true);
                menu.SetActive(true);
            }
        }

        //CheckConection

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Checked each frame, so the banner follows connectivity changes without any event.
            NOConnection.SetActive(true);
        }
        else
        {
            NOConnection.SetActive(false);
        }

        //ADD STUDENT BUTTON MANAGEMENT

        if (count == 50)
        {
            // Hidden only when count equals exactly 50, matching the 50 slots of studentList; at
            // any other value the button is shown.
            addStudent.SetActive(false);
        }
        else
        {
            addStudent.SetActive(true);
        }
    }

    //Refresh list of students when back
    private void _backToClass()
    {
        // Student.refresh zeroes hasData and both counters and blanks the name but leaves the save
        // files in place, so studentData can rebuild the rows later.
        foreach (var item in studentList)
        {
            item.refresh();
        }
    }

    //Load classes info from classes list if HAS DATA its is activated and has data
    private void LoadClass()
    {
        // Calls LoadClass on every entry of classList in order.
        for (int i = 0; i < classList.Length; i++)
        {
            classList[i].LoadClass();
        }
    }
    private void awakeThis()
    {
        // GetComponent returns the first Manager on this GameObject, which is this one when only
        // one is attached.
        This = this;
        This = gameObject.GetComponent<Manager>();
        LoadClass();
    }

    //REGISTER

    public void CallRegister()
    {
        // Each of the three checks sets its own line independently, so several messages can show
        // together; an empty password, for example, gives both the incomplete and the 8-character
        // message. RegTID and RegAge are not checked.
        if (Reguser.text == string.Empty || RegName.text == string.Empty || Regpass.text == string.Empty || Tgender == string.Empty || RegNum.text == string.Empty)
        {
            errorrr1 = "*Incomplete Credential*\n";
        }
        else
        {
            errorrr1 = string.Empty;
        }

        if (Regpass.text.Length < 8)
        {
            errorrr2 = "*Use 8 characters or more for your password*\n";
        }
        else
        {
            errorrr2 = string.Empty;
        }

        // Only the length is tested: any text of 11 or more characters passes, digits or not.
        if (RegNum.text.Length < 11)
        {
            errorrr3 = "*Invalid Phone number*";
        }
        else
        {
            errorrr3 = string.Empty;
        }

        // Holds exactly when all three messages are empty; only then is the request started.
        if (Reguser.text != string.Empty && RegName.text != string.Empty && Regpass.text != string.Empty && Regpass.text.Length >= 8 && Tgender != string.Empty && RegNum.text.Length >= 11)
        {
            StartCoroutine(Registerr());
        }

        // Shown at once; Registerr later overwrites this label on codes 1, 101 or 2.
        errormessage1.text = errorrr1 + errorrr2 + errorrr3;

    }

    public IEnumerator Registerr()
    {
        //get and fetch data
        //This instatiate WWWfrom class
        WWWForm form = new WWWForm();

        //These are our input field from our database 

        form.AddField("teacher_ID", RegTID.text);
        form.AddField("username", Reguser.text);
        form.AddField("name", RegName.text);
        form.AddField("sex", Tgender);
        form.AddField("age", RegAge.text);
        form.AddField("contact", RegNum.text);
        form.AddField("password", Regpass.text);

        //This code will actually call the API

        WWW www = new WWW(RegisterURL, form);

        yield return www;

        //Validation of statuses

        RegisterStatus = www.text;

        // TryParse on the body: "0" gives 0, "2" gives 2, and an empty or non-numeric body gives
        // 1. Codes other than 0, 1, 2 and 101 fall through every branch and change nothing.
        int webnumber = int.TryParse(RegisterStatus, out int parsed) ? parsed : 1; //No number (no answer): Error

        if (webnumber == 1 || webnumber == 101) //Error
        {
            Debug.Log("Error Failed");
            errormessage1.text = "Error Failed Please Try again";

        }
        else if (webnumber == 2) //Username already taken
        {
            Debug.Log("already taken");
            errormessage1.text = "Username is already exist";
        }
        else if (webnumber == 0) //Success
        {
            Debug.Log("Success");
            // The profile fields are updated in memory here, but the labels refresh only on the
            // next LoadProfile.
            Nameeee = RegName.text;
            userNameeee = Reguser.text;
            Ageeee = RegAge.text;
            Geeenderr = Tgender;
            Numberrrr = RegNum.text;

            //ASSIGN THE INFORMATION LOADED
            number = RegNum.text;
            // These two feed the SMS password reminder in SendProcess.
            password = Regpass.text;
            Tidd = RegTID.text;

            //INPUT FIELD CLEATING
            Reguser.text = string.Empty;
            RegTID.text = string.Empty;
            RegName.text = string.Empty;
            Tgender = string.Empty;
            RegAge.text = string.Empty;
            RegNum.text = string.Empty;
            Regpass.text = string.Empty;
            TMalee.isOn = false;
            TFemalee.isOn = false;

            //Data save to Database
            using (ES2Writer writer = ES2Writer.Create("user.txt"))
            {
                writer.Write(Nameeee, "Name");
                writer.Write(Tidd, "TID");
                writer.Write(userNameeee, "username");
                writer.Write(Ageeee, "Age");
                writer.Write(Geeenderr, "Gender");
                writer.Write(Numberrrr, "Number");
                writer.Write(password, "Tpass");
                writer.Write(number, "Tnum");
                writer.Save();
            }

            //View management
            Register.SetActive(false);
            Login.SetActive(true);

        }


    }

    //LOGIN
    public void CallLogin()
    {
        // Nothing is shown when a field is empty; the request is simply not sent.
        if (Loguser.text != string.Empty && Logpass.text != string.Empty)
        {
            StartCoroutine(Loginn());
        }
    }
    private IEnumerator Loginn()
    {

        //get and fetch data
        //This instatiate WWWfrom class
        WWWForm form = new WWWForm();

        //These are our form from our database 

        form.AddField("loginUser", Loguser.text);
        form.AddField("loginPass", Logpass.text);

        //This code will actually call the API

        using (UnityWebRequest www = UnityWebRequest.Post(LoginURL, form))
        {
            //while the web is still loading we will execute this code
            yield return www.SendWebRequest();

            //this code will get the post request status

            LoginStatus = www.downloadHandler.text;

            Debug.Log(www.downloadHandler.text);

            //Parse LoginStatus to int, 0 means there is no error while the web is trying
            //to fetch the data
            int webnumber = int.TryParse(LoginStatus, out int parsed) ? parsed : 1; //No number (no answer): Error

            // 101 and 102 both mean wrong credentials here, unlike Registerr, where 101 is a
            // generic failure.
            if (webnumber == 102 || webnumber == 101)
            {
                errormessage.text = "Invalid Username or password";
            }
            else if (webnumber == 1) //Error
            {
                errormessage.text = "Error Failed Please Try again";
            }
            else if (webnumber == 0) //Success
            {
                // The username is kept, so the next login only needs the password.
                Logpass.text = string.Empty; //Clear Input Field
                errormessage.text = string.Empty; //Clear Error message
                Login.SetActive(false); //Closeview
                ClassView.SetActive(true); //Openview
            }
        }
    }

    //WHEN CLICKING ADD STUDENT IT WILL TRIGGER THIS CODE TO RESET INPUT FIELD
    public void resetProfile()
    {
        // Called from Student.ViewStudent before Load, so a slot with no save file opens with a
        // blank form.
        StudentID.text = string.Empty;
        SName.text = string.Empty;
        GName.text = string.Empty;
        GNum.text = string.Empty;
        gender = string.Empty;
        Malee.isOn = false;
        Femalee.isOn = false;
    }

    //Adding students to the list
    public void AddStudent()
    {
        int studentHeight = 150;
        // Incremented on every call; Update hides the add button once it reaches 50. For example,
        // starting from addheight 0, three calls make the content 450 high.
        count++;

        if (count >= 0)
        {
            addheight += studentHeight;
            content.sizeDelta = new Vector2(content.sizeDelta.x, addheight);
        }
    }

    //When the add student button is triggered
    public void Save()
    {
        // Started from the confirmation popup that SavePopup opens after its empty-field check.
        StartCoroutine(AddStudentt());
    }
    
    //UNITYWEBREQUEST FUNCTION TO BACKEND FOR ADDING NEW STUDENT

    private IEnumerator AddStudentt()
    {

        //get and fetch data
        //This instatiate WWWfrom class
        WWWForm form = new WWWForm();

        //These are our input field from our database 

        form.AddField("studentID", StudentID.text);
        form.AddField("name", SName.text);
        form.AddField("gender", gender);
        form.AddField("guardianName", GName.text);
        form.AddField("guardianNumber", GNum.text);

        //This code will actually call the API

        WWW www = new WWW(AddStudentURL, form);

        yield return www;

        Debug.Log(www.text);

        //Validation of statuses

        AddStudentStatus = www.text;

        int webnumber = int.TryParse(AddStudentStatus, out int parsed) ? parsed : 1; //No number (no answer): Error

        // 1, 101 and 2 all show the same error panel; any other non-zero code does nothing.
        if (webnumber == 1 || webnumber == 101 || webnumber == 2)
        {
            Debug.Log("Error Failed");
            AddstudentErrormessage.SetActive(true);
        }
        else if (webnumber == 0) //Success
        {
            Debug.Log("Success");
            // Rebuilt here because Activeclass or the active student may have changed since Load.
            db = Activeclass.ToString() + "_" + ActiveStudentScript.slot.ToString() + ".txt";

            ActiveStudentScript.hasData = 1;

            //SAVE DATA TO DATABASE TO LOAD AFTER
            using (ES2Writer writer = ES2Writer.Create(db))
            {
                // The "data" tag is what studentData checks to decide whether the slot row is
                // shown.
                writer.Write(ActiveStudentScript.hasData, "data");
                writer.Write(StudentID.text, "STID");
                writer.Write(SName.text, "name");
                writer.Write(gender, "gender");
                writer.Write(GName.text, "gName");
                writer.Write(GNum.text, "gNum");
                writer.Save();
            }
            //REFRESH DATA OF STUDENT TO UPDATE VIEW
            ActiveStudentScript.studentData();
            popupsave.SetActive(false);
            StudentInfo.SetActive(false);
        }


    }

    //Load data base that has the same name of our GameObject
    public void Load()
    {
        // The caller checks ES2.Exists(db) first, because ES2Reader.Create here expects the file
        // to be present.
        db = Activeclass.ToString() + "_" + ActiveStudentScript.slot.ToString() + ".txt";
        SName.text = ActiveStudentScript.Sname.text;
        // The counters come from the Student component, which loaded them from its Attendance
        // file, not from this student file.
        presentCount.text = ActiveStudentScript.Pnum.ToString();
        absentCount.text = ActiveStudentScript.Anum.ToString();

        using (ES2Reader read = ES2Reader.Create(db))
        {
            SName.text = read.Read<string>("name");
            StudentID.text = read.Read<string>("STID");
            GName.text = read.Read<string>("gName");
            GNum.text = read.Read<string>("gNum");
            gender = read.Read<string>("gender");
        }

        // Any other stored value leaves both toggles as resetProfile left them, off.
        if (gender == "Male")
        {
            Malee.isOn = true;
            Femalee.isOn = false;
        }
        else if (gender == "Female")
        {
            Femalee.isOn = true;
            Malee.isOn = false;
        }

    }

    //Function before deleting
    public void Delete()
    {
        StartCoroutine(deleteStudentt());
    }

    //Deleting students data
    private IEnumerator deleteStudentt()
    {

        //get and fetch data
        //This instatiate WWWfrom class
        WWWForm form = new WWWForm();

        //These are our input field from our database 

        form.AddField("NAME", SName.text);

        //This code will actually call the API

        WWW www = new WWW(DeleteStudentURL, form);

        yield return www;

        //Validation of statuses

        AddStudentStatus = www.text;

        Debug.Log(www.text);


        int webnumber = int.TryParse(AddStudentStatus, out int parsed) ? parsed : 1; //No number (no answer): Error


        if (webnumber == 1 || webnumber == 101 || webnumber == 2)
        {
            Debug.Log("Error Failed");
            AddstudentErrormessage.SetActive(true);
        }
        else if (webnumber == 0) //Success
        { 
            Debug.Log("Success");
            db = Activeclass.ToString() + "_" + ActiveStudentScript.slot.ToString() + ".txt";

            //DELETING DATA THEN REFRESHING
            ActiveStudentScript.refresh();
            ActiveStudentScript.Sname.text = string.Empty;
            ES2.Delete(db);
            ES2.Delete("Attendance" + db); //Attendance counts of the slot go with the student
            ActiveStudentScript.studentData();
            StudentInfo.SetActive(false);
            deletepopup.SetActive(false);
        }
    }

    //ATTENDANCE MANAGEMENT
    public void StartClass()
    {
        StartCoroutine(StarttClass());
    }

    //API FOR STARTING CLASS
    private IEnumerator StarttClass()
    {
        WWWForm form = new WWWForm();

        //These are our input field from our database 

        form.AddField("DateAndTimePost", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        form.AddField("ClassNamePost", yr_Sec);
        form.AddField("Status", "Start");

        WWW www = new WWW(StartclassURL, form);

        yield return www;

        Debug.Log(www.text);

        StartClassStatus = www.text;

        int webnumber = int.TryParse(StartClassStatus, out int parsed) ? parsed : 1; //No number (no answer): Error

        if (webnumber == 1 || webnumber == 101 || webnumber == 2)
        {
            Debug.Log("Error Failed");
            AttendanceErrormessage.SetActive(true);
        }
        else if (webnumber == 0) //Success
        {
            Debug.Log("Success");
            startclass.SetActive(false);
            endclass.SetActive(true);

            // Only slots holding a student get Present and Absent buttons; Student.Present and
            // Absent hide them again after a successful post.
            foreach (var item in studentList)
            {
                if (item.hasData == 1)
                {
                    item.presentbtn.SetActive(true);
                    item.absentbtn.SetActive(true);
                }
            }
        }
    }

    public void EndClass()
    {
        StartCoroutine(EnddClass());
    }
    //API FOR ENDING CLASS
    private IEnumerator EnddClass()
    {
        WWWForm form = new WWWForm();

        //These are our input field from our database 

        form.AddField("DateAndTimePost", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        form.AddField("ClassNamePost", yr_Sec);
        form.AddField("Status", "End");

        WWW www = new WWW(EndclassURL, form);

        yield return www;

        EndClassStatus = www.text;
        Debug.Log(www.text);

        int webnumber = int.TryParse(EndClassStatus, out int parsed) ? parsed : 1; //No number (no answer): Error


        if (webnumber == 1 || webnumber == 101 || webnumber == 2)
        {
            Debug.Log("Error Failed");
            AttendanceErrormessage.SetActive(true);
        }
        else if (webnumber == 0) //Success
        {
            // On success only the end button is hidden here.
            endclass.SetActive(false);
        }
    }
    //Gender toggle data
    public void Male()
    {
        // Shared by the student form and the registration form, so both toggle pairs are checked
        // on each call. Switching a toggle off does not clear gender or Tgender.
        if (Malee.isOn == true)
        {
            Femalee.isOn = false;
            gender = "Male";
        }

        if (TMalee.isOn == true)
        {
            TFemalee.isOn = false;
            Tgender = "Male";
        }

    }

    //Gender toggle data
    public void Female()
    {
        if (Femalee.isOn == true)
        {
            Malee.isOn = false;
            gender = "Female";
        }

        if (TFemalee.isOn == true)
        {
            TMalee.isOn = false;
            Tgender = "Female";
        }

    }

    //Editing Data of students

    public void EditStudent()
    {
        StartCoroutine(editStudentt());
    }

    //API FOR EDITING STUDENT
    private IEnumerator editStudentt()
    {

        //get and fetch data
        //This instatiate WWWfrom class
        WWWForm form = new WWWForm();

        //These are our input field from our database 

        form.AddField("studentID", StudentID.text);
        form.AddField("name", SName.text);
        form.AddField("gender", gender);
        form.AddField("guardianName", GName.text);
        form.AddField("guardianNumber", GNum.text);

        //This code will actually call the API

        WWW www = new WWW(EditStudentURL, form);

        yield return www;

        //Validation of statuses

        AddStudentStatus = www.text;

        int webnumber = int.TryParse(AddStudentStatus, out int parsed) ? parsed : 1; //No number (no answer): Error


        if (webnumber == 1 || webnumber == 101 || webnumber == 2)
        {
            Debug.Log("Error Failed");
            AddstudentErrormessage.SetActive(true);
        }
        else if (webnumber == 0) //Success
        {
            Debug.Log("Success");
            db = Activeclass.ToString() + "_" + ActiveStudentScript.slot.ToString() + ".txt";

            // Keeping "data" at 1 keeps the slot visible after the rewrite.
            ActiveStudentScript.hasData = 1;

            //Saving data to database
            using (ES2Writer writer = ES2Writer.Create(db))
            {
                writer.Write(ActiveStudentScript.hasData, "data");
                writer.Write(SName.text, "name");
                writer.Write(gender, "gender");
                writer.Write(GName.text, "gName");
                writer.Write(GNum.text, "gNum");
                writer.Save();
            }

            ActiveStudentScript.studentData();
            editpopupsave.SetActive(false);
            StudentInfo.SetActive(false);
        }


    }

    //Show popup to reconfirm input data
    public void SavePopup()
    {
        // The else-if is the exact complement of the first test, so one of the two branches always
        // runs; StudentID is not part of the check.
        if(SName.text == string.Empty || gender == string.Empty || GName.text == string.Empty || GNum.text == string.Empty)
        {
            errorcredential.text = "Fill up crediantial to proceed";
        }
        else if(SName.text != string.Empty && gender != string.Empty && GName.text != string.Empty && GNum.text != string.Empty)
        {
            popupsave.SetActive(true);
        }
    }

    //Edit students data
    public void editSavePopup()
    {
        // Same check as SavePopup, opening the edit confirmation instead.
        if (SName.text == string.Empty || gender == string.Empty || GName.text == string.Empty || GNum.text == string.Empty)
        {
            errorcredential.text = "Fill up crediantial to proceed";
        }
        else if (SName.text != string.Empty && gender != string.Empty && GName.text != string.Empty && GNum.text != string.Empty)
        {
            editpopupsave.SetActive(true);
        }
    }

    //SMS function
    public void ForgotPass()
    {
        // Selects the password reminder in SendProcess.
        smsOn = 0;
        RunAndroidUiThread();
    }
    private void RunAndroidUiThread()
    {
        // Nothing happens on other platforms, so no message or toast appears there.
        if (Application.platform == RuntimePlatform.Android)
        {
            // Obtaining reference object of android-version
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // SendProcess is posted to the Android UI thread, which the Toast shown at its end
            // needs.
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(SendProcess));
        }
    }


    private void SendProcess()
    {
        Debug.Log("Running on UI thread");

        // The application context is used only for the Toast.
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext", new object[0]);


        if (smsOn == 0)
        {
            // number and password come from user.txt or the last successful registration; if
            // neither set them, they hold their inspector values.
            phone = number;
            text = "Attendance Monitoring: Ang iyong password ay \"" + password + "\".";
        }

        string toastMsg;
        try
        {
            AndroidJavaClass smsManagerClass = new AndroidJavaClass("android.telephony.SmsManager");
            AndroidJavaObject smsManager = smsManagerClass.CallStatic<AndroidJavaObject>("getDefault");
            // A null service-center address uses the default; no sent or delivery intents are
            // passed, so success here only means the call did not throw.
            smsManager.Call("sendTextMessage", phone, null, text, null, null);
            toastMsg = "Message sent successfully.";
        }
        catch (Exception e)
        {
            Debug.Log("Error : " + e.StackTrace);
            toastMsg = "Error has been Occurred. Fail to send message.";
        }
        AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastMsg);
        AndroidJavaObject toast = toastClass.CallStatic<AndroidJavaObject>("makeText", context, javaString, toastClass.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");


    }

}

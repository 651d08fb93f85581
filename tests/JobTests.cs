// One test for each of the app's jobs, through the example's scene and buttons, on stubs/backend in this process.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the scripts share static state

/// <summary>
/// xUnit builds a new instance for each test, so each test gets its own backend, save folder and
/// scene, and Dispose removes them afterwards.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port; Restart reads the bound address back from
    /// backend.Urls.
    /// </summary>
    readonly WebApplication backend = Backend.Create("--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning");
    readonly string save = Directory.CreateTempSubdirectory().FullName;
    Scene scene;

    public JobTests()
    {
        backend.Start();
        Restart();
    }

    public void Dispose()
    {
        backend.StopAsync().Wait();
        Directory.Delete(save, true);
    }

    Manager manager => scene.manager;

    /// <summary>
    /// With the server stopped each post throws, the stub's WWWForm.Post answers "", and web.Login
    /// parses that as status 1, the "Error Failed" message.
    /// </summary>
    void NetworkDown() => backend.StopAsync().Wait();

    /// <summary>
    /// A new scene on the same backend and save folder, so only what reached the files or the
    /// backend carries over.
    /// </summary>
    void Restart() => scene = new Scene(backend.Urls.First() + "/unitybackend/", save);

    void Do(params string[] commands)
    {
        foreach (var command in commands) scene.Run(command);
    }

    /// <summary>
    /// Fills every register field and picks female, the full set that RegisterTeacher shows is
    /// needed.
    /// </summary>
    void Register() => Do("open-register", "type Reguser ana", "type RegName Ana Cruz", "type Regpass secret123", "type RegNum 09171234567", "tfemale", "register");

    /// <summary>
    /// Logs in as the registered teacher and opens class 1, the first entry of classList.
    /// </summary>
    void OpenClass() => Do("type Loguser ana", "type Logpass secret123", "login", "class 1");

    /// <summary>
    /// The slot is counted before "add" runs, because the argument string is built first: 0 for the
    /// first student, 1 for the second, which holds only while the filled slots are the lowest
    /// ones.
    /// </summary>
    void AddStudent(string id, string name) =>
        Do("add", "student " + manager.studentList.Count(s => s.hasData == 1), "type StudentID " + id, "type SName " + name, "type GName Rosa", "type GNum 0999", "male", "save", "confirm-save");

    [Fact]
    public void RegisterTeacher()
    {
        Do("open-register", "register");
        // An empty form gives all three messages at once, joined by newlines.
        Assert.Equal("*Incomplete Credential*\n*Use 8 characters or more for your password*\n*Invalid Phone number*", manager.errormessage1.text);
        Assert.Equal("", manager.RegisterStatus);
        // No gender is chosen; the next line adds a gender but a 4-digit phone, and neither
        // attempt changes RegisterStatus.
        Do("type Reguser ana", "type RegName Ana Cruz", "type Regpass secret123", "type RegNum 09171234567", "register"); // no gender
        Do("type RegNum 0917", "tfemale", "register");
        Assert.Equal("", manager.RegisterStatus);

        Register();
        Assert.True(manager.Login.activeSelf);
        Assert.False(manager.Register.activeSelf);
        Assert.True(File.Exists(Path.Combine(save, "user.txt")));

        Register();
        // The backend's register answers 2 for a username that is taken.
        Assert.Equal("Username is already exist", manager.errormessage1.text);

        NetworkDown();
        Register();
        Assert.Equal("Error Failed Please Try again", manager.errormessage1.text);
    }

    [Fact]
    public void ShowAndHidePasswords()
    {
        // 1 shows a password as plain text and 0 masks it again, for each of the three fields.
        Do("regshowpass 1", "logshowpass 1", "loginshowpass 1");
        Assert.Equal(UnityEngine.UI.InputField.ContentType.Standard, manager.Regpass.contentType);
        Assert.Equal(UnityEngine.UI.InputField.ContentType.Standard, manager.Logpass.contentType);
        Assert.Equal(UnityEngine.UI.InputField.ContentType.Standard, scene.login.PasswordIput.contentType);
        Do("regshowpass 0");
        Assert.Equal(UnityEngine.UI.InputField.ContentType.Password, manager.Regpass.contentType);
    }

    [Fact]
    public void LogIn()
    {
        Register();
        Do("type Loguser ana", "type Logpass wrongpass", "login");
        Assert.Equal("Invalid Username or password", manager.errormessage.text);
        Do("type Logpass secret123", "login");
        Assert.True(manager.ClassView.activeSelf);
        Assert.False(manager.Login.activeSelf);

        // loginnow is the second login path, through the login component and web.Login, so it is
        // checked separately.
        Do("loginnow");
        Assert.Equal("Please input your email and password", scene.login.Error.text);
        Do("type UsernameInput ana", "type PasswordIput wrongpass", "loginnow");
        Assert.Equal("Invalid Username or password", scene.login.Error.text);
        Do("type PasswordIput secret123", "loginnow");
        Assert.True(scene.main.SuccessfullyIn.activeSelf);
        Assert.False(scene.login.gameObject.activeSelf);

        NetworkDown();
        Do("type Logpass secret123", "login", "loginnow");
        Assert.Equal("Error Failed Please Try again", manager.errormessage.text);
        Assert.Equal("Error Failed Please Try again", scene.login.Error.text);
    }

    [Fact]
    public void ProfileSurvivesRestart()
    {
        Register();
        // Restart replaces every object, so the profile has to come from the save folder.
        Restart();
        Do("profile");
        Assert.True(manager.myprofile.activeSelf);
        Assert.Equal(new[] { "Ana Cruz", "ana", "Female", "09171234567" },
            new[] { manager.Nameee.text, manager.userNameee.text, manager.Geeender.text, manager.Numberrr.text });
    }

    [Fact]
    public void OpenClassAndAddStudent()
    {
        Register();
        OpenClass();
        Assert.True(manager.StudentView.activeSelf);
        Assert.Equal("Grade 7 - Rizal", manager.yr_Sec);
        Do("add");
        Assert.True(manager.studentList[0].gameObject.activeSelf);
        Do("student 0", "save");
        Assert.Equal("Fill up crediantial to proceed", manager.errorcredential.text);
        Assert.False(manager.popupsave.activeSelf);

        AddStudent("S-1", "Ben Reyes");
        Assert.Equal("Ben Reyes", manager.studentList[0].Sname.text);
        Assert.True(manager.studentList[0].gameObject.activeSelf);
        Assert.False(manager.StudentInfo.activeSelf);

        // Same ID again: the backend's addstudent answers 2, and AddstudentErrormessage appears.
        AddStudent("S-1", "Carla Diaz");
        Assert.True(manager.AddstudentErrormessage.activeSelf);

        Restart();
        // Class 2 has no students, so slot 0 is hidden there; escape returns to the class list
        // before class 1 is opened.
        Do("class 2");
        Assert.False(manager.studentList[0].gameObject.activeSelf);
        Do("escape", "class 1");
        Assert.True(manager.studentList[0].gameObject.activeSelf);
        Assert.Equal("Ben Reyes", manager.studentList[0].Sname.text);
        Assert.Equal("Grade 7 - Rizal", manager.studentList[0].Classname.text);

        // With the backend down the student is not kept, so slot 1 stays empty.
        NetworkDown();
        AddStudent("S-2", "Carla Diaz");
        Assert.True(manager.AddstudentErrormessage.activeSelf);
        Assert.Equal("", manager.studentList[1].Sname.text);
    }

    [Fact]
    public void ViewAndEditStudent()
    {
        Register();
        OpenClass();
        AddStudent("S-1", "Ben Reyes");
        Do("student 0");
        Assert.Equal(new[] { "S-1", "Ben Reyes", "Rosa", "0999" },
            new[] { manager.StudentID.text, manager.SName.text, manager.GName.text, manager.GNum.text });
        Assert.True(manager.Malee.isOn);
        Assert.True(manager.blocker.activeSelf);

        // edit unlocks the form by hiding blocker; the new name is then typed, saved and
        // confirmed.
        Do("edit", "type SName Benjamin Reyes", "edit-save", "confirm-edit");
        Assert.Equal("Benjamin Reyes", manager.studentList[0].Sname.text);
        Do("student 0");
        Assert.Equal("S-1", manager.StudentID.text);
        Assert.Equal("Benjamin Reyes", manager.SName.text);

        NetworkDown();
        Do("edit", "type SName Ben", "edit-save", "confirm-edit");
        Assert.True(manager.AddstudentErrormessage.activeSelf);
        Assert.Equal("Benjamin Reyes", manager.studentList[0].Sname.text);
    }

    [Fact]
    public void DeleteStudent()
    {
        Register();
        OpenClass();
        AddStudent("S-1", "Ben Reyes");
        // Marking present first gives the student a count; deleting then removes the save file
        // 1_0.txt, the file of class 1's slot 0.
        Do("start", "present 0", "student 0", "delete", "confirm-delete");
        Assert.False(manager.studentList[0].gameObject.activeSelf);
        Assert.False(File.Exists(Path.Combine(save, "1_0.txt")));

        AddStudent("S-2", "Carla Diaz"); // the same slot
        // The new student in the reused slot starts at 0, not at the deleted student's 1.
        Assert.Equal(0, manager.studentList[0].Pnum);
        NetworkDown();
        Do("student 0", "delete", "confirm-delete");
        Assert.True(manager.AddstudentErrormessage.activeSelf);
        Assert.True(File.Exists(Path.Combine(save, "1_0.txt")));
    }

    [Fact]
    public void StartClassAndMarkAttendance()
    {
        Register();
        OpenClass();
        AddStudent("S-1", "Ben Reyes");
        AddStudent("S-2", "Carla Diaz");
        Do("start");
        Assert.True(manager.endclass.activeSelf);
        Assert.True(manager.studentList[0].presentbtn.activeSelf);
        Assert.False(manager.studentList[2].presentbtn.activeSelf);

        Do("present 0", "absent 1", "end");
        Assert.Equal((1, 0), (manager.studentList[0].Pnum, manager.studentList[0].Anum));
        Assert.Equal((0, 1), (manager.studentList[1].Pnum, manager.studentList[1].Anum));
        Assert.False(manager.studentList[0].presentbtn.activeSelf);
        Assert.False(manager.endclass.activeSelf);

        Restart();
        // A second present for the same student and class after Restart: the backend already holds
        // that DateAndTimePost, class and student and answers 2, so the count stays at 1 and the
        // error shows.
        Do("class 1", "start", "present 0");
        Assert.Equal(1, manager.studentList[0].Pnum);
        Assert.True(manager.AttendanceErrormessage.activeSelf);

        NetworkDown();
        foreach (var command in new[] { "start", "end", "present 0", "absent 0" })
        {
            // Closing the popup before each command makes each assertion see that command's own
            // error.
            manager.AttendanceErrormessage.SetActive(false); // the popup closed
            Do(command);
            Assert.True(manager.AttendanceErrormessage.activeSelf, command);
        }
        Assert.Equal((1, 0), (manager.studentList[0].Pnum, manager.studentList[0].Anum));
    }

    [Fact]
    public void EscapeGoesBack()
    {
        Register();
        OpenClass();
        // Escape steps back one screen at a time: from the student form to the student list, then
        // to the class list; from the profile it returns to the class view with the menu.
        Do("student 0", "escape");
        Assert.False(manager.StudentInfo.activeSelf);
        Assert.True(manager.StudentView.activeSelf);
        Do("escape");
        Assert.True(manager.ClassView.activeSelf);
        Assert.False(manager.StudentView.activeSelf);
        Do("profile", "escape");
        Assert.False(manager.myprofile.activeSelf);
        Assert.True(manager.ClassView.activeSelf && manager.menu.activeSelf);
    }

    [Fact]
    public void StatusOnScreen()
    {
        // internetReachability is static and the override outlasts this test, so it is set back to
        // reachable below.
        Application.internetReachability = NetworkReachability.NotReachable;
        Do("escape");
        Assert.True(manager.NOConnection.activeSelf);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Fifty adds fill every slot from 0 to 49, after which the add-student button is hidden.
        for (int i = 0; i < 50; i++) Do("add");
        Assert.False(manager.NOConnection.activeSelf);
        Assert.False(manager.addStudent.activeSelf);
        Assert.True(manager.studentList[49].gameObject.activeSelf);
    }

    [Fact]
    public void ForgotPasswordSendsSms()
    {
        Register();
        Restart();
        var printed = new StringWriter();
        var console = Console.Out;
        // AndroidJavaObject prints each call to the console, so the SMS is read from captured
        // output; finally restores the console even if the command throws.
        Console.SetOut(printed);
        try { Do("forgot"); }
        finally { Console.SetOut(console); }
        Assert.Contains("sendTextMessage(09171234567, null, Attendance Monitoring: Ang iyong password ay \"secret123\".", printed.ToString());
        Assert.Contains("makeText", printed.ToString());
    }
}

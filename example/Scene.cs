// The example host: does Unity's part for the scripts of src/ on the stand-ins of stubs/. It builds the scene
// in code, loads it as Unity does (Awake, then Start), hands the user's clicks to the scripts and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one scene per instance, but MonoBehaviour.loaded and static fields such as web.This are
/// shared, so only the newest Scene should be driven.
/// </summary>
public class Scene
{
    public readonly Manager manager;
    public readonly main main;
    public readonly login login;
    public readonly Student head; // on the add-student button
    /// <summary>
    /// Maps a command name to its handler; the int is the number typed after the name, or 0 when
    /// there is none, used as a 1-based class number or a 0-based student slot.
    /// </summary>
    public readonly Dictionary<string, Action<int>> buttons;

    public Scene(string backendURL, string saveFolder)
    {
        // Frame updates every behaviour in this static list, so without clearing it a previous
        // Scene's behaviours would still get Awake, Start and Update.
        MonoBehaviour.loaded.Clear();
        // Set before any behaviour exists, so every Awake and Start reads Android rather than the
        // LinuxPlayer default.
        Application.platform = RuntimePlatform.Android;
        // Made absolute once, so ES2 keeps reading and writing the same folder if the working
        // directory changes; for example "save" becomes the save folder under the current
        // directory.
        Application.persistentDataPath = Path.GetFullPath(saveFolder);

        // The Manager is added first, so it is loaded[0], and the Awake loop below skips exactly
        // that one entry.
        manager = new GameObject("Manager").AddComponent<Manager>();
        main = new GameObject("main").AddComponent<main>();
        // The web component shares main's GameObject; nothing else sets its LoginURL, so it is set
        // here, before Awake.
        main.gameObject.AddComponent<web>().LoginURL = backendURL + "login.php";
        // web.Login writes to main.instance.login, so this must be the login object that Show and
        // the loginnow button use.
        main.login = login = new GameObject("login").AddComponent<login>();
        // Class numbers run 1 to 3, so "class 2" reaches classList[1]; the third has an empty
        // yr_Sec, which Class.LoadClass turns into an inactive entry.
        manager.classList = new[] { "Grade 7 - Rizal", "Grade 8 - Mabini", "" }.Select((yr_Sec, i) =>
        {
            var entry = new GameObject("Class " + (i + 1)).AddComponent<Class>();
            entry.slot = i + 1;
            entry.yr_Sec = yr_Sec;
            return entry;
        }).ToArray();
        // Fifty slots, each with slot equal to its array index and next pointing at the following
        // slot; slot 49's next stays null to end the chain.
        manager.studentList = Enumerable.Range(0, 50).Select(i => new GameObject("Student " + i).AddComponent<Student>()).ToArray();
        for (int i = 0; i < 50; i++)
        {
            manager.studentList[i].slot = i;
            manager.studentList[i].next = i < 49 ? manager.studentList[i + 1] : null;
        }
        // A further Student outside studentList, whose next is slot 0.
        head = new GameObject("addStudent").AddComponent<Student>();
        manager.addStudent = head.gameObject;
        head.next = manager.studentList[0];

        // What the Inspector would hold: an object for every field left unset, "" for every string.
        foreach (var behaviour in MonoBehaviour.loaded)
            foreach (var field in behaviour.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(behaviour) == null))
            {
                // Only fields that are still null are filled, so classList, studentList,
                // main.login and web's LoginURL keep their values.
                if (field.FieldType == typeof(string)) field.SetValue(behaviour, "");
                else if (field.FieldType == typeof(GameObject) || field.FieldType.IsSubclassOf(typeof(Component)) && !field.FieldType.IsSubclassOf(typeof(MonoBehaviour)))
                {
                    // MonoBehaviour types are left out because adding one would grow
                    // MonoBehaviour.loaded while the outer foreach walks it, which throws.
                    var created = new GameObject(field.Name);
                    // Created inactive: Show lists only active GameObject fields, so a screen
                    // appears only once a script or the constructor activates it.
                    created.SetActive(false);
                    // A GameObject field gets the object itself, and any other field gets a
                    // component of that exact type; the component takes the field's name, which
                    // Show prints before each text.
                    field.SetValue(behaviour, field.FieldType == typeof(GameObject) ? created : created.AddComponent(field.FieldType));
                }
            }
        foreach (var screen in new[] { manager.Login, manager.startclass, manager.menu }) screen.SetActive(true); // the first screens
        // Without this the three fields would start as Standard, the enum's first value, and show
        // the passwords in plain text.
        manager.Regpass.contentType = manager.Logpass.contentType = login.PasswordIput.contentType = InputField.ContentType.Password;
        // The loop above set every URL string to ""; these overwrite them, still before any Awake.
        manager.RegisterURL = backendURL + "register.php";
        manager.LoginURL = backendURL + "login.php";
        manager.AddStudentURL = backendURL + "addstudent.php";
        manager.DeleteStudentURL = backendURL + "deletestudent.php";
        manager.EditStudentURL = backendURL + "editstudent.php";
        manager.StartclassURL = backendURL + "startclass.php";
        manager.EndclassURL = backendURL + "endclass.php";

        manager.SendMessage("Awake"); // first: Student.Awake reads Manager.This
        // The remaining behaviours wake in the order they were added: main, web, login, the
        // classes, the students, then the add-student Student.
        foreach (var behaviour in MonoBehaviour.loaded.Skip(1)) behaviour.SendMessage("Awake");
        // Set between Awake and Start, for every slot and for head, which studentList doesn't
        // hold.
        foreach (var student in manager.studentList.Append(head)) student.StatusURL = backendURL + "attendance.php";
        foreach (var behaviour in MonoBehaviour.loaded) behaviour.SendMessage("Start");

        // Each button, toggle and key of the scene, as its onClick or onValueChanged would call the scripts.
        buttons = new Dictionary<string, Action<int>>
        {
            ["register"] = _ => manager.CallRegister(),
            ["login"] = _ => manager.CallLogin(),
            ["loginnow"] = _ => login.loginNow(),
            ["open-register"] = _ => { manager.Login.SetActive(false); manager.Register.SetActive(true); },
            ["regshowpass"] = val => { manager.Passsu(val); manager.RegShowpass(); },
            ["logshowpass"] = val => { manager.Passsu(val); manager.LogShowpass(); },
            ["loginshowpass"] = val => { login.Passsu(val); login.LogShowpass(); },
            ["tmale"] = _ => { manager.TMalee.isOn = !manager.TMalee.isOn; manager.Male(); },
            ["tfemale"] = _ => { manager.TFemalee.isOn = !manager.TFemalee.isOn; manager.Female(); },
            ["male"] = _ => { manager.Malee.isOn = !manager.Malee.isOn; manager.Male(); },
            ["female"] = _ => { manager.Femalee.isOn = !manager.Femalee.isOn; manager.Female(); },
            ["forgot"] = _ => manager.ForgotPass(),
            ["profile"] = _ => { manager.menu.SetActive(false); manager.LoadProfile(); },
            ["class"] = number => manager.classList[number - 1].ViewClass(),
            ["add"] = _ => { manager.AddStudent(); head._checkOther(); },
            ["student"] = slot => manager.studentList[slot].ViewStudent(),
            ["save"] = _ => manager.SavePopup(),
            ["confirm-save"] = _ => manager.Save(),
            ["edit"] = _ => { manager.blocker.SetActive(false); manager.editsavebtn.SetActive(true); },
            ["edit-save"] = _ => manager.editSavePopup(),
            ["confirm-edit"] = _ => manager.EditStudent(),
            ["delete"] = _ => manager.deletepopup.SetActive(true),
            ["confirm-delete"] = _ => manager.Delete(),
            ["start"] = _ => manager.StartClass(),
            ["end"] = _ => manager.EndClass(),
            ["present"] = slot => manager.studentList[slot].Present(),
            ["absent"] = slot => manager.studentList[slot].Absent(),
            ["escape"] = _ => Input.key = KeyCode.Escape,
        };
    }

    // One line of the user's: a button with its number, "type <field> <text>", or "escape"; then the frames it takes.
    public void Run(string command)
    {
        // At most three parts, so the typed text keeps its spaces: "type RegName x y" gives type,
        // RegName and "x y".
        var words = command.Trim().Split(' ', 3);
        // A bare "type" falls through to the dictionary, which has no such key and throws; a
        // number that isn't an integer makes int.Parse throw as well.
        if (words[0] == "type" && words.Length > 1)
        {
            // Manager's InputField of that name is tried first, then login's field of that name; a
            // name found on neither gives null, and the assignment below throws.
            var field = typeof(Manager).GetField(words[1]) is { } f && f.FieldType == typeof(InputField) ? f.GetValue(manager) : typeof(login).GetField(words[1])?.GetValue(login);
            ((InputField)field).text = words.Length > 2 ? words[2] : "";
        }
        else buttons[words[0]](words.Length > 1 ? int.Parse(words[1]) : 0);
        // Frame runs before the count is tested, so each command gets at least one frame, letting
        // an Update see an escape key that Frame then clears, and at most 101 frames while a
        // routine keeps waiting.
        for (int frame = 0; MonoBehaviour.Frame() && frame < 100; frame++) { }
    }

    // What a user would see now.
    public string Show()
    {
        // Only GameObject fields declared by Manager itself, plus the login screen and main's
        // SuccessfullyIn; each is listed by name in reflection order while it is active.
        var screens = typeof(Manager).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.DeclaringType == typeof(Manager)).Select(f => f.GetValue(manager))
            .Concat(new[] { login.gameObject, main.SuccessfullyIn }).Cast<GameObject>().Where(g => g.activeSelf).Select(g => g.name);
        var lines = new List<string> { "open: " + string.Join(", ", screens) };
        var texts = new[] { manager.errormessage1, manager.errormessage, manager.errorcredential, login.Error }.ToList();
        if (manager.myprofile.activeSelf) texts.AddRange(new[] { manager.Nameee, manager.TID, manager.userNameee, manager.Ageee, manager.Geeender, manager.Numberrr });
        lines.AddRange(texts.Where(t => t.text != "").Select(t => t.name + ": " + t.text));
        // While StudentInfo is open, every Manager field holding a non-empty InputField or an on
        // Toggle is listed, whatever screen that field sits on.
        if (manager.StudentInfo.activeSelf)
            lines.Add("form: " + string.Join(", ", typeof(Manager).GetFields().Select(f => f.GetValue(manager) switch
            {
                InputField input when input.text != "" => input.name + " " + input.text,
                Toggle toggle when toggle.isOn => toggle.name + " on",
                _ => null,
            }).Where(s => s != null)));
        lines.Add($"passwords: Regpass {manager.Regpass.contentType}, Logpass {manager.Logpass.contentType}, PasswordIput {login.PasswordIput.contentType}");
        if (manager.ClassView.activeSelf)
            lines.AddRange(manager.classList.Where(c => c.gameObject.activeSelf).Select(c => $"class {c.slot}: {c.label.text}"));
        if (manager.StudentView.activeSelf)
            lines.AddRange(manager.studentList.Where(s => s.gameObject.activeSelf).Select(s =>
                $"slot {s.slot}: {s.Sname.text} ({s.Classname.text}) present {s.Pnum}, absent {s.Anum}" + (s.presentbtn.activeSelf ? " [Present] [Absent]" : "")));
        return string.Join("\n", lines);
    }
}

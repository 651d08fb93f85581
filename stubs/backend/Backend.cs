// Small working replacement for the app's PHP backend (.../unitybackend/*.php): the records are kept in memory
// and each form is answered with a bare status number, 0 for success.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public static class Backend
{
    public static void Main(string[] args) => Create(args).Run();

    public static WebApplication Create(params string[] args)
    {
        var app = WebApplication.Create(args);
        var teachers = new Dictionary<string, string>(); // username: password
        var students = new Dictionary<string, string>(); // studentID: name
        var openClasses = new HashSet<string>();
        var marked = new HashSet<string>(); // date, class and student of each attendance

        void Script(string name, Func<Func<string, string>, int> answer) =>
            app.MapPost("/unitybackend/" + name, async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                lock (app) return answer(field => form[field].ToString()).ToString(); // a missing field counts as empty
            });

        Script("register.php", f =>
        {
            if (f("username") == "" || f("password") == "") return 1;
            return teachers.TryAdd(f("username"), f("password")) ? 0 : 2;
        });
        Script("login.php", f =>
            !teachers.TryGetValue(f("loginUser"), out var password) ? 102 : password == f("loginPass") ? 0 : 101);
        Script("addstudent.php", f =>
        {
            if (f("name") == "") return 1;
            return students.TryAdd(f("studentID"), f("name")) ? 0 : 2;
        });
        Script("editstudent.php", f =>
        {
            if (!students.ContainsKey(f("studentID"))) return 2;
            students[f("studentID")] = f("name");
            return 0;
        });
        Script("deletestudent.php", f =>
        {
            var id = students.FirstOrDefault(s => s.Value == f("NAME")).Key;
            return id != null && students.Remove(id) ? 0 : 2;
        });
        Func<Func<string, string>, int> session = f =>
            (f("Status") == "Start" ? openClasses.Add(f("ClassNamePost")) : openClasses.Remove(f("ClassNamePost"))) ? 0 : 2;
        Script("startclass.php", session);
        Script("endclass.php", session);
        Script("attendance.php", f =>
        {
            if (!students.ContainsValue(f("StudentNamePost"))) return 2;
            return marked.Add(f("DateAndTimePost") + "|" + f("ClassNamePost") + "|" + f("StudentNamePost")) ? 0 : 2;
        });
        return app;
    }
}

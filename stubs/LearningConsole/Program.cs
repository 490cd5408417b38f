// Stands in for the learning console / media host: the JSON procedures, the course pages and the media the app reaches through http_proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5080");
var dataDir = builder.Configuration["data"] ?? Path.Combine(Path.GetTempPath(), "learning-console-" + Environment.ProcessId);
Directory.CreateDirectory(dataDir);
var dbFile = Path.Combine(dataDir, "console.db");
File.Delete(dbFile);
var connString = new SqliteConnectionStringBuilder { DataSource = dbFile, Pooling = false }.ToString();
using (var seed = new SqliteConnection(connString))
{
    seed.Open();
    var cmd = seed.CreateCommand();
    cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.sql"));
    cmd.ExecuteNonQuery();
}

List<Dictionary<string, object>> Query(string sql, params (string Name, object Value)[] ps)
{
    using var conn = new SqliteConnection(connString);
    conn.Open();
    var cmd = conn.CreateCommand();
    cmd.CommandText = sql;
    foreach (var p in ps) cmd.Parameters.AddWithValue(p.Name, p.Value ?? DBNull.Value);
    var rows = new List<Dictionary<string, object>>();
    using var r = cmd.ExecuteReader();
    while (r.Read())
    {
        var row = new Dictionary<string, object>();
        for (int i = 0; i < r.FieldCount; i++) row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
        rows.Add(row);
    }
    return rows;
}

IResult Json(object value, int status = 200) => Results.Text(JsonSerializer.Serialize(value), "application/json", Encoding.UTF8, status);
IResult Fault(int status, string message) => Json(new { Fault = message }, status);

// The session's user row (MultiUserId, MultiId, names), or null.
Dictionary<string, object> SessionUser(string session) => string.IsNullOrEmpty(session) ? null : Query(
    "SELECT u.MultiUserId, u.MultiId, u.FirstName, u.LastName FROM Sessions s JOIN MultiUsers u ON u.MultiUserId = s.MultiUserId WHERE s.SessionId = @s",
    ("@s", session)).FirstOrDefault();

var app = builder.Build();
if (builder.Configuration["data"] == null) app.Lifetime.ApplicationStopped.Register(() => Directory.Delete(dataDir, true));

app.MapPost("/5console/api/{procedure}", async (string procedure, HttpRequest request) =>
{
    using var body = await JsonDocument.ParseAsync(request.Body);
    var prms = new Dictionary<string, string>();
    if (body.RootElement.TryGetProperty("Params", out var pe) && pe.ValueKind == JsonValueKind.Object)
        foreach (var p in pe.EnumerateObject())
            prms[p.Name] = p.Value.ValueKind switch { JsonValueKind.String => p.Value.GetString(), JsonValueKind.Null => null, _ => p.Value.GetRawText() };
    string P(string name) => prms.TryGetValue(name, out var v) ? v : null;
    long N(string name) => long.TryParse(P(name), out var v) ? v : 0;
    var session = body.RootElement.TryGetProperty("Session", out var se) && se.ValueKind == JsonValueKind.String ? se.GetString() : P("Session");

    if (procedure == "Login")
    {
        var user = Query("SELECT MultiId, MultiUserId, UserName, FirstName, LastName FROM MultiUsers WHERE UserName = @u AND Password = @p",
            ("@u", P("UserName") ?? ""), ("@p", P("Password") ?? "")).FirstOrDefault();
        if (user == null) return Fault(400, "Invalid user name or password");
        var sessionId = Guid.NewGuid().ToString("N");
        Query("INSERT INTO Sessions (SessionId, MultiUserId) VALUES (@s, @m)", ("@s", sessionId), ("@m", user["MultiUserId"]));
        return Json(new[] { new Dictionary<string, object> { ["SessionId"] = sessionId, ["MultiUserInfo"] = user, ["SingleUserInfo"] = null } });
    }
    if (procedure == "RegisterUser")
    {
        var fields = new[] { "UserName", "Password", "FirstName", "LastName", "Email" };
        if (fields.Any(f => string.IsNullOrWhiteSpace(P(f)))) return Fault(400, "Please fill in every field");
        if (Query("SELECT 1 FROM MultiUsers WHERE UserName = @u", ("@u", P("UserName"))).Count > 0) return Fault(400, "That user name is already taken");
        var multiId = Query("SELECT MultiId FROM Companies ORDER BY MultiId LIMIT 1")[0]["MultiId"];
        var id = Query("INSERT INTO MultiUsers (MultiId, UserName, Password, FirstName, LastName, Email) VALUES (@c, @u, @p, @f, @l, @e) RETURNING MultiUserId",
            ("@c", multiId), ("@u", P("UserName")), ("@p", P("Password")), ("@f", P("FirstName")), ("@l", P("LastName")), ("@e", P("Email")))[0]["MultiUserId"];
        Query("INSERT INTO ProductStatus SELECT @m, ProductId, 'Not Started', 0 FROM Products WHERE MultiId = @c", ("@m", id), ("@c", multiId));
        Query("INSERT INTO CustomCourseStatus SELECT @m, CustomCoursesId, 'Not Started', NULL FROM CustomCourses WHERE MultiId = @c", ("@m", id), ("@c", multiId));
        return Json(new[] { new { MultiUserId = id } });
    }

    var me = SessionUser(session);
    if (me == null) return Fault(401, "Your session has expired, please log in again");
    switch (procedure)
    {
        case "GetGenericConfig":
            return Json(Query("SELECT Id, Generic_Configuration_Key_Id, Generic_Configuration_Table_Id, Parent_Id, Value FROM Generic_Configuration " +
                "WHERE Parent_Id = @p AND Generic_Configuration_Table_Id = @t AND Generic_Configuration_Key_Id = @k ORDER BY Id",
                ("@p", N("Parent_Id")), ("@t", N("Table_Id")), ("@k", N("Key_Id"))));
        case "GetProductsUsed":
            return Json(Query("SELECT ProductId, 0 AS CustomCourseId, Title, IconUrl, ImageUrl, HTML5Live, ScormLaunchUrl FROM Products WHERE MultiId = @c " +
                "UNION ALL SELECT 0, CustomCoursesId, Title, IconUrl, ImageUrl, HTML5Live, ScormLaunchUrl FROM CustomCourses WHERE MultiId = @c", ("@c", me["MultiId"])));
        case "GetMultiUserValidProducts":
            return Json(Query("SELECT ProductId, CurrentStatus, PercentageComplete FROM ProductStatus WHERE MultiUserId = @m ORDER BY ProductId", ("@m", N("MultiUserId"))));
        case "GetMultiUsersValidCustomCourses":
            return Json(Query("SELECT CustomCoursesId, CurrentStatus, PercentageComplete FROM CustomCourseStatus WHERE MultiUserId = @m ORDER BY CustomCoursesId", ("@m", N("MultiUserId"))));
        case "GetSingleUserValidProducts":
            return Json(Query("SELECT ProductId, CurrentStatus, PercentageComplete FROM SingleUserStatus WHERE SingleId = @s ORDER BY ProductId", ("@s", N("SingleId"))));
        case "Get_Offline_Product_Media":
            return Json(Query("SELECT PageId, ProductId, MediaId, \"Order\", FileName FROM ProductMedia WHERE ProductId = @p ORDER BY \"Order\"", ("@p", N("ProductId"))));
        case "RecordActivity":
            Query("INSERT INTO Activity (MultiUserId, ActionId, Description, Time) VALUES (@m, @a, @d, @t)",
                ("@m", me["MultiUserId"]), ("@a", N("ActionId")), ("@d", P("Description")), ("@t", DateTime.UtcNow.ToString("o")));
            return Json(Array.Empty<object>());
    }
    return Fault(400, "Unknown procedure " + procedure);
});

app.MapGet("/5console/activity", () => Json(Query("SELECT a.Id, u.UserName, a.ActionId, a.Description, a.Time FROM Activity a JOIN MultiUsers u ON u.MultiUserId = a.MultiUserId ORDER BY a.Id")));

// Media: fn = {MediaId}_{FileName}; an MP4 (ftyp + moov/mvhd with the seed's duration + mdat) of about 300 KB.
app.MapMethods("/5console/course/AzureMedia.ashx", new[] { "GET", "HEAD" }, (string fn) =>
{
    var cut = (fn ?? "").IndexOf('_');
    var media = cut > 0 && long.TryParse(fn.Substring(0, cut), out var mediaId)
        ? Query("SELECT Seconds FROM ProductMedia WHERE MediaId = @m AND FileName = @f", ("@m", mediaId), ("@f", fn.Substring(cut + 1))).FirstOrDefault() : null;
    if (media == null) return Results.NotFound();
    return Results.Bytes(Mp4((long)media["Seconds"] * 1000, 300 * 1024), "video/mp4");
});

app.MapGet("/5console/course/launch", (long? productId, long? customCourseId, string session) =>
{
    var me = SessionUser(session);
    if (me == null) return Results.Content("<html><head><title>Session expired</title></head><body>Please log in again.</body></html>", "text/html", Encoding.UTF8, 401);
    var course = (productId ?? 0) > 0
        ? Query("SELECT Title, HTML5Live, ScormLaunchUrl FROM Products WHERE ProductId = @p", ("@p", productId)).FirstOrDefault()
        : Query("SELECT Title, HTML5Live, ScormLaunchUrl FROM CustomCourses WHERE CustomCoursesId = @c", ("@c", customCourseId ?? 0)).FirstOrDefault();
    if (course == null) return Results.NotFound();
    // Opening a course starts it: "Not Started" becomes "Incomplete".
    if ((productId ?? 0) > 0)
        Query("UPDATE ProductStatus SET CurrentStatus = 'Incomplete', PercentageComplete = 10 WHERE MultiUserId = @m AND ProductId = @p AND CurrentStatus = 'Not Started'", ("@m", me["MultiUserId"]), ("@p", productId));
    else
        Query("UPDATE CustomCourseStatus SET CurrentStatus = 'Incomplete', PercentageComplete = 10 WHERE MultiUserId = @m AND CustomCoursesId = @c AND CurrentStatus = 'Not Started'", ("@m", me["MultiUserId"]), ("@c", customCourseId));
    var title = WebUtility.HtmlEncode((string)course["Title"]);
    var kind = (long)course["HTML5Live"] == 1 ? "HTML5" : "SCORM";
    return Results.Content($"<html><head><title>{title}</title></head><body><h1>{title}</h1><p>{kind} course for {WebUtility.HtmlEncode(me["FirstName"] + " " + me["LastName"])}</p>" +
        "<a href=\"http://learning-console.example/5console\">Back to courses</a></body></html>", "text/html", Encoding.UTF8);
});

app.MapGet("/5console", () => Results.Content("<html><head><title>Learning console</title></head><body><h1>Learning console</h1><a href=\"http://learning-console.example/5console/docs/guide.pdf\">Guide</a></body></html>", "text/html", Encoding.UTF8));
app.MapGet("/5console/docs/guide.pdf", () => Results.File(Path.Combine(AppContext.BaseDirectory, "guide.pdf"), "application/pdf"));
app.MapGet("/5console/images/share.jpg", () => Results.File(Path.Combine(AppContext.BaseDirectory, "share.jpg"), "image/jpeg"));

app.Run();

// Writes a movie header that gives the duration in milliseconds (timescale 1000) but holds no
// track, then an mdat of zero bytes that pads the file to exactly size bytes. A player can read
// the length but finds no frames to decode, unlike real course media. For 90 seconds and 300 KB:
// duration 90000, 148 bytes before the padding, an mdat box of 307060 bytes and a file of 307200
// bytes.
static byte[] Mp4(long durationMs, int size)
{
    var ms = new MemoryStream();
    var w = new BinaryWriter(ms);
    void U32(long v) { w.Write((byte)(v >> 24)); w.Write((byte)(v >> 16)); w.Write((byte)(v >> 8)); w.Write((byte)v); }
    void Tag(string t) => w.Write(Encoding.ASCII.GetBytes(t));
    U32(24); Tag("ftyp"); Tag("isom"); U32(512); Tag("isom"); Tag("mp41");
    U32(8 + 108); Tag("moov");
    U32(108); Tag("mvhd"); U32(0); U32(0); U32(0); U32(1000); U32(durationMs); U32(0x00010000); w.Write((byte)1); w.Write((byte)0); w.Write(new byte[10]);
    foreach (var m in new long[] { 0x00010000, 0, 0, 0, 0x00010000, 0, 0, 0, 0x40000000 }) U32(m);
    w.Write(new byte[24]); U32(2);
    U32(size - ms.Length); Tag("mdat");
    w.Write(new byte[size - ms.Length]);
    return ms.ToArray();
}

// Stand-in for the two web APIs that MelroBexAPIs calls: the sync service (HttpService, /v1/)
// and the books backend (HttpServiceQuranwindosBooks, /api/v2/), plus the files the app downloads.
// Serves them from data/ (JSON) and data/files/; any API-KEY header is accepted.
// Run: dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080
using System.IO.Compression;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.FileProviders;

var data = Path.Combine(AppContext.BaseDirectory, "data");
var messages = new List<Dictionary<string, string>>(); // contact messages received
var actions = new Dictionary<string, int>(); // posted book actions, counted by "{id}/{action}"
string[] getHead = ["GET", "HEAD"];
var json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

var app = WebApplication.CreateBuilder(args).Build();
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(data, "files")), RequestPath = "/files" });

JsonNode Load(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(data, name + ".json")))!;
IEnumerable<JsonNode> Items(string name) => Load(name).AsArray().Select(n => n!);
JsonNode? Book(long id) => Items("books").FirstOrDefault(b => (long)b["id"]! == id);
string? Q(HttpContext c, string key) => c.Request.Query[key].FirstOrDefault() is { Length: > 0 } s ? s : null;
// Data URLs are written "{host}/files/..." and go out with this server's own address.
string Text(HttpContext c, object? body) => JsonSerializer.Serialize(body, json).Replace("{host}", $"{c.Request.Scheme}://{c.Request.Host}");
IResult Send(HttpContext c, object? body, int code = 200) => Results.Content(Text(c, body), "application/json", null, code);
IResult Ok(HttpContext c, object? body) => Send(c, new { status = "true", code = "200", data = body });
IResult Answer(HttpContext c, bool ok, int code, string message, IEnumerable<string> errors, object? body = null) =>
    Send(c, new { status = ok ? "true" : "false", code, message, errors, data = body }, code);
IResult NotFound(HttpContext c) => Answer(c, false, 404, "Not found", ["No such item."]);
// A missing or empty field refuses the request with the validation envelope; null lets it through.
IResult? Refuse(HttpContext c, params string[] fields) =>
    fields.Where(f => Q(c, f) == null).Select(f => $"The {f} field is required.").ToList() is { Count: > 0 } e ? Answer(c, false, 404, "The given data was invalid.", e) : null;
IEnumerable<JsonNode> Sort(IEnumerable<JsonNode> items, HttpContext c)
{
    if (Q(c, "sort_field") is not string f) return items;
    Func<JsonNode, IComparable?> key = n => n[f] is JsonValue v ? (v.TryGetValue(out decimal d) ? d : v.ToString()) : null;
    return "DESC".Equals(Q(c, "sort_direction"), StringComparison.OrdinalIgnoreCase) ? items.OrderByDescending(key) : items.OrderBy(key);
}
bool In(string? list, JsonNode? value) => list == null || list.Split(',').Contains(value?.ToString());
bool AnyIn(string? list, JsonNode? items) => list == null || items!.AsArray().Any(x => In(list, x!["id"]));
bool Has(string? text, JsonNode? value) => text == null || (value?.ToString() ?? "").Contains(text, StringComparison.OrdinalIgnoreCase);
IResult Zip(IEnumerable<(string Name, byte[] Bytes)> entries)
{
    var ms = new MemoryStream();
    using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        foreach (var (name, bytes) in entries)
            using (var s = zip.CreateEntry(name).Open()) s.Write(bytes);
    return Results.File(ms.ToArray(), "application/zip", enableRangeProcessing: true);
}
// An image edition's folder holds one blank page image (001-...), highlights.csv and markerRectangles.csv; its zip
// also holds that image under the number of every page the highlight rows name that has none of its own (002-mod@3x.png, ...).
IEnumerable<(string Name, byte[] Bytes)> Edition(string dir)
{
    var files = Directory.GetFiles(dir).Select(f => (Name: Path.GetFileName(f), Bytes: File.ReadAllBytes(f))).ToList();
    var blank = files.First(f => f.Name.StartsWith("001-"));
    return files.Concat(File.ReadLines(Path.Combine(dir, "highlights.csv")).Skip(1).Select(l => int.Parse(l.Split(',')[4])).Distinct()
        .Select(page => (Name: $"{page:D3}{blank.Name[3..]}", blank.Bytes)).Where(e => files.All(f => f.Name != e.Name)));
}

// Sync service: GETs answer {status, code, data}; the contact POST answers ReturnAPIs.
var v1 = app.MapGroup("/v1");
v1.MapGet("/pages/{slug}", (HttpContext c, string slug) => Load("pages")[slug] is JsonNode p ? Ok(c, p) : NotFound(c));
v1.MapGet("/faq", (HttpContext c) => Ok(c, Items("faq")));
v1.MapGet("/instructions", (HttpContext c) => Ok(c, Sort(Items("instructions"), c)));
v1.MapGet("/posts", (HttpContext c) => Ok(c, new { current_page = 1, data = Items("posts") }));
v1.MapGet("/releases", (HttpContext c) => Ok(c, Sort(Items("releases"), c)));
v1.MapGet("/messages/send", (HttpContext c) =>
{
    lock (messages) return Ok(c, new { current_page = 1, data = messages.Select(m => new { title = m["subject"], content = m["message"] }).ToList() });
});
v1.MapPost("/messages/send", (HttpContext c) =>
{
    string[] fields = ["name", "email", "phone", "subject", "message"];
    if (Refuse(c, fields) is IResult refused) return refused;
    lock (messages) messages.Add(fields.ToDictionary(f => f, f => Q(c, f)!));
    return Answer(c, true, 200, "Message sent.", [], messages.Count);
});

// Books backend: GET /books/ answers {data, meta}; a book alone, or {data, status, code} when asked with_books_having_docs.
var v2 = app.MapGroup("/api/v2");
v2.MapGet("/books", (HttpContext c) =>
{
    var list = Sort(Items("books").Where(b => AnyIn(Q(c, "categories"), b["categories"]) && AnyIn(Q(c, "authors"), b["authors"])
        && In(Q(c, "type"), b["type"]) && In(Q(c, "lang"), b["lang"]) && In(Q(c, "is_active"), b["is_active"])
        && (Q(c, "not_ids") is not string n || !In(n, b["id"])) && Has(Q(c, "title"), b["title"])
        && (Q(c, "q") is not string q || Has(q, b["title"]) || Has(q, b["description"]))
        && (Q(c, "last_update") is not string u || string.CompareOrdinal((string)b["updated_at"]!, u) > 0)
        && (Q(c, "with_books_having_docs") != "1" || b["files"]?["data"] != null)), c).ToList();
    int page = int.TryParse(Q(c, "page"), out var p) && p > 0 ? p : 1, limit = int.TryParse(Q(c, "limit"), out var l) && l > 0 ? l : 20;
    return Send(c, new { data = list.Skip((page - 1) * limit).Take(limit), meta = new { total = list.Count, current_page = page, last_page = Math.Max(1, (list.Count + limit - 1) / limit) } });
});
v2.MapGet("/books/{id:long}", (HttpContext c, long id) => Book(id) is not JsonNode b ? NotFound(c)
    : c.Request.Query.ContainsKey("with_books_having_docs") ? Send(c, new { data = b, status = "true", code = "200" }) : Send(c, b));
// The whole index comes as one root entry holding the book's top titles as children.
v2.MapGet("/books/{id:long}/index", (HttpContext c, long id) => Book(id) is not JsonNode b ? NotFound(c)
    : Send(c, new { id = 0, books_id = id, title = b["title"], page_id = 0, page = 0, parent = 0, title_level = 0, children = b["index"] }));
v2.MapGet("/books/{id:long}/part/{partId:long?}", (HttpContext c, long id, long? partId) =>
    Book(id)?["parts"]!.AsArray().FirstOrDefault(x => partId == null || (long)x!["id"]! == partId) is JsonNode part ? Send(c, part) : NotFound(c));
string[] bookActions = ["download", "undownload", "view", "read", "unread", "favorite", "report", "comment", "bookmark"];
v2.MapPost("/books/{id:long}/{action}", (HttpContext c, long id, string action) =>
{
    if (!bookActions.Contains(action) || Book(id) == null) return NotFound(c);
    if (action == "report" && Refuse(c, "name", "email", "type", "text") is IResult refused) return refused;
    int count;
    lock (actions) actions[$"{id}/{action}"] = count = actions.GetValueOrDefault($"{id}/{action}") + 1;
    return Answer(c, true, 200, $"{action} saved.", [], count);
});

// Downloads: static files come from data/files (UseStaticFiles above, HEAD and Range included);
// these are made on request, with HEAD and Range too.
app.MapMethods("/files/books/{id:long}.data.zip", getHead, (HttpContext c, long id) => Book(id) is not JsonNode b ? NotFound(c)
    : Zip([($"{id}.data.json", System.Text.Encoding.UTF8.GetBytes(Text(c, b)))]));
app.MapMethods("/files/masahef/{name}.zip", getHead, (HttpContext c, string name) => Path.Combine(data, "files", "masahef", name) is var dir && Directory.Exists(dir)
    ? Zip(Edition(dir)) : NotFound(c));
// Any {n}.mp3 under /files/audio/ is a minute of silence (MPEG-1 layer III, 128 kbit/s, 44.1 kHz, mono frames),
// longer than the seeded audio_timing of a track (up to 55 s), so the timed player can follow it.
app.MapMethods("/files/audio/{**path}", getHead, (HttpContext c, string path) =>
{
    if (!path.EndsWith(".mp3")) return NotFound(c);
    var mp3 = new byte[417 * 2297];
    for (var i = 0; i < mp3.Length; i += 417) new byte[] { 0xFF, 0xFB, 0x90, 0xC0 }.CopyTo(mp3, i);
    return Results.File(mp3, "audio/mpeg", enableRangeProcessing: true);
});
// The book's citation in RIS, from its catalogue entry (BookOpenUC's export).
app.MapMethods("/storage/books/{id:long}/{file}.ris", getHead, (HttpContext c, long id) => Book(id) is not JsonNode b ? NotFound(c)
    : Results.Text(string.Join("\r\n", new[] { "TY  - BOOK", $"TI  - {b["title"]}" }
        .Concat(b["authors"]!.AsArray().Select(a => $"AU  - {a!["name"]}"))
        .Concat([$"PY  - {((string?)b["published_at"])?[..4]}", $"PB  - {b["publisher"]}", $"LA  - {b["lang"]}", "ER  - ", ""])), "application/x-research-info-systems"));

app.Run();

/*
 * Part of the stand-in for the remote gateway (see Program.cs): its start and the rules that every
 * area shares. Bodies are read and replies written with Newtonsoft.Json, as the client does; every
 * reply is a ResponseDto whose HttpStatusCode is the reply's own status; a posted DTO is refused
 * with 400 when its Validate() gives any message; what is not held gives 404; lists are filtered by
 * the filled fields of the search DTO and paged. Requests are served one at a time under a lock.
 */
using System.Collections;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.Library.Tools.Tokens;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;

namespace Gateway;

public static class GatewayHost
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = builder.Build();
        new Store(app).Map();
        return app;
    }
}

public partial class Store(WebApplication app)
{
    private static readonly JsonSerializerSettings Json = new()
    {
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
    };

    private readonly object gate = new();
    private readonly Dictionary<string, byte[]> files = [];

    public void Map()
    {
        MapUsers();
        MapRoles();
        MapTokens();
        MapBasicInformation();
        MapCore();
        MapTreasury();
        Post<InsertContentDto>("FileManager/Content/Insert", (dto, _) => Check(dto.Validate()) ?? Ok(Keep(dto.Src)));
    }

    private void Post<T>(string path, Func<T, Session?, IResult> handle) where T : new() => MapBody(app.MapPost, path, handle);

    private void Put<T>(string path, Func<T, Session?, IResult> handle) where T : new() => MapBody(app.MapPut, path, handle);

    private void MapBody<T>(Func<string, Delegate, RouteHandlerBuilder> map, string path, Func<T, Session?, IResult> handle) where T : new()
    {
        map(path, async (HttpRequest request) =>
        {
            var body = JsonConvert.DeserializeObject<T>(await new StreamReader(request.Body).ReadToEndAsync(), Json) ?? new T();
            lock (gate) return handle(body, CallerOf(request));
        });
    }

    /// <summary>
    /// A GET or DELETE whose path may end in {key}; the handler gets that segment, or "" when the
    /// path has none.
    /// </summary>
    private void Get(string path, Func<string, Session?, IResult> handle) => MapKey(app.MapGet, path, handle);

    private void Delete(string path, Func<string, Session?, IResult> handle) => MapKey(app.MapDelete, path, handle);

    private void MapKey(Func<string, Delegate, RouteHandlerBuilder> map, string path, Func<string, Session?, IResult> handle)
    {
        map(path, (HttpRequest request, string? key) =>
        {
            lock (gate) return handle(key ?? "", CallerOf(request));
        });
    }

    private static IResult Reply(HttpStatusCode code, ResponseDto dto)
    {
        dto.HttpStatusCode = code;
        return Results.Content(JsonConvert.SerializeObject(dto, Json), "application/json", Encoding.UTF8, (int)code);
    }

    private static IResult Ok() => Reply(HttpStatusCode.OK, new ResponseDto());

    private static IResult Ok<T>(T data) => Reply(HttpStatusCode.OK, new ResponseDto<T> { Data = data });

    private static IResult Fail(HttpStatusCode code, params string[] messages) => Reply(code, new ResponseDto { Messages = [.. messages] });

    private static IResult NotFound() => Fail(HttpStatusCode.NotFound);

    /// <summary>
    /// Refuses with 400 when the DTO's Validate() gave any message, or when a carried file fails
    /// its own Validate(); null lets the request go on.
    /// </summary>
    private static IResult? Check(ResponseDto validation, InsertContentDto? content = null)
    {
        var messages = validation.Messages.Concat(HasFile(content) ? content!.Validate().Messages : []).ToArray();
        return messages.Length > 0 ? Fail(HttpStatusCode.BadRequest, messages) : null;
    }

    private static bool HasFile(InsertContentDto? content) => content != null && !content.Src.IsNullOrEmpty();

    private string Keep(byte[] bytes)
    {
        var accessId = Guid.NewGuid().ToString("N");
        files[accessId] = bytes;
        return accessId;
    }

    /// <summary>
    /// Stores a carried file as FileManager/Content/Insert does and gives its access id, or null
    /// when nothing is carried.
    /// </summary>
    private string? StoreFile(InsertContentDto? content) => HasFile(content) ? Keep(content!.Src) : null;

    private static T Copy<T>(object from) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(from, Json), Json)!;

    /// <summary>
    /// Copies every field that both objects name from the posted DTO onto the held one.
    /// </summary>
    private static void CopyOnto(object from, object to) => JsonConvert.PopulateObject(JsonConvert.SerializeObject(from, Json), to, Json);

    private static T? Find<T>(Dictionary<Guid, T> store, string key) where T : class =>
        Guid.TryParse(key, out var id) ? store.GetValueOrDefault(id) : null;

    private static IResult GetOne<T>(Dictionary<Guid, T> store, string key) where T : class =>
        Find(store, key) is { } item ? Ok(item) : NotFound();

    private static IResult Remove<T>(Dictionary<Guid, T> store, string key) =>
        Guid.TryParse(key, out var id) && store.Remove(id) ? Ok() : NotFound();

    /// <summary>
    /// Inserts a copy of the posted DTO under a new Id.
    /// </summary>
    private static T Insert<T>(Dictionary<Guid, T> store, object from)
    {
        var item = Copy<T>(from);
        var id = Guid.NewGuid();
        typeof(T).GetProperty("Id")!.SetValue(item, id);
        return store[id] = item;
    }

    private static IResult Edit<T>(Dictionary<Guid, T> store, Guid id, object from) where T : class
    {
        if (!store.TryGetValue(id, out var item)) return NotFound();
        CopyOnto(from, item);
        return Ok();
    }

    /// <summary>
    /// Keeps the items that match every filled field of the search DTO, then gives the requested
    /// page. A field is matched against the item's field of the same name, or of its singular for
    /// a list, or against what extra computes under that name.
    /// </summary>
    private static IResult Page<T, TSearch>(IEnumerable<T> items, PaginationRequestDto<TSearch> request, Dictionary<string, Func<T, object?>>? extra = null)
    {
        var matches = items.Where(item => Matches(item, request.Search, extra ?? [])).ToList();
        var page = request.PageSize > 0 ? matches.Skip(request.PageIndex * request.PageSize).Take(request.PageSize) : matches;
        return Reply(HttpStatusCode.OK, new PaginatedItemsDto<T>
        {
            PageIndex = request.PageIndex,
            PageSize = request.PageSize,
            Count = matches.Count,
            Items = page.ToList(),
        });
    }

    private static bool Matches<T>(T item, object? search, Dictionary<string, Func<T, object?>> extra)
    {
        foreach (var field in search?.GetType().GetProperties() ?? [])
        {
            var wanted = field.GetValue(search);
            if (wanted is null or "" || wanted is Guid id && id == Guid.Empty || wanted is IList { Count: 0 }) continue;

            // InsertTimeFrom and InsertTimeTo bound the item's InsertTime from below and above.
            var (name, bound) = wanted switch
            {
                IList => (field.Name[..^1], 0),
                DateTime when field.Name.EndsWith("From") => (field.Name[..^4], 1),
                DateTime when field.Name.EndsWith("To") => (field.Name[..^2], -1),
                _ => (field.Name, 0),
            };
            var actual = extra.TryGetValue(name, out var compute) ? compute(item) : typeof(T).GetProperty(name)?.GetValue(item);
            var matched = wanted switch
            {
                string text => actual is string value && value.Contains(text, StringComparison.OrdinalIgnoreCase),
                IList list => list.Contains(actual),
                DateTime time => actual is DateTime value && (bound == 0 ? value.Date == time.Date : bound * value.CompareTo(time) >= 0),
                _ => Equals(actual, wanted),
            };
            if (!matched) return false;
        }
        return true;
    }

    private static List<T> Newest<T>(List<T>? flow, int count) => (flow ?? []).AsEnumerable().Reverse().Take(count).ToList();
}

// Stand-in for the company's backend API: the replacement server's frame. An ASP.NET Core
// minimal API on plain HTTP at 127.0.0.1, holding a Store seeded from seed.json. Besides the
// token endpoints (Tokens.cs), every request must carry a bearer token issued here (401
// otherwise) and goes to the handler of its operation: an ESB envelope by (path,
// Header.Funcionalidad) (Esb.cs), anything else by (method, path) (Rest.cs). Handlers are the
// static methods marked [Esb] or [Rest] in this assembly; they run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Backend
{
    public sealed class Server : IDisposable
    {
        static readonly Dictionary<(string Path, string Funcionalidad), Func<EsbCall, JsonObject>> EsbHandlers =
            new Dictionary<(string, string), Func<EsbCall, JsonObject>>();
        static readonly Dictionary<(string Method, string Path), Func<RestCall, IResult>> RestHandlers =
            new Dictionary<(string, string), Func<RestCall, IResult>>();

        readonly WebApplication app;

        static Server()
        {
            var methods = typeof(Server).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
            foreach (var method in methods)
            {
                foreach (var esb in method.GetCustomAttributes<EsbAttribute>())
                {
                    EsbHandlers.Add((esb.Path, esb.Funcionalidad), method.CreateDelegate<Func<EsbCall, JsonObject>>());
                }

                foreach (var rest in method.GetCustomAttributes<RestAttribute>())
                {
                    RestHandlers.Add((rest.Method, rest.Path), method.CreateDelegate<Func<RestCall, IResult>>());
                }
            }
        }

        Server(string[] args)
        {
            Store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            Tokens = new Tokens(Store);

            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            app = builder.Build();

            // The handlers take HttpRequest, not HttpContext: a Func<HttpContext, Task<IResult>>
            // would bind as a RequestDelegate and its result would be dropped.
            app.MapPost("/oauth2/token", async (HttpRequest request) => Tokens.Token(request, await request.ReadFormAsync()));
            app.MapGet("/oauth2/authorize", (HttpRequest request) => Tokens.Authorize(request));
            app.MapPost("/{service}/token", async (HttpRequest request) => Tokens.ClientCredentials(await request.ReadFormAsync()));
            app.MapPost("/api/{service}/oauth2", async (HttpRequest request) => Tokens.ClientCredentials(await request.ReadFormAsync()));
            // The payment gateway's pages, opened by a browser: no token (Operations/PaymentOperations.cs).
            app.MapGet("/gateway/{**path}", (HttpRequest request) => { lock (Store) return Operations.PaymentOperations.Gateway(Store, request); });
            // The documents that operations made (e.g. invoice PDFs), public like a document server's links.
            app.MapGet("/files/{name}", (string name) =>
            {
                lock (Store) return Store.Files.TryGetValue(name, out var file) ? Results.File(file, name.EndsWith(".pdf") ? "application/pdf" : "application/octet-stream") : Results.NotFound();
            });
            // The maps geocoding and the outage schedule sheet, outside services called without the backend's token (Operations/AddressOperations.cs).
            app.MapGet("/maps/api/geocode/json", (HttpRequest request) => { lock (Store) return Operations.AddressOperations.Geocode(Store, request); });
            app.MapGet("/v4/spreadsheets/{id}/values/{range}", (HttpRequest request) => { lock (Store) return Operations.AddressOperations.OutageSheet(Store, request); });
            app.Map("/{**path}", Dispatch);
        }

        /// <summary>What the server holds; tests read it to check what a job changed.</summary>
        public Store Store { get; }

        public Tokens Tokens { get; }

        /// <summary>The base URL it listens on (the value for BACKEND_URL), e.g. http://127.0.0.1:5080.</summary>
        public string Url => app.Urls.First();

        /// <summary>Starts a server in this process on 127.0.0.1:port (0 picks a free port; see Url).</summary>
        public static Server Start(int port)
        {
            var server = new Server(new[] { "--urls", "http://127.0.0.1:" + port });
            server.app.Start();

            return server;
        }

        /// <summary>Runs a server until the process is stopped; args as for ASP.NET Core (--urls ...).</summary>
        public static void Run(string[] args)
        {
            using (var server = new Server(args))
            {
                server.app.Start();
                Console.WriteLine("Backend stand-in listening on " + string.Join(", ", server.app.Urls));
                server.app.WaitForShutdown();
            }
        }

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)app).Dispose();
        }

        async Task<IResult> Dispatch(HttpRequest request)
        {
            if (!Tokens.IsAuthorized(request))
            {
                return Results.StatusCode(StatusCodes.Status401Unauthorized);
            }

            JsonNode body;
            try
            {
                body = Json.Parse(await new StreamReader(request.Body).ReadToEndAsync());
            }
            catch (JsonException e)
            {
                return Results.BadRequest("The body is not JSON: " + e.Message);
            }

            string path = request.Path.Value;
            string funcionalidad = null;

            lock (Store)
            {
                if (HttpMethods.IsPost(request.Method) && body is JsonObject envelope && envelope["Header"] is JsonObject header)
                {
                    funcionalidad = header["Funcionalidad"]?.ToString();
                    if (EsbHandlers.TryGetValue((path, funcionalidad), out var esbHandler))
                    {
                        var call = new EsbCall { Store = Store, Path = path, Header = header, Body = envelope["Body"] as JsonObject, BaseUrl = request.Scheme + "://" + request.Host };
                        var reply = new JsonObject
                        {
                            ["Header"] = new JsonObject { ["IdPeticion"] = header["IdPeticion"]?.DeepClone() },
                            ["Body"] = esbHandler(call)
                        };

                        return Results.Json(reply, Json.Options);
                    }
                }

                string id = null;
                if (!RestHandlers.TryGetValue((request.Method, path), out var restHandler))
                {
                    int slash = path.LastIndexOf('/');
                    if (slash > 0 && slash < path.Length - 1 && RestHandlers.TryGetValue((request.Method, path.Substring(0, slash + 1)), out restHandler))
                    {
                        id = path.Substring(slash + 1);
                    }
                }

                if (restHandler != null)
                {
                    return restHandler(new RestCall { Store = Store, Method = request.Method, Path = path, Id = id, Request = request, Body = body });
                }
            }

            string missing = "No operation here for " + request.Method + " " + path + (funcionalidad != null ? " Funcionalidad " + funcionalidad : "");
            Console.WriteLine("backend: " + missing);
            return Results.NotFound(missing);
        }
    }
}

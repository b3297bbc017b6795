// Stand-in for the app's web service: a small working replacement on HttpListener that speaks
// JsonApiClient's protocol, with the users of a JSON file.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AlmeRio.Mobile.Web;
using AlmeRio.Mobile.Web.Base;
using Newtonsoft.Json;

namespace WebService
{
    public class User
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public UserData Data { get; set; }
    }

    public static class Service
    {
        // args: the address to listen on (http://127.0.0.1:PORT/) and the users file
        public static void Main(string[] args)
        {
            Start(args[0], args[1]);
            Console.WriteLine("listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix, string usersFile)
        {
            var users = JsonConvert.DeserializeObject<List<User>>(File.ReadAllText(usersFile));
            var tokens = new ConcurrentDictionary<string, User>();
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    (int status, string answer) = Answer(context.Request, body, users, tokens);
                    context.Response.StatusCode = status;
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes);
                    context.Response.Close();
                }
            });
            return listener;
        }

        static (int, string) Answer(HttpListenerRequest request, string body, List<User> users, ConcurrentDictionary<string, User> tokens)
        {
            string path = request.Url.AbsolutePath.TrimStart('/');
            if (path == JsonApiClient.LoginPath)
            {
                var credentials = JsonConvert.DeserializeObject<WebServiceConnectionSettings>(body);
                User user = users.FirstOrDefault(u => u.UserName == credentials.UserName && u.Password == credentials.Password);
                if (user == null)
                    return (401, "Benutzername oder Passwort falsch");
                string token = Guid.NewGuid().ToString();
                tokens[token] = user;
                return (200, token);
            }
            string auth = request.Headers["Authorization"] ?? "";
            if (!tokens.TryGetValue(auth.Replace("Bearer ", ""), out User caller))
                return (401, "Nicht angemeldet");
            if (path == nameof(GetUserDataCommand))
                return (200, JsonConvert.SerializeObject(new { data = new[] { caller.Data } }));
            return (404, "Unbekannter Befehl " + path);
        }
    }
}

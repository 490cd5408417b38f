// The maker's console client: JSON over HTTP POST to {ConsoleRootUrl}/api/{procedure}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Bravatec.Xamarin.Forms
{
    /// <summary>A fault answered by the console; Message is the text to show the user.</summary>
    public class DataAccessFaultException : Exception
    {
        public DataAccessFaultException(string message, HttpStatusCode statusCode) : base(message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }

    public class DataAccess
    {
        static readonly HttpClient client = new HttpClient();

        readonly string consoleRootUrl;

        public DataAccess(string consoleRootUrl)
        {
            this.consoleRootUrl = consoleRootUrl.TrimEnd('/');
        }

        /// <summary>Calls a procedure for the session's user; callback runs on a thread-pool thread with the call's Task.</summary>
        public void CallProcedure(string session, string procedure, List<Param> parameters, AsyncCallback callback)
        {
            Post(session, procedure, parameters, callback);
        }

        /// <summary>Calls a procedure without a session.</summary>
        public void GetData(string procedure, List<Param> parameters, AsyncCallback callback)
        {
            Post(null, procedure, parameters, callback);
        }

        void Post(string session, string procedure, List<Param> parameters, AsyncCallback callback)
        {
            var body = new JObject
            {
                ["Session"] = session,
                ["Params"] = new JObject(parameters.Select(p => new JProperty(p.Name, p.Value == null ? JValue.CreateNull() : JToken.FromObject(p.Value))))
            };
            var task = Task.Run(async () =>
            {
                using (var content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json"))
                using (var response = await client.PostAsync(consoleRootUrl + "/api/" + procedure, content).ConfigureAwait(false))
                {
                    var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        string fault = null;
                        try { fault = (string)JObject.Parse(text)["Fault"]; } catch (JsonException) { }
                        throw new DataAccessFaultException(fault ?? ("The console answered " + (int)response.StatusCode + " " + response.ReasonPhrase), response.StatusCode);
                    }
                    return text;
                }
            });
            if (callback != null)
                task.ContinueWith(t => callback(t), TaskScheduler.Default);
        }

        /// <summary>The rows of a finished call as T; throws the call's fault. skipNullRows leaves out rows sent as null.</summary>
        public List<T> GetList<T>(IAsyncResult result, bool skipNullRows = false)
        {
            var task = (Task<string>)result;
            if (task.IsFaulted)
                throw task.Exception.InnerException;
            var rows = JsonConvert.DeserializeObject<List<T>>(task.Result) ?? new List<T>();
            return skipNullRows ? rows.Where(r => r != null).ToList() : rows;
        }
    }
}

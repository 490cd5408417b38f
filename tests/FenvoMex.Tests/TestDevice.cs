/*
 * Shared harness for the tests. StartConsole launches the LearningConsole build once per test
 * process on a free loopback port and makes it the HTTP proxy, so the app's requests to the
 * console's host name reach it. Boot and LogIn start the app from its launcher with a data folder
 * and the Droid project's strings.xml. The assembly attribute turns off parallel test runs,
 * because the console process, the proxy settings and the static Port are shared by every test.
 * SilentServer accepts connections and never answers, which gives a network that hangs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Android.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenvoMex.Tests
{
    /// <summary>Starts the LearningConsole stand-in once for the test run and boots the app head on the device stand-in.</summary>
    public static class TestDevice
    {
        /// <summary>
        /// Null until StartConsole first runs. Once it is set, later calls return at once, so only
        /// one console runs per test process.
        /// </summary>
        static Process console;
        /// <summary>
        /// Port the console listens on. It is also the proxy port.
        /// </summary>
        public static int Port;

        static string RepoRoot
        {
            get
            {
                // Climbs from the test binary's folder until it reaches the folder holding
                // FenvoMex.slnx. At the file system root, Parent is null, so a missing solution
                // file ends in a NullReferenceException.
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "FenvoMex.slnx"))) dir = dir.Parent;
                return dir.FullName;
            }
        }

        public static void StartConsole()
        {
            if (console != null) return;
            // Binding to port 0 lets the OS choose a free port. The listener is stopped right away
            // so that the console can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The folder above the output folder names the build configuration. For example,
            // bin/Debug/net10.0 gives "Debug", so the console is taken from the same configuration
            // as the tests.
            var configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            var dll = Path.Combine(RepoRoot, "stubs", "LearningConsole", "bin", configuration, "net10.0", "LearningConsole.dll");
            console = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{Port}") { RedirectStandardOutput = true, UseShellExecute = false });
            // Standard output is redirected and drained into an empty handler so that the console
            // never blocks on a full pipe.
            console.OutputDataReceived += (s, e) => { };
            console.BeginOutputReadLine();
            // The console is killed when the test process exits. Any error is ignored, for example
            // when it has already exited.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { console.Kill(); } catch (Exception) { } };
            var proxy = "http://127.0.0.1:" + Port;
            // The environment variable, HttpClient.DefaultProxy and WebRequest.DefaultWebProxy all
            // point at the console. Local addresses bypass the proxy, so loopback URLs such as
            // SilentServer's are reached directly.
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            HttpClient.DefaultProxy = new WebProxy(proxy) { BypassProxyOnLocal = true };
            WebRequest.DefaultWebProxy = HttpClient.DefaultProxy;
            // Polls up to 200 times, 100 ms apart, which is about 20 seconds, until the port
            // accepts a connection.
            for (int i = 0; i < 200; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("the console stand-in did not start");
        }

        public static string NewDataFolder()
        {
            // Every call gets its own folder under the temp directory, so a boot without a folder
            // starts with no saved account.
            var dir = Path.Combine(Path.GetTempPath(), "fenvomex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Boots the app from its launcher activity, as the device does.</summary>
        public static Phone Boot(string dataFolder = null)
        {
            StartConsole();
            // The launcher activity's assembly is passed so that Phone.Boot can start the app
            // head.
            return Phone.Boot(dataFolder ?? NewDataFolder(), Path.Combine(RepoRoot, "FenvoMex.Droid", "Resources", "values", "strings.xml"), typeof(FenvoMex.Droid.MainActivity).Assembly);
        }

        /// <summary>Boots and logs in through Landing and Login; the menu is shown afterwards.</summary>
        public static Phone LogIn(string user = "demo", string password = "demo123", string dataFolder = null)
        {
            var phone = Boot(dataFolder);
            // Enter is only on the landing page. With a saved account the app opens at Log in, so
            // the tap is skipped.
            if (phone.Find("Enter") > 0) phone.Tap(phone.Find("Enter"));
            Assert.True(phone.WaitFor("Password"), phone.Screen());
            phone.Type(phone.Find("User"), user);
            phone.Type(phone.Find("Password"), password);
            phone.Tap(phone.Find("Log"));
            // Courses is a menu entry, so seeing it means the log-in went through.
            Assert.True(phone.WaitFor("Courses"), phone.Screen());
            return phone;
        }

        /// <summary>Registers a new console user (every course Not Started) and returns the user name; the password is "secret1".</summary>
        public static string NewUser()
        {
            StartConsole();
            var name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The JSON is written by hand. The name holds only letters and hex digits, so it needs
            // no escaping.
            var body = "{\"Session\":null,\"Params\":{\"UserName\":\"" + name + "\",\"Password\":\"secret1\",\"FirstName\":\"Tess\",\"LastName\":\"Tester\",\"Email\":\"t@example.com\"}}";
            using (var client = new HttpClient())
                client.PostAsync("http://learning-console.example/5console/api/RegisterUser", new StringContent(body)).Result.EnsureSuccessStatusCode();
            return name;
        }

        /// <summary>Pushes a page onto the shown navigation, on the device's main thread.</summary>
        public static void Show(Xamarin.Forms.Page page)
        {
            MainThread.Run(() => Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(page));
            MainThread.Settle();
        }

        public static string Get(string url)
        {
            // The client is new on every call and blocks on the result, using the same default
            // proxy.
            using (var client = new HttpClient()) return client.GetStringAsync(url).Result;
        }
    }

    /// <summary>A server on this machine that takes requests and answers none until it is disposed: a slow network.</summary>
    public sealed class SilentServer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Accepted connections are kept open and never read, so a client waits on them until
        /// Dispose. The lock is needed because the accept loop adds to the list on pool threads
        /// while Dispose may run on the test thread.
        /// </summary>
        readonly List<TcpClient> clients = new List<TcpClient>();

        public SilentServer()
        {
            listener.Start();
            Accept();
        }

        public string Url => "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";

        /// <summary>
        /// Started from the constructor and never awaited. The loop ends when Stop makes
        /// AcceptTcpClientAsync throw, and the catch swallows that exception.
        /// </summary>
        async void Accept()
        {
            try
            {
                while (true)
                {
                    var client = await listener.AcceptTcpClientAsync();
                    lock (clients) clients.Add(client);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The listener is stopped first so that no new connection is added after the open ones are
        /// closed.
        /// </summary>
        public void Dispose()
        {
            listener.Stop();
            lock (clients) clients.ForEach(c => c.Close());
        }
    }
}

// Device stand-in: boots the app head, keeps the shown pages and their renderers, and runs the device's commands (test API).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Android.StandIn
{
    public partial class Phone
    {
        internal static Assembly[] AppAssemblies;

        readonly Dictionary<Element, IVisualElementRenderer> renderers = new Dictionary<Element, IVisualElementRenderer>();
        readonly List<object> alerts = new List<object>();
        readonly HashSet<NavigationPage> navigations = new HashSet<NavigationPage>();
        List<Page> shownChain = new List<Page>();
        int logStart;

        public static Phone Boot(string dataFolder, string stringsXmlPath, params Assembly[] appAssemblies)
        {
            DeviceState.DataFolder = dataFolder;
            Application.Current = null; // the previous boot's app is gone; wait for the new one
            DeviceState.NetworkState = "wifi";
            DeviceState.StringsXmlPath = stringsXmlPath;
            AppAssemblies = WithReferences(appAssemblies);
            var phone = new Phone();
            lock (DeviceState.ScreenLog) phone.logStart = DeviceState.ScreenLog.Count;
            MainThread.Start();
            MainThread.Run(() =>
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (page, alert) => phone.alerts.Add(alert));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(phone, Page.ActionSheetSignalName, (page, sheet) => phone.alerts.Add(sheet));
                MainThread.Idle = phone.Refresh;
                var launcher = AppAssemblies.SelectMany(a => a.GetTypes())
                    .First(t => t.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
                DeviceState.Launch(launcher);
            });
            var end = DateTime.UtcNow.AddSeconds(30);
            while (DateTime.UtcNow < end && MainThread.Run(() => Application.Current?.MainPage == null)) Thread.Sleep(50);
            MainThread.Settle();
            return phone;
        }

        /// <summary>The app's assemblies and the ones they reference that use Forms or Android, referenced ones first.</summary>
        static Assembly[] WithReferences(Assembly[] roots)
        {
            var ordered = new List<Assembly>();
            var seen = new HashSet<string>();
            void Visit(Assembly a)
            {
                if (!seen.Add(a.GetName().Name)) return;
                foreach (var name in a.GetReferencedAssemblies())
                {
                    if (name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft") || name.Name.StartsWith("Xamarin.Forms")) continue;
                    try { Visit(Assembly.Load(name)); } catch (Exception) { }
                }
                var refs = a.GetReferencedAssemblies().Select(n => n.Name).ToList();
                if (refs.Contains("Xamarin.Forms.Core") || refs.Contains("Mono.Android")) ordered.Add(a);
            }
            foreach (var a in roots) Visit(a);
            // Registrar.RegisterAll swaps the platform's assembly to the front; keep it there so the order stays.
            ordered.Remove(typeof(Phone).Assembly);
            ordered.Insert(0, typeof(Phone).Assembly);
            return ordered.ToArray();
        }

        /// <summary>Main thread, whenever it runs idle: enables and shows the current pages and creates the renderers of their elements.</summary>
        void Refresh()
        {
            var chain = PageChain();
            if (chain.Count == 0) return;
            foreach (var page in chain)
            {
                if (!page.IsPlatformEnabled) page.IsPlatformEnabled = true;
                if (page is NavigationPage nav && navigations.Add(nav))
                    ((INavigationPageController)nav).PopRequested += (sender, e) => e.Task = Animated();
            }
            if (!chain.SequenceEqual(shownChain))
            {
                foreach (var page in shownChain.Except(chain)) page.SendDisappearing();
                shownChain = chain;
                foreach (var page in chain) page.SendAppearing();
            }
            var live = new HashSet<Page>(LivePages(Application.Current.MainPage).Concat(Application.Current.MainPage.Navigation.ModalStack.SelectMany(LivePages)));
            foreach (var gone in renderers.Where(r => !live.Contains(PageOf(r.Key))).ToList())
            {
                renderers.Remove(gone.Key);
                (gone.Value as IDisposable)?.Dispose();
            }
            Walk(chain.Last(), e => Renderer(e));
        }

        /// <summary>A page transition, as the platform's renderer runs it: the page leaves the stack once the main thread comes round again.</summary>
        static System.Threading.Tasks.Task<bool> Animated()
        {
            var done = new System.Threading.Tasks.TaskCompletionSource<bool>();
            MainThread.Post(() => done.SetResult(true));
            return done.Task;
        }

        List<Page> PageChain()
        {
            var chain = new List<Page>();
            var main = Application.Current?.MainPage;
            if (main == null) return chain;
            var page = main.Navigation.ModalStack.LastOrDefault() ?? main;
            while (page != null)
            {
                chain.Add(page);
                page = page is NavigationPage nav ? nav.CurrentPage
                    : page is TabbedPage tabs ? tabs.CurrentPage
                    : page is CarouselPage carousel ? carousel.CurrentPage
                    : page is FlyoutPage flyout ? (flyout.IsPresented ? flyout.Flyout : flyout.Detail)
                    : null;
            }
            return chain;
        }

        static IEnumerable<Page> LivePages(Page page)
        {
            yield return page;
            var children = page is NavigationPage nav ? nav.Navigation.NavigationStack
                : page is TabbedPage tabs ? tabs.Children
                : page is CarouselPage carousel ? carousel.Children.Cast<Page>()
                : page is FlyoutPage flyout ? new[] { flyout.Flyout, flyout.Detail }
                : Enumerable.Empty<Page>();
            foreach (var child in children.Where(c => c != null))
                foreach (var p in LivePages(child)) yield return p;
        }

        static Page PageOf(Element e)
        {
            while (e != null && !(e is Page)) e = e.Parent;
            return (Page)e;
        }

        /// <summary>The renderer registered by the project's assemblies for the element, created once (null when none).</summary>
        IVisualElementRenderer Renderer(Element element)
        {
            if (renderers.TryGetValue(element, out var renderer)) return renderer;
            var type = Registrar.Registered.GetHandlerType(element.GetType());
            // Only renderers from the app's own assemblies are created; an element whose
            // registered handler lives in this assembly gets no renderer and no view, where
            // Xamarin.Forms on Android creates a platform renderer for every element it shows.
            if (type == null || type.Assembly == typeof(Phone).Assembly || !typeof(IVisualElementRenderer).IsAssignableFrom(type)) return null;
            try
            {
                renderer = (IVisualElementRenderer)Activator.CreateInstance(type);
                var v = (VisualElement)element;
                // With no WidthRequest or HeightRequest the renderer's view is laid out at a fixed
                // 100 by 100, unlike the Android platform, which measures the element and lays it
                // out within its parent.
                renderer.View.Layout(0, 0, (int)(v.WidthRequest > 0 ? v.WidthRequest : 100), (int)(v.HeightRequest > 0 ? v.HeightRequest : 100));
                renderer.SetElement(v);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"renderer {type.Name}: {e}");
            }
            renderers[element] = renderer;
            return renderer;
        }

        /// <summary>Visits the visible elements under the element; a visitor answering true stops the descent.</summary>
        static void Walk(Element element, Func<Element, IVisualElementRenderer> visit)
        {
            // An invisible element gets no renderer and its children are not visited, whereas the
            // Android platform also creates renderers for hidden elements and only changes their
            // visibility.
            if (element is VisualElement ve && !ve.IsVisible) return;
            if (visit(element) != null) return;
            IEnumerable<Element> children = element is ContentPage page ? new[] { page.Content }
                : element is ILayoutController layout ? layout.Children
                : Enumerable.Empty<Element>();
            foreach (var child in children.Where(c => c != null).ToList()) Walk(child, visit);
        }

        // ---- the device's operations (test API) ----

        public string Screen() => MainThread.Run(() => Build().Text);

        public void Tap(int n) => Do(() => ItemAt(n).Tap?.Invoke());

        public void Type(int n, string text) => Do(() => ItemAt(n).Type?.Invoke(text));

        public void Toggle(int n) => Do(() => ItemAt(n).Toggle?.Invoke());

        public void Back() => Do(() =>
        {
            if (alerts.Count > 0) { Answer(alerts.Last(), null); return; }
            var main = Application.Current.MainPage;
            var modal = main.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed()) main.Navigation.PopModalAsync();
            }
            else main.SendBackButtonPressed();
        });

        public void Answer(string buttonText) => Do(() =>
        {
            if (alerts.Count == 0) throw new InvalidOperationException("no alert is shown");
            Answer(alerts.Last(), buttonText);
        });

        void Answer(object alert, string button)
        {
            alerts.Remove(alert);
            if (alert is AlertArguments a)
            {
                if (button != null && button != a.Accept && button != a.Cancel) throw new ArgumentException("no button " + button);
                a.SetResult(button != null && button == a.Accept);
            }
            else if (alert is ActionSheetArguments s)
            {
                s.SetResult(button ?? s.Cancel);
            }
        }

        public void Network(string wifiCellularNone) => Do(() => DeviceState.NetworkState = wifiCellularNone);

        public void Sleep() => Do(DeviceState.Pause);

        public void Resume() => Do(DeviceState.Resume);

        public void Seek(double seconds) => Do(() => Android.Widget.VideoView.DeviceSeek(seconds));

        public bool WaitFor(string text, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            do
            {
                if (Screen().Contains(text)) return true;
                Thread.Sleep(100);
            } while (DateTime.UtcNow < end);
            return false;
        }

        public int Find(string text) => MainThread.Run(() =>
        {
            var item = Build().Items.FirstOrDefault(i => i.Text.Contains(text));
            return item?.Number ?? -1;
        });

        public void Quit() => Do(() =>
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MainThread.Idle = null;
            DeviceState.Pause();
        });

        void Do(Action action)
        {
            MainThread.Run(action);
            MainThread.Settle();
        }

        Item ItemAt(int n) => Build().Items.FirstOrDefault(i => i.Number == n) ?? throw new ArgumentException("no item " + n + " on the screen");
    }
}

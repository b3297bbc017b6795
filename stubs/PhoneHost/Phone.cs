// Stand-in for a phone platform, not a renderer: what Forms.Init and a renderer do on a device,
// reduced to what handyCubes.App reaches. One main thread runs the app; typed lines are the input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AlmeRio.Mobile.Client.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public class Phone : SynchronizationContext, IPlatformServices
    {
        public static string Platform = Environment.GetEnvironmentVariable("PHONE_PLATFORM") ?? Device.Android;

        public static Action<string> Log = Console.WriteLine;

        static readonly Phone mainThread = new Phone();
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int operations;

        // Platform part
        public static void Init()
        {
            Device.PlatformServices = mainThread;
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            // Every alert is logged and answered at once with false, the cancel result, where a
            // device shows a dialog and waits for the user's tap.
            MessagingCenter.Subscribe<Page, AlertArguments>(mainThread, Page.AlertSignalName, (page, alert) =>
            {
                Log($"alert: {alert.Title}: {alert.Message} [{alert.Cancel}]");
                alert.SetResult(false);
            });
        }

        public string RuntimePlatform => Platform;
        /// <summary>
        /// Always false here, where a device answers true when asked off its UI thread.
        /// </summary>
        public bool IsInvokeRequired => false;
        /// <summary>
        /// Fixed to Light; a device reports its system theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => queue.Add(action);
        public void StartTimer(TimeSpan interval, Func<bool> callback) =>
            Task.Delay(interval).ContinueWith(_ => queue.Add(() => { if (callback()) StartTimer(interval, callback); }));
        public Ticker CreateTicker() => new TimerTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            new double[] { 14, 10, 12, 17, 22, 16, 20, 24, 18, 12 }[(int)size];
        /// <summary>
        /// GetHash and GetMD5Hash throw here, unlike the device platforms, which return the hash;
        /// the members below them throw as well.
        /// </summary>
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();

        // The main thread: awaits in the app come back here; async void handlers count as running.
        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        /// <summary>
        /// Runs the action on the main thread, then what it started, until the app is idle.
        /// </summary>
        public static void Run(Action action)
        {
            SetSynchronizationContext(mainThread);
            action();
            while ((mainThread.operations > 0 || mainThread.queue.Count > 0) && mainThread.queue.TryTake(out Action next, 10000))
                next();
        }

        // Screen part
        public static void Start(Application app) => Run(() =>
        {
            app.PropertyChanged += (s, e) => { if (e.PropertyName == "MainPage") Show(app.MainPage); };
            app.SendStart();
            Show(app.MainPage);
        });

        static void Show(Page page)
        {
            foreach (Page p in Tree(page).OfType<Page>())
                p.IsPlatformEnabled = true;
            if (page is MasterDetailPage m)
                m.PropertyChanged += (s, e) => { if (e.PropertyName == "Detail") Show(m.Detail); };
            Log("page: " + page.GetType().Name);
            page.SendAppearing();
        }

        static IEnumerable<Element> Tree(Element e) =>
            new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(Tree));

        // Input: one typed line, as a person would do it on the device
        public static void Input(string line) => Run(() =>
        {
            string[] typed = line.Split('=', 2);
            foreach (Element e in Tree(Application.Current.MainPage).ToList())
            {
                if (e is Entry entry && typed.Length == 2 && entry.Placeholder == typed[0])
                    entry.Text = typed[1];
                else if (e is Button button && button.Text == line)
                    ((IButtonController)button).SendClicked();
                else if (e is ListView list && list.ItemsSource is IEnumerable<MainMenuItem> items && items.FirstOrDefault(i => i.Caption == line) is MainMenuItem item)
                    list.SelectedItem = item;
                else if (e is Label label && label.Text == line && label.Parent is Layout<View> layout)
                    foreach (CheckBox box in layout.Children.OfType<CheckBox>())
                        box.IsChecked = !box.IsChecked;
                else if (e is Page page && NameScope.GetNameScope(page) != null && page.FindByName<View>(line) is View view)
                    foreach (TapGestureRecognizer tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.SendTapped(view);
            }
        });

        class TimerTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => mainThread.queue.Add(() => SendSignals()), null, 0, 16);
            protected override void DisableTimer() => timer?.Dispose();
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}

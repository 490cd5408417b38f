// The maker's shell DataManager: the logged-in session, its console client and cached lists.
using System;
using System.Collections.Generic;
using System.Linq;
using Bravatec.Xamarin.Forms;
using Xamarin.Forms;

namespace Bravatec.Xamarin.Shell
{
    public class DataManager
    {
        /// <summary>Action ids stored with RecordActivity.</summary>
        public enum enumActions
        {
            ProductLaunched = 1,
            ProductLaunchAttempt = 2,
            SearchEntered = 3,
            PushNotificationOpened = 4
        }

        /// <summary>The keys under which the push receiver leaves the id of the item to open; App.OnSleep clears them.</summary>
        static readonly string[] PushKeys =
        {
            "BravatecMobileConsolePushMessageIdToLaunch",
            "BravatecMobileConsolePushNewsIdToLaunch",
            "BravatecMobileConsolePushUserUploadIdSubmitted",
            "BravatecMobileConsolePushUserUploadIdApproved"
        };

        public DataManager(string sessionId, Options options, MultiUserExtended multiUser, Bravatec.Xamarin.Forms.Single singleUser, DataAccess dataAccess = null)
        {
            SessionId = sessionId;
            Options = options;
            MultiUser = multiUser;
            SingleUser = singleUser;
            DataAccess = dataAccess ?? new DataAccess(options.ConsoleRootUrl);
            NetworkManager = new NetworkManager();
        }

        public string SessionId { get; set; }
        public Options Options { get; set; }
        public MultiUserExtended MultiUser { get; set; }
        public Bravatec.Xamarin.Forms.Single SingleUser { get; set; }
        public DataAccess DataAccess { get; set; }
        public NetworkManager NetworkManager { get; }

        public List<Generic_Configuration> l_GenericConfig = new List<Generic_Configuration>();
        public List<ProductsUsed> l_ProductsUsed = new List<ProductsUsed>();
        public List<ValidProduct> l_ValidProducts = new List<ValidProduct>();

        /// <summary>Tells the user about a failed call, on the main thread, on the page in front.</summary>
        public void GenericFaultHandling(Exception ex)
        {
            var message = ex is DataAccessFaultException ? ex.Message : "Something went wrong talking to the server: " + ex.Message;
            global::Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                var page = Application.Current?.MainPage;
                if (page == null) return;
                var shown = page.Navigation.ModalStack.LastOrDefault() ?? page.Navigation.NavigationStack.LastOrDefault() ?? page;
                shown.DisplayAlert("Error", message, "OK");
            });
        }

        /// <summary>Stores a user action with the session's user on the console; failures are not shown.</summary>
        public void RecordActivity(int action, string description)
        {
            DataAccess.CallProcedure(SessionId, "RecordActivity", new List<Param> { new Param("ActionId", action), new Param("Description", description) }, result =>
            {
                try { DataAccess.GetList<object>(result); } catch (Exception) { }
            });
        }

        /// <summary>Handles an id that a push notification left under one of the push keys: records it and clears the key.</summary>
        public void HandlePushNotificationSuppliedInfo()
        {
            var settings = DependencyService.Get<ISettingsManager>();
            foreach (var key in PushKeys)
            {
                var id = settings.Load(key);
                if (string.IsNullOrWhiteSpace(id)) continue;
                RecordActivity((int)enumActions.PushNotificationOpened, "Push - " + key + " - " + id);
                settings.Save(key, "");
            }
        }
    }

    public class NetworkStatusChangeEventArgs : EventArgs
    {
        /// <summary>"wifi", "cellular" or "no connection".</summary>
        public string NewStatus { get; set; }
    }

    /// <summary>Polls ISettingsManager.InternetConnectionStatus once a second and raises NetworkStatusChange when it changes.</summary>
    public class NetworkManager
    {
        string status;

        public event EventHandler<NetworkStatusChangeEventArgs> NetworkStatusChange;

        public NetworkManager()
        {
            var settings = DependencyService.Get<ISettingsManager>();
            status = settings.InternetConnectionStatus();
            global::Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                var now = settings.InternetConnectionStatus();
                if (now != status)
                {
                    status = now;
                    NetworkStatusChange?.Invoke(this, new NetworkStatusChangeEventArgs { NewStatus = now });
                }
                return true;
            });
        }
    }
}

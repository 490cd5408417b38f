/*
 * Starts at the login page inside a NavigationPage, or at a Landing page given the login page when
 * landing is enabled and no account is saved. A successful login builds the session's DataManager,
 * subscribes to its network changes and pushes a NavContainer modally over the login page. OnSleep
 * stamps the time and empties four push-launch keys. OnResume relaunches after a long sleep, and
 * otherwise passes any pending push info to the shared Menu.DataManager. Each network change looks
 * for video records ready to sync for the multi user.
 */
using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Forms.Menu;
using Bravatec.Xamarin.Shell;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenvoMex
{
	public class App : Application
	{
		private DateTime dt_Sleep;
		private DataManager dataManager;

		private VideoDataAccess vda;
		Task<bool> readyToSync;

		public App()
		{
			Launch();
		}

		protected override void OnStart()
		{

		}

		protected override void OnSleep()
		{
			this.dt_Sleep = DateTime.Now;
			DependencyService.Get<ISettingsManager>().Save("BravatecMobileConsolePushMessageIdToLaunch", "");
			DependencyService.Get<ISettingsManager>().Save("BravatecMobileConsolePushNewsIdToLaunch", "");
			DependencyService.Get<ISettingsManager>().Save("BravatecMobileConsolePushUserUploadIdSubmitted", "");
			DependencyService.Get<ISettingsManager>().Save("BravatecMobileConsolePushUserUploadIdApproved", "");

		}

		protected override void OnResume()
		{

			// Without an earlier OnSleep, dt_Sleep is DateTime.MinValue, so the span is huge and
			// the app relaunches to login.
			TimeSpan tsSleepTime = DateTime.Now - this.dt_Sleep;

			// After more than 55 minutes asleep, Launch builds a new MainPage, which drops the old
			// navigation and the pages pushed over it.
			if (tsSleepTime.TotalMinutes > 55)
			{
				this.Launch();
			}
			else
			{
				if (this.MainPage is Login)
				{
					var login = (Login)this.MainPage;
					if (login.Navigation.ModalStack.Count > 0)
					{
						var modalPage = login.Navigation.ModalStack[login.Navigation.ModalStack.Count - 1];
						if (modalPage is NavContainer)
						{
							NavContainer page = (NavContainer)modalPage;
							var menu = page.m_Menu;
						}
					}
				}
			}

			//Check for push notifications coming from the device
			if (Menu.DataManager != null)
			{
				Menu.DataManager.HandlePushNotificationSuppliedInfo();
			}
		}

		private void Launch()
		{
			Settings o = new Settings();

			var app = new Login(o);

			app.LoginSuccessful += (object sender, LoginSuccessfulEventArgs e) =>
			{//User logged in launch the nav container page containing the menu

				// The session set-up and the modal push run on the UI thread, since the login
				// event is not assumed to arrive there.
				Device.BeginInvokeOnMainThread(() =>
				{
					this.dataManager = new DataManager(e.SessionId, o, e.MultiUserInfo, e.SingleUserInfo);

					this.dataManager.NetworkManager.NetworkStatusChange += NetworkHasChanged;

					app.Navigation.PushModalAsync(new NavContainer(this.dataManager));
				}
				);
			};

			Page launchPage = app;

			if (o.HasLandingPage && !Login.HasAccountSaved())
			{
				launchPage = new Landing(app);
			}

			MainPage = new NavigationPage(launchPage);
		}

		private void SaveNewVideoData(VideoData item)
		{
			vda.SaveVideoData(ref item);
		}

		private void NetworkHasChanged(object sender, NetworkStatusChangeEventArgs e)
		{
			if (vda == null)
			{
				vda = new VideoDataAccess();
			}

			vda.LookForReadyToSyncItems(dataManager.MultiUser.MultiId);
		}
	}
}

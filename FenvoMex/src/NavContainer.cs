/*
 * Builds the app's navigation shell. A new NavigationPage, not this instance, is rooted at the
 * menu, styled from the options, and set as the application's main page. Garbage collection is
 * forced after construction and after every push and pop.
 */
using Bravatec.Xamarin.Forms.Menu;
using Bravatec.Xamarin.Shell;
using System;
using System.Linq;
using Xamarin.Forms;

namespace FenvoMex
{
	public class NavContainer : NavigationPage
	{
		internal Bravatec.Xamarin.Forms.Menu.Menu m_Menu;

		public NavContainer(DataManager dataManager)
		{
			var options = dataManager.Options;

			this.m_Menu = new Bravatec.Xamarin.Forms.Menu.Menu(options.MenuData, dataManager);
			NavigationPage navPage = new NavigationPage(this.m_Menu);

			navPage.BarBackgroundColor = options.NavBarBackground;
			navPage.BarTextColor = options.NavBarText;

			Xamarin.Forms.Application.Current.MainPage = navPage;

			GC.Collect();

			navPage.Pushed += (sender, e) =>
			{
				GC.Collect();
			};

			navPage.Popped += (sender, e) =>
			{
				if (e.Page is CourseVideos)
				{
					((CourseVideos)e.Page).Dispose();
				}

				// Leaving the viewer reloads the products on the most recently pushed
				// MIRIVOCourses page still in the stack, so its view reflects any progress.
				if (e.Page is CourseViewer)
				{
					// Get the topmost refreshable page
					var courseUpdatePage = navPage.Navigation.NavigationStack.Where(w => w is MIRIVOCourses).Cast<MIRIVOCourses>().LastOrDefault();

					// Refresh it!
					if (courseUpdatePage != null)
						courseUpdatePage.GetValidProducts();
				}

				GC.Collect();
			};
		}
	}
}

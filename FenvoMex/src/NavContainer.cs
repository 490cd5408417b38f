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
			var mOption = dataManager.Options;

			this.m_Menu = new Bravatec.Xamarin.Forms.Menu.Menu(mOption.MenuData, dataManager);
			NavigationPage navPage = new NavigationPage(this.m_Menu);

			Page p = navPage;

			navPage.BarBackgroundColor = mOption.NavBarBackground;
			navPage.BarTextColor = mOption.NavBarText;

			Xamarin.Forms.Application.Current.MainPage = p;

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

				if (e.Page is CourseViewer)
				{
					// Get the topmost refreshable page
					var CourseUpdatePage = Enumerable.LastOrDefault(Enumerable.Cast<MIRIVOCourses>(Enumerable.Where(navPage.Navigation.NavigationStack, w => w is MIRIVOCourses)));

					// Refresh it!
					if (CourseUpdatePage != null)
						CourseUpdatePage.GetValidProducts();
				}

				GC.Collect();
			};
		}
	}
}

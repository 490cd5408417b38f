/*
 * Builds a page of course category cards and the asynchronous data chain that feeds it. If the
 * data manager has no generic configuration yet, the constructor starts a chain of callbacks: a
 * gating config lookup, a second lookup whose rows are appended to DataManager.l_GenericConfig,
 * products used, then valid products for the multi or single user (multi also adds custom
 * courses), ending with drawCatogories marshalled onto the main thread. drawCatogories parses each
 * config value into a display order and a list of product ids, then renders one card per category
 * in ascending order, with progress taken from Pass or Complete statuses. Tapping a card requires
 * the previous category to be fully complete before MIRIVOCourses is pushed, and an interlocked
 * flag drops taps that arrive while one is being handled. CheckConnectionBeforeLaunch gates
 * launching a course on the reported connection type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Forms.Menu;
using Xamarin.Forms;

using Bravatec.Xamarin.Shell;

namespace FenvoMex
{
	public partial class CoursesMenu : Bravatec.Xamarin.Forms.Menu.MenuContainerPage
	{
		/// <summary>
		/// Shared holder of session, options, data access and the lists (l_GenericConfig,
		/// l_ValidProducts, l_ProductsUsed) that the callbacks fill and drawCatogories reads.
		/// </summary>
		DataManager DataManager;

		string s_LaunchedCourseTitle = "";

		Entry e_Search;
		StackLayout sl_CourseList;

		Bravatec.Xamarin.Forms.MultiUserExtended mu_MultiUser;
		ActivityIndicator ai_Loading;
		Label lbl_NoCourses;

		/// <summary>
		/// Set just before a valid-products request is sent and cleared when the last callback of
		/// that chain starts, or when the multi-user step fails, so GetValidProducts ignores repeat
		/// calls while a request is in flight.
		/// </summary>
		bool b_GettingValidProds = false;

		public BoxView progressPercentageBar = new BoxView
		{
			Color = Color.Purple,
			HeightRequest = 10,
			WidthRequest = 20,
			BackgroundColor = Color.Yellow
		};

		public Generic_Configuration_Keys GenericConfigKeys;
		public Generic_Configuration_Tables GenericConfigTables;
		public Generic_Configuration GenericConfig;

		List<Generic_Configuration_Keys> l_GenericConfigKeys = new List<Generic_Configuration_Keys>();
		List<Generic_Configuration_Tables> l_GenericConfigTables = new List<Generic_Configuration_Tables>();
		List<Generic_Configuration> l_GenericConfig = new List<Generic_Configuration>();

		bool b_GettingValidConfigs = false;

		/// <summary>
		/// 0 when idle and 1 while a card tap is being handled; Interlocked.Exchange swaps it
		/// atomically so a second tap during the awaited navigation returns at once.
		/// </summary>
		int _isBusy;

		internal Bravatec.Xamarin.Forms.Menu.Menu m_menu;

		public CoursesMenu(DataManager dataManager) : base(false)
		{
			DataManager = dataManager;

			Title = "Menu";

			BackgroundColor = DataManager.Options.PageBackground;

			if (dataManager.Options.BackgroundImage != null)
			{
				this.BackgroundImage = dataManager.Options.BackgroundImage;
			}

			NavigationPage.SetHasBackButton(this, dataManager.Options.ShowNavbarButtons);

			NavigationPage.SetHasNavigationBar(this, dataManager.Options.ShowNavBarMenu);

			var grid = new Grid()
			{
				Padding = 0,
				RowSpacing = 0
			};

			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
			// The two outer columns are only .10 units wide, so the middle star column takes
			// almost the whole width.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.10, GridUnitType.Absolute) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.10, GridUnitType.Absolute) });

			grid.Children.Add(new BoxView { BackgroundColor = DataManager.Options.PageBackground });

			sl_CourseList = new StackLayout
			{
				Padding = 0,
				Spacing = 3
			};

			var sv = new ScrollView()
			{
				Padding = 0,
				Content = sl_CourseList
			};

			// The scroll view sits in the middle column of row 0, and the spinner goes below it in
			// row 1 until drawCatogories hides it.
			grid.Children.Add(sv, 1, 0);

			ai_Loading = new ActivityIndicator
			{
				IsVisible = true,
				IsRunning = true,
				WidthRequest = 60,
				HeightRequest = 60,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};

			grid.Children.Add(ai_Loading, 1, 1);

			lbl_NoCourses = new Label
			{
				Text = "No Courses",
				IsVisible = false,
				FontSize = 16,
				TextColor = DataManager.Options.DarkText,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
			};

			grid.Children.Add(lbl_NoCourses);

			Content = grid;

			// When configuration is already cached, the whole fetch chain is skipped and
			// drawCatogories runs right away against whatever l_ValidProducts currently holds.
			if (dataManager.l_GenericConfig.Count == 0)
			{
				// The rows from this first lookup are used only as a gate in
				// UpdateGenericConfigurationCompleted; they are not stored.
				DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetGenericConfig", new List<Param>() { new Param("Parent_Id", DataManager.MultiUser.MultiId), new Param("Table_Id", 1), new Param("Key_Id", 87) }, UpdateGenericConfigurationCompleted);
			}
			else
			{
				drawCatogories();
			}

			// Replaces the options background assigned at the top of the constructor.
			BackgroundColor = Color.FromRgb(217, 217, 217);
		}

		/// <summary>
		/// Continues the chain only when exactly one row comes back; with zero or several rows
		/// nothing else is requested, so the spinner stays visible.
		/// </summary>
		void UpdateGenericConfigurationCompleted(IAsyncResult result)
		{
			try
			{
				var l_genericConfig = DataManager.DataAccess.GetList<Generic_Configuration>(result);

				if (l_genericConfig.Count() == 1)
				{
					DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetGenericConfig", new List<Param>() { new Param("Parent_Id", DataManager.MultiUser.MultiId), new Param("Table_Id", 1), new Param("Key_Id", 90) }, GetGenericConfiguration);
				}
			}
			catch (Exception ex)
			{
				DataManager.GenericFaultHandling(ex);
			}
		}

		/// <summary>
		/// Appends each returned row, copying its key id, id and value, to
		/// DataManager.l_GenericConfig without clearing it first, then requests products used.
		/// </summary>
		void GetGenericConfiguration(IAsyncResult result)
		{
			try
			{
				var l_genConfig = DataManager.DataAccess.GetList<Generic_Configuration>(result);

				foreach (var gc in l_genConfig)
				{
					DataManager.l_GenericConfig.Add(new Generic_Configuration()
					{
						Generic_Configuration_Key_Id = gc.Generic_Configuration_Key_Id,
						Id = gc.Id,
						Value = gc.Value
					});
				}

				DataManager.DataAccess.GetData("GetProductsUsed", new List<Param>() { new Param("Session", DataManager.SessionId) }, GetProductsUsedCompleted);
			}
			catch (Exception ex)
			{
				DataManager.GenericFaultHandling(ex);
			}
		}

		void GetProductsUsedCompleted(IAsyncResult result)
		{
			try
			{
				DataManager.l_ProductsUsed = DataManager.DataAccess.GetList<ProductsUsed>(result);

				GetValidProducts();
			}
			catch (Exception ex)
			{
				DataManager.GenericFaultHandling(ex);
			}
		}

		/// <summary>
		/// Clears l_ValidProducts before fetching. MultiUser takes precedence over SingleUser; if
		/// neither is set, no request is made, the flag stays false and no redraw follows.
		/// </summary>
		public void GetValidProducts()
		{
			if (b_GettingValidProds == false)
			{
				DataManager.l_ValidProducts.Clear();

				if (DataManager.MultiUser != null)
				{
					b_GettingValidProds = true;
					DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetMultiUserValidProducts", new List<Param>() { new Param("MultiUserId", DataManager.MultiUser.MultiUserId) },
					GetMultiUserValidProductsCompleted);
				}
				else if (DataManager.SingleUser != null)
				{
					b_GettingValidProds = true;
					DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetSingleUserValidProducts", new List<Param>() { new Param("SingleId", DataManager.SingleUser.SingleId) },
					GetSingleUserValidProductsCompleted);
				}
			}
		}

		/// <summary>
		/// Each percentage is rounded, turned into a string and parsed back to an int. Math.Round
		/// defaults to round-half-to-even, so 66.5 becomes 66 and 67.5 becomes 68.
		/// </summary>
		void GetMultiUserValidProductsCompleted(IAsyncResult result)
		{
			try
			{
				var MultiUserValidUsers_Employees_View = DataManager.DataAccess.GetList<MultiUsersValidUsers_Employees_View>(result);

				foreach (var m in MultiUserValidUsers_Employees_View)
				{
					DataManager.l_ValidProducts.Add(new ValidProduct
					{
						ProductId = m.ProductId,
						CurrentStatus = m.CurrentStatus,
						PercentageComplete = Int32.Parse(Math.Round(m.PercentageComplete).ToString())
					});
				}

				// The flag stays set through this second request and is cleared only when its
				// callback starts.
				DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetMultiUsersValidCustomCourses", new List<Param>() { new Param("MultiUserId", DataManager.MultiUser.MultiUserId) }, GetMultiUsersValidCustomCoursesCompleted);
			}
			catch (Exception ex)
			{
				// Clearing the flag on failure lets a later GetValidProducts call try again.
				b_GettingValidProds = false;
				DataManager.GenericFaultHandling(ex);
			}
		}

		/// <summary>
		/// Custom course entries set CustomCourseId rather than ProductId, and a missing percentage
		/// is treated as 0.
		/// </summary>
		void GetMultiUsersValidCustomCoursesCompleted(IAsyncResult result)
		{
			try
			{
				b_GettingValidProds = false;

				var MultiUserValidCustomCourses_View = DataManager.DataAccess.GetList<MultiUsersValidCustomCourses_View>(result);

				foreach (var m in MultiUserValidCustomCourses_View)
				{
					DataManager.l_ValidProducts.Add(new ValidProduct
					{
						CustomCourseId = m.CustomCoursesId,
						CurrentStatus = m.CurrentStatus,
						PercentageComplete = Int32.Parse(Math.Round(((m.PercentageComplete.HasValue) ? m.PercentageComplete.Value : 0), 0).ToString())
					});
				}

				// The callbacks may arrive off the UI thread, so the redraw that touches views is
				// posted to the main thread.
				Device.BeginInvokeOnMainThread(drawCatogories);

			}
			catch (Exception ex)
			{
				DataManager.GenericFaultHandling(ex);
			}
		}

		/// <summary>
		/// The single-user path has no custom-course step, so this is the last callback and it
		/// redraws directly.
		/// </summary>
		void GetSingleUserValidProductsCompleted(IAsyncResult result)
		{
			try
			{
				b_GettingValidProds = false;
				var SingleUserValidUsers_View = DataManager.DataAccess.GetList<SingleUsersValidUsers_View>(result);

				foreach (var s in SingleUserValidUsers_View)
				{
					DataManager.l_ValidProducts.Add(new ValidProduct
					{
						ProductId = s.ProductId,
						CurrentStatus = s.CurrentStatus,
						PercentageComplete = Int32.Parse(Math.Round(s.PercentageComplete).ToString())
					});

				}

				Device.BeginInvokeOnMainThread(drawCatogories);
			}
			catch (Exception ex)
			{
				DataManager.GenericFaultHandling(ex);
			}
		}

		void drawCatogories()
		{
			// These three arrays are indexed by categoryIndex, which is a category's position in
			// the sorted order, so the first sorted category takes the first entry of each.
			string[] courseNames = new string[]
				{
					"ECL",
					"Thor Cluster",
					"Roxie Cluster"
				};

			string[] courseDescriptions = new string[]
			{
				"ECL Development using ECL IDE",
				"Data Refinery",
				"Data Delivery"
			};

			string[] courseMicroDes = new string[]
			{
				"",
				"Extraction Transformation Loading",
				"High Performance Highly Concurrent Real-time Delivery"
			};

			ai_Loading.IsRunning = false;
			ai_Loading.IsVisible = false;

			sl_CourseList.Children.Clear();
			// Opacity starts at 0 so the rebuilt list fades in through the FadeTo call at the end.
			sl_CourseList.Opacity = 0;

			//Get and order catagories
			Dictionary<int, List<string>> courseRoot = new Dictionary<int, List<string>>();

			foreach (Generic_Configuration gc in DataManager.l_GenericConfig)
			{
				// A value such as "2-101,102,,103" gives display order 2 and ids
				// ["101","102","103"], because empty entries are dropped. A value without "-"
				// gives an empty id list, and the whole value is parsed as the order.
				var coursesIn = gc.Value.Contains("-")
					? gc.Value.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList() : new List<string>();

				var childDisplayOrder = (gc.Value.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[0]);

				//Edge case; make sure no duplicate display order key
				int generatedDisplayOrder = Int32.Parse(childDisplayOrder);
				int iterator = 0;
				int iteratorDeadEnd = 20;

				while (courseRoot.ContainsKey(generatedDisplayOrder))
				{
					generatedDisplayOrder++;

					if (iterator == iteratorDeadEnd)
					{
						//In case of redundancy
						generatedDisplayOrder = new Random().Next(300000, 500000);
						break;
					}

					iterator++;
				}

				courseRoot.Add(generatedDisplayOrder, coursesIn);
			}

			var categoryIndex = 0;

			// Ascending key order fixes both the card order and the categoryIndex used for the
			// titles.
			foreach (var keyPair in (from cr in courseRoot orderby cr.Key select cr))
			{
				var displayOrder = keyPair.Key;
				var l_courses = keyPair.Value;

				// Id "735" is removed here, and this filtered list is what gets counted, shown and
				// passed on to MIRIVOCourses.
				l_courses = l_courses.Where(c => c != "735").ToList();

				// Counts valid products whose ProductId string appears in the list; listed ids
				// that match no valid product are not counted.
				int totalCourseCount = DataManager.l_ValidProducts.Count(p => l_courses.Contains(p.ProductId.ToString()));

				var t_box = new TapGestureRecognizer();

				var g_frame = new Frame
				{
					Padding = 0,
					OutlineColor = Color.Transparent,
					Margin = 7.5,
					HasShadow = true,
					BackgroundColor = Color.White,
					ClassId = displayOrder.ToString()
				};

				var transparentBoxS = new BoxView()
				{
					BackgroundColor = Color.Transparent
				};

				var g_wholeBox = new Grid
				{
					Padding = 0,
					ColumnSpacing = 5,
					RowSpacing = 0,
					BackgroundColor = (sl_CourseList.Children.Count % 2 == 0) ? DataManager.Options.AlternatingRowBackground1 : DataManager.Options.AlternatingRowBackground2
				};

				// Auto rows ignore their numeric value and size to their content; only rows 3 and
				// 4 are fixed, at 45 and 35.
				g_wholeBox.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(50, GridUnitType.Auto) });
				g_wholeBox.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(15, GridUnitType.Auto) });
				g_wholeBox.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(15, GridUnitType.Auto) });
				g_wholeBox.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(45, GridUnitType.Absolute) });
				g_wholeBox.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(35, GridUnitType.Absolute) });
				g_wholeBox.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30, GridUnitType.Auto) });

				g_wholeBox.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

				var g_header = new Grid
				{
					Padding = new Thickness(15, 0, 15, 0),
					RowSpacing = 0,
					ColumnSpacing = 0
				};

				g_header.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0.5, GridUnitType.Star) });
				g_header.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0.3, GridUnitType.Star) });
				g_header.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0.2, GridUnitType.Star) });

				g_header.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0.2, GridUnitType.Star) });
				g_header.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0.8, GridUnitType.Star) });

				var l_CourseName = new Label
				{
					Text = courseNames[categoryIndex],
					FontSize = 22,
					Margin = new Thickness(14, 10, 2, 2),
					TextColor = Color.FromRgb(100, 105, 111),
				};

				var l_CourseDescription = new Label
				{
					Text = courseDescriptions[categoryIndex],
					FontSize = 13,
					Margin = new Thickness(14, 2, 2, 2),
					TextColor = Color.FromRgb(22, 152, 199)
				};

				var l_CourseMicroDescription = new Label
				{
					Text = courseMicroDes[categoryIndex],
					FontSize = 12,
					Margin = new Thickness(14, 2, 2, 8),
					TextColor = Color.FromRgb(100, 105, 111)
				};

				//Header progression element
				double totalMaxProgress = 0;
				double totalProgress = 0;

				var productsIn = DataManager.l_ValidProducts.Where(p => l_courses.Contains(p.ProductId.ToString())).ToList();

				// Each product adds 100 to the maximum and another 100 to progress if it is Pass
				// or Complete. For example, 3 of 4 passed gives 300/400 = 75.
				foreach (var p in productsIn)
				{
					totalMaxProgress += 100;

					if (p.CurrentStatus == "Pass" || p.CurrentStatus == "Complete")
					{
						totalProgress += 100;
					}
				}

				// With no matching products both totals are 0 and the result is 0. Rounding is
				// half-to-even, so 1 of 8 (12.5) shows as 12.
				var progression = (totalProgress == 0 || totalMaxProgress == 0) ? 0 : (int)Math.Round((totalProgress / totalMaxProgress) * 100);

				// This equals the number of entries in productsIn whose status is Pass or
				// Complete.
				var completedCourseCount = DataManager.l_ValidProducts.Where(p => productsIn.Contains(p)).ToList().Count(p => p.CurrentStatus == "Pass" || p.CurrentStatus == "Complete");

				var ti_Percent = new Label
				{
					Text = (totalCourseCount.ToString() + " Total Courses"),
					TextColor = Color.White,
					Margin = new Thickness(0, 7.5, 0, 0),
				};

				var tb_Percent = new Label
				{
					Text = progression.ToString() + "%",
					BackgroundColor = Color.FromRgb(97, 97, 97),
					TextColor = Color.White,
					Margin = new Thickness(0, 7.5, 0, 0),
					HorizontalTextAlignment = TextAlignment.End
				};

				var tbl_percentComplete = new Label
				{
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					Text = completedCourseCount.ToString() + " Complete",
					TextColor = Color.FromRgb(22, 152, 199)
				};

				var sl_titleBar = new StackLayout
				{
					Padding = 10
				};

				sl_titleBar.Children.Add(tbl_percentComplete);

				var prog_left = progression;
				// The two star columns get weights progression and 100-progression, so 75 gives a
				// 75:25 split. A zero side becomes an Absolute width of 0 and disappears.
				var prog_right = 100 - progression;

				var g_progress = new Grid
				{
					Padding = new Thickness(15, 0, 15, 15),
					ColumnSpacing = 0
				};

				g_progress.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75, GridUnitType.Star) });
				g_progress.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(25, GridUnitType.Star) });

				g_progress.ColumnDefinitions[0].Width = new GridLength(prog_left, ((prog_left == 0) ? GridUnitType.Absolute : GridUnitType.Star));
				g_progress.ColumnDefinitions[1].Width = new GridLength(prog_right, ((prog_right == 0) ? GridUnitType.Absolute : GridUnitType.Star));

				g_progress.Children.Add(new BoxView() { BackgroundColor = Color.FromRgb(22,152,199)}, 0, 0);
				g_progress.Children.Add(new BoxView() { BackgroundColor = Color.White }, 1, 0);

				g_wholeBox.Children.Add(l_CourseName, 0, 0);
				g_wholeBox.Children.Add(l_CourseDescription, 0, 1);
				g_wholeBox.Children.Add(l_CourseMicroDescription, 0, 2);
				// The grey BoxView and g_header share row 3, so the header text sits on a grey
				// background.
				g_wholeBox.Children.Add(new BoxView() { BackgroundColor = Color.FromRgb(97, 97, 97)}, 0, 3);
				g_wholeBox.Children.Add(g_header, 0, 3);
				g_wholeBox.Children.Add(g_progress, 0, 4);
				g_wholeBox.Children.Add(sl_titleBar, 0, 5);

				//Seperator on whatever color you want
				g_header.Children.Add(new BoxView() { BackgroundColor = Color.FromRgb(97, 97, 97) }, 0, 0);
				g_header.Children.Add(new BoxView() { BackgroundColor = Color.FromRgb(97, 97, 97) }, 0, 1);

				g_header.Children.Add(ti_Percent, 0, 1);

				g_header.Children.Add(new BoxView() { BackgroundColor = Color.FromRgb(97, 97, 97) }, 1, 0);
				g_header.Children.Add(new BoxView() { BackgroundColor = Color.FromRgb(97, 97, 97) }, 2, 0);

				g_header.Children.Add(new BoxView() { BackgroundColor = Color.FromRgb(97, 97, 97) }, 1, 1);
				g_header.Children.Add(new BoxView() { BackgroundColor = Color.FromRgb(97, 97, 97) }, 2, 1);

				g_header.Children.Add(tb_Percent, 2, 1);

				//Set backgrounds
				g_wholeBox.BackgroundColor = Color.White;

				g_progress.BackgroundColor = Color.FromRgb(97, 97, 97);

				var g_whichInput = new Grid()
				{
					Padding = 0,
					BackgroundColor = Color.Transparent
				};

				g_frame.Content = g_wholeBox;
				g_whichInput.Children.Add(g_wholeBox);
				g_whichInput.Children.Add(transparentBoxS);

				// Replaces the earlier g_wholeBox content with g_whichInput, which lays a
				// transparent BoxView over the card to catch taps.
				g_frame.Content = g_whichInput;

				if (Xamarin.Forms.Device.OS == Xamarin.Forms.TargetPlatform.Android)
				{
					transparentBoxS.GestureRecognizers.Add(t_box);
				}
				else
				{
					g_frame.GestureRecognizers.Add(t_box);
				}
				//End of course frame

				t_box.Tapped += async (s, e) =>
				{
					// Exchange returns the previous value, so any value other than 0 means a tap
					// is already running.
					if (Interlocked.Exchange(ref _isBusy, 1) != 0) return;
					g_frame.Opacity = .5;

					//Check Prerequisites

					var orderdKeys = (from cr in courseRoot orderby cr.Key select cr).ToList();

					var m_i = orderdKeys.IndexOf(keyPair);

					// The first category in order is never gated.
					if (m_i != 0) //not first iteration
					{
						var m_prevkeyPair = orderdKeys.ElementAt(m_i - 1);

						//get prev percentage progress
						var m_totalMaxProgress = 0;
						var m_totalProgress = 0;
						var m_nextTitle = "previous";

						var m_prevCourses = m_prevkeyPair.Value;

						if (m_prevCourses != null)
						{
							var m_productsIn = DataManager.l_ValidProducts.Where(p => m_prevCourses.Contains(p.ProductId.ToString())).ToList();

							foreach (var p in m_productsIn)
							{
								m_totalMaxProgress += 100;

								if (p.CurrentStatus == "Pass" || p.CurrentStatus == "Complete")
								{
									m_totalProgress += 100;
								}

								// This holds on the loop's last pass, so a blocked category always
								// names its predecessor, and "previous" stays only when the
								// predecessor has no products.
								if (m_totalMaxProgress == m_productsIn.Count * 100)
								{
									m_nextTitle = courseNames[m_i - 1];
								}
							}

							// Only the immediately preceding category is checked. Any product
							// there that is not Pass or Complete blocks entry, while a predecessor
							// with no valid products passes because 0 equals 0.
							if (m_totalProgress != m_totalMaxProgress)
							{
								// The alert is not awaited, so the card opacity and the busy flag
								// are reset straight away.
								DisplayAlert("Notice", "Please complete the " + m_nextTitle + " category before progressing onto this one.", "Close");

								g_frame.Opacity = 1;
								Interlocked.Exchange(ref _isBusy, 0);
								return;
							}
						}
					}

					// Opacity and the busy flag are restored only after the push completes, which
					// keeps repeated taps out during navigation.
					await Navigation.PushAsync(new MIRIVOCourses(displayOrder, l_courses, DataManager));

					g_frame.Opacity = 1;
					Interlocked.Exchange(ref _isBusy, 0);
					return;
				};

				if (Xamarin.Forms.Device.OS == Xamarin.Forms.TargetPlatform.Android)
				{
					sl_CourseList.Children.Add(g_whichInput);
				}
				else
				{
					sl_CourseList.Children.Add(g_frame);
				}

				categoryIndex++;
			}

			this.sl_CourseList.FadeTo(1, 250);

			lbl_NoCourses.IsVisible = (sl_CourseList.Children.Count == 0);
		}

		/// <summary>
		/// "no connection" only shows an alert, and "cellular" asks for confirmation and launches
		/// only on Continue. Any other status launches directly on the caller's thread. The status
		/// is read again for the second comparison.
		/// </summary>
		void CheckConnectionBeforeLaunch(int ProductId, int CustomCourseId, string Title, bool Scorm)
		{
		  
			if (DependencyService.Get<ISettingsManager>().InternetConnectionStatus() == "no connection")
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					DisplayAlert("No internet connection", "You must have an internet connection to use this app", "OK");
				});
			}
			else if (DependencyService.Get<ISettingsManager>().InternetConnectionStatus() == "cellular")
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					var resCont = await DisplayAlert("Warning", "We recommend courses are taken on a WiFi connection as they may use a large amount of data", "Continue", "Cancel");

					if (resCont)
					{
						LaunchCourse(ProductId, CustomCourseId, Title, Scorm);
					}
				});
			}
			else
			{
				LaunchCourse(ProductId, CustomCourseId, Title, Scorm);
			}
		}
	}
}

/*
 * Shows a wait window while a command-line tool works on a testset, platform, toolset or toolset
 * component on a worker thread. The action can be an uninstall, an install or setting a default or
 * current item. Each overloaded constructor sets the title and message from application resources,
 * then starts one thread. That thread's method quotes the item's name, runs the tool through
 * ToolsHelper.ExecuteAction, and posts FinishedAction to the window's dispatcher with either an
 * exception or null. FinishedAction turns that into DialogResult and closes the window. Meanwhile
 * a DispatcherTimer moves an orange highlight across nine ellipses.
 */
namespace SDKManager
{
	using System;
	using System.Text.RegularExpressions;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Shapes;
	using System.Windows.Threading;

	/// <summary>
	/// Interaction logic for IndeterminateProgressWindow.xaml
	/// </summary>
	public partial class IndeterminateProgressWindow : Window
	{
		/// <summary>
		/// The nine XAML ellipses in display order. AnimateProgress and EnableEllipse index into
		/// this array, so its length bounds ellipseIndex.
		/// </summary>
		Shape[] ellipses;
		/// <summary>
		/// Position of the ellipse that the next tick lights. It stays in the range 0 to 8.
		/// </summary>
		int ellipseIndex;
		/// <summary>
		/// Drives the animation on the UI thread. It is stopped in Window_Closed.
		/// </summary>
		private DispatcherTimer timer;

		/// <summary>
		/// Every other constructor chains here, so the animation is already running before any
		/// worker thread starts.
		/// </summary>
		public IndeterminateProgressWindow()
		{
			this.InitializeComponent();

			// Initializes the array to allow iteration
			this.ellipses = new Shape[9];
			this.ellipses[0] = this._ellipse0;
			this.ellipses[1] = this._ellipse1;
			this.ellipses[2] = this._ellipse2;
			this.ellipses[3] = this._ellipse3;
			this.ellipses[4] = this._ellipse4;
			this.ellipses[5] = this._ellipse5;
			this.ellipses[6] = this._ellipse6;
			this.ellipses[7] = this._ellipse7;
			this.ellipses[8] = this._ellipse8;

			this.timer = new DispatcherTimer();
			// At 0.4 s per step, one sweep across all nine ellipses takes 3.6 s.
			this.timer.Interval = TimeSpan.FromSeconds(0.4);
			this.timer.Tick += new EventHandler(this.timer_Tick);
			this.timer.Start();
		}

		/// <summary>
		/// Uninstall runs UninstallTestset and Set runs SetDefaultTestset. Any other Action value
		/// starts no thread, so FinishedAction, the only place that closes the window, is never
		/// reached.
		/// </summary>
		public IndeterminateProgressWindow(TestsetManagement.Core.Testset testset, Action action)
			: this()
		{
			if (action == Action.Uninstall)
			{
				this.Title = String.Format((String)Application.Current.FindResource("Uninstall"), testset.Name);
				this._message.Text = String.Format((String)Application.Current.FindResource("Uninstalling"), testset.Name);
				// The testset is passed as the thread's start argument and is cast back in the
				// worker method.
				System.Threading.Thread thread = new System.Threading.Thread(this.UninstallTestset);
				thread.Start(testset);
			}
			else if (action == Action.Set)
			{
				this.Title = (String)Application.Current.FindResource("NewDefaultTestset");
				this._message.Text = String.Format((String)Application.Current.FindResource("SettingTestsetAsDefault"), testset.Name);
				System.Threading.Thread thread = new System.Threading.Thread(this.SetDefaultTestset);
				thread.Start(testset);

			}

		}
		/// <summary>
		/// Uninstall runs UninstallPlatform and Set runs SetDefaultPlatform. Any other Action value
		/// starts no work.
		/// </summary>
		public IndeterminateProgressWindow(PlatformManagement.Core.Platform platform, Action action)
			: this()
		{
			if (action == Action.Uninstall)
			{
				this.Title = String.Format((String)Application.Current.FindResource("Uninstall"), platform.Name);
				this._message.Text = String.Format((String)Application.Current.FindResource("Uninstalling"), platform.Name);
				System.Threading.Thread thread = new System.Threading.Thread(this.UninstallPlatform);
				thread.Start(platform);
			}
			else if (action == Action.Set)
			{
				this.Title = (String)Application.Current.FindResource("NewDefaultPlatform");
				this._message.Text = String.Format((String)Application.Current.FindResource("SettingAsDefault"), platform.Name);
				System.Threading.Thread thread = new System.Threading.Thread(this.SetDefaultPlatform);
				thread.Start(platform);

			}
		}

		/// <summary>
		/// For components the second branch is Install rather than Set. Any other Action value
		/// starts no work.
		/// </summary>
		public IndeterminateProgressWindow(ToolsetManagement.Core.ToolsetComponent component, Action action)
			: this()
		{
			if (action == Action.Uninstall)
			{
				this.Title = String.Format((String)Application.Current.FindResource("Uninstall"), component.Name);
				this._message.Text = String.Format((String)Application.Current.FindResource("Uninstalling"), component.Name);
				System.Threading.Thread thread = new System.Threading.Thread(this.UninstallComponent);
				thread.Start(component);
			}
			else if (action == Action.Install)
			{
				this.Title = String.Format((String)Application.Current.FindResource("Install"), component.Name);
				this._message.Text = String.Format((String)Application.Current.FindResource("Installing"), component.Name);
				System.Threading.Thread thread = new System.Threading.Thread(this.InstallComponent);
				thread.Start(component);
			}
		}

		/// <summary>
		/// Set makes the toolset current through SetCurrentToolset. Any other Action value starts
		/// no work.
		/// </summary>
		public IndeterminateProgressWindow(ToolsetManagement.Core.Toolset toolset, Action action)
			: this()
		{
			if (action == Action.Uninstall)
			{
				this.Title = String.Format((String)Application.Current.FindResource("Uninstall"), toolset.Name);
				this._message.Text = String.Format((String)Application.Current.FindResource("Uninstalling"), toolset.Name);
				System.Threading.Thread thread = new System.Threading.Thread(this.UninstallToolset);
				thread.Start(toolset);
			}
			else if (action == Action.Set)
			{
				this.Title = (String)Application.Current.FindResource("ActivateToolset");
				this._message.Text = String.Format((String)Application.Current.FindResource("ActivatingNewToolset"), toolset.Name);
				System.Threading.Thread thread = new System.Threading.Thread(this.SetCurrentToolset);
				thread.Start(toolset);
			}
		}

		#region Public Properties

		/// <summary>
		/// Holds only an InvalidOperationException caught in FinishedAction. A failure reported by
		/// a tool is not stored here; it shows up only as DialogResult false.
		/// </summary>
		private Exception _exception;
		public Exception Exception
		{
			get { return this._exception; }
			set { this._exception = value; }
		}

		#endregion Public Properties

		#region Implementation

		/// <summary>
		/// Wraps a name as one command-line argument. Backslashes right before a quote are doubled
		/// and the quote is escaped. Trailing backslashes are doubled so that they do not escape
		/// the closing quote. Examples: a\"b becomes "a\\\"b", C:\dir\ becomes "C:\dir\\", and null
		/// becomes "".
		/// </summary>
		private static String QuoteArgument(String value)
		{
			String escaped = Regex.Replace(value ?? String.Empty, @"(\\*)""", @"$1$1\""");
			escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
			return "\"" + escaped + "\"";
		}

		/// <summary>
		/// Runs on the worker thread. It calls the toolset manager with the rm verb and the quoted
		/// name, and passes the manager's results file path to ExecuteAction. A negative ReturnCode
		/// becomes an exception that carries the tool's message. A null or wrongly typed argument
		/// skips the tool and is reported as success.
		/// </summary>
		private void UninstallToolset(object ts)
		{
			Exception resultException = null;

			ToolsetManagement.Core.Toolset toolset = ts as ToolsetManagement.Core.Toolset;
			if (toolset != null)
			{
				string exePath = ToolsHelper.GetToolsetManagerExePath();
				string args = String.Format(" rm {0} toFile", QuoteArgument(toolset.Name));
				string outputFile = ToolsHelper.GetToolsetManagerResultsFilePath();
				OutputInfo outputInfo = ToolsHelper.ExecuteAction(exePath, args, outputFile);
				if (outputInfo.ReturnCode < 0)
				{
					resultException = new System.Exception(outputInfo.Message);
				}
			}

			// The window can only be touched from its own thread, so the result is posted through
			// its Dispatcher. A null state means success.
			this.Dispatcher.BeginInvoke(
					DispatcherPriority.Background, new System.Threading.SendOrPostCallback(this.FinishedAction), resultException);
		}

		/// <summary>
		/// Same pattern as UninstallToolset, using the sc verb to make the toolset current.
		/// </summary>
		private void SetCurrentToolset(object ts)
		{
			Exception resultException = null;

			ToolsetManagement.Core.Toolset toolset = ts as ToolsetManagement.Core.Toolset;
			if (toolset != null)
			{
				string exePath = ToolsHelper.GetToolsetManagerExePath();
				string args = String.Format(" sc {0} toFile", QuoteArgument(toolset.Name));
				string outputFile = ToolsHelper.GetToolsetManagerResultsFilePath();
				OutputInfo outputInfo = ToolsHelper.ExecuteAction(exePath, args, outputFile);
				if (outputInfo.ReturnCode < 0)
				{
					resultException = new System.Exception(outputInfo.Message);
				}
			}

			this.Dispatcher.BeginInvoke(
					DispatcherPriority.Background, new System.Threading.SendOrPostCallback(this.FinishedAction), resultException);
		}

		/// <summary>
		/// Same pattern, using the platform manager's rp verb and its own results file.
		/// </summary>
		private void UninstallPlatform(object pf)
		{
			Exception resultException = null;

			PlatformManagement.Core.Platform platform = pf as PlatformManagement.Core.Platform;
			if (platform != null)
			{
				string exePath = ToolsHelper.GetPlatformManagerExePath();
				string args = String.Format(" rp {0} -o", QuoteArgument(platform.Name));
				string outputFile = ToolsHelper.GetPlatformManagerResultsFilePath();
				OutputInfo outputInfo = ToolsHelper.ExecuteAction(exePath, args, outputFile);
				if (outputInfo.ReturnCode < 0)
				{
					resultException = new System.Exception(outputInfo.Message);
				}
			}

			this.Dispatcher.BeginInvoke(
					DispatcherPriority.Background, new System.Threading.SendOrPostCallback(this.FinishedAction), resultException);
		}

		/// <summary>
		/// Same pattern, using the testset manager's rt verb and its own results file.
		/// </summary>
		private void UninstallTestset(object ts)
		{
			Exception resultException = null;

			TestsetManagement.Core.Testset testset = ts as TestsetManagement.Core.Testset;
			if (testset != null)
			{
				string exePath = ToolsHelper.GetTestsetManagerExePath();
				string args = String.Format(" rt {0} -o", QuoteArgument(testset.Name));
				string outputFile = ToolsHelper.GetTestsetManagerResultsFilePath();
				OutputInfo outputInfo = ToolsHelper.ExecuteAction(exePath, args, outputFile);
				if (outputInfo.ReturnCode < 0)
				{
					resultException = new System.Exception(outputInfo.Message);
				}
			}

			this.Dispatcher.BeginInvoke(
					DispatcherPriority.Background, new System.Threading.SendOrPostCallback(this.FinishedAction), resultException);
		}

		/// <summary>
		/// Same pattern through the kit manager, using the sck verb with -p before the platform
		/// name.
		/// </summary>
		private void SetDefaultPlatform(object pf)
		{
			Exception resultException = null;

			PlatformManagement.Core.Platform platform = pf as PlatformManagement.Core.Platform;
			if (platform != null)
			{
				string exePath = ToolsHelper.GetKitManagerExePath();
				string args = String.Format(" sck -p {0} -o", QuoteArgument(platform.Name));
				string outputFile = ToolsHelper.GetKitManagerResultsFilePath();
				OutputInfo outputInfo = ToolsHelper.ExecuteAction(exePath, args, outputFile);
				if (outputInfo.ReturnCode < 0)
				{
					resultException = new System.Exception(outputInfo.Message);
				}
			}

			this.Dispatcher.BeginInvoke(
					DispatcherPriority.Background, new System.Threading.SendOrPostCallback(this.FinishedAction), resultException);
		}

		/// <summary>
		/// Same pattern through the kit manager, using the sck verb with -e before the testset
		/// name.
		/// </summary>
		private void SetDefaultTestset(object ts)
		{
			Exception resultException = null;

			TestsetManagement.Core.Testset testset = ts as TestsetManagement.Core.Testset;
			if (testset != null)
			{
				string exePath = ToolsHelper.GetKitManagerExePath();
				string args = String.Format(" sck -e {0} -o", QuoteArgument(testset.Name));
				string outputFile = ToolsHelper.GetKitManagerResultsFilePath();
				OutputInfo outputInfo = ToolsHelper.ExecuteAction(exePath, args, outputFile);
				if (outputInfo.ReturnCode < 0)
				{
					resultException = new System.Exception(outputInfo.Message);
				}
			}

			this.Dispatcher.BeginInvoke(
					DispatcherPriority.Background, new System.Threading.SendOrPostCallback(this.FinishedAction), resultException);
		}

		/// <summary>
		/// Same pattern through the toolset manager, using the ico verb for the component name.
		/// </summary>
		private void InstallComponent(object component)
		{
			Exception resultException = null;

			ToolsetManagement.Core.ToolsetComponent tc = component as ToolsetManagement.Core.ToolsetComponent;
			if (tc != null)
			{
				string exePath = ToolsHelper.GetToolsetManagerExePath();
				string args = String.Format(" ico {0} toFile", QuoteArgument(tc.Name));
				string outputFile = ToolsHelper.GetToolsetManagerResultsFilePath();
				OutputInfo outputInfo = ToolsHelper.ExecuteAction(exePath, args, outputFile);
				if (outputInfo.ReturnCode < 0)
				{
					resultException = new System.Exception(outputInfo.Message);
				}
			}

			this.Dispatcher.BeginInvoke(
					DispatcherPriority.Background, new System.Threading.SendOrPostCallback(this.FinishedAction), resultException);
		}

		/// <summary>
		/// Same pattern through the toolset manager, using the rco verb for the component name.
		/// </summary>
		private void UninstallComponent(object tc)
		{
			Exception resultException = null;

			ToolsetManagement.Core.ToolsetComponent component = tc as ToolsetManagement.Core.ToolsetComponent;
			if (component != null)
			{
				string exePath = ToolsHelper.GetToolsetManagerExePath();
				string args = String.Format(" rco {0} toFile", QuoteArgument(component.Name));
				string outputFile = ToolsHelper.GetToolsetManagerResultsFilePath();
				OutputInfo outputInfo = ToolsHelper.ExecuteAction(exePath, args, outputFile);
				if (outputInfo.ReturnCode < 0)
				{
					resultException = new System.Exception(outputInfo.Message);
				}
			}

			this.Dispatcher.BeginInvoke(
					DispatcherPriority.Background, new System.Threading.SendOrPostCallback(this.FinishedAction), resultException);
		}

		/// <summary>
		/// Runs on the UI thread. A null state sets DialogResult to true and anything else sets it
		/// to false. Setting DialogResult throws InvalidOperationException when the window was not
		/// shown as a dialog. That exception is kept in Exception, and Close still runs, so the
		/// window closes either way.
		/// </summary>
		private void FinishedAction(object state)
		{
			try
			{
				if (state == null)
				{
					this.DialogResult = true;
				}
				else
				{
					this.DialogResult = false;
				}
			}
			catch (InvalidOperationException ioex)
			{
				this._exception = ioex;
			}
			this.Close();
		}

		#region timer
		/// <summary>
		/// Each tick moves the highlight forward by one ellipse.
		/// </summary>
		void timer_Tick(object sender, EventArgs e)
		{
			AnimateProgress();
		}

		void AnimateProgress()
		{
			EnableEllipse(this.ellipseIndex);
			// Example: ellipseIndex runs 0 to 8. After lighting ellipse 8 (8 > 9 - 2) it resets to 0,
			// so the next tick lights ellipse 0.
			if (this.ellipseIndex > this.ellipses.Length - 2)
			{
				this.ellipseIndex = 0;
				return;
			}

			this.ellipseIndex++;
		}

		/// <summary>
		/// Resets every ellipse to the gray style before giving ellipse i the orange style, so only
		/// one ellipse is orange after each call.
		/// </summary>
		void EnableEllipse(Int32 i)
		{
			for (Int32 f = 0; f < this.ellipses.Length; f++)
			{
				this.ellipses[f].Style = (Style)FindResource("EllipseGrayStyle");
			}

			this.ellipses[i].Style = (Style)FindResource("EllipseOrangeStyle");
		}

		#endregion timer
		#endregion Implementation

		/// <summary>
		/// Stopping the timer ends the ticks that would otherwise keep restyling the ellipses after
		/// the window has closed.
		/// </summary>
		private void Window_Closed(object sender, EventArgs e)
		{
			this.timer.Stop();
		}
	}
}

namespace MiriRo
{
	#region Using Directives

	using System;
	using System.IO;
	using System.Diagnostics;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Threading;
	using System.Reflection;

	#endregion 

	/// <summary>
	/// A class that handles that assembly-level optimization of 
	/// .NET applications and libraries in the current directory.
	/// </summary>
	public class Optimizer : Form
	{
		#region Main Thread Method

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			// Exactly one switch is accepted; any other count ends with 255 before a window is
			// ever shown.
			if(args.Length != 1) return 255;

			// Determine arguments...
			switch(args[0].Trim().ToUpper())
			{
				// Switch matching ignores case and surrounding spaces. A single unrecognised
				// switch leaves every flag false, so the window still opens, runs no tool and
				// reports completion.
				case "/INSTALL":	install = true;			break;
				case "/PURGE":		remove = true;			break;
				case "/UPDATE":
				  // An update sets both flags, so old images are always deleted before new ones
				  // are created.
				  remove = install = true;
				  break;
				case "/TEST":
					test = true;
					break;
					}

			// The flags are already set at this point, because the form reads them on its first
			// load.
			Application.Run(new Optimizer());
			return 0;
		}

		#endregion
		#region Constructor

		public Optimizer()
		{
			InitializeComponent();
		}

		#endregion
		#region Clean-up Event Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Optimizer));
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 75);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(256, 22);
			this.progressBar1.TabIndex = 1;
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.Info;
			this.textBox1.Location = new System.Drawing.Point(8, 8);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(256, 56);
			this.textBox1.TabIndex = 2;
			this.textBox1.Text = "";
			this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Optimizer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(274, 104);
			this.ControlBox = false;
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Optimizer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " MiriRo .NET Optimizer";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Optimizer_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Optimization Methods

		/// <summary>
		/// Queues the optimization once the form has loaded.
		/// </summary>
		/// <param name="sender">The object that fires this event.</param>
		/// <param name="e">The event arguments.</param>
		private void Optimizer_Load(object sender, EventArgs e)
		{
			QueueOptimization();
		}

		/// <summary>
		/// Queues OptimizeAndExit on the main thread, unless it is already pending.
		/// </summary>
		private void QueueOptimization()
		{
			// Do we still have things to do?
			if(pendingOptimization != null)
			{
				// Are you done yet, already?
				if(pendingOptimization.IsCompleted == false)
				{
					// No.  I got work to do.
					return;
				}
			}

			// Pause for dramatic effect...
			Thread.Sleep(2000);

			// Call OptimizeAndExit from the main thread...
			pendingOptimization = BeginInvoke(new MethodInvoker(OptimizeAndExit));
		}

		/// <summary>
		/// Runs the optimization, then exits the application.
		/// </summary>
		private void OptimizeAndExit()
		{
			Optimize();

			pendingOptimization = null;
			// This runs on the UI thread through BeginInvoke, so the message loop ends only after
			// every file has been handled.
			Application.Exit();
		}

		/// <summary>
		/// Runs ngen.exe on each program and library of the application folder, as the switch asks.
		/// </summary>
		private void Optimize()
		{
			// Form the paths and obtain a list of files...
			string frameworkPath = Environment.GetFolderPath(
			  Environment.SpecialFolder.System) + @"\..\Microsoft.NET\Framework\v1.1.4322\";
			string applicationPath = Environment.GetFolderPath(
				Environment.SpecialFolder.ProgramFiles) + @"\MiriRo\Calendar Xplorer\";
			// The tool is given bare file names, so both this current directory and each
			// WorkingDirectory must point at the application folder.
			Directory.SetCurrentDirectory(applicationPath);
			DirectoryInfo info = new DirectoryInfo(Directory.GetCurrentDirectory());
			FileInfo[] EXEs = info.GetFiles("*.exe");
			FileInfo[] DLLs = info.GetFiles("*.dll");

			// Set progress bar...
			progressBar1.Maximum = EXEs.Length + DLLs.Length;
			// When both passes run, each file is counted twice. For example, 3 programs and 2
			// libraries give 5 steps, or 10 for an update. Skipped programs are not counted, so
			// the bar can stop short of its maximum.
			if(remove && install)
				progressBar1.Maximum = progressBar1.Maximum * 2;
			int count = 0;
			progressBar1.Step = 1;
			progressBar1.Value = count;

			// Initialize the text box...
			textBox1.Text = "Updating Global Assembly cache.\r\nPlease Wait...\r\n" +
				(test ? Directory.GetCurrentDirectory() : "");
			// The UI thread stays busy until the work ends, so Update forces a repaint that would
			// otherwise wait for the message loop.
			textBox1.Update();
			base.Show();
			// In test mode the pause is longer so the folder path shown above can be read.
			System.Threading.Thread.Sleep(test ? 5000 : 2000);

			// Are we testing?
			if(test)
			{
				// Yes.
				foreach(FileInfo I in EXEs)
				{
					// Skip myself...
					if(I.Name.Equals("Optimizer.exe")) continue;

					// Test...
					textBox1.Text = @"Test " + I.Name + @"...";
					textBox1.Update();
					Process P = new Process();
					P.StartInfo = new ProcessStartInfo();
					P.StartInfo.FileName = frameworkPath + @"ngen.exe";
					P.StartInfo.WorkingDirectory = applicationPath;
					// /show only lists existing native images and changes nothing.
					P.StartInfo.Arguments = "/show \"" + I.Name + "\"";
					P.StartInfo.CreateNoWindow = true;
					P.StartInfo.WindowStyle = 
						System.Diagnostics.ProcessWindowStyle.Hidden;
					P.Start();
					count++;

					// Keep things moving...
					bool processing = true;
					while(processing)
					{
						// Pause...
						progressBar1.Value = count;
						textBox1.Show();
						base.Show();
						// The tool is polled every half second on the UI thread. Only the explicit
						// Show and Update calls keep the window drawn during the wait.
						System.Threading.Thread.Sleep(500);

						// Are we done yet?
						try
						{
							// Any exception while checking the process is swallowed and the loop
							// simply polls again. The loop ends only once the process is seen to
							// have exited.
							if(P.HasExited)
							{
								processing = false;
							}
						}
						catch
						{
						}
					}
					P.Dispose();
				}
				// Libraries are not checked against the helper's own name; only programs are.
				foreach(FileInfo I in DLLs)
				{
					// Test...
					textBox1.Text = @"Test " + I.Name + @"...";
					textBox1.Update();
					Process P = new Process();
					P.StartInfo = new ProcessStartInfo();
					P.StartInfo.FileName = frameworkPath + @"ngen.exe";
					P.StartInfo.WorkingDirectory = applicationPath;
					P.StartInfo.Arguments = "/show \"" + I.Name + "\"";
					P.StartInfo.CreateNoWindow = true;
					P.StartInfo.WindowStyle = 
						System.Diagnostics.ProcessWindowStyle.Hidden;
					P.Start();
					count++;

					// Keep things moving...
					bool processing = true;
					while(processing)
					{
						// Pause...
						progressBar1.Value = count;
						textBox1.Show();
						base.Show();
						System.Threading.Thread.Sleep(500);

						// Are we done yet?
						try
						{
							if(P.HasExited)
							{
								processing = false;
							}
						}
						catch
						{
						}
					}
					P.Dispose();
				}
			}
			else
			{
				// If we need to remove prior images...
				if(remove)
				{

					// EXEs first...
					foreach(FileInfo I in EXEs)
					{
						// Skip myself...
						if(I.Name.Equals("Optimizer.exe")) continue;

						// Purge...
						textBox1.Text = @"Purging " + I.Name + @"...";
						textBox1.Update();
						Process P = new Process();
						P.StartInfo = new ProcessStartInfo();
						P.StartInfo.FileName = frameworkPath + @"ngen.exe";
						P.StartInfo.WorkingDirectory = applicationPath;
						// /delete removes the native image for this file, which is why the purge
						// pass runs before the install pass.
						P.StartInfo.Arguments = "/delete \"" + I.Name + "\"";
						P.StartInfo.CreateNoWindow = true;
						P.StartInfo.WindowStyle = 
							System.Diagnostics.ProcessWindowStyle.Hidden;
						P.Start();
						count++;

						// Keep things moving...
						bool processing = true;
						while(processing)
						{
							// Pause...
							progressBar1.Value = count;
							textBox1.Show();
							base.Show();
							System.Threading.Thread.Sleep(500);

							// Are we done yet?
							try
							{
								if(P.HasExited)
								{
									processing = false;
								}
							}
							catch
							{
							}
						}
						P.Dispose();
					}

					// Now the DLLs...
					foreach(FileInfo I in DLLs)
					{
						// Purge...
						textBox1.Text = @"Purging " + I.Name + @"...";
						textBox1.Update();
						Process P = new Process();
						P.StartInfo = new ProcessStartInfo();
						P.StartInfo.FileName = frameworkPath + @"ngen.exe";
						P.StartInfo.WorkingDirectory = applicationPath;
						P.StartInfo.Arguments = "/delete \"" + I.Name + "\"";
						P.StartInfo.CreateNoWindow = true;
						P.StartInfo.WindowStyle = 
							System.Diagnostics.ProcessWindowStyle.Hidden;
						P.Start();
						count++;

						// Keep things moving...
						bool processing = true;
						while(processing)
						{
							// Pause...
							progressBar1.Value = count;
							textBox1.Show();
							base.Show();
							System.Threading.Thread.Sleep(500);

							// Are we done yet?
							try
							{
								if(P.HasExited)
								{
									processing = false;
								}
							}
							catch
							{
							}
						}
						P.Dispose();
					}
				}

				// If we need to install...
				if(install)
				{

					// EXEs first...
					foreach(FileInfo I in EXEs)
					{
						// Skip myself...
						if(I.Name.Equals("Optimizer.exe")) continue;

						// Install...
						textBox1.Text = @"Optimizing " + I.Name + @"...";
						textBox1.Update();
						Process P = new Process();
						P.StartInfo = new ProcessStartInfo();
						P.StartInfo.FileName = frameworkPath + @"ngen.exe";
						P.StartInfo.WorkingDirectory = applicationPath;
						// With no switch, the tool creates the native image for the named file.
						P.StartInfo.Arguments = "\"" + I.Name + "\"";
						P.StartInfo.CreateNoWindow = true;
						P.StartInfo.WindowStyle = 
							System.Diagnostics.ProcessWindowStyle.Hidden;
						P.Start();
						count++;

						// Keep things moving...
						bool processing = true;
						while(processing)
						{
							// Pause...
							progressBar1.Value = count;
							base.Show();
							textBox1.Show();
							System.Threading.Thread.Sleep(500);

							// Are we done yet?
							try
							{
								if(P.HasExited)
								{
									processing = false;
								}
							}
							catch
							{
							}
						}
						P.Dispose();
					}

					// Now the DLLs...
					foreach(FileInfo I in DLLs)
					{
						// Install...
						textBox1.Text = @"Optimizing " + I.Name + @"...";
						textBox1.Update();
						Process P = new Process();
						P.StartInfo = new ProcessStartInfo();
						P.StartInfo.FileName = frameworkPath + @"ngen.exe";
						P.StartInfo.WorkingDirectory = applicationPath;
						P.StartInfo.Arguments = "\"" + I.Name + "\"";
						P.StartInfo.CreateNoWindow = true;
						P.StartInfo.WindowStyle = 
							System.Diagnostics.ProcessWindowStyle.Hidden;
						P.Start();
						count++;

						// Keep things moving...
						bool processing = true;
						while(processing)
						{
							// Pause...
							progressBar1.Value = count;
							base.Show();
							textBox1.Show();
							System.Threading.Thread.Sleep(500);

							// Are we done yet?
							try
							{
								if(P.HasExited)
								{
									processing = false;
								}
							}
							catch
							{
							}
						}
						P.Dispose();
					}
				}
			}

			// Finalize
			progressBar1.Value = count;
			// The final text stays up for one second before the caller exits the application.
			textBox1.Text = "Complete!";
			textBox1.Update();
			System.Threading.Thread.Sleep(1000);
		}

		#endregion

		#region Class private attributes

		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// This holds the pending BeginInvoke result. While it has not completed, another load does
		/// not queue the work again.
		/// </summary>
		private System.IAsyncResult pendingOptimization = null;
		/// <summary>
		/// These are static because Main sets them before any form exists.
		/// </summary>
		private static bool install = false, remove = false, test = false;
		private System.ComponentModel.Container components = null;

		#endregion
	}
}

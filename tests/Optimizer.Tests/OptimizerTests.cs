namespace MiriRo.Tests
{
	#region Using Directives

	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using Xunit;

	#endregion

	/// <summary>
	/// One test per job of the optimizer: each runs optimize.sh (naming ngen.exe as an extra assembly)
	/// and reads the store of the ngen.exe replacement. One class, so the runs never overlap.
	/// </summary>
	public class OptimizerTests
	{
		#region Helpers

		const string Store = "/Microsoft.NET/Framework/v1.1.4322/ngen.store";
		static readonly string[] tools = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tools.txt"));
		string output;

		/// <summary>The assemblies the optimizer must hand to the tool: its own DLLs and the extra one.</summary>
		static string[] Expected()
		{
			return Directory.GetFiles(Path.GetDirectoryName(tools[1]), "*.dll").Concat(new[] { tools[2] })
				.Select(f => AssemblyName.GetAssemblyName(f).FullName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
		}

		static string[] Recorded()
		{
			return !File.Exists(Store) ? new string[0] : File.ReadAllLines(Store)
				.Select(r => r.Split('\t')[0]).OrderBy(n => n, StringComparer.Ordinal).ToArray();
		}

		/// <summary>Writes a store that records every expected assembly at <paramref name="path"/>.</summary>
		static string Seed(string path)
		{
			File.Delete(Store);
			if(path != null) File.WriteAllLines(Store, Expected().Select(n => n + "\t" + path));
			return File.Exists(Store) ? File.ReadAllText(Store) : null;
		}

		int Run(params string[] args)
		{
			ProcessStartInfo info = new ProcessStartInfo("bash", string.Join(" ",
				new[] { tools[0], "-a", tools[2] }.Concat(args).Select(a => "\"" + a + "\"")));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.EnvironmentVariables["OPTIMIZER_BIN"] = Path.GetDirectoryName(tools[1]);
			info.EnvironmentVariables["NGEN_BIN"] = Path.GetDirectoryName(tools[2]);
			using(Process p = Process.Start(info))
			{
				this.output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return p.ExitCode;
			}
		}

		#endregion
		#region Tests

		[Fact]
		public void InstallRecordsEveryAssemblyButItself()
		{
			Seed(null);
			Assert.Equal(0, this.Run("/INSTALL"));
			Assert.Equal(Expected(), Recorded());
		}

		[Fact]
		public void PurgeDeletesEveryRecord()
		{
			Seed("/old");
			File.AppendAllText(Store, "Other, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\t/x\n");
			Assert.Equal(0, this.Run("/PURGE"));
			Assert.Equal(new[] { "Other, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" }, Recorded());
		}

		[Fact]
		public void UpdateDeletesThenRecordsAgain()
		{
			// The tool leaves an existing record alone, so a fresh path shows the old one was deleted first.
			Seed("/old");
			Assert.Equal(0, this.Run("/UPDATE"));
			Assert.Equal(Expected(), Recorded());
			Assert.DoesNotContain("/old", File.ReadAllText(Store));
		}

		[Fact]
		public void TestOnlyShows()
		{
			string before = Seed("/old");
			Assert.Equal(0, this.Run("/TEST"));
			Assert.Equal(before, File.ReadAllText(Store));
			Assert.All(Expected(), n => Assert.Contains("ngen: " + n + "\t/old", this.output));
		}

		[Fact]
		public void WrongSwitchCountExits255()
		{
			Seed(null);
			Assert.Equal(255, this.Run());
			Assert.Equal(255, this.Run("/INSTALL", "/PURGE"));
			Assert.False(File.Exists(Store));
		}

		[Fact]
		public void UnknownSwitchRunsNoTool()
		{
			string before = Seed("/old");
			Assert.Equal(0, this.Run("/bogus"));
			Assert.Equal(before, File.ReadAllText(Store));
			Assert.DoesNotContain("ngen:", this.output);
		}

		[Fact]
		public void SwitchIgnoresCaseAndSpaces()
		{
			Seed(null);
			Assert.Equal(0, this.Run(" /install "));
			Assert.Equal(Expected(), Recorded());
		}

		#endregion
	}
}

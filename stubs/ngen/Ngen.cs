// Stands in for the Windows native image tool ngen.exe: it makes no native code, but keeps one record
// per "installed" assembly in the text file ngen.store beside itself (assembly full name, tab, path).
namespace MiriRo.Stubs
{
	#region Using Directives

	using System;
	using System.IO;
	using System.Linq;
	using System.Reflection;

	#endregion

	/// <summary>
	/// <c>ngen "file"</c> records, <c>ngen /delete "file"</c> removes and <c>ngen /show "file"</c> prints
	/// the record of the assembly <c>file</c> in the working directory.
	/// </summary>
	public static class Ngen
	{
		static int Main(string[] args)
		{
			string verb = args.Length == 2 ? args[0].ToLowerInvariant() : "";
			if(args.Length < 1 || args.Length > 2 || (args.Length == 2 && verb != "/delete" && verb != "/show"))
			{
				Console.Error.WriteLine("ngen: usage: ngen [/delete | /show] \"<file>\"");
				return 1;
			}
			string file = Path.GetFullPath(args[args.Length - 1]), name;
			try
			{
				name = AssemblyName.GetAssemblyName(file).FullName;
			}
			catch(Exception e)
			{
				Console.Error.WriteLine("ngen: " + file + " is not a .NET assembly: " + e.Message);
				return 2;
			}

			// Started by a rooted Windows path under MONO_IOMAP, Mono gives the location "<cwd>/\..\x\ngen.exe".
			string self = Assembly.GetEntryAssembly().Location.Replace('\\', '/');
			self = Path.GetFullPath(self.Substring(self.LastIndexOf("//") + 1));
			string store = Path.Combine(Path.GetDirectoryName(self), "ngen.store");
			string[] records = File.Exists(store) ? File.ReadAllLines(store) : new string[0];
			string[] mine = records.Where(r => r.Split('\t')[0] == name).ToArray();
			if(verb == "/show")
			{
				foreach(string r in mine) Console.WriteLine("ngen: " + r);
				if(mine.Length == 0) Console.WriteLine("ngen: no record of " + name);
			}
			else if(verb == "/delete")
			{
				File.WriteAllLines(store, records.Except(mine).ToArray());
				Console.WriteLine("ngen: deleted " + mine.Length + " record(s) of " + name);
			}
			else if(mine.Length > 0)
				Console.WriteLine("ngen: already recorded " + name);
			else
			{
				File.AppendAllText(store, name + "\t" + file + Environment.NewLine);
				Console.WriteLine("ngen: recorded " + name);
			}
			return 0;
		}
	}
}

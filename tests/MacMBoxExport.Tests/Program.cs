using System;
using System.IO;
using Xunit;

// The tests share the console and the HOME variable, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MacMBoxExport.Tests
{
	static class Program
	{
		// Points HOME at a new temporary folder and gives back the product folder under it.
		public static string NewHome()
		{
			string strHome = Directory.CreateTempSubdirectory("MacMBoxExport").FullName;
			Environment.SetEnvironmentVariable("HOME", strHome);
			return strHome + "/" + Constants.PRODUCTROOTDIR + "/" + Constants.PRODUCTNAMEDIR;
		}

		// Runs the program's Main with the given standard input and gives back what it printed.
		public static string Run(string strInput)
		{
			TextReader oldIn = Console.In;
			Console.SetIn(new StringReader(strInput));
			try
			{
				return Capture(() => typeof(ActivateLicDlg).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
			}
			finally
			{
				Console.SetIn(oldIn);
			}
		}

		// Gives back what the action printed, its alerts among it.
		public static string Capture(Action action)
		{
			TextWriter oldOut = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(oldOut);
			}
			return output.ToString();
		}
	}
}

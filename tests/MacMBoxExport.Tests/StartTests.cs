/*
 * Checks start-up and small helpers one at a time: the main window listing, state spreading down a
 * Tab2Table tree, the hex format of the activation dialog's MD5, and the error log appending.
 */
using System.IO;
using Xunit;

namespace MacMBoxExport.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainShowsTheMainWindowWithItsButtons()
		{
			Program.NewHome();
			string strOutput = Program.Run("quit\n");
			Assert.Contains("1. (About)", strOutput);
			Assert.Contains("2. (Activate)", strOutput);
		}

		[Fact]
		public void SetStateToChildrenReachesEveryDescendant()
		{
			Tab2Table root = new Tab2Table("root");
			Tab2Table child = new Tab2Table("child");
			Tab2Table grandChild = new Tab2Table("grandchild");
			child.Tab2TableList.Add(grandChild);
			root.Tab2TableList.Add(child);
			root.SetStateToChildren(false);
			Assert.False(root.State);
			Assert.False(child.State);
			Assert.False(grandChild.State);
		}

		[Fact]
		public void GetMD5HashGivesTheUppercaseHexDigest()
		{
			// The expected value is the well-known MD5 digest of abc, written in uppercase hex
			// without separators.
			Assert.Equal("900150983CD24FB0D6963F7D28E17F72", new ActivateLicDlg(System.IntPtr.Zero).GetMD5Hash("abc"));
		}

		[Fact]
		public void WriteErrorLogAppendsToErrorLogInTheProductFolder()
		{
			string strProductPath = Program.NewHome();
			Log.WriteErrorLog(" first in T.01");
			Log.WriteErrorLog(" second in T.02");
			string[] lines = File.ReadAllLines(strProductPath + "/ErrorLog.txt");
			// Two lines show the log appends rather than overwrites, since the home folder is new.
			Assert.Equal(2, lines.Length);
			Assert.EndsWith(" second in T.02", lines[1]);
		}
	}
}

/*
 * Runs the dialogs through the text host after pointing HOME at a new folder. Two tests feed
 * commands to Main and check the printed windows and the error log; one instantiates the
 * storyboard scenes directly to call the config-file methods. Numbers in the commands are the
 * 1-based positions printed for the front window.
 */
using System.IO;
using AppKit;
using Xunit;

namespace MacMBoxExport.Tests
{
	public class DialogTests
	{
		// The text of the front window after the last command.
		static string LastWindow(string strOutput)
		{
			// Throws if the output holds no header at all, since LastIndexOf then gives -1.
			return strOutput.Substring(strOutput.LastIndexOf("== "));
		}

		[Fact]
		public void AboutShowsNameVersionAndCopyrightOpensItsLinksAndOkCloses()
		{
			string strProductPath = Program.NewHome();
			// Going by the checks below, clicks 5 to 7 log the website, support and buy links in
			// that order, and click 8 brings back the main window.
			string strOutput = Program.Run("click 1\nclick 5\nclick 6\nclick 7\nclick 8\nquit\n");
			Assert.Contains("== About ==\n 1. " + Constants.PRODUCTNAMEFORIMAGE1 + "\n 2. " + Constants.ABOUTUS_VERSION + "\n 3. " + Constants.ABOUTUS_COPYRIGHT, strOutput.Replace("\r", ""));
			Assert.StartsWith("== MacMBoxExport ==", LastWindow(strOutput));
			string strLog = File.ReadAllText(strProductPath + "/ErrorLog.txt");
			int iWebsite = strLog.IndexOf("'" + Constants.WEBSITEURL + "'");
			int iSupport = strLog.IndexOf("'" + Constants.SUPPORTURL + "'");
			Assert.True(iWebsite >= 0 && iSupport > iWebsite && strLog.IndexOf("'" + Constants.BUYURL + "'") > iSupport, strLog);
		}

		[Fact]
		public void ActivateAlertsOnEmptyFieldsAndAWrongPairAndOkKeepsActivate()
		{
			string strProductPath = Program.NewHome();
			// The dialog's button 6 is pressed with both fields empty, then with only the email,
			// then with both filled, and click 7 returns to the main window.
			string strOutput = Program.Run("click 2\nclick 6\ntype 3 someone@example.com\nclick 6\ntype 5 0123456789ABCDEF\nclick 6\nclick 7\nquit\n");
			Assert.Contains("Email id is missing", strOutput);
			Assert.Contains("License key is missing", strOutput);
			Assert.Contains("Wrong Email id or License key", strOutput);
			// A rejected pair leaves no config file behind.
			Assert.False(File.Exists(strProductPath + "/" + Constants.CONFIGFILE));
			Assert.StartsWith("== MacMBoxExport ==", LastWindow(strOutput));
			Assert.Contains("2. (Activate)", LastWindow(strOutput));
		}

		[Fact]
		public void ConfigEntriesComeBackAndAMissingFileAlerts()
		{
			string strProductPath = Program.NewHome();
			NSStoryboard storyboard = NSStoryboard.FromName("Main", null);
			ViewController main = (ViewController)storyboard.InstantiateControllerWithIdentifier("ViewController");
			ActivateLicDlg dlg = (ActivateLicDlg)storyboard.InstantiateControllerWithIdentifier("ActivateLicDlg");
			main.PresentViewControllerAsSheet(dlg);

			Assert.Equal(0, dlg.CreateConfigFile("Settings.plist"));
			Assert.Equal(0, dlg.AddEntryInToConfigFile("Settings.plist", "Mode:7"));
			Assert.Equal("7", dlg.ReadEntryFromConfigFile("Settings.plist", "Mode:"));
			string strFile = File.ReadAllText(strProductPath + "/Settings.plist");
			Assert.DoesNotContain("Mode", strFile);
			Assert.DoesNotContain("config File", strFile);

			string strValue = null;
			string strOutput = Program.Capture(() => strValue = dlg.ReadEntryFromConfigFile("Missing.plist", "Mode:"));
			Assert.Equal("1", strValue);
			Assert.Contains("Product config file is missing", strOutput);
		}
	}
}

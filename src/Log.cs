using System;
using System.IO;

namespace MacMBoxExport
{
	public static class Log
	{
		// Appends the message to ErrorLog.txt in the product folder; its callers are catch blocks, so a failure here is swallowed.
		public static void WriteErrorLog(string strMessage)
		{
			try
			{
				string strLogPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/" + Constants.PRODUCTROOTDIR + "/" + Constants.PRODUCTNAMEDIR;
				Directory.CreateDirectory(strLogPath);
				File.AppendAllText(strLogPath + "/ErrorLog.txt", DateTime.Now.ToString() + strMessage + Environment.NewLine);
			}
			catch
			{
			}
		}
	}
}

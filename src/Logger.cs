/*
 * Formats activity entries and appends them to a log file named relative to the current directory,
 * so the working directory decides where entries land; FileDelete clears that file.
 */
using System;
using System.IO;

namespace Syncfusion.Licensing
{
	/// <summary>
	/// The activity log of the current run, kept in the current directory.
	/// </summary>
	public static class Logger
	{
		const string LogFile = "LicenseManagerActivity.log";

		public static string LogMessageFormat(string action, string details)
		{
			return LogMessageFormat(action, null, details);
		}

		public static string LogMessageFormat(string action, string stackTrace, string details)
		{
			string entry = "Date Time : " + DateTime.Now.ToString() + "\r\n" + "Action : " + action + "\r\n";
			if (stackTrace != null)
				entry += "Stack Trace : " + stackTrace + "\r\n";
			// Each entry ends with a row of 65 asterisks, which readers split on to recover the
			// entries in write order.
			return entry + "Details : " + details + "\r\n" + new string('*', 65) + "\r\n";
		}

		public static void LogWriter(string message)
		{
			File.AppendAllText(LogFile, message);
		}

		public static void FileDelete()
		{
			if (File.Exists(LogFile))
				File.Delete(LogFile);
		}
	}
}

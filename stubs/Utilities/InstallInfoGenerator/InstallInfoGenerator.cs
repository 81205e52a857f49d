// A stand-in for the installation's InstallInfoGenerator program, which is not part of this project.
using System;
using System.Xml;

namespace InstallInfoGenerator
{
	class Program
	{
		// Usage: InstallInfoGenerator <minimal install flag> reinstall
		// Rewrites InstallInfo.xml in the working directory.
		static void Main(string[] args)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load("InstallInfo.xml");
			doc.SelectSingleNode("InstallInfo/EssentialStudios/MinimalInstall").InnerText = args[0];
			doc.SelectSingleNode("InstallInfo/CurrentTargetFrameworkVersion").InnerText = Environment.Version.ToString();
			doc.Save("InstallInfo.xml");
		}
	}
}

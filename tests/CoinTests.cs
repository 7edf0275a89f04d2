using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NUnit.Framework;

namespace ExplorerClientApplication
{
	// The device stand-in on a pseudo-terminal that socat links to; /dev/ttyS0 (port 10) is bound to it in the tests' namespace
	[TestFixture]
	public class CoinTests
	{
		string folder;
		Process socat, socatMute, device;

		static Process Start(string file, string args, bool input)
		{
			ProcessStartInfo psi = new ProcessStartInfo(file, args);
			psi.UseShellExecute = false;
			psi.RedirectStandardInput = input;
			return Process.Start(psi);
		}

		[TestFixtureSetUp]
		public void StartDevice()
		{
			folder = Path.Combine(Path.GetTempPath(), "ec4-coin-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// Bytes written to either linked end come out of the other; serial is later bound onto
			// /dev/ttyS0 and the device process owns coin.
			socat = Start("socat", "PTY,link=" + folder + "/serial,raw,echo=0 PTY,link=" + folder + "/coin,raw,echo=0", false);
			// A second pair whose far end nobody reads, so no reply ever comes back when a port is
			// tested on it.
			socatMute = Start("socat", "PTY,link=" + folder + "/mute,raw,echo=0 PTY,link=" + folder + "/nobody,raw,echo=0", false);
			// socat creates its links asynchronously, so wait up to 5 s before binding the serial
			// end.
			Assert.IsTrue(TestSetup.WaitFor(() => File.Exists(folder + "/coin") && File.Exists(folder + "/mute"), 5000));
			Start("mount", "--bind " + folder + "/serial /dev/ttyS0", false).WaitForExit();
			device = Start("mono", IdleTests.Build("coin-acceptor.exe") + " " + folder + "/coin", true);
		}

		[TestFixtureTearDown]
		public void StopDevice()
		{
			Postazione.Stop();
			foreach (Process p in new Process[] { device, socat, socatMute })
				p.Kill();
			// A lazy unmount still detaches /dev/ttyS0 even if the port is held open.
			Start("umount", "-l /dev/ttyS0", false).WaitForExit();
			Directory.Delete(folder, true);
		}

		[Test]
		public void TestAndScanFindTheDevice()
		{
			Assert.IsFalse(GlobalData.gettoniera.TestPort(folder + "/mute"));
			Assert.AreEqual(10, GlobalData.gettoniera.ScanPorts());
			Assert.AreEqual("/dev/ttyS0", GlobalData.gettoniera.PortName(10));
		}

		[Test]
		public void OnlyCoinsWhileAcceptingAreCredited()
		{
			Postazione.Login();
			GlobalData.creditData.textData = GlobalData.server.RequestInfoCredit(GlobalData.loginData.IntValue("IDUser"));
			Assert.AreEqual("10.00", GlobalData.creditData.StringValue("CreditoCorrente"));
			GlobalData.gettoniera.Inizializza(10, false);
			// This message reaches the application while coins are not being accepted, so the
			// credit must stay 10.00.
			using (StreamWriter coin = new StreamWriter(new FileStream(folder + "/coin", FileMode.Open, FileAccess.Write)))
				coin.Write("COIN 2.00\n");
			TestSetup.Pump(1000);
			Assert.AreEqual("10.00", GlobalData.creditData.StringValue("CreditoCorrente"));

			GlobalData.gettoniera.StartAcceptingCoins();
			TestSetup.Pump(500);
			device.StandardInput.WriteLine("1.50");
			Assert.IsTrue(TestSetup.WaitFor(() => GlobalData.creditData.StringValue("CreditoCorrente") != "10.00", 5000));
			// The credit was 10.00 before, so the 1.50 coin gives 10.00 + 1.50 = 11.50.
			Assert.AreEqual("11.50", GlobalData.creditData.StringValue("CreditoCorrente"));
			Assert.IsTrue(GlobalData.gettoniera.TestPort("/dev/ttyS0"));
			GlobalData.gettoniera.StopAcceptingCoins();
		}
	}
}

/*
 * Collects static helpers used across the client: reading and saving the exe configuration,
 * decrypting stored passwords, starting external commands with or without sudo, GConf desktop
 * settings, fixed install paths under StartDir, and small formatters and parsers for sizes,
 * durations, OLE dates and version numbers. Static state is set up on first use. The UbuntuVersion
 * initializer first reads /etc/issue, and the static constructor then opens the configuration that
 * the GetConfig methods and CheckDefaultLanguage read and modify.
 */
using System;
using System.Configuration;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Diagnostics;
using Gtk;
using Mono.Unix;

namespace ExplorerClientApplication
{
	class Misc
	{
		public const string CRLF = "\r\n";
        /// <summary>
        /// CheckDefaultLanguage edits this object in memory and saves it, so later reads see the
        /// new value.
        /// </summary>
        public static System.Configuration.Configuration config = null;
        public static int UbuntuVersion = GetUbuntuVersion();
		
		public Misc()
		{
			
		}
		
        /// <summary>
        /// This body runs after the UbuntuVersion field initializer, so GetUbuntuVersion cannot use
        /// config. ConfigurationUserLevel.None opens the running executable's own .config file.
        /// </summary>
        static Misc()
        {
            config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        /// <summary>
        /// Walks the widget tree depth first and gives every Label found the same text, so a button
        /// whose label sits inside a box is still updated.
        /// </summary>
        public static void SetButtonText(Container container, string newtext)
        {
            foreach (Widget widget in container.Children)
            {
                if (widget is Label)
                {
                    ((Label)widget).LabelProp = newtext;
                }
                
                if (widget is Container)
                {
                    SetButtonText((Container)widget, newtext);
                }
            }
        }

        /// <summary>
        /// With true, writes the current process id as one line to ec.pid under StartDir,
        /// overwriting any earlier file; with false, deletes that file if it exists.
        /// </summary>
        public static void WriteMyPID(bool create)
        {
            string path = Misc.StartDir() + Misc.Slash()+"ec.pid";
            if (create)
            {
                int pid = UnixProcess.GetCurrentProcessId();
                TextWriter tw = new StreamWriter(path);
                tw.WriteLine(pid.ToString());
                tw.Close();
            }
            else
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
              
        public static string GetConfigStringValue(string key)
        {
            return config.AppSettings.Settings[key].Value;
        }

        /// <summary>
        /// CheckDefaultLanguage treats a stored -1 returned from here as meaning no language has
        /// been chosen.
        /// </summary>
        public static int GetConfigIntValue(string key)
        {
            string sval = GetConfigStringValue(key);
            int val = -1;
            int.TryParse(sval, out val);
            return val;
        }

        /// <summary>
        /// Case-insensitive, so true, True and TRUE all give true; any other text gives false.
        /// </summary>
        public static bool GetConfigBoolValue(string key)
        {
            return GetConfigStringValue(key).ToUpper()=="TRUE";
        }

		/// <summary>
		/// Empties dir: its own files are always deleted, its subdirectories only when recursive is
		/// true, and dir itself is kept. Any failure, a missing dir included, returns false,
		/// possibly after part of the content is already gone.
		/// </summary>
		public static bool DeleteDir(string dir, bool recursive)
		{
			try
			{				
				//Check if targeted directory exists
				if (!Directory.Exists(dir))
				{
					throw new DirectoryNotFoundException(dir + " cannot be found !");
				}

				//Retrieving elements to remove
				string[] cancFolders = Directory.GetDirectories(dir);
				string[] tmpFiles = Directory.GetFiles(dir);
					
				//Removing files
				foreach (string s in tmpFiles)
				{
					File.Delete(s);
				}

				for (int i=0; i < cancFolders.Length; i++)
				{
					string[] cancFiles = Directory.GetFiles(cancFolders[i]);

                    if (recursive)
                    {
                        //Removing subfolders
                        foreach (string s in cancFiles)
                        {
                            File.Delete(s);
                        }

                        // Passing true removes each subfolder together with everything below it.
                        Directory.Delete(cancFolders[i], true);
                    }
				}
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}
		
		/// <summary>
		/// Resolves the name through DNS and returns the first address listed, which may be IPv6;
		/// returns null when the list is empty or the lookup throws.
		/// </summary>
		public static IPAddress GetIPFromHost(string hostname)
		{
			try
			{
            	IPHostEntry ipHostEtr = Dns.GetHostByName(hostname);
				IPAddress[] ipAddrArr = ipHostEtr.AddressList;
				if (ipAddrArr.Length == 0) return null;
				return ipAddrArr[0];
			}
			catch
			{
				return null;
			}
		}
		
		public static string GetLocalIPAddress()
		{
			foreach (System.Net.NetworkInformation.NetworkInterface ni in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
			{
				if (ni.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
					continue;
				foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
				{
					if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
						return ua.Address.ToString();
				}
			}
			return IPAddress.Loopback.ToString();
		}

		/// <summary>
		/// Runs only when Language is -1 and takes the first two letters of LANG; for example,
		/// it_IT.UTF-8 gives it and so Italiano. Unlisted codes give Inglese, and an unset or
		/// one-letter LANG throws inside the try, which also gives Inglese. The change is saved as
		/// ec4.exe.config under StartDir, and appSettings is then refreshed.
		/// </summary>
		public static void CheckDefaultLanguage()
		{
            if (GetConfigIntValue("Language") == -1)
            {
                string syslang;
                try
                {
                    syslang = Environment.GetEnvironmentVariable("LANG").Substring(0, 2).ToLower();
                    switch (syslang)
                    {
                        case "it":
                            config.AppSettings.Settings["Language"].Value = Language.Italiano.ToString();
                            break;
                        case "en":
                            config.AppSettings.Settings["Language"].Value = Language.Inglese.ToString();
                            break;
                        case "es":
                            config.AppSettings.Settings["Language"].Value = Language.Spagnolo.ToString();
                            break;
                        case "fr":
                            config.AppSettings.Settings["Language"].Value = Language.Francese.ToString();
                            break;
                        case "de":
                            config.AppSettings.Settings["Language"].Value = Language.Tedesco.ToString();
                            break;
                        case "pt":
                            config.AppSettings.Settings["Language"].Value = Language.Portoghese.ToString();
                            break;
                        default:
                            config.AppSettings.Settings["Language"].Value = Language.Inglese.ToString();
                            break;
                    }
                }
                catch
                {
                    config.AppSettings.Settings["Language"].Value = Language.Inglese.ToString();
                }
                config.SaveAs(StartDir() + Slash() + "ec4.exe.config", ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("appSettings");
            }
		}
		
		/// <summary>
		/// Decrypts the AccountPassword setting with EncDec and the key from Dordassap; an empty
		/// setting returns an empty string without calling the decryptor.
		/// </summary>
		public static string AccountPassword()
		{
            string crypted = GetConfigStringValue("AccountPassword");
			if (crypted != "")
			{
				return EncDec.Decrypt(crypted, Dordassap());
			}
			return "";
		}
		
		/// <summary>
		/// Uses the same scheme as AccountPassword, applied to the WindowsPassword setting.
		/// </summary>
		public static string WindowsPassword()
		{
            string crypted = GetConfigStringValue("WindowsPassword");
			if (crypted != "")
					return EncDec.Decrypt(crypted, Dordassap());
            return "";
		}
		
        /// <summary>
        /// Replaces one 00 with 0 and puts a dot after the first digit: 402 has no 00 and becomes
        /// 4.02, while 400 turns into 40 and then 4.0.
        /// </summary>
        public static string VersioneStr()
		{
			return GlobalData.version.ToString("").Replace("00","0").Insert(1,".");
		}

		/// <summary>
		/// Also sets draw_background to true so the picture is drawn.
		/// </summary>
		public static void SetWallpaper(string filename, string options)
		{
#pragma warning disable 0219       //STRICTCODE: Warning is not treated as error for this method
			GConf.Client gconfClient = new GConf.Client();
			gconfClient.Set("/desktop/gnome/background/picture_filename", filename);
			gconfClient.Set("/desktop/gnome/background/picture_options", options);
            gconfClient.Set("/desktop/gnome/background/draw_background", true);
		}

		public static void SetDesktop(bool enabled)
		{
#pragma warning disable 0219       //STRICTCODE: Warning is not treated as error for this method
			GConf.Client gconfClient = new GConf.Client();
			gconfClient.Set("/apps/nautilus/preferences/show_desktop",enabled);
		}

        /// <summary>
        /// Runs szCmd through sudo -S, which reads the password from standard input. The decrypted
        /// account password is written once, and the stream is then closed so sudo sees the end of
        /// input. Returns false when no password is stored or on an exception; otherwise returns
        /// true, whatever the command's exit code.
        /// </summary>
        public static bool SudoRunCommand(string szCmd)
        {
            try
            {
                if (Misc.AccountPassword() == "")
                {
                    return false;
                }
                Process proc = new Process();
                proc.StartInfo.FileName = "/usr/bin/sudo";
                proc.StartInfo.Arguments = ("-S " + szCmd).Trim();
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardInput = true;
                proc.Start();

                StreamWriter sw = proc.StandardInput;

                // The password is written only while sudo is still running.
                if (!proc.HasExited)
                {
                    sw.WriteLine(Misc.AccountPassword());
                    sw.Close();
                }
                proc.WaitForExit();
                proc.Close();
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("sudo error. Command : " + szCmd +" Exception : " + e.ToString());
                return false;
            }
        }
		/// <summary>
		/// A null szCmd returns false. With wait, the call blocks until the process ends; without
		/// it, Close frees only this side's handle and the process keeps running. The result is the
		/// return value of Process.Start.
		/// </summary>
		public static bool RunCommand(string szCmd, string szArgs, bool wait)
		{
			if (szCmd == null)
			{
				return false;
			}
			Process process = new Process();
#pragma warning disable 0219       //STRICTCODE: Warning is not treated as error for this method
			process.EnableRaisingEvents=false;

			process.StartInfo.FileName  = szCmd;
			process.StartInfo.Arguments = szArgs;

			if (process.Start() == true)
			{
				if (wait) 
				{
					process.WaitForExit();
				}
				else
				{
					process.Close ();
				}				
				return true;
			}
			else
			{
				return false;
			}
		}

        /// <summary>
        /// Lists processes with ps and looks for the first line that contains name after its first
        /// character and does not mention anjuta. Returns that line's PID, or 0 when nothing
        /// matches or anything throws. The PID is the first space-separated field of the trimmed
        /// line, so "  1234 ec4 mono ec4.exe" gives 1234.
        /// </summary>
        public static int GetPIDByName(string name)
        {
            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = "ps";
                proc.StartInfo.Arguments = "wxo '%p %c %a'";
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.UseShellExecute = false;
                proc.Start();
                
                string line = proc.StandardOutput.ReadLine();
                
                while (line != null)
                {
                    if (line.IndexOf(name) > 0 && line.IndexOf("anjuta")< 0)
                    {
                        line = line.Trim().Split(' ')[0];
                        // Drains the remaining output before WaitForExit so ps cannot block on a
                        // full pipe.
                        proc.StandardOutput.ReadToEnd();
                        proc.WaitForExit();
                        proc.Close();
                        return int.Parse(line);
                    }
                    line = proc.StandardOutput.ReadLine();
                }

                proc.WaitForExit();
                proc.Close();
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return 0;            
            }
        }

        /// <summary>
        /// Reads the second word of the first line of /etc/issue as major.minor, so 10.10 gives
        /// 1010. Any failure, including a word without a dot, gives 904.
        /// </summary>
        private static int GetUbuntuVersion()
        {
            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = "cat";
                proc.StartInfo.Arguments = "/etc/issue";
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.UseShellExecute = false;
                proc.Start();

                string line = proc.StandardOutput.ReadLine();
                line = line.Remove(0, line.IndexOf(' ') + 1).Trim();
                line = line.Substring(0, line.IndexOf(' ')).Trim();
                // "9.04" → 904
                return int.Parse(line.Split('.')[0]) * 100 + int.Parse(line.Split('.')[1]);
            }
            catch
            {
                return 904;
            }
        }

		/// <summary>
		/// Mono.Runtime is defined only by Mono's core library, so finding it identifies the
		/// runtime.
		/// </summary>
		public static bool IsMono()
		{
            return (System.Type.GetType("Mono.Runtime") != null);
        }

        /// <summary>
        /// Key handed to EncDec.Decrypt by AccountPassword and WindowsPassword.
        /// </summary>
        public static string Dordassap()
        {
			return "CONFIG_ENCRYPTION_KEY_PLACEHOLDER";
        }

		/// <summary>
		/// Takes kilobytes and shows Gb from 1048576 up, otherwise Mb, both with two decimals: 1536
		/// gives 1.50 Mb and 2097152 gives 2.00 Gb.
		/// </summary>
		public static string Kb2Str(int kb)
		{
			double mb = kb / 1024.0;
			double gb = kb / (1024.0*1024);
			if (gb >= 1)
			{
				return gb.ToString("0.00")+ " Gb";
			}
			else
			{
				return mb.ToString("0.00")+ " Mb";
			}
		}
		
		/// <summary>
		/// Hours are not wrapped at 24, so 26 h 5 min 3 s gives 26:05:03.
		/// </summary>
		public static string TimeSpanToStr(TimeSpan ts)
		{
			return ((int)ts.TotalHours).ToString("0")+":"+ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
		}

        public static string CurrencyString()
        {
            return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        }

		/// <summary>
		/// An empty string returns true, and Char.IsDigit also accepts non-ASCII decimal digits.
		/// </summary>
		public static bool OnlyNumber(string s)
		{
			foreach (char c in s)
			{
				if (!Char.IsDigit(c))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Reads s as a count of 1/0xffffffff fractions of a day: 2147483647 is about 0.5 and gives
		/// noon on the OLE Automation base day. Text that does not parse becomes 0, which is
		/// midnight of that day.
		/// </summary>
		public static DateTime MyDecodeTime(string s)
		{
			DateTime dt;
			double d;
			
			try
			{
				d = long.Parse(s);
			}
			catch
			{
				d = 0;
			}
			dt = DateTime.FromOADate(d/0xffffffff);
			
			return dt;
		}
		
		/// <summary>
		/// Reads s as whole days since the OLE Automation base date. Non-integer text, or a count
		/// outside the range of FromOADate, gives the current time.
		/// </summary>
		public static DateTime MyDecodeDate(string s)
		{
			DateTime dt;
			
			
			try
			{
				double d = long.Parse(s);
				dt = DateTime.FromOADate(d);
			}
			catch 
			{
				dt = DateTime.Now;
			}
			
			return dt;
		}
				
		public static char Slash() 
		{
			return System.IO.Path.DirectorySeparatorChar;
		}
		
		/// <summary>
		/// Fixed install root; the image and icon folders, tmp, ec.pid and the saved config all sit
		/// below it.
		/// </summary>
		public static string StartDir() 
		{
			return "/usr/lib/explorerclient-4";
		}

        public static string ImagesDir()
        {
            return Misc.StartDir() + Misc.Slash() + "images";
        }

        public static string IconsDir()
        {
            return Misc.ImagesDir() +  Misc.Slash() + "icons";
        }

        /// <summary>
        /// Creates tmp on demand at every call; a creation error is printed, and the path is still
        /// returned.
        /// </summary>
        public static string TempDir()
		{
			string tempDir = Misc.StartDir()+ Misc.Slash() + "tmp";
			try
			{
				if (!Directory.Exists(tempDir))
				Directory.CreateDirectory(tempDir);
			}
			catch{Console.WriteLine("Error creating tmp dir");}
			
			return tempDir;
		}
		
		public static string PasswordFile()
		{
			return TempDir() + Slash() + "hjdfks";
		}
		
		/// <summary>
		/// Deletes any old file first, because CreateNew fails when the file already exists. The
		/// new file holds the decrypted account password, and errors are printed and swallowed.
		/// </summary>
		public static void CreatePasswordFile()
		{
			try
			{
				// un file nuovo, leggibile solo dal proprietario
				File.Delete(PasswordFile());
				TextWriter outfile = new StreamWriter(new UnixFileInfo(PasswordFile()).Open(FileMode.CreateNew, FileAccess.Write, Mono.Unix.Native.FilePermissions.S_IRUSR | Mono.Unix.Native.FilePermissions.S_IWUSR));
				outfile.Write(AccountPassword());
				outfile.Close();
			}
			catch
			{Console.WriteLine("Unable to write to  :" + PasswordFile());}
		}
		
		/// <summary>
		/// Deletes only the files directly inside TempDir, the password file included; subfolders
		/// are left alone.
		/// </summary>
		public static void ClearTempDir()
		{
			try
			{
				DirectoryInfo dir = new DirectoryInfo(Misc.TempDir());
				FileInfo[] myfiles = dir.GetFiles();
				foreach(FileInfo fi in myfiles)
				{fi.Delete();}
			}
			catch{Console.WriteLine("Error deleting Tempdir");}
		}
		
        /// <summary>
        /// Compares the lowercased slang with Language.NomiLingue3 over indices 0 to MaxLanguage
        /// inclusive and returns the matching index, or -1 when none matches.
        /// </summary>
        public static int StrLang2Code(string slang)
        {
            for (int i = 0; i <= Language.MaxLanguage; i++)
            {
                if (Language.NomiLingue3[i] == slang.ToLower())
                {
                    return i;
                }
            }
            return -1;
        }
		
		/// <summary>
		/// Each translation wrapper forwards to GlobalData.translator.
		/// </summary>
		public static string GenTls(int code)
		{
			return GlobalData.translator.GenTls(code);
		}
		
		public static string GenTls(int code, int lang)
		{
			return GlobalData.translator.GenTls(code, lang);
		}
		
		public static string UserTls(int code)
		{
			return GlobalData.translator.UserTls(code);
		}
		
		public static string UserTls(int code, int lang)
		{
			return GlobalData.translator.UserTls(code, lang);
		}
			
		/// <summary>
		/// Uppercases the password before hashing, so the hash ignores letter case, and returns the
		/// MD5 as 32 uppercase hex digits without dashes. Bytes come from Encoding.Default, so
		/// non-ASCII input depends on the platform's default encoding.
		/// </summary>
		public static string CriptaMD5PasswordUtente(string originalPassword)
		{
			MD5 md5;
			byte[] valueToEncrypt;
			byte[] encryptedResult;

			md5 = new MD5CryptoServiceProvider();			
			valueToEncrypt = System.Text.Encoding.Default.GetBytes(originalPassword.ToUpper());
			encryptedResult = md5.ComputeHash(valueToEncrypt);
			return BitConverter.ToString(encryptedResult).Replace("-","");
		}
		
		/// <summary>
		/// Maps each of the first length bytes to the char with the same code, from 0 to 255, and
		/// String255ToByteArray reverses this. length must not exceed ba.Length.
		/// </summary>
		public static
			 string ByteArrayToString255(byte[] ba, int length)
			{
				StringBuilder sb = new StringBuilder("");
				for (int i = 0; i < length; i++)
				{
					sb.Append((char)ba[i]);
				}
				return sb.ToString();
			}
			
		/// <summary>
		/// Keeps only the low byte of each char, so chars above 255 do not survive the round trip.
		/// </summary>
		public static byte[] String255ToByteArray(string s255)
		{
			byte[] ba = new byte[s255.Length];
			for (int i = 0; i < s255.Length; i++)
			{
				ba[i]=(byte)s255[i];
			}
			return ba;
		}

    }
}

/*
 * Switches the GNOME desktop into and out of a locked kiosk state through GConf. Lock detaches the
 * user's panel applets, installs the two client applets, hides the desktop icons and turns the
 * lockdown keys on; Unlock reattaches the applets and turns those keys off. Both then end running
 * desktop processes with killall, and both do nothing when not running on Mono.
 */
using System;

namespace ExplorerClientApplication
{
	class Lockdown
	{
		public Lockdown()
		{
			
		}
		public static void Lock()
		{
#pragma warning disable 0219       //STRICTCODE: Warning is not treated as error for this method
            if (Misc.IsMono() == false)
            {
                return;
            }
			GConf.Client gconfClient = new GConf.Client();
            // A fresh LibApplets reads the current lists, so it must be built before Add_EC_Applet
            // writes the extended list.
            LibApplets libApplets = new LibApplets(gconfClient);
			libApplets.HideAllApplets(gconfClient);
			libApplets.Add_EC_Applet(gconfClient);
			
			gconfClient.Set("/apps/nautilus/preferences/show_desktop",false);
			gconfClient.Set("/apps/panel/global/locked_down", true);
			gconfClient.Set("/desktop/gnome/lockdown/disable_command_line", true);
			gconfClient.Set("/desktop/gnome/lockdown/disable_lock_screen", true);
			gconfClient.Set("/desktop/gnome/lockdown/disable_print_setup", true);
			gconfClient.Set("/desktop/gnome/lockdown/disable_user_switching", true);
           // nautilus is left running for one fixed user name, while gnome-panel is always ended.
           // RunCommand does not wait for killall to finish.
           if (Environment.UserName.ToLower() != "zallanor")  //antani per lo sviluppo
            {
                Misc.RunCommand("killall", "nautilus", false);
            }
            Misc.RunCommand("killall", "gnome-panel", false);
		}
		
		public static void Unlock()
		{
#pragma warning disable 0219       //STRICTCODE: Warning is not treated as error for this method
            if (Misc.IsMono() == false)
            {
                return;
            }
			GConf.Client gconfClient = new GConf.Client();
            LibApplets libApplets = new LibApplets(gconfClient);
			libApplets.RestoreAllApplets(gconfClient);
			
			gconfClient.Set("/apps/nautilus/preferences/show_desktop",true);
			gconfClient.Set("/apps/panel/global/locked_down", false);
			gconfClient.Set("/desktop/gnome/lockdown/disable_command_line", false);
			gconfClient.Set("/desktop/gnome/lockdown/disable_lock_screen", false);
			gconfClient.Set("/desktop/gnome/lockdown/disable_print_setup", false);
			gconfClient.Set("/desktop/gnome/lockdown/disable_user_switching", false);
			
			Misc.RunCommand("killall", "gnome-panel", false);
			Misc.RunCommand("killall", "dbus-monitor", false);

		}
	}
}

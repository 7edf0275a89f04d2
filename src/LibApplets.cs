/*
 * Reads and rewrites the GNOME panel's GConf keys so the panel can be stripped down to two client
 * applets and later put back. The constructor snapshots the panel's applet ids, minus ecmenu and
 * ectray, together with its object ids, and the other methods work from that snapshot. An instance
 * must therefore be built before Add_EC_Applet writes the extended list. HideAllApplets detaches
 * every listed entry on the main panel by setting its toplevel_id to _none_, and RestoreAllApplets
 * reattaches _none_ entries and writes the snapshot back as the applet list. Except GetMainPanel,
 * each method returns at once when not running on Mono.
 */
using System;
using System.Collections.Generic;
using Gtk;
using System.Collections;
using GConf;

namespace ExplorerClientApplication
{
    public class LibApplets
    {
        /// <summary>
        /// Applet ids from applet_id_list minus ecmenu and ectray; both lists stay empty when not
        /// running on Mono.
        /// </summary>
        public ArrayList appletList = new ArrayList();
        public ArrayList objectList = new ArrayList();

        public LibApplets(Client gconfClient)
        {
#pragma warning disable 0219       //STRICTCODE: Warning is not treated as error for this method
            if (Misc.IsMono() == false)
            {
                return;
            }

            string[] appletIdList = (string[])gconfClient.Get( "/apps/panel/general/applet_id_list" );
            appletList.AddRange(appletIdList);
            // Only the first occurrence of each client applet id is removed; this keeps
            // Add_EC_Applet from writing duplicates and keeps RestoreAllApplets from putting them
            // back.
            if (appletList.IndexOf("ecmenu") >= 0)
            {
                appletList.RemoveAt(appletList.IndexOf("ecmenu"));
            }
            if (appletList.IndexOf("ectray") >= 0)
            {
                appletList.RemoveAt(appletList.IndexOf("ectray"));
            }
            string[] objectIdList = (string[])gconfClient.Get("/apps/panel/general/object_id_list");
            objectList.AddRange(objectIdList);
        }

        public void Add_EC_Applet(Client gconfClient)
        {
#pragma warning disable 0219       //STRICTCODE: Warning is not treated as error for this method
            if (Misc.IsMono() == false)
            {
                return;
            }
            // Both client applets are attached to the panel chosen by GetMainPanel.
            string mainPanel=GetMainPanel(gconfClient);
            string path = "/apps/panel/applets/ecmenu";
            gconfClient.Set(path + "/action_type", "lock");
            gconfClient.Set(path + "/attached_toplevel_id", "");
            gconfClient.Set(path + "/bonobo_iid", "OAFIID:gnome-applet-ecmenuApplet");
            gconfClient.Set(path + "/custom_icon", "");
            gconfClient.Set(path + "/launcher_location", "");
            gconfClient.Set(path + "/locked", false);
            gconfClient.Set(path + "/menu_path", "applications:/");
            gconfClient.Set(path + "/object_type", "bonobo-applet");
            gconfClient.Set(path + "/panel_right_stick", false);
            // ecmenu goes at position 0; ectray below sets panel_right_stick, so its position 5 is
            // taken from the right end.
            gconfClient.Set(path + "/position", 0);
            gconfClient.Set(path + "/tooltip", "");
            gconfClient.Set(path + "/toplevel_id", mainPanel);
            gconfClient.Set(path + "/use_custom_icon", false);
            gconfClient.Set(path + "/use_menu_path", false);

            path = "/apps/panel/applets/ectray";
            gconfClient.Set(path + "/action_type", "lock");
            gconfClient.Set(path + "/attached_toplevel_id", "");
            gconfClient.Set(path + "/bonobo_iid", "OAFIID:gnome-applet-ectrayApplet");
            gconfClient.Set(path + "/custom_icon", "");
            gconfClient.Set(path + "/launcher_location", "");
            gconfClient.Set(path + "/locked", false);
            gconfClient.Set(path + "/menu_path", "applications:/");
            gconfClient.Set(path + "/object_type", "bonobo-applet");
            gconfClient.Set(path + "/panel_right_stick", true);
            gconfClient.Set(path + "/position", 5);
            gconfClient.Set(path + "/tooltip", "");
            gconfClient.Set(path + "/toplevel_id", mainPanel);
            gconfClient.Set(path + "/use_custom_icon", false);
            gconfClient.Set(path + "/use_menu_path", false);

            // The new list is the snapshot followed by the two client ids; a snapshot of [a, b]
            // gives [a, b, ecmenu, ectray].
            string[] newList = new string[appletList.Count + 2];
            appletList.CopyTo(newList);
            newList[appletList.Count] = "ecmenu";
            newList[appletList.Count+1] = "ectray";

            gconfClient.Set("/apps/panel/general/applet_id_list", newList);
        }

        /// <summary>
        /// Returns the only panel when there is one. Otherwise it returns the first id if that id
        /// contains top_panel, and the second id if not. For example, [bottom_panel, top_panel]
        /// gives top_panel, while [top_panel_screen0, bottom_panel_screen0] gives the first id. An
        /// empty list throws IndexOutOfRangeException. This method has no Mono guard.
        /// </summary>
        public string GetMainPanel(Client gconfClient)
        {
            string[] panelIdList=(string[])gconfClient.Get("/apps/panel/general/toplevel_id_list");
            if (panelIdList.Length == 1)
            {
                return panelIdList[0];
            }
            if (panelIdList[0].IndexOf("top_panel") >= 0)
            {
                return panelIdList[0];
            }
            else
            {
                return panelIdList[1];
            }
        }

        public void HideAllApplets(Client gconfClient)
        {
#pragma warning disable 0219       //STRICTCODE: Warning is not treated as error for this method
            if (Misc.IsMono() == false)
            {
                return;
            }
            string mainPanel=GetMainPanel(gconfClient);
            // Only entries on the main panel are detached; entries on other panels stay. Blank ids
            // are skipped, and a GConf or cast error for one id is swallowed so the remaining ids
            // are still processed.
            foreach (string appletId in appletList)
            {
                if (appletId.Trim() != "")
                {
                    try
                    {
                        string tpid = ( string )gconfClient.Get("/apps/panel/applets/" + appletId + "/toplevel_id");
                        if (tpid == mainPanel)
                        {
                            gconfClient.Set("/apps/panel/applets/" + appletId + "/toplevel_id", "_none_");
                        }
                    }catch{}
                }
            }

            // Panel objects get the same treatment under their own key path.
            foreach (string objectId in objectList)
            {
                if (objectId.Trim() != "")
                {
                    try
                    {
                        string otpid = ( string )gconfClient.Get("/apps/panel/objects/" + objectId + "/toplevel_id");
                        if (otpid == mainPanel)
                        {
                            gconfClient.Set("/apps/panel/objects/" + objectId + "/toplevel_id", "_none_");
                        }
                    }catch{}
                }
            }
        }

        public void RestoreAllApplets(Client gconfClient)
        {
#pragma warning disable 0219       //STRICTCODE: Warning is not treated as error for this method
            if (Misc.IsMono() == false)
            {
                return;
            }
            string mainPanel=GetMainPanel(gconfClient);
            // Every entry whose toplevel_id is _none_ goes back to the main panel as GetMainPanel
            // finds it now.
            foreach (string appletId in appletList)
            {
                if (appletId.Trim() != "")
                {
                    try
                    {
                        string tpid = ( string )gconfClient.Get("/apps/panel/applets/" + appletId + "/toplevel_id");
                        if (tpid == "_none_")
                        {
                            gconfClient.Set("/apps/panel/applets/" + appletId + "/toplevel_id",mainPanel );
                        }
                    }catch{}
                }
            }
            // Writing the snapshot back drops ecmenu and ectray from applet_id_list, undoing the
            // list change made by Add_EC_Applet.
            string[] appletIdList = new string[appletList.Count];
            appletList.CopyTo(appletIdList);
            gconfClient.Set("/apps/panel/general/applet_id_list", appletIdList);

            foreach (string objectId in objectList)
            {
                if (objectId.Trim() != "")
                {
                    try
                    {
                        string otpid = ( string )gconfClient.Get("/apps/panel/objects/" + objectId + "/toplevel_id");
                        if (otpid == "_none_")
                        {
                            gconfClient.Set("/apps/panel/objects/" + objectId + "/toplevel_id", mainPanel);
                        }
                    }catch{}
                }
            }
        }
    }
}

/*
 * Copies an icon embedded in this assembly into the user's application-data folder, then writes an
 * Internet shortcut file on the desktop whose IconFile entry points at that copy. The icon is
 * saved first because the shortcut refers to its path. If either step fails, a message box shows
 * the error and the program stops there; otherwise it confirms success.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace CreateCarNorteraDesktopLink
{
	public class CreateLink
	{
		[STAThread]
		private static void Main()
		{
			//## Erzeuge ein Icon-File im USER-Folder
			string workingFolder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );
			// The icon is loaded from a manifest resource of this assembly, outside both try
			// blocks, so a failure here reaches no handler.
			Icon appIcon = new Icon(typeof(CreateLink), "car.nortera.ico");

			try {
				if ( File.Exists( workingFolder + @"\car.nortera.ico" ) )
					File.Delete( workingFolder + @"\car.nortera.ico" );
				using (FileStream fs = new FileStream( workingFolder + @"\car.nortera.ico", FileMode.Create )) {
					appIcon.Save( fs );
				}
			} catch( Exception ex ) {
				appIcon.Dispose();
				MessageBox.Show("Fehler beim Erstellen des Icon-Files unter \"" +
					workingFolder + "\"\r\n\r\n" + ex.Message );
				return;
			}

			//## Erstelle jetzt die Verknüpfung auf dem Desktop
			try {
				string desktopDir = Environment.GetFolderPath( Environment.SpecialFolder.DesktopDirectory );
				using (StreamWriter sw = new StreamWriter( desktopDir + @"\car.nortera.url" )) {
					sw.WriteLine("[InternetShortcut]");
					sw.WriteLine("URL=https://car.nortera.example");
					sw.WriteLine("IconIndex=0");
					// This must stay the same path the icon was saved to above, or the shortcut
					// shows no custom icon.
					string icon_file = workingFolder + @"\car.nortera.ico";
					sw.WriteLine("IconFile=" + icon_file);
					sw.WriteLine("IDList=");
					sw.WriteLine("HotKey=0");
					sw.Flush();
				}
				MessageBox.Show("Desktop-Link zu car.nortera erfolgreich erstellt.");
			} catch( Exception ex ) {
				appIcon.Dispose();
				MessageBox.Show("Fehler beim Erstellen der Verknüpfung auf dem Desktop\r\n\r\n" + ex.Message );
				return;
			}

			// On success the icon is released here, while each failure path releases it before
			// returning.
			appIcon.Dispose();
		}
	}
}

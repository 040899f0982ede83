/*
 * Asks for a login with Gnome.PasswordDialog and prints what was entered, or that it was cancelled.
 */
namespace Gnome.Examples {
	using System;

	public class PasswordDialogExample {

		public static void Main (string[] args)
		{
			Gtk.Application.Init ();
			PasswordDialog dialog = new PasswordDialog ("Log in", "Enter your login for the file server.", Environment.UserName, "", false);
			dialog.ShowDomain = true;
			dialog.ShowNewPassword = true;
			dialog.ShowNewPasswordQuality = true;
			dialog.PasswordQualityFunc = delegate (PasswordDialog d, string password) {
				return password.Length / 12.0;
			};
			if (dialog.RunAndBlock ())
				Console.WriteLine ("username: {0}, domain: {1}, password: {2} characters", dialog.Username, dialog.Domain, dialog.Password.Length);
			else
				Console.WriteLine ("cancelled");
		}
	}
}

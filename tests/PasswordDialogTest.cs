/*
 * Gnome.PasswordDialog as a caller uses it, over the libgnomeui-2 stand-in.
 */
namespace Gnome.Tests {
	using System;
	using NUnit.Framework;

	[TestFixture]
	public class PasswordDialogTest {

		/// <summary>
		/// This subclass exists only to show that the constructor throws InvalidOperationException
		/// when the dialog being built is a derived type.
		/// </summary>
		class DerivedDialog : PasswordDialog {
			public DerivedDialog () : base ("Title", "Message", "user", "secret", false) {}
		}

		PasswordDialog dialog;

		[TestFixtureSetUp]
		public void InitGtk ()
		{
			Gtk.Application.Init ();
		}

		[SetUp]
		public void CreateDialog ()
		{
			// Each test gets a fresh dialog with a read-only username, and TearDown destroys it,
			// so changes made by one test do not reach the next.
			dialog = new PasswordDialog ("Log in", "Enter your login", "alice", "secret", true);
		}

		[TearDown]
		public void DestroyDialog ()
		{
			dialog.Destroy ();
		}

		[Test]
		public void ConstructorFillsTheDialog ()
		{
			Assert.AreEqual ("Log in", dialog.Title);
			Assert.AreEqual ("Enter your login", dialog.Message);
			Assert.AreEqual ("alice", dialog.Username);
			Assert.AreEqual ("secret", dialog.Password);
			Assert.IsTrue (dialog.ReadonlyUsername);
		}

		[Test]
		public void ConstructorRefusesSubclass ()
		{
			Assert.Throws<InvalidOperationException> (delegate { new DerivedDialog (); });
		}

		[Test]
		public void EnteredTextCanBeChanged ()
		{
			dialog.Username = "bob";
			dialog.Password = "hunter2";
			dialog.Domain = "WORKGROUP";
			dialog.NewPassword = "correct horse";
			Assert.AreEqual (new string[] {"bob", "hunter2", "WORKGROUP", "correct horse"}, new string[] {dialog.Username, dialog.Password, dialog.Domain, dialog.NewPassword});
			// A null domain reads back as an empty string, not as null.
			dialog.Domain = null;
			Assert.AreEqual ("", dialog.Domain);
		}

		[Test]
		public void OptionsWrittenNativelyReadBackAsProperties ()
		{
			string[] options = {"ShowUsername", "ShowPassword", "ShowDomain", "ShowNewPassword", "ShowNewPasswordQuality", "ShowRemember", "ShowUserpassButtons", "ReadonlyUsername", "ReadonlyDomain"};
			// All nine options are set to true and read back, then all are set to false, so a
			// getter stuck at one value or two options sharing storage would fail.
			foreach (bool value in new bool[] {true, false}) {
				foreach (string option in options)
					typeof (PasswordDialog).GetProperty (option).SetValue (dialog, value, null);
				foreach (string option in options)
					Assert.AreEqual (value, typeof (PasswordDialog).GetProperty (option).GetValue (dialog, null), option);
			}
		}

		[Test]
		public void MessageAnonymousAndRememberModeGoThroughProperties ()
		{
			dialog.MessageMarkup = "Log in to <b>files</b>";
			Assert.AreEqual ("Log in to <b>files</b>", dialog.MessageMarkup);
			// Message returns the markup's text with its tags stripped.
			Assert.AreEqual ("Log in to files", dialog.Message);
			Assert.IsFalse (dialog.Anonymous);
			dialog.Anonymous = true;
			Assert.IsTrue (dialog.Anonymous);
			Assert.IsTrue (dialog.AnonSelected ());
			dialog.RememberMode = PasswordDialogRemember.Forever;
			Assert.AreEqual (PasswordDialogRemember.Forever, dialog.RememberMode);
		}

		[Test]
		public void RememberAgreesWithRememberMode ()
		{
			// Remember and RememberMode read and write one setting, and a new dialog starts at
			// Nothing.
			Assert.AreEqual (PasswordDialogRemember.Nothing, dialog.Remember);
			dialog.Remember = PasswordDialogRemember.Session;
			Assert.AreEqual (PasswordDialogRemember.Session, dialog.RememberMode);
			dialog.RememberMode = PasswordDialogRemember.Forever;
			Assert.AreEqual (PasswordDialogRemember.Forever, dialog.Remember);
		}

		bool RunAnswering (Gtk.ResponseType response)
		{
			// The timeout answers the dialog from inside RunAndBlock's loop after 50 ms; returning
			// false makes it fire only once, and RunAndBlock is true only for Ok.
			GLib.Timeout.Add (50, delegate {
				dialog.Respond (response);
				return false;
			});
			return dialog.RunAndBlock ();
		}

		[Test]
		public void RunAndBlockTellsWhetherTheUserConfirmed ()
		{
			Assert.IsTrue (RunAnswering (Gtk.ResponseType.Ok));
			Assert.IsFalse (RunAnswering (Gtk.ResponseType.Cancel));
			Assert.IsFalse (RunAnswering (Gtk.ResponseType.DeleteEvent));
			Assert.IsFalse (dialog.AnonSelected ());
		}

		[Test]
		public void QualityFunctionRatesTheNewPassword ()
		{
			PasswordDialog rated = null;
			string password = null;
			// The function is called with the dialog and the new password as it is set, and its
			// result, here 0.25, becomes the fraction of the dialog's progress bar.
			dialog.PasswordQualityFunc = delegate (PasswordDialog d, string p) {
				rated = d;
				password = p;
				return 0.25;
			};
			dialog.NewPassword = "s3cret";
			Assert.AreSame (dialog, rated);
			Assert.AreEqual ("s3cret", password);
			Gtk.ProgressBar bar = FindProgressBar (dialog);
			Assert.AreEqual (0.25, bar.Fraction, 1e-9);

			// With the function cleared, setting NewPassword no longer calls it, so the password
			// stays "s3cret".
			dialog.PasswordQualityFunc = null;
			dialog.NewPassword = "changed";
			Assert.AreEqual ("s3cret", password);
		}

		static Gtk.ProgressBar FindProgressBar (Gtk.Container container)
		{
			foreach (Gtk.Widget child in container.Children) {
				// The search is depth-first: a child that is a progress bar is returned, otherwise
				// a container child is searched in turn, and null means none was found.
				Gtk.ProgressBar bar = child as Gtk.ProgressBar ?? (child is Gtk.Container ? FindProgressBar ((Gtk.Container) child) : null);
				if (bar != null)
					return bar;
			}
			return null;
		}

		[Test]
		public void GTypeAndWrappingAnExistingHandle ()
		{
			Assert.AreEqual ("GnomePasswordDialog", PasswordDialog.GType.ToString ());
			// Wrapping the existing native handle gives a second managed object that reads the
			// same username and message.
			PasswordDialog wrapped = new PasswordDialog (dialog.Handle);
			Assert.AreEqual ("alice", wrapped.Username);
			Assert.AreEqual ("Enter your login", wrapped.Message);
		}
	}
}

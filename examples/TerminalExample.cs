/*
 * Opens a window with a Vte.Terminal running a shell command, prints what each handler receives,
 * and quits when the child exits. Run with GTK_MODULES=gail to see TextScrolled.
 */
namespace Vte.Examples {
	using System;

	public class TerminalExample {

		public static void Main (string[] args)
		{
			Gtk.Application.Init ();
			Gtk.Window window = new Gtk.Window ("Terminal");
			Terminal terminal = new Terminal ();
			terminal.CharSizeChanged += delegate (object o, CharSizeChangedArgs a) { Console.WriteLine ("char-size-changed {0}x{1}", a.Width, a.Height); };
			// Commit carries text the terminal sends back to the child, such as its answer to the
			// script's device attributes query; the escape character is replaced so that the
			// console line stays readable.
			terminal.Commit += delegate (object o, CommitArgs a) { Console.WriteLine ("commit {0} ({1} bytes)", a.Text.Replace ("\x1b", "ESC"), a.Size); };
			terminal.MoveWindow += delegate (object o, MoveWindowArgs a) { Console.WriteLine ("move-window {0},{1}", a.X, a.Y); };
			terminal.ResizeWindow += delegate (object o, ResizeWindowArgs a) { Console.WriteLine ("resize-window {0}x{1}", a.Width, a.Height); };
			terminal.TextScrolled += delegate (object o, TextScrolledArgs a) { Console.WriteLine ("text-scrolled {0}", a.Delta); };
			// Quitting ends the Run loop at the end of Main, so the program exits once the command
			// finishes, which for the default script comes after its two-second sleep.
			terminal.ChildExited += delegate {
				Console.WriteLine ("child-exited");
				Gtk.Application.Quit ();
			};
			window.Add (terminal);
			window.ShowAll ();
			// The accessible is fetched before the child starts, as the tests also do, and its
			// value is otherwise unused.
			Atk.Object accessible = terminal.Accessible;
			string script = "echo Hello from the terminal; printf '\\033[3;40;50t\\033[8;20;60t\\033[c'; seq 1 30; sleep 2";
			// Any command-line arguments replace the script and are run as given, so argv[0] is
			// both the program and its first argument.
			string[] argv = args.Length > 0 ? args : new string[] {"/bin/sh", "-c", script};
			terminal.ForkCommand (argv [0], argv, null, null, false, false, false);
			Gtk.Application.Run ();
		}
	}
}

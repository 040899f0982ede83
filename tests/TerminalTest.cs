/*
 * A Vte.Terminal over Debian's libvte runs a child whose escape sequences, output and
 * exit raise each signal for real. Needs GTK_MODULES=gail for text-scrolled.
 */
namespace Vte.Tests {
	using System;
	using System.Threading;
	using NUnit.Framework;

	[TestFixture]
	public class TerminalTest {

		Gtk.Window window;
		Terminal terminal;
		bool exited;

		[TestFixtureSetUp]
		public void InitGtk ()
		{
			Gtk.Application.Init ();
		}

		[SetUp]
		public void ShowTerminal ()
		{
			window = new Gtk.Window ("Terminal");
			terminal = new Terminal ();
			exited = false;
			terminal.ChildExited += delegate { exited = true; };
			window.Add (terminal);
		}

		[TearDown]
		public void DestroyWindow ()
		{
			window.Destroy ();
		}

		/// <summary>
		/// Shows the terminal, runs script in its shell and handles events until it has exited; the
		/// child waits a moment before it exits, so that the terminal reads all of its output first.
		/// </summary>
		void Run (string script)
		{
			window.ShowAll ();
			Atk.Object accessible = terminal.Accessible;
			Assert.Greater (terminal.ForkCommand ("/bin/sh", new string[] {"/bin/sh", "-c", script + "; sleep 0.5"}, null, null, false, false, false), 0);
			DateTime deadline = DateTime.Now.AddSeconds (10);
			while (!exited && DateTime.Now < deadline) {
				if (Gtk.Application.EventsPending ())
					Gtk.Application.RunIteration ();
				else
					Thread.Sleep (10);
			}
			Assert.IsTrue (exited, "child-exited");
		}

		[Test]
		public void CommitCarriesTheAnswerToADeviceAttributesQuery ()
		{
			CommitArgs commit = null;
			terminal.Commit += delegate (object o, CommitArgs args) { commit = args; };
			Run ("printf '\\033[c'");
			StringAssert.StartsWith ("\x1b[?", commit.Text);
			Assert.AreEqual (commit.Text.Length, commit.Size);
		}

		[Test]
		public void MoveWindowCarriesTheRequestedPosition ()
		{
			MoveWindowArgs move = null;
			terminal.MoveWindow += delegate (object o, MoveWindowArgs args) { move = args; };
			Run ("printf '\\033[3;40;50t'");
			Assert.AreEqual (new uint[] {40, 50}, new uint[] {move.X, move.Y});
		}

		[Test]
		public void ResizeWindowGrowsByTheCharSizeForEachCell ()
		{
			CharSizeChangedArgs cell = null;
			terminal.CharSizeChanged += delegate (object o, CharSizeChangedArgs args) { cell = args; };
			uint[] sizes = new uint[4];
			int count = 0;
			terminal.ResizeWindow += delegate (object o, ResizeWindowArgs args) {
				sizes [count++] = args.Width;
				sizes [count++] = args.Height;
			};
			Run ("printf '\\033[8;10;20t\\033[8;13;25t'");
			Assert.Greater (cell.Width, 0);
			Assert.Greater (cell.Height, 0);
			Assert.AreEqual (new uint[] {5 * cell.Width, 3 * cell.Height}, new uint[] {sizes [2] - sizes [0], sizes [3] - sizes [1]});
		}

		[Test]
		public void TextScrolledCountsTheRows ()
		{
			int delta = 0;
			terminal.TextScrolled += delegate (object o, TextScrolledArgs args) { delta += args.Delta; };
			Run ("seq 1 100");
			// The 100 lines and the cursor's line scroll all but the 24 rows of the terminal.
			Assert.AreEqual (100 + 1 - 24, delta);
		}

		[Test]
		public void RemovedHandlerIsNoLongerCalled ()
		{
			int moves = 0, others = 0;
			MoveWindowHandler counted = delegate { moves++; };
			terminal.MoveWindow += counted;
			terminal.MoveWindow += delegate { others++; };
			terminal.MoveWindow -= counted;
			ChildExitedHandler removed = delegate { moves++; };
			terminal.ChildExited += removed;
			terminal.ChildExited -= removed;
			CommitHandler only = delegate { moves++; };
			terminal.Commit += only;
			terminal.Commit -= only;
			Run ("printf '\\033[3;1;2t\\033[c'");
			Assert.AreEqual (0, moves);
			Assert.AreEqual (1, others);
		}
	}
}

/*
 * The terminal's enums and flags keep the values native code expects.
 */
namespace Vte.Tests {
	using NUnit.Framework;

	[TestFixture]
	public class VteEnumsTest {

		[Test]
		public void EnumsKeepTheirNativeValues ()
		{
			// Casting to int makes a mismatch show up as differing number arrays.
			Assert.AreEqual (new int[] {0, 1, 2, 3}, new int[] {(int) BgSourceType.None, (int) BgSourceType.Root, (int) BgSourceType.Pixbuf, (int) BgSourceType.File});
			Assert.AreEqual (new int[] {0, 1, 2, 3}, new int[] {(int) TerminalEraseBinding.Auto, (int) TerminalEraseBinding.AsciiBackspace, (int) TerminalEraseBinding.AsciiDelete, (int) TerminalEraseBinding.DeleteSequence});
			Assert.AreEqual (0x1000, (int) DebugFlags.Lifecycle);
			// The thirteen debug flags together make 0x1fff, so each takes one of bits 0 to 12
			// with no overlap, and Lifecycle is the highest.
			Assert.AreEqual (0x1fff, (int) (DebugFlags.Misc | DebugFlags.Parse | DebugFlags.Io | DebugFlags.Updates | DebugFlags.Events | DebugFlags.Signals | DebugFlags.Selection | DebugFlags.Substitution | DebugFlags.Ring | DebugFlags.Pty | DebugFlags.Cursor | DebugFlags.Keyboard | DebugFlags.Lifecycle));
			// Bold and Underline together make 5, so between them they hold bits 0 and 2, and the
			// six glyph flags fill the low six bits, 0x3f.
			Assert.AreEqual (5, (int) (VteGlyphFlags.Bold | VteGlyphFlags.Underline));
			Assert.AreEqual (0x3f, (int) (VteGlyphFlags.Bold | VteGlyphFlags.Dim | VteGlyphFlags.Underline | VteGlyphFlags.Underline2 | VteGlyphFlags.Strikethrough | VteGlyphFlags.Boxed));
		}
	}
}

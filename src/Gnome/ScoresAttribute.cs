/*
 * Attribute exposing the GLib type id from gnome_scores_get_type, read once from gnomeui-2.
 */
namespace Gnome {

	using System;
	using System.Runtime.InteropServices;

internal class ScoresAttribute : GLib.GTypeTypeAttribute {
	[DllImport("gnomeui-2", CallingConvention = CallingConvention.Cdecl)]
	static extern IntPtr gnome_scores_get_type();

	public ScoresAttribute () {}

	/// <summary>
	/// Marked new to hide the inherited GType member, returning this class's id instead.
	/// </summary>
	public static new GLib.GType GType { 
		get {
		    return _gtype;
		}
	}

    public override GLib.GType Type 
    {
		get {
		    return _gtype;
		}
    }
    static GLib.GType _gtype = new GLib.GType (gnome_scores_get_type()); }
}

/*
 * Wraps the GLib type id that gnome_preferences_type_get_type returns in an attribute; the id is
 * fetched once, and GType and Type both return it.
 */
namespace Gnome {

	using System;
	using System.Runtime.InteropServices;

internal class PreferencesTypeAttribute : GLib.GTypeTypeAttribute {
	[DllImport("gnomeui-2", CallingConvention = CallingConvention.Cdecl)]
	static extern IntPtr gnome_preferences_type_get_type();

	public PreferencesTypeAttribute () {}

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
    static GLib.GType _gtype = new GLib.GType (gnome_preferences_type_get_type()); }
}

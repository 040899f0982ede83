/*
 * Attribute carrying the GLib type id from gnome_restart_style_get_type.
 */
namespace Gnome {

	using System;
	using System.Runtime.InteropServices;

internal class RestartStyleAttribute : GLib.GTypeTypeAttribute {
	[DllImport("gnomeui-2", CallingConvention = CallingConvention.Cdecl)]
	static extern IntPtr gnome_restart_style_get_type();

	public RestartStyleAttribute () {}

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
    /// <summary>
    /// Runs once, before the class is first used; if gnomeui-2 cannot be loaded, the failure
    /// surfaces as a TypeInitializationException.
    /// </summary>
    static GLib.GType _gtype = new GLib.GType (gnome_restart_style_get_type()); }
}

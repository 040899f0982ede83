/*
 * Attribute carrying the GLib type id from gnome_trigger_type_get_type, which is loaded from
 * gnome-2 rather than gnomeui-2.
 */
namespace Gnome {

	using System;
	using System.Runtime.InteropServices;

internal class TriggerTypeAttribute : GLib.GTypeTypeAttribute {
	[DllImport("gnome-2", CallingConvention = CallingConvention.Cdecl)]
	static extern IntPtr gnome_trigger_type_get_type();

	public TriggerTypeAttribute () {}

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
    /// Both properties return this field, so the native function is called once, at type
    /// initialization.
    /// </summary>
    static GLib.GType _gtype = new GLib.GType (gnome_trigger_type_get_type()); }
}

/*
 * Exposes the GLib type id from gnome_program_get_type in gnome-2 as an attribute, with the static
 * and instance properties sharing one cached value.
 */
namespace Gnome {

	using System;
	using System.Runtime.InteropServices;

internal class ProgramAttribute : GLib.GTypeTypeAttribute {
	[DllImport("gnome-2", CallingConvention = CallingConvention.Cdecl)]
	static extern IntPtr gnome_program_get_type();

	public ProgramAttribute () {}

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
    static GLib.GType _gtype = new GLib.GType (gnome_program_get_type()); }
}

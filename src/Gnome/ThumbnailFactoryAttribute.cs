/*
 * Attribute carrying the GLib type id from gnome_thumbnail_factory_get_type, cached statically so
 * the static property and every instance report one value.
 */
namespace Gnome {

	using System;
	using System.Runtime.InteropServices;

internal class ThumbnailFactoryAttribute : GLib.GTypeTypeAttribute {
	[DllImport("gnomeui-2", CallingConvention = CallingConvention.Cdecl)]
	static extern IntPtr gnome_thumbnail_factory_get_type();

	public ThumbnailFactoryAttribute () {}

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
    static GLib.GType _gtype = new GLib.GType (gnome_thumbnail_factory_get_type()); }
}

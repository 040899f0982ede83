/*
 * Stand-in for libgnomeui-2, which no registry here serves: a small working password dialog on
 * GTK 2 with only the functions and object properties that Gnome.PasswordDialog and
 * Gnome.PasswordDialogRememberGType call. The Makefile builds it into build/libgnomeui-2.so, where
 * their DllImport("gnomeui-2") lines find it.
 */
#include <gtk/gtk.h>

typedef double (*GnomePasswordDialogQualityFunc) (GtkWidget *dialog, const char *password, gpointer data);

typedef struct {
	GtkDialog parent;
	GtkWidget *message, *userpass_box, *anon_button, *user_button, *fields, *remember_box;
	GtkWidget *username_row, *domain_row, *password_row, *new_password_row, *quality_row;
	GtkWidget *username, *domain, *password, *new_password, *quality, *remember[3];
	GnomePasswordDialogQualityFunc quality_func;
	gpointer quality_data;
	GDestroyNotify quality_notify;
} GnomePasswordDialog;

typedef struct {
	GtkDialogClass parent_class;
} GnomePasswordDialogClass;

/* The boolean properties come last, in the order of booleans[] below. */
enum {
	PROP_0, PROP_MESSAGE, PROP_MESSAGE_MARKUP, PROP_REMEMBER_MODE, PROP_ANONYMOUS,
	PROP_SHOW_USERNAME, PROP_SHOW_PASSWORD, PROP_SHOW_DOMAIN, PROP_SHOW_NEW_PASSWORD,
	PROP_SHOW_NEW_PASSWORD_QUALITY, PROP_SHOW_REMEMBER, PROP_SHOW_USERPASS_BUTTONS,
	PROP_READONLY_USERNAME, PROP_READONLY_DOMAIN
};

static const struct { const char *name; gboolean initial; } booleans[] = {
	{ "anonymous", FALSE }, { "show-username", TRUE }, { "show-password", TRUE },
	{ "show-domain", FALSE }, { "show-new-password", FALSE }, { "show-new-password-quality", FALSE },
	{ "show-remember", FALSE }, { "show-userpass-buttons", FALSE },
	{ "readonly-username", FALSE }, { "readonly-domain", FALSE }
};

G_DEFINE_TYPE (GnomePasswordDialog, gnome_password_dialog, GTK_TYPE_DIALOG)

void gnome_password_dialog_set_password_quality_func (GnomePasswordDialog *d, GnomePasswordDialogQualityFunc func, gpointer data, GDestroyNotify dnotify);

GType
gnome_password_dialog_remember_get_type (void)
{
	static GType type = 0;
	static const GEnumValue values[] = {
		{ 0, "GNOME_PASSWORD_DIALOG_REMEMBER_NOTHING", "nothing" },
		{ 1, "GNOME_PASSWORD_DIALOG_REMEMBER_SESSION", "session" },
		{ 2, "GNOME_PASSWORD_DIALOG_REMEMBER_FOREVER", "forever" },
		{ 0, NULL, NULL }
	};

	if (type == 0)
		type = g_enum_register_static ("GnomePasswordDialogRemember", values);
	return type;
}

/* The widget whose visibility a show-* property is, or the entry a readonly-* property locks. */
static GtkWidget *
part (GnomePasswordDialog *d, guint prop_id)
{
	switch (prop_id) {
	case PROP_SHOW_USERNAME: return d->username_row;
	case PROP_SHOW_PASSWORD: return d->password_row;
	case PROP_SHOW_DOMAIN: return d->domain_row;
	case PROP_SHOW_NEW_PASSWORD: return d->new_password_row;
	case PROP_SHOW_NEW_PASSWORD_QUALITY: return d->quality_row;
	case PROP_SHOW_REMEMBER: return d->remember_box;
	case PROP_SHOW_USERPASS_BUTTONS: return d->userpass_box;
	case PROP_READONLY_USERNAME: return d->username;
	default: return d->domain;
	}
}

gboolean
gnome_password_dialog_anon_selected (GnomePasswordDialog *d)
{
	return gtk_toggle_button_get_active (GTK_TOGGLE_BUTTON (d->anon_button));
}

int
gnome_password_dialog_get_remember (GnomePasswordDialog *d)
{
	int i;

	for (i = 0; i < 2 && !gtk_toggle_button_get_active (GTK_TOGGLE_BUTTON (d->remember[i])); i++)
		;
	return i;
}

void
gnome_password_dialog_set_remember (GnomePasswordDialog *d, int remember)
{
	g_return_if_fail (remember >= 0 && remember < 3);
	gtk_toggle_button_set_active (GTK_TOGGLE_BUTTON (d->remember[remember]), TRUE);
}

static void
set_property (GObject *object, guint prop_id, const GValue *value, GParamSpec *pspec)
{
	GnomePasswordDialog *d = (GnomePasswordDialog *) object;
	const char *text;

	switch (prop_id) {
	case PROP_MESSAGE:
	case PROP_MESSAGE_MARKUP:
		text = g_value_get_string (value) ? g_value_get_string (value) : "";
		if (prop_id == PROP_MESSAGE)
			gtk_label_set_text (GTK_LABEL (d->message), text);
		else
			gtk_label_set_markup (GTK_LABEL (d->message), text);
		break;
	case PROP_REMEMBER_MODE:
		gnome_password_dialog_set_remember (d, g_value_get_enum (value));
		break;
	case PROP_ANONYMOUS:
		gtk_toggle_button_set_active (GTK_TOGGLE_BUTTON (g_value_get_boolean (value) ? d->anon_button : d->user_button), TRUE);
		break;
	case PROP_READONLY_USERNAME:
	case PROP_READONLY_DOMAIN:
		gtk_editable_set_editable (GTK_EDITABLE (part (d, prop_id)), !g_value_get_boolean (value));
		break;
	default:
		gtk_widget_set_visible (part (d, prop_id), g_value_get_boolean (value));
	}
}

static void
get_property (GObject *object, guint prop_id, GValue *value, GParamSpec *pspec)
{
	GnomePasswordDialog *d = (GnomePasswordDialog *) object;
	GtkLabel *message = GTK_LABEL (d->message);

	switch (prop_id) {
	case PROP_MESSAGE:
		g_value_set_string (value, gtk_label_get_text (message));
		break;
	case PROP_MESSAGE_MARKUP:
		g_value_set_string (value, gtk_label_get_use_markup (message) ? gtk_label_get_label (message) : NULL);
		break;
	case PROP_REMEMBER_MODE:
		g_value_set_enum (value, gnome_password_dialog_get_remember (d));
		break;
	case PROP_ANONYMOUS:
		g_value_set_boolean (value, gnome_password_dialog_anon_selected (d));
		break;
	case PROP_READONLY_USERNAME:
	case PROP_READONLY_DOMAIN:
		g_value_set_boolean (value, !gtk_editable_get_editable (GTK_EDITABLE (part (d, prop_id))));
		break;
	default:
		g_value_set_boolean (value, gtk_widget_get_visible (part (d, prop_id)));
	}
}

static void
finalize (GObject *object)
{
	gnome_password_dialog_set_password_quality_func ((GnomePasswordDialog *) object, NULL, NULL, NULL);
	G_OBJECT_CLASS (gnome_password_dialog_parent_class)->finalize (object);
}

static void
gnome_password_dialog_class_init (GnomePasswordDialogClass *klass)
{
	GObjectClass *object_class = G_OBJECT_CLASS (klass);
	guint i;

	object_class->set_property = set_property;
	object_class->get_property = get_property;
	object_class->finalize = finalize;
	g_object_class_install_property (object_class, PROP_MESSAGE, g_param_spec_string ("message", NULL, NULL, NULL, G_PARAM_READWRITE));
	g_object_class_install_property (object_class, PROP_MESSAGE_MARKUP, g_param_spec_string ("message-markup", NULL, NULL, NULL, G_PARAM_READWRITE));
	g_object_class_install_property (object_class, PROP_REMEMBER_MODE, g_param_spec_enum ("remember-mode", NULL, NULL, gnome_password_dialog_remember_get_type (), 0, G_PARAM_READWRITE));
	for (i = 0; i < G_N_ELEMENTS (booleans); i++)
		g_object_class_install_property (object_class, PROP_ANONYMOUS + i, g_param_spec_boolean (booleans[i].name, NULL, NULL, booleans[i].initial, G_PARAM_READWRITE));
}

/* Packs a labelled row into box and returns it, shown. */
static GtkWidget *
add_row (GtkWidget *box, GtkSizeGroup *group, const char *label, GtkWidget *widget)
{
	GtkWidget *row = gtk_hbox_new (FALSE, 6), *title = gtk_label_new_with_mnemonic (label);

	gtk_misc_set_alignment (GTK_MISC (title), 0.0, 0.5);
	gtk_label_set_mnemonic_widget (GTK_LABEL (title), widget);
	gtk_size_group_add_widget (group, title);
	gtk_box_pack_start (GTK_BOX (row), title, FALSE, FALSE, 0);
	gtk_box_pack_start (GTK_BOX (row), widget, TRUE, TRUE, 0);
	gtk_box_pack_start (GTK_BOX (box), row, FALSE, FALSE, 0);
	gtk_widget_show_all (row);
	return row;
}

/* An entry that confirms the dialog on Enter, showing its text or hiding it behind bullets. */
static GtkWidget *
entry (gboolean visible)
{
	GtkWidget *entry = gtk_entry_new ();

	gtk_entry_set_visibility (GTK_ENTRY (entry), visible);
	gtk_entry_set_activates_default (GTK_ENTRY (entry), TRUE);
	return entry;
}

static void
anonymous_toggled (GnomePasswordDialog *d)
{
	gtk_widget_set_sensitive (d->fields, !gnome_password_dialog_anon_selected (d));
}

static void
new_password_changed (GnomePasswordDialog *d)
{
	double quality;

	if (d->quality_func == NULL)
		return;
	quality = d->quality_func (GTK_WIDGET (d), gtk_entry_get_text (GTK_ENTRY (d->new_password)), d->quality_data);
	gtk_progress_bar_set_fraction (GTK_PROGRESS_BAR (d->quality), CLAMP (quality, 0.0, 1.0));
}

static void
gnome_password_dialog_init (GnomePasswordDialog *d)
{
	static const char *remember[] = { "_Forget password immediately", "_Remember password until you log out", "Remember _forever" };
	GtkWidget *box = gtk_vbox_new (FALSE, 6);
	GtkSizeGroup *group = gtk_size_group_new (GTK_SIZE_GROUP_HORIZONTAL);
	int i;

	gtk_container_set_border_width (GTK_CONTAINER (box), 6);
	gtk_box_pack_start (GTK_BOX (gtk_dialog_get_content_area (GTK_DIALOG (d))), box, TRUE, TRUE, 0);
	d->message = gtk_label_new ("");
	gtk_label_set_line_wrap (GTK_LABEL (d->message), TRUE);
	gtk_box_pack_start (GTK_BOX (box), d->message, FALSE, FALSE, 0);

	d->userpass_box = gtk_vbox_new (FALSE, 0);
	d->anon_button = gtk_radio_button_new_with_mnemonic (NULL, "Connect _anonymously");
	d->user_button = gtk_radio_button_new_with_mnemonic_from_widget (GTK_RADIO_BUTTON (d->anon_button), "Connect as u_ser:");
	gtk_toggle_button_set_active (GTK_TOGGLE_BUTTON (d->user_button), TRUE);
	g_signal_connect_swapped (d->anon_button, "toggled", G_CALLBACK (anonymous_toggled), d);
	gtk_box_pack_start (GTK_BOX (d->userpass_box), d->anon_button, FALSE, FALSE, 0);
	gtk_box_pack_start (GTK_BOX (d->userpass_box), d->user_button, FALSE, FALSE, 0);
	gtk_box_pack_start (GTK_BOX (box), d->userpass_box, FALSE, FALSE, 0);

	d->fields = gtk_vbox_new (FALSE, 6);
	gtk_box_pack_start (GTK_BOX (box), d->fields, FALSE, FALSE, 0);
	d->username_row = add_row (d->fields, group, "_Username:", d->username = entry (TRUE));
	d->domain_row = add_row (d->fields, group, "_Domain:", d->domain = entry (TRUE));
	d->password_row = add_row (d->fields, group, "_Password:", d->password = entry (FALSE));
	d->new_password_row = add_row (d->fields, group, "_New password:", d->new_password = entry (FALSE));
	d->quality_row = add_row (d->fields, group, "Password quality:", d->quality = gtk_progress_bar_new ());
	g_signal_connect_swapped (d->new_password, "changed", G_CALLBACK (new_password_changed), d);
	g_object_unref (group);

	d->remember_box = gtk_vbox_new (FALSE, 0);
	for (i = 0; i < 3; i++) {
		d->remember[i] = gtk_radio_button_new_with_mnemonic_from_widget (i ? GTK_RADIO_BUTTON (d->remember[0]) : NULL, remember[i]);
		gtk_box_pack_start (GTK_BOX (d->remember_box), d->remember[i], FALSE, FALSE, 0);
	}
	gtk_box_pack_start (GTK_BOX (box), d->remember_box, FALSE, FALSE, 0);

	gtk_widget_show_all (box);
	for (i = 0; i < G_N_ELEMENTS (booleans); i++)
		if (g_str_has_prefix (booleans[i].name, "show-")) {
			gtk_widget_set_visible (part (d, PROP_ANONYMOUS + i), booleans[i].initial);
			gtk_widget_set_no_show_all (part (d, PROP_ANONYMOUS + i), TRUE);
		}
	gtk_dialog_add_buttons (GTK_DIALOG (d), GTK_STOCK_CANCEL, GTK_RESPONSE_CANCEL, GTK_STOCK_OK, GTK_RESPONSE_OK, NULL);
	gtk_dialog_set_default_response (GTK_DIALOG (d), GTK_RESPONSE_OK);
}

#define TEXT_ACCESSORS(name) \
	char *gnome_password_dialog_get_##name (GnomePasswordDialog *d) \
	{ \
		return g_strdup (gtk_entry_get_text (GTK_ENTRY (d->name))); \
	} \
	void gnome_password_dialog_set_##name (GnomePasswordDialog *d, const char *text) \
	{ \
		gtk_entry_set_text (GTK_ENTRY (d->name), text ? text : ""); \
	}

TEXT_ACCESSORS (username)
TEXT_ACCESSORS (password)
TEXT_ACCESSORS (domain)
TEXT_ACCESSORS (new_password)

#define BOOLEAN_SETTER(name, property) \
	void gnome_password_dialog_set_##name (GnomePasswordDialog *d, gboolean value) \
	{ \
		g_object_set (d, property, value, NULL); \
	}

BOOLEAN_SETTER (show_username, "show-username")
BOOLEAN_SETTER (show_password, "show-password")
BOOLEAN_SETTER (show_domain, "show-domain")
BOOLEAN_SETTER (show_new_password, "show-new-password")
BOOLEAN_SETTER (show_new_password_quality, "show-new-password-quality")
BOOLEAN_SETTER (show_remember, "show-remember")
BOOLEAN_SETTER (show_userpass_buttons, "show-userpass-buttons")
BOOLEAN_SETTER (readonly_username, "readonly-username")
BOOLEAN_SETTER (readonly_domain, "readonly-domain")

GtkWidget *
gnome_password_dialog_new (const char *title, const char *message, const char *username, const char *password, gboolean readonly_username)
{
	GnomePasswordDialog *d = g_object_new (gnome_password_dialog_get_type (), "title", title, "message", message, "readonly-username", readonly_username, NULL);

	gnome_password_dialog_set_username (d, username);
	gnome_password_dialog_set_password (d, password);
	return GTK_WIDGET (d);
}

/* Runs the dialog until the user answers, hides it, and tells whether OK was chosen. */
gboolean
gnome_password_dialog_run_and_block (GnomePasswordDialog *d)
{
	gint response = gtk_dialog_run (GTK_DIALOG (d));

	gtk_widget_hide (GTK_WIDGET (d));
	return response == GTK_RESPONSE_OK;
}

/* Keeps func for the new password entry, first calling the destroy notify of the one it replaces. */
void
gnome_password_dialog_set_password_quality_func (GnomePasswordDialog *d, GnomePasswordDialogQualityFunc func, gpointer data, GDestroyNotify dnotify)
{
	if (d->quality_notify != NULL)
		d->quality_notify (d->quality_data);
	d->quality_func = func;
	d->quality_data = data;
	d->quality_notify = dnotify;
}

# Builds both libraries, the libgnomeui-2 stand-in, the examples and the tests into build/.
MCS = mcs -nologo -nowarn:109,612,618
GTK_SHARP = $(shell pkg-config --libs gtk-sharp-2.0)
NUNIT = -r:$(shell pkg-config --variable=pkglibdir nunit)/nunit.framework-2.6.3/nunit.framework.dll
B = build

all: $(B)/Gnome.dll $(B)/libgnomeui-2.so $(B)/Vte.dll $(B)/Vte.dll.config

$(B):
	mkdir -p $@

$(B)/Gnome.dll: $(wildcard src/Gnome/*.cs src/GnomeSharp/*.cs) | $(B)
	$(MCS) -target:library -out:$@ $(GTK_SHARP) $^

$(B)/libgnomeui-2.so: stubs/gnome-password-dialog.c | $(B)
	gcc -shared -fPIC -Wall -Wno-deprecated-declarations -o $@ $< $(shell pkg-config --cflags --libs gtk+-2.0)

$(B)/Vte.dll: $(wildcard src/Vte/*.cs src/VteSharp/*.cs src/AtkSharp/*.cs) | $(B)
	$(MCS) -target:library -out:$@ $(GTK_SHARP) $^

$(B)/Vte.dll.config: src/Vte/Vte.dll.config | $(B)
	cp $< $@

$(B)/PasswordDialogExample.exe: examples/PasswordDialogExample.cs $(B)/Gnome.dll $(B)/libgnomeui-2.so
	$(MCS) -out:$@ $(GTK_SHARP) -r:$(B)/Gnome.dll $<

# Runs the password dialog example on the current display.
run-gnome-example: $(B)/PasswordDialogExample.exe
	cd $(B) && mono PasswordDialogExample.exe

$(B)/TerminalExample.exe: examples/TerminalExample.cs $(B)/Vte.dll $(B)/Vte.dll.config
	$(MCS) -out:$@ $(GTK_SHARP) -r:$(B)/Vte.dll $<

# Runs the terminal example on the current display, with accessibility on for text-scrolled.
run-vte-example: $(B)/TerminalExample.exe
	cd $(B) && GTK_MODULES=gail mono TerminalExample.exe

$(B)/Tests.dll: $(wildcard tests/*.cs) $(B)/Gnome.dll $(B)/Vte.dll
	$(MCS) -target:library -out:$@ $(GTK_SHARP) $(NUNIT) -r:$(B)/Gnome.dll -r:$(B)/Vte.dll $(wildcard tests/*.cs)

check: all $(B)/PasswordDialogExample.exe $(B)/TerminalExample.exe $(B)/Tests.dll
	cd $(B) && GTK_MODULES=gail xvfb-run -a nunit-console -nologo -noshadow -nothread -domain:None -noresult Tests.dll

clean:
	rm -rf $(B)

.PHONY: all check clean run-gnome-example run-vte-example

# Explorer Client 4: ec4.exe, the stand-ins in stubs/ and the tests.
PREFIX = /usr/lib/explorerclient-4
MCS = mcs -sdk:4.5 -nowarn:618,612,169,414,219,649,67,108,114,162,168,436
GTK = -pkg:gtk-sharp-2.0
B = build

STUBLIBS = $(B)/gconf-sharp.dll $(B)/gnome-vfs-sharp.dll $(B)/webkit-sharp.dll $(B)/pcsclite.dll
SOURCES := $(shell find src -name '*.cs')
TESTSOURCES := $(wildcard tests/*.cs)

STUBPROGRAMS = $(B)/explorer-manager.exe $(B)/coin-acceptor.exe $(B)/smtp-standin.exe

all: $(B)/ec4.exe $(B)/language.txt $(B)/userlanguage.txt $(STUBPROGRAMS)

$(B):
	mkdir -p $(B)

$(B)/gconf-sharp.dll: stubs/GConf.cs | $(B)
	$(MCS) -target:library -out:$@ $^
$(B)/gnome-vfs-sharp.dll: stubs/GnomeVfs.cs | $(B)
	$(MCS) -target:library -out:$@ $(GTK) -r:Mono.Posix $^
$(B)/webkit-sharp.dll: stubs/WebKit.cs | $(B)
	$(MCS) -target:library -out:$@ $(GTK) $^
$(B)/pcsclite.dll: stubs/PCSClite.cs | $(B)
	$(MCS) -target:library -out:$@ $^

$(B)/explorer-manager.exe: stubs/ExplorerManager.cs | $(B)
	$(MCS) -out:$@ $^
$(B)/coin-acceptor.exe: stubs/CoinAcceptor.cs | $(B)
	$(MCS) -out:$@ -r:Mono.Posix $^
$(B)/smtp-standin.exe: stubs/SmtpStandIn.cs | $(B)
	$(MCS) -out:$@ $^

$(B)/ec4.exe: $(SOURCES) $(STUBLIBS)
	$(MCS) -target:winexe -out:$@ $(GTK) -r:Mono.Posix -r:Mono.Cairo -r:System.Configuration \
		$(addprefix -r:,$(STUBLIBS)) $(SOURCES)

$(B)/%.txt: data/%.txt | $(B)
	iconv -f UTF-8 -t UTF-7 $< > $@

$(B)/ec4tests.dll: $(TESTSOURCES) $(B)/ec4.exe
	$(MCS) -target:library -out:$@ $(GTK) -r:Mono.Posix -r:System.Configuration -pkg:nunit \
		-r:$(B)/ec4.exe $(addprefix -r:,$(STUBLIBS)) $(TESTSOURCES)

install: all
	mkdir -p $(DESTDIR)$(PREFIX)/images $(DESTDIR)/usr/bin
	cp $(B)/ec4.exe $(STUBLIBS) $(B)/language.txt $(B)/userlanguage.txt $(DESTDIR)$(PREFIX)/
	[ -f $(DESTDIR)$(PREFIX)/ec4.exe.config ] || cp data/ec4.exe.config $(DESTDIR)$(PREFIX)/
	cp data/images/*.png $(DESTDIR)$(PREFIX)/images/
	install -m 755 data/ec $(DESTDIR)/usr/bin/ec

check: $(B)/ec4tests.dll
	bash tests/run

clean:
	rm -rf $(B)

.PHONY: all install check clean

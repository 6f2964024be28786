# Builds every part into $(BIN) with Debian's Mono tools; `make test` runs the NUnit tests.
BIN ?= bin
OBJ ?= obj
MCS = mcs -nologo -debug -sdk:4.5 -nowarn:618,612,414,169,649,108,114
FORMS = -r:System.dll -r:System.Data.dll -r:System.Xml.dll -r:System.Drawing.dll -r:System.Windows.Forms.dll
NUNIT = /usr/lib/cli/nunit-console-runner-2.6.3:/usr/lib/cli/nunit.core-2.6.3:/usr/lib/cli/nunit.util-2.6.3:/usr/lib/cli/nunit.core.interfaces-2.6.3:/usr/lib/cli/nunit.framework-2.6.3
MUX = $(BIN)/Provider/mux
ENC = $(BIN)/Provider/encode
RUNENV = MONO_IOMAP=all LD_LIBRARY_PATH=$(BIN) MONO_PATH=$(NUNIT):$(MUX):$(ENC)

AV = $(BIN)/ZenrarioAVStreams.dll
CONF = $(BIN)/Configuration.dll
PROVIDERS = $(MUX)/Muxer.dll $(MUX)/mplexProvider.dll $(MUX)/ImagoMPGMuxerProvider.dll $(MUX)/ImagoMPEG-Muxer.exe $(ENC)/TMPGEncProvider.dll
NATIVE = $(patsubst stubs/%.c,$(BIN)/lib%.so,$(wildcard stubs/*.c))

all: $(AV) $(CONF) $(PROVIDERS) $(NATIVE) $(BIN)/Host.exe $(BIN)/Tests.exe

# typed DataSets generated from the schemas in folder $(1), in namespace $(2)
datasets = $(patsubst $(1)/%.xsd,$(OBJ)/$(2)/%.cs,$(wildcard $(1)/*.xsd))
# compiled .resx of part $(1), named as ResourceManager(typeof(X)) in namespace $(2) asks for them
resources = $(patsubst $(1)/%.resx,$(OBJ)/$(2).%.resources,$(wildcard $(1)/*.resx))
embed = $(foreach r,$(1),-resource:$(r),$(notdir $(r)))

define dataset_rule
$(OBJ)/$(2)/%.cs: $(1)/%.xsd
	@mkdir -p $$(dir $$@)
	xsd $$< /dataset /language:CS /namespace:$(2) /outputdir:$$(dir $$@) >/dev/null
endef
define resource_rule
$(OBJ)/$(2).%.resources: $(1)/%.resx
	@mkdir -p $(OBJ)
	resgen $$< $$@ >/dev/null
endef
$(eval $(call dataset_rule,Configuration/data,Configuration.data))
$(eval $(call resource_rule,Configuration,Configuration))
$(eval $(call dataset_rule,mplexProvider,mplexProvider))
$(eval $(call resource_rule,mplexProvider,mplexProvider))
$(eval $(call dataset_rule,ImagoMPGMuxerProvider,ImagoMPGMuxerProvider))
$(eval $(call resource_rule,ImagoMPGMuxerProvider,ImagoMPGMuxerProvider))
$(eval $(call dataset_rule,TMPGEncProvider,TMPGEncProvider))
$(eval $(call resource_rule,TMPGEncProvider,TMPGEncProvider))

$(AV): $(wildcard ZenrarioAVStreams/*.cs ZenrarioAVStreams/Silence/*)
	@mkdir -p $(BIN)/Silence
	$(MCS) -target:library -out:$@ -r:System.Xml.dll ZenrarioAVStreams/*.cs
	cp ZenrarioAVStreams/Silence/* $(BIN)/Silence/

CONF_RES = $(call resources,Configuration,Configuration)
CONF_XML = $(wildcard Configuration/data/*.xml)
$(CONF): $(AV) $(wildcard Configuration/*.cs) $(call datasets,Configuration/data,Configuration.data) $(CONF_RES) $(CONF_XML)
	$(MCS) -target:library -out:$@ $(FORMS) -r:$(AV) $(filter %.cs,$^) $(call embed,$(CONF_RES)) \
		$(foreach x,$(CONF_XML),-resource:$(x),Configuration.data.$(notdir $(x)))

$(MUX)/Muxer.dll: Muxer/Mplex.cs $(wildcard stubs/Multiplexor.cs)
	@mkdir -p $(MUX)
	$(MCS) -target:library -unsafe -out:$@ $^

# provider $(1) (part folder) named $(2), built into folder $(3) with extra references $(4)
define provider_rule
$(3)/$(2).dll: $(wildcard $(1)/*.cs) $(call datasets,$(1),$(2)) $(call resources,$(1),$(2)) $(4)
	@mkdir -p $(3)
	$(MCS) -target:library -out:$$@ $(FORMS) $(foreach r,$(4),-r:$(r)) $$(filter %.cs,$$^) $$(call embed,$(call resources,$(1),$(2)))
	cp $(wildcard $(1)/*.configuration.xml) $(3)/
endef
$(eval $(call provider_rule,mplexProvider,mplexProvider,$(MUX),$(MUX)/Muxer.dll $(CONF)))
$(eval $(call provider_rule,ImagoMPGMuxerProvider,ImagoMPGMuxerProvider,$(MUX),))
$(eval $(call provider_rule,TMPGEncProvider,TMPGEncProvider,$(ENC),))

$(MUX)/ImagoMPEG-Muxer.exe: stubs/ImagoMPEG-Muxer.cs
	@mkdir -p $(MUX)
	$(MCS) -out:$@ $<

$(BIN)/lib%.so: stubs/%.c
	@mkdir -p $(BIN)
	gcc -shared -fPIC -O2 -Wall -o $@ $<

$(BIN)/Host.exe: examples/Host.cs $(AV) $(CONF)
	$(MCS) -out:$@ $(FORMS) -r:$(AV) -r:$(CONF) examples/Host.cs

$(BIN)/Tests.exe: $(wildcard tests/*.cs) $(AV) $(CONF) $(PROVIDERS)
	$(MCS) -out:$@ $(FORMS) -r:$(AV) -r:$(CONF) $(foreach p,$(filter %.dll,$(PROVIDERS)),-r:$(p)) \
		-r:/usr/lib/cli/nunit.framework-2.6.3/nunit.framework.dll \
		-r:/usr/lib/cli/nunit-console-runner-2.6.3/nunit-console-runner.dll $(filter %.cs,$^)

# ARGS passes NUnit options through, e.g. make test ARGS=-run=Tests.AudioTests
test: all
	@cfg=$$(mktemp -d); XDG_CONFIG_HOME=$$cfg $(RUNENV) xvfb-run -a mono --debug $(BIN)/Tests.exe $(ARGS); rc=$$?; rm -rf $$cfg; exit $$rc

clean:
	rm -rf $(BIN) $(OBJ)

.PHONY: all test clean

/*
 * Serializes a ClientDataModel onto a Thrift TProtocol as a single struct, emitting its fields one
 * after another in ascending field-ID order from ID 1 up to ID 1037. Most fields are maps from a
 * string, int, enum or float key to a nested struct. Each map is written as a field header, then a
 * map header carrying key type, value type and entry count, then key and value pairs, and each
 * value serializes itself through its own Write. A few fields are single nested structs written
 * directly. Some fields are always written, while others are emitted only when they are both
 * non-null and flagged in __isset, so a reader has to treat those as possibly absent. One TField
 * instance is refilled for every field, and the whole sequence sits between WriteStructBegin and a
 * closing WriteFieldStop plus WriteStructEnd.
 */
using System;
using Thrift.Protocol;

public partial class ClientDataModel : TAbstractBase, TBase
{
#region methods


/// <summary>
/// Walks the members in a fixed sequence and pushes each one to oprot; it returns nothing and only
/// reads the object. Any exception stops the write partway and propagates at once, leaving a
/// partial struct already on oprot. Such an exception can come from a null member that has no
/// guard, a null map value or the protocol itself. A caller that catches it cannot treat that
/// output as a complete message. The field IDs and wire types chosen below are what a Thrift reader
/// matches on, so changing either for an existing field means data in the old form no longer lands
/// in that member.
/// </summary>
public void Write (TProtocol oprot)
{
  // The struct name goes to the protocol with the opening call, while the field headers and
  // contents below carry the data. WriteStructEnd at the bottom must close this same level after
  // the stop marker, so every field written in between belongs to this struct.
  TStruct struc = new TStruct("ClientDataModel");
  oprot.WriteStructBegin(struc);
  // One TField is refilled and reused for every field instead of allocating one per field. This
  // works because each WriteFieldBegin is called right after Name, Type and ID are assigned, so
  // the header it emits reflects the current values. Any block added later must set all three
  // before its WriteFieldBegin, or it silently inherits whatever the field written just before it
  // left behind.
  TField field = new TField();
  // Field 1 is a nested struct written without a null check. infoDM.Write emits its own begin,
  // fields, stop marker and end inside this field. If infoDM is null, the call throws a
  // NullReferenceException after the field header has already gone out, and nothing after it is
  // written. The Struct wire type declared here must agree with what infoDM.Write actually
  // produces.
  field.Name = "infoDM"; field.Type = TType.Struct; field.ID = 1; oprot.WriteFieldBegin(field);
  this.infoDM.Write(oprot); oprot.WriteFieldEnd();
  // From here on, most fields share one five-step shape: a field header of type Map, a map header,
  // one key and one value per entry, the map end, then the field end. This map header declares
  // String keys and Struct values, so every key goes through WriteString and every value through
  // its own Write. If the declared key type and the write call used in the loop disagree, any
  // reader falls out of step.
  field.Name = "enemiesDM"; field.Type = TType.Map; field.ID = 2; oprot.WriteFieldBegin(field);
  // The entry count is taken from Count and written into the header before any entry. A reader
  // consumes exactly that many pairs, so the loop must write exactly Count entries. An empty map
  // writes a header with count 0 and no pairs, and still counts as a present field. A null map
  // throws here, after the field header is already out.
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.enemiesDM.Count));
  // Each entry is a key string followed directly by the value's complete nested struct, fetched
  // again through the indexer for that key. Entries go out in whatever order the Keys collection
  // enumerates them. Nothing on the wire records that order, so consumers can only rely on lookup
  // by key. A null value throws inside the loop after its key has already been written.
  foreach (string key_iter0 in this.enemiesDM.Keys) { oprot.WriteString(key_iter0); this.enemiesDM[key_iter0].Write(oprot); }
  // The map is closed before its field is closed, mirroring the two begin calls in reverse.
  // Protocols that track nesting, such as Thrift's JSON protocol, rely on this pairing to produce
  // balanced output.
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Each block is self-contained and touches only its own member, so blocks can be read one at a
  // time. A failure in any block, however, prevents every later field from being written at all.
  field.Name = "towersDM"; field.Type = TType.Map; field.ID = 3; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.towersDM.Count));
  foreach (string key_iter1 in this.towersDM.Keys) { oprot.WriteString(key_iter1); this.towersDM[key_iter1].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // The ID jumps from 3 to 5 here. A Thrift reader identifies each field by the ID in its header,
  // not by its position, so gaps cost nothing on the wire. A new field must take an ID no other
  // field in this struct uses, or its data would be routed into a different member on read.
  field.Name = "skillsDM"; field.Type = TType.Map; field.ID = 5; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.skillsDM.Count));
  foreach (string key_iter2 in this.skillsDM.Keys) { oprot.WriteString(key_iter2); this.skillsDM[key_iter2].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // With Thrift's binary and compact protocols, only a field's type and ID reach the wire, so the
  // Name string set here does not change those encodings. The JSON protocol also keys fields by
  // ID. Renaming a member therefore leaves the output unchanged for these protocols, whereas
  // renumbering field 6 does not.
  field.Name = "effectsDM"; field.Type = TType.Map; field.ID = 6; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.effectsDM.Count));
  foreach (string key_iter3 in this.effectsDM.Keys) { oprot.WriteString(key_iter3); this.effectsDM[key_iter3].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "skillTriggersDM"; field.Type = TType.Map; field.ID = 7; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.skillTriggersDM.Count));
  foreach (string key_iter4 in this.skillTriggersDM.Keys) { oprot.WriteString(key_iter4); this.skillTriggersDM[key_iter4].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "skillScopesDM"; field.Type = TType.Map; field.ID = 8; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.skillScopesDM.Count));
  foreach (string key_iter5 in this.skillScopesDM.Keys) { oprot.WriteString(key_iter5); this.skillScopesDM[key_iter5].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "ammountsDM"; field.Type = TType.Map; field.ID = 9; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.ammountsDM.Count));
  foreach (string key_iter6 in this.ammountsDM.Keys) { oprot.WriteString(key_iter6); this.ammountsDM[key_iter6].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Every map value in this method is declared TType.Struct. Each value object therefore has to
  // supply a Write that emits a whole struct, with begin, fields, stop and end. A value that wrote
  // a bare primitive would break the framing the map header promised.
  field.Name = "assetDefsDM"; field.Type = TType.Map; field.ID = 10; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.assetDefsDM.Count));
  foreach (string key_iter7 in this.assetDefsDM.Keys) { oprot.WriteString(key_iter7); this.assetDefsDM[key_iter7].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "statusesDM"; field.Type = TType.Map; field.ID = 11; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.statusesDM.Count));
  foreach (string key_iter8 in this.statusesDM.Keys) { oprot.WriteString(key_iter8); this.statusesDM[key_iter8].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "collectionsAchievementDM"; field.Type = TType.Map; field.ID = 12; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.collectionsAchievementDM.Count));
  foreach (string key_iter9 in this.collectionsAchievementDM.Keys) { oprot.WriteString(key_iter9); this.collectionsAchievementDM[key_iter9].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // To add another always-present map field, copy one of these blocks with a fresh ID, the
  // matching key-type constant and write call, and a distinct member. Place it where its ID keeps
  // the ascending sequence this method follows from start to end. Readers match by ID rather than
  // position, but the sorted order makes unused and duplicate IDs easy to spot.
  field.Name = "currenciesDM"; field.Type = TType.Map; field.ID = 14; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.currenciesDM.Count));
  foreach (string key_iter10 in this.currenciesDM.Keys) { oprot.WriteString(key_iter10); this.currenciesDM[key_iter10].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 16 is keyed by the RelicRarity enum rather than a string. The header declares I32 keys,
  // and each key is cast to int before WriteI32. An enum key whose numeric value is 2 travels as
  // the 32-bit integer 2, so a reader must cast that integer back to RelicRarity. Renumbering the
  // enum's members therefore changes what existing data decodes to.
  field.Name = "relicRaritiesDM"; field.Type = TType.Map; field.ID = 16; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.relicRaritiesDM.Count));
  foreach (RelicRarity key_iter11 in this.relicRaritiesDM.Keys) { oprot.WriteI32((int)key_iter11); this.relicRaritiesDM[key_iter11].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "binaryVersionsDM"; field.Type = TType.Map; field.ID = 17; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.binaryVersionsDM.Count));
  foreach (string key_iter12 in this.binaryVersionsDM.Keys) { oprot.WriteString(key_iter12); this.binaryVersionsDM[key_iter12].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "timersDM"; field.Type = TType.Map; field.ID = 18; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.timersDM.Count));
  foreach (string key_iter13 in this.timersDM.Keys) { oprot.WriteString(key_iter13); this.timersDM[key_iter13].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "featuresDM"; field.Type = TType.Map; field.ID = 19; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.featuresDM.Count));
  foreach (string key_iter14 in this.featuresDM.Keys) { oprot.WriteString(key_iter14); this.featuresDM[key_iter14].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "missionsDM"; field.Type = TType.Map; field.ID = 20; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.missionsDM.Count));
  foreach (string key_iter15 in this.missionsDM.Keys) { oprot.WriteString(key_iter15); this.missionsDM[key_iter15].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // IDs from 21 to 24 follow one another without gaps, and after that the gaps resume at 27, 29
  // and 37. Only the numbers in the headers matter to a reader, so how the blocks are laid out
  // carries no meaning beyond keeping the IDs sorted.
  field.Name = "wavesDM"; field.Type = TType.Map; field.ID = 21; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.wavesDM.Count));
  foreach (string key_iter16 in this.wavesDM.Keys) { oprot.WriteString(key_iter16); this.wavesDM[key_iter16].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "subWavesDM"; field.Type = TType.Map; field.ID = 22; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.subWavesDM.Count));
  foreach (string key_iter17 in this.subWavesDM.Keys) { oprot.WriteString(key_iter17); this.subWavesDM[key_iter17].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "enemyGroupsDM"; field.Type = TType.Map; field.ID = 23; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.enemyGroupsDM.Count));
  foreach (string key_iter18 in this.enemyGroupsDM.Keys) { oprot.WriteString(key_iter18); this.enemyGroupsDM[key_iter18].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "spawnsDM"; field.Type = TType.Map; field.ID = 24; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.spawnsDM.Count));
  foreach (string key_iter19 in this.spawnsDM.Keys) { oprot.WriteString(key_iter19); this.spawnsDM[key_iter19].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "worldsDM"; field.Type = TType.Map; field.ID = 27; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.worldsDM.Count));
  foreach (string key_iter20 in this.worldsDM.Keys) { oprot.WriteString(key_iter20); this.worldsDM[key_iter20].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Every call rewrites the entire model: each map costs one header plus one key and one nested
  // struct per entry, whether or not anything changed. Nothing in this method writes only part of
  // the model or only the differences.
  field.Name = "waveDialogsDM"; field.Type = TType.Map; field.ID = 29; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.waveDialogsDM.Count));
  foreach (string key_iter21 in this.waveDialogsDM.Keys) { oprot.WriteString(key_iter21); this.waveDialogsDM[key_iter21].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "tDamageRelicDM"; field.Type = TType.Map; field.ID = 37; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.tDamageRelicDM.Count));
  foreach (string key_iter22 in this.tDamageRelicDM.Keys) { oprot.WriteString(key_iter22); this.tDamageRelicDM[key_iter22].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "tASpeedRelicDM"; field.Type = TType.Map; field.ID = 38; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.tASpeedRelicDM.Count));
  foreach (string key_iter23 in this.tASpeedRelicDM.Keys) { oprot.WriteString(key_iter23); this.tASpeedRelicDM[key_iter23].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "tCChanceRelicDM"; field.Type = TType.Map; field.ID = 39; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.tCChanceRelicDM.Count));
  foreach (string key_iter24 in this.tCChanceRelicDM.Keys) { oprot.WriteString(key_iter24); this.tCChanceRelicDM[key_iter24].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "specialRewardsDM"; field.Type = TType.Map; field.ID = 45; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.specialRewardsDM.Count));
  foreach (string key_iter25 in this.specialRewardsDM.Keys) { oprot.WriteString(key_iter25); this.specialRewardsDM[key_iter25].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "storeRewardsDM"; field.Type = TType.Map; field.ID = 47; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.storeRewardsDM.Count));
  foreach (string key_iter26 in this.storeRewardsDM.Keys) { oprot.WriteString(key_iter26); this.storeRewardsDM[key_iter26].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "interactiveElementsDM"; field.Type = TType.Map; field.ID = 50; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.interactiveElementsDM.Count));
  foreach (string key_iter27 in this.interactiveElementsDM.Keys) { oprot.WriteString(key_iter27); this.interactiveElementsDM[key_iter27].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "hardCurrencyStoreDM"; field.Type = TType.Map; field.ID = 55; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.hardCurrencyStoreDM.Count));
  foreach (string key_iter28 in this.hardCurrencyStoreDM.Keys) { oprot.WriteString(key_iter28); this.hardCurrencyStoreDM[key_iter28].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // IDs jump from 55 to 79. From 79 to 96 the run is unbroken except at 93, and every field in it
  // is a string-keyed map written unconditionally. Each of these members must therefore be
  // non-null for Write to get past this point.
  field.Name = "perkItemsLocalizationsDM"; field.Type = TType.Map; field.ID = 79; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.perkItemsLocalizationsDM.Count));
  foreach (string key_iter29 in this.perkItemsLocalizationsDM.Keys) { oprot.WriteString(key_iter29); this.perkItemsLocalizationsDM[key_iter29].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "localizationsDM"; field.Type = TType.Map; field.ID = 80; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.localizationsDM.Count));
  foreach (string key_iter30 in this.localizationsDM.Keys) { oprot.WriteString(key_iter30); this.localizationsDM[key_iter30].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "heroLocalizationsDM"; field.Type = TType.Map; field.ID = 81; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.heroLocalizationsDM.Count));
  foreach (string key_iter31 in this.heroLocalizationsDM.Keys) { oprot.WriteString(key_iter31); this.heroLocalizationsDM[key_iter31].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "explorationLocalizationDM"; field.Type = TType.Map; field.ID = 82; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.explorationLocalizationDM.Count));
  foreach (string key_iter32 in this.explorationLocalizationDM.Keys) { oprot.WriteString(key_iter32); this.explorationLocalizationDM[key_iter32].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "towerLocalizationDM"; field.Type = TType.Map; field.ID = 83; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.towerLocalizationDM.Count));
  foreach (string key_iter33 in this.towerLocalizationDM.Keys) { oprot.WriteString(key_iter33); this.towerLocalizationDM[key_iter33].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "enemyLocalizationDM"; field.Type = TType.Map; field.ID = 84; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.enemyLocalizationDM.Count));
  foreach (string key_iter34 in this.enemyLocalizationDM.Keys) { oprot.WriteString(key_iter34); this.enemyLocalizationDM[key_iter34].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "heroActiveSkillsLocalizationDM"; field.Type = TType.Map; field.ID = 85; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.heroActiveSkillsLocalizationDM.Count));
  foreach (string key_iter35 in this.heroActiveSkillsLocalizationDM.Keys) { oprot.WriteString(key_iter35); this.heroActiveSkillsLocalizationDM[key_iter35].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "heroPassiveSkillsLocalizationDM"; field.Type = TType.Map; field.ID = 86; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.heroPassiveSkillsLocalizationDM.Count));
  foreach (string key_iter36 in this.heroPassiveSkillsLocalizationDM.Keys) { oprot.WriteString(key_iter36); this.heroPassiveSkillsLocalizationDM[key_iter36].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "tutorialLocalizationsDM"; field.Type = TType.Map; field.ID = 87; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.tutorialLocalizationsDM.Count));
  foreach (string key_iter37 in this.tutorialLocalizationsDM.Keys) { oprot.WriteString(key_iter37); this.tutorialLocalizationsDM[key_iter37].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "postTutorialLocalizationsDM"; field.Type = TType.Map; field.ID = 88; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.postTutorialLocalizationsDM.Count));
  foreach (string key_iter38 in this.postTutorialLocalizationsDM.Keys) { oprot.WriteString(key_iter38); this.postTutorialLocalizationsDM[key_iter38].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "achievementLocalizationsDM"; field.Type = TType.Map; field.ID = 89; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.achievementLocalizationsDM.Count));
  foreach (string key_iter39 in this.achievementLocalizationsDM.Keys) { oprot.WriteString(key_iter39); this.achievementLocalizationsDM[key_iter39].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "retentionLocalizationsDM"; field.Type = TType.Map; field.ID = 90; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.retentionLocalizationsDM.Count));
  foreach (string key_iter40 in this.retentionLocalizationsDM.Keys) { oprot.WriteString(key_iter40); this.retentionLocalizationsDM[key_iter40].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "storeLocalizationDM"; field.Type = TType.Map; field.ID = 91; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.storeLocalizationDM.Count));
  foreach (string key_iter41 in this.storeLocalizationDM.Keys) { oprot.WriteString(key_iter41); this.storeLocalizationDM[key_iter41].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "relicLocalizationsDM"; field.Type = TType.Map; field.ID = 92; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.relicLocalizationsDM.Count));
  foreach (string key_iter42 in this.relicLocalizationsDM.Keys) { oprot.WriteString(key_iter42); this.relicLocalizationsDM[key_iter42].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "perkLocalizationsDM"; field.Type = TType.Map; field.ID = 94; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.perkLocalizationsDM.Count));
  foreach (string key_iter43 in this.perkLocalizationsDM.Keys) { oprot.WriteString(key_iter43); this.perkLocalizationsDM[key_iter43].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "damageTypeSkillsDM"; field.Type = TType.Map; field.ID = 95; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.damageTypeSkillsDM.Count));
  foreach (string key_iter44 in this.damageTypeSkillsDM.Keys) { oprot.WriteString(key_iter44); this.damageTypeSkillsDM[key_iter44].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "missionDifficultiesDM"; field.Type = TType.Map; field.ID = 96; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.missionDifficultiesDM.Count));
  foreach (string key_iter45 in this.missionDifficultiesDM.Keys) { oprot.WriteString(key_iter45); this.missionDifficultiesDM[key_iter45].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 97 returns to a single nested struct, written unconditionally like field 1, so a null
  // entitiesControlVarsDM throws after its header. A struct field differs from the maps around it
  // only in having no map header. The value's own Write supplies all of the framing inside the
  // field.
  field.Name = "entitiesControlVarsDM"; field.Type = TType.Struct; field.ID = 97; oprot.WriteFieldBegin(field);
  this.entitiesControlVarsDM.Write(oprot); oprot.WriteFieldEnd();
  // Type is set to Struct again even though the previous field already left it as Struct. Because
  // every block assigns all three header values, blocks can be reordered or removed without one
  // inheriting a stale type from its neighbour.
  field.Name = "generalConfigDM"; field.Type = TType.Struct; field.ID = 98; oprot.WriteFieldBegin(field);
  this.generalConfigDM.Write(oprot); oprot.WriteFieldEnd();
  // Field 99 uses plain int keys, declared as I32 and written with WriteI32 without any cast. Zero
  // and negative ints are valid keys: a key of -1 goes out as the 32-bit value -1 and reads back
  // as -1.
  field.Name = "assetBundlesDM"; field.Type = TType.Map; field.ID = 99; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.assetBundlesDM.Count));
  foreach (int key_iter46 in this.assetBundlesDM.Keys) { oprot.WriteI32(key_iter46); this.assetBundlesDM[key_iter46].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 100 is another unconditional nested struct placed between maps. Its position in the
  // sequence follows from its ID alone, and its Write must produce a full struct, just as field
  // 97's does.
  field.Name = "missionsControlVarsDM"; field.Type = TType.Struct; field.ID = 100; oprot.WriteFieldBegin(field);
  this.missionsControlVarsDM.Write(oprot); oprot.WriteFieldEnd();
  field.Name = "debrisCostsDM"; field.Type = TType.Map; field.ID = 101; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.debrisCostsDM.Count));
  foreach (string key_iter47 in this.debrisCostsDM.Keys) { oprot.WriteString(key_iter47); this.debrisCostsDM[key_iter47].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "debrisEntitiesDM"; field.Type = TType.Map; field.ID = 102; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.debrisEntitiesDM.Count));
  foreach (string key_iter48 in this.debrisEntitiesDM.Keys) { oprot.WriteString(key_iter48); this.debrisEntitiesDM[key_iter48].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 103 is the first optional field. It is written only when promotionsDM is non-null and
  // its __isset flag is true. If either test fails, the whole block is skipped. Assigning the
  // member without setting the flag leaves it off the wire, and so does setting the flag while the
  // member is null. The null test also keeps the Count and Keys accesses below from throwing.
  if (promotionsDM != null && __isset.promotionsDM) {
  // When the guard fails, nothing at all is written for ID 103, not even an empty map, so a reader
  // sees the field as unset rather than empty. If the flag is set on an empty map, the field is
  // written with count 0 and reads back as present but empty.
  field.Name = "promotionsDM"; field.Type = TType.Map; field.ID = 103; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.promotionsDM.Count));
  foreach (string key_iter49 in this.promotionsDM.Keys) { oprot.WriteString(key_iter49); this.promotionsDM[key_iter49].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Field 106 has float keys, but its map header declares them as Double and the loop writes them
  // with WriteDouble. The declared key type and the write call agree on Double, which is what
  // keeps a reader in step.
  field.Name = "missionLivesPointsMultipliersDM"; field.Type = TType.Map; field.ID = 106; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.Double, TType.Struct, this.missionLivesPointsMultipliersDM.Count));
  // Each float key is widened to double for WriteDouble, and that widening is exact. For example,
  // 0.1f goes out as 0.100000001490116..., not as 0.1. Narrowing that double back to float
  // restores 0.1f exactly, so a reader must convert to float before looking keys up. Comparing the
  // raw double against the literal 0.1 would not match.
  foreach (float key_iter50 in this.missionLivesPointsMultipliersDM.Keys) { oprot.WriteDouble(key_iter50); this.missionLivesPointsMultipliersDM[key_iter50].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // The ID jumps from 106 to 107 here, after 103 and 106 earlier. This field and the string-keyed
  // maps that follow, up to ID 172, are all written unconditionally.
  field.Name = "pointsMultipliersDM"; field.Type = TType.Map; field.ID = 107; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.pointsMultipliersDM.Count));
  foreach (string key_iter51 in this.pointsMultipliersDM.Keys) { oprot.WriteString(key_iter51); this.pointsMultipliersDM[key_iter51].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "achievementCategoryDM"; field.Type = TType.Map; field.ID = 118; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.achievementCategoryDM.Count));
  foreach (string key_iter52 in this.achievementCategoryDM.Keys) { oprot.WriteString(key_iter52); this.achievementCategoryDM[key_iter52].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "achievementsRewardsDM"; field.Type = TType.Map; field.ID = 120; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.achievementsRewardsDM.Count));
  foreach (string key_iter53 in this.achievementsRewardsDM.Keys) { oprot.WriteString(key_iter53); this.achievementsRewardsDM[key_iter53].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "killAchievementsDM"; field.Type = TType.Map; field.ID = 121; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.killAchievementsDM.Count));
  foreach (string key_iter54 in this.killAchievementsDM.Keys) { oprot.WriteString(key_iter54); this.killAchievementsDM[key_iter54].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Fields 125 through 130 are consecutive string-keyed maps. Each one reads its own member's
  // Count before its loop, so the count in every header describes only that member, never a shared
  // or running total.
  field.Name = "missionProgressAchievementsDM"; field.Type = TType.Map; field.ID = 125; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.missionProgressAchievementsDM.Count));
  foreach (string key_iter55 in this.missionProgressAchievementsDM.Keys) { oprot.WriteString(key_iter55); this.missionProgressAchievementsDM[key_iter55].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "differentMissionsAchievementsDM"; field.Type = TType.Map; field.ID = 126; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.differentMissionsAchievementsDM.Count));
  foreach (string key_iter56 in this.differentMissionsAchievementsDM.Keys) { oprot.WriteString(key_iter56); this.differentMissionsAchievementsDM[key_iter56].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "energyAchievementsDM"; field.Type = TType.Map; field.ID = 127; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.energyAchievementsDM.Count));
  foreach (string key_iter57 in this.energyAchievementsDM.Keys) { oprot.WriteString(key_iter57); this.energyAchievementsDM[key_iter57].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "loginAchievementsDM"; field.Type = TType.Map; field.ID = 128; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.loginAchievementsDM.Count));
  foreach (string key_iter58 in this.loginAchievementsDM.Keys) { oprot.WriteString(key_iter58); this.loginAchievementsDM[key_iter58].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "softCurrencyAchievementsDM"; field.Type = TType.Map; field.ID = 129; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.softCurrencyAchievementsDM.Count));
  foreach (string key_iter59 in this.softCurrencyAchievementsDM.Keys) { oprot.WriteString(key_iter59); this.softCurrencyAchievementsDM[key_iter59].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "actionsAchievementsDM"; field.Type = TType.Map; field.ID = 130; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.actionsAchievementsDM.Count));
  foreach (string key_iter60 in this.actionsAchievementsDM.Keys) { oprot.WriteString(key_iter60); this.actionsAchievementsDM[key_iter60].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "towerUpgradeAchievementDM"; field.Type = TType.Map; field.ID = 132; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.towerUpgradeAchievementDM.Count));
  foreach (string key_iter61 in this.towerUpgradeAchievementDM.Keys) { oprot.WriteString(key_iter61); this.towerUpgradeAchievementDM[key_iter61].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "towerPlacementAchievementDM"; field.Type = TType.Map; field.ID = 133; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.towerPlacementAchievementDM.Count));
  foreach (string key_iter62 in this.towerPlacementAchievementDM.Keys) { oprot.WriteString(key_iter62); this.towerPlacementAchievementDM[key_iter62].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "compositeAchievementsDM"; field.Type = TType.Map; field.ID = 135; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.compositeAchievementsDM.Count));
  foreach (string key_iter63 in this.compositeAchievementsDM.Keys) { oprot.WriteString(key_iter63); this.compositeAchievementsDM[key_iter63].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "playerRankAchievementDM"; field.Type = TType.Map; field.ID = 136; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.playerRankAchievementDM.Count));
  foreach (string key_iter64 in this.playerRankAchievementDM.Keys) { oprot.WriteString(key_iter64); this.playerRankAchievementDM[key_iter64].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "towersUnlockedByMissionDM"; field.Type = TType.Map; field.ID = 147; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.towersUnlockedByMissionDM.Count));
  foreach (string key_iter65 in this.towersUnlockedByMissionDM.Keys) { oprot.WriteString(key_iter65); this.towersUnlockedByMissionDM[key_iter65].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 149 sits between string-keyed maps, but its header declares I32 keys, matching the
  // WriteI32 in its loop. If the declared type and the write call ever disagreed, a reader would
  // parse each key with the wrong width and lose track of every entry after it.
  field.Name = "retentionMessageDM"; field.Type = TType.Map; field.ID = 149; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.retentionMessageDM.Count));
  foreach (int key_iter66 in this.retentionMessageDM.Keys) { oprot.WriteI32(key_iter66); this.retentionMessageDM[key_iter66].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "retentionRewardsDM"; field.Type = TType.Map; field.ID = 150; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.retentionRewardsDM.Count));
  foreach (string key_iter67 in this.retentionRewardsDM.Keys) { oprot.WriteString(key_iter67); this.retentionRewardsDM[key_iter67].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "dynamicTutorialLocalizationsDM"; field.Type = TType.Map; field.ID = 160; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.dynamicTutorialLocalizationsDM.Count));
  foreach (string key_iter68 in this.dynamicTutorialLocalizationsDM.Keys) { oprot.WriteString(key_iter68); this.dynamicTutorialLocalizationsDM[key_iter68].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "dynamicTutorialsDM"; field.Type = TType.Map; field.ID = 161; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.dynamicTutorialsDM.Count));
  foreach (string key_iter69 in this.dynamicTutorialsDM.Keys) { oprot.WriteString(key_iter69); this.dynamicTutorialsDM[key_iter69].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "soundAssetsDM"; field.Type = TType.Map; field.ID = 162; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.soundAssetsDM.Count));
  foreach (string key_iter70 in this.soundAssetsDM.Keys) { oprot.WriteString(key_iter70); this.soundAssetsDM[key_iter70].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "attackSoundsDM"; field.Type = TType.Map; field.ID = 163; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.attackSoundsDM.Count));
  foreach (string key_iter71 in this.attackSoundsDM.Keys) { oprot.WriteString(key_iter71); this.attackSoundsDM[key_iter71].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "generalSoundsDM"; field.Type = TType.Map; field.ID = 165; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.generalSoundsDM.Count));
  foreach (string key_iter72 in this.generalSoundsDM.Keys) { oprot.WriteString(key_iter72); this.generalSoundsDM[key_iter72].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 172 is the last one in a run of fields that are all written unconditionally. IDs from
  // 200 upward follow, where most fields are guarded, but some unguarded ones, such as 222 and
  // 223, are mixed in among them.
  field.Name = "gachaRewardsDM"; field.Type = TType.Map; field.ID = 172; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.gachaRewardsDM.Count));
  foreach (string key_iter73 in this.gachaRewardsDM.Keys) { oprot.WriteString(key_iter73); this.gachaRewardsDM[key_iter73].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // eventsDM opens that run with the same two-part guard as field 103. Every optional block is
  // wrapped in its own if, so each one can be present or absent independently of its neighbours,
  // and a skipped field does not affect the headers of the fields after it.
  if (eventsDM != null && __isset.eventsDM) {
  field.Name = "eventsDM"; field.Type = TType.Map; field.ID = 200; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.eventsDM.Count));
  foreach (string key_iter74 in this.eventsDM.Keys) { oprot.WriteString(key_iter74); this.eventsDM[key_iter74].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (boardsDM != null && __isset.boardsDM) {
  field.Name = "boardsDM"; field.Type = TType.Map; field.ID = 201; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.boardsDM.Count));
  foreach (string key_iter75 in this.boardsDM.Keys) { oprot.WriteString(key_iter75); this.boardsDM[key_iter75].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (challengesDM != null && __isset.challengesDM) {
  field.Name = "challengesDM"; field.Type = TType.Map; field.ID = 202; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.challengesDM.Count));
  foreach (string key_iter76 in this.challengesDM.Keys) { oprot.WriteString(key_iter76); this.challengesDM[key_iter76].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (eventScreensDM != null && __isset.eventScreensDM) {
  field.Name = "eventScreensDM"; field.Type = TType.Map; field.ID = 203; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.eventScreensDM.Count));
  foreach (string key_iter77 in this.eventScreensDM.Keys) { oprot.WriteString(key_iter77); this.eventScreensDM[key_iter77].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // The sequence goes from 203 to 206. IDs 206 through 211 are all optional string-keyed maps with
  // identical framing, each one decided separately by its own member and its own __isset flag.
  if (lockedTowerSpotsChallengeTypesDM != null && __isset.lockedTowerSpotsChallengeTypesDM) {
  field.Name = "lockedTowerSpotsChallengeTypesDM"; field.Type = TType.Map; field.ID = 206; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.lockedTowerSpotsChallengeTypesDM.Count));
  foreach (string key_iter78 in this.lockedTowerSpotsChallengeTypesDM.Keys) { oprot.WriteString(key_iter78); this.lockedTowerSpotsChallengeTypesDM[key_iter78].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (initialScrapsChallengeTypesDM != null && __isset.initialScrapsChallengeTypesDM) {
  field.Name = "initialScrapsChallengeTypesDM"; field.Type = TType.Map; field.ID = 207; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.initialScrapsChallengeTypesDM.Count));
  foreach (string key_iter79 in this.initialScrapsChallengeTypesDM.Keys) { oprot.WriteString(key_iter79); this.initialScrapsChallengeTypesDM[key_iter79].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (allowedTowersChallengeTypesDM != null && __isset.allowedTowersChallengeTypesDM) {
  field.Name = "allowedTowersChallengeTypesDM"; field.Type = TType.Map; field.ID = 208; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.allowedTowersChallengeTypesDM.Count));
  foreach (string key_iter80 in this.allowedTowersChallengeTypesDM.Keys) { oprot.WriteString(key_iter80); this.allowedTowersChallengeTypesDM[key_iter80].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (defensePointsChallengeTypesDM != null && __isset.defensePointsChallengeTypesDM) {
  field.Name = "defensePointsChallengeTypesDM"; field.Type = TType.Map; field.ID = 209; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.defensePointsChallengeTypesDM.Count));
  foreach (string key_iter81 in this.defensePointsChallengeTypesDM.Keys) { oprot.WriteString(key_iter81); this.defensePointsChallengeTypesDM[key_iter81].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (noHeroesChallengeTypesDM != null && __isset.noHeroesChallengeTypesDM) {
  field.Name = "noHeroesChallengeTypesDM"; field.Type = TType.Map; field.ID = 210; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.noHeroesChallengeTypesDM.Count));
  foreach (string key_iter82 in this.noHeroesChallengeTypesDM.Keys) { oprot.WriteString(key_iter82); this.noHeroesChallengeTypesDM[key_iter82].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (noConsumablesChallengeTypesDM != null && __isset.noConsumablesChallengeTypesDM) {
  field.Name = "noConsumablesChallengeTypesDM"; field.Type = TType.Map; field.ID = 211; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.noConsumablesChallengeTypesDM.Count));
  foreach (string key_iter83 in this.noConsumablesChallengeTypesDM.Keys) { oprot.WriteString(key_iter83); this.noConsumablesChallengeTypesDM[key_iter83].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Field 212 is another optional map. When it is omitted, the next field written is whichever
  // later guarded or unguarded field comes first, and its header carries its own ID, so the skip
  // causes no misalignment for a reader.
  if (eventDaysDM != null && __isset.eventDaysDM) {
  field.Name = "eventDaysDM"; field.Type = TType.Map; field.ID = 212; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.eventDaysDM.Count));
  foreach (string key_iter84 in this.eventDaysDM.Keys) { oprot.WriteString(key_iter84); this.eventDaysDM[key_iter84].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Optional struct fields use the same guard as optional maps. The null test prevents
  // eventSpecialWavesDM.Write from throwing, and when the guard fails, no header for ID 213 is
  // written at all.
  if (eventSpecialWavesDM != null && __isset.eventSpecialWavesDM) {
  field.Name = "eventSpecialWavesDM"; field.Type = TType.Struct; field.ID = 213; oprot.WriteFieldBegin(field);
  this.eventSpecialWavesDM.Write(oprot); oprot.WriteFieldEnd();
  }
  if (eventControlVarsDM != null && __isset.eventControlVarsDM) {
  field.Name = "eventControlVarsDM"; field.Type = TType.Struct; field.ID = 214; oprot.WriteFieldBegin(field);
  this.eventControlVarsDM.Write(oprot); oprot.WriteFieldEnd();
  }
  if (eventRewardSetDM != null && __isset.eventRewardSetDM) {
  field.Name = "eventRewardSetDM"; field.Type = TType.Map; field.ID = 216; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.eventRewardSetDM.Count));
  foreach (string key_iter85 in this.eventRewardSetDM.Keys) { oprot.WriteString(key_iter85); this.eventRewardSetDM[key_iter85].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Field 217 is an optional nested struct like 213 and 214. When present, its whole content comes
  // from rewardsGeneralConfigDM.Write, nested inside this field's header and end.
  if (rewardsGeneralConfigDM != null && __isset.rewardsGeneralConfigDM) {
  field.Name = "rewardsGeneralConfigDM"; field.Type = TType.Struct; field.ID = 217; oprot.WriteFieldBegin(field);
  this.rewardsGeneralConfigDM.Write(oprot); oprot.WriteFieldEnd();
  }
  if (generalAssetsDM != null && __isset.generalAssetsDM) {
  field.Name = "generalAssetsDM"; field.Type = TType.Map; field.ID = 218; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.generalAssetsDM.Count));
  foreach (string key_iter86 in this.generalAssetsDM.Keys) { oprot.WriteString(key_iter86); this.generalAssetsDM[key_iter86].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (preBuiltEntitiesDM != null && __isset.preBuiltEntitiesDM) {
  field.Name = "preBuiltEntitiesDM"; field.Type = TType.Map; field.ID = 219; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.preBuiltEntitiesDM.Count));
  foreach (string key_iter87 in this.preBuiltEntitiesDM.Keys) { oprot.WriteString(key_iter87); this.preBuiltEntitiesDM[key_iter87].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (planetaryStarsAchievementDM != null && __isset.planetaryStarsAchievementDM) {
  field.Name = "planetaryStarsAchievementDM"; field.Type = TType.Map; field.ID = 221; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.planetaryStarsAchievementDM.Count));
  foreach (string key_iter88 in this.planetaryStarsAchievementDM.Keys) { oprot.WriteString(key_iter88); this.planetaryStarsAchievementDM[key_iter88].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Fields 222 and 223 have no guard even though they sit among optional fields, so both maps must
  // be non-null whenever Write runs. A null here throws a NullReferenceException after every
  // earlier field, optional or not, has already been written to oprot.
  field.Name = "howToPlayEventPagesDM"; field.Type = TType.Map; field.ID = 222; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.howToPlayEventPagesDM.Count));
  foreach (string key_iter89 in this.howToPlayEventPagesDM.Keys) { oprot.WriteString(key_iter89); this.howToPlayEventPagesDM[key_iter89].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "howToPlayLocalizationsDM"; field.Type = TType.Map; field.ID = 223; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.howToPlayLocalizationsDM.Count));
  foreach (string key_iter90 in this.howToPlayLocalizationsDM.Keys) { oprot.WriteString(key_iter90); this.howToPlayLocalizationsDM[key_iter90].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  if (eventPointsRewardDM != null && __isset.eventPointsRewardDM) {
  field.Name = "eventPointsRewardDM"; field.Type = TType.Map; field.ID = 224; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.eventPointsRewardDM.Count));
  foreach (string key_iter91 in this.eventPointsRewardDM.Keys) { oprot.WriteString(key_iter91); this.eventPointsRewardDM[key_iter91].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (eventDayBracketRewardsDM != null && __isset.eventDayBracketRewardsDM) {
  field.Name = "eventDayBracketRewardsDM"; field.Type = TType.Map; field.ID = 225; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.eventDayBracketRewardsDM.Count));
  foreach (string key_iter92 in this.eventDayBracketRewardsDM.Keys) { oprot.WriteString(key_iter92); this.eventDayBracketRewardsDM[key_iter92].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (howToPlayFirstTimeHelpPagesDM != null && __isset.howToPlayFirstTimeHelpPagesDM) {
  field.Name = "howToPlayFirstTimeHelpPagesDM"; field.Type = TType.Map; field.ID = 226; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.howToPlayFirstTimeHelpPagesDM.Count));
  foreach (string key_iter93 in this.howToPlayFirstTimeHelpPagesDM.Keys) { oprot.WriteString(key_iter93); this.howToPlayFirstTimeHelpPagesDM[key_iter93].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (eventUILocalizationsDM != null && __isset.eventUILocalizationsDM) {
  field.Name = "eventUILocalizationsDM"; field.Type = TType.Map; field.ID = 227; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.eventUILocalizationsDM.Count));
  foreach (string key_iter94 in this.eventUILocalizationsDM.Keys) { oprot.WriteString(key_iter94); this.eventUILocalizationsDM[key_iter94].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Fields 228 and 229 are unconditional as well. Field 228 is string-keyed and must be non-null.
  field.Name = "eventRouletteRewardSetsDM"; field.Type = TType.Map; field.ID = 228; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.eventRouletteRewardSetsDM.Count));
  foreach (string key_iter95 in this.eventRouletteRewardSetsDM.Keys) { oprot.WriteString(key_iter95); this.eventRouletteRewardSetsDM[key_iter95].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 229 uses plain int keys, declared as I32 and written without a cast, with the same rule
  // as field 99: zero and negative keys are written exactly as they are.
  field.Name = "eventPointsDifficultyMultipliersDM"; field.Type = TType.Map; field.ID = 229; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.eventPointsDifficultyMultipliersDM.Count));
  foreach (int key_iter96 in this.eventPointsDifficultyMultipliersDM.Keys) { oprot.WriteI32(key_iter96); this.eventPointsDifficultyMultipliersDM[key_iter96].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 230 is optional and keyed by the Bracket enum, cast to int for WriteI32 as with field
  // 16. Field 231 uses the same key type. The same integer can appear as a key in both maps,
  // because each map is a separate field with its own header and count.
  if (bracketPromotionsDM != null && __isset.bracketPromotionsDM) {
  field.Name = "bracketPromotionsDM"; field.Type = TType.Map; field.ID = 230; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.bracketPromotionsDM.Count));
  foreach (Bracket key_iter97 in this.bracketPromotionsDM.Keys) { oprot.WriteI32((int)key_iter97); this.bracketPromotionsDM[key_iter97].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (eventGroupMakingDM != null && __isset.eventGroupMakingDM) {
  field.Name = "eventGroupMakingDM"; field.Type = TType.Map; field.ID = 231; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.eventGroupMakingDM.Count));
  foreach (Bracket key_iter98 in this.eventGroupMakingDM.Keys) { oprot.WriteI32((int)key_iter98); this.eventGroupMakingDM[key_iter98].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenasDM != null && __isset.arenasDM) {
  field.Name = "arenasDM"; field.Type = TType.Map; field.ID = 232; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenasDM.Count));
  foreach (string key_iter99 in this.arenasDM.Keys) { oprot.WriteString(key_iter99); this.arenasDM[key_iter99].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Field 233 is optional and int-keyed. The guard decides whether the field is present, and when
  // it is, every key is a raw int written through WriteI32, with the header's count taken from
  // this map alone.
  if (eliteEPMultiplierDM != null && __isset.eliteEPMultiplierDM) {
  field.Name = "eliteEPMultiplierDM"; field.Type = TType.Map; field.ID = 233; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.eliteEPMultiplierDM.Count));
  foreach (int key_iter100 in this.eliteEPMultiplierDM.Keys) { oprot.WriteI32(key_iter100); this.eliteEPMultiplierDM[key_iter100].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // The ID jumps from 233 to 238. Every field from 238 through 252 is guarded, so in a model where
  // none of their flags are set, this entire stretch writes nothing.
  if (arenaEventsDM != null && __isset.arenaEventsDM) {
  field.Name = "arenaEventsDM"; field.Type = TType.Map; field.ID = 238; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaEventsDM.Count));
  foreach (string key_iter101 in this.arenaEventsDM.Keys) { oprot.WriteString(key_iter101); this.arenaEventsDM[key_iter101].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaEventDaysDM != null && __isset.arenaEventDaysDM) {
  field.Name = "arenaEventDaysDM"; field.Type = TType.Map; field.ID = 239; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaEventDaysDM.Count));
  foreach (string key_iter102 in this.arenaEventDaysDM.Keys) { oprot.WriteString(key_iter102); this.arenaEventDaysDM[key_iter102].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Field 240 is an optional nested struct among optional maps. Its guard checks the struct
  // reference itself, and arenaControlVarsDM.Write supplies all of its inner framing.
  if (arenaControlVarsDM != null && __isset.arenaControlVarsDM) {
  field.Name = "arenaControlVarsDM"; field.Type = TType.Struct; field.ID = 240; oprot.WriteFieldBegin(field);
  this.arenaControlVarsDM.Write(oprot); oprot.WriteFieldEnd();
  }
  if (towerSetupsDM != null && __isset.towerSetupsDM) {
  field.Name = "towerSetupsDM"; field.Type = TType.Map; field.ID = 241; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.towerSetupsDM.Count));
  foreach (string key_iter103 in this.towerSetupsDM.Keys) { oprot.WriteString(key_iter103); this.towerSetupsDM[key_iter103].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaEnemyEventPointsDM != null && __isset.arenaEnemyEventPointsDM) {
  field.Name = "arenaEnemyEventPointsDM"; field.Type = TType.Map; field.ID = 242; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaEnemyEventPointsDM.Count));
  foreach (string key_iter104 in this.arenaEnemyEventPointsDM.Keys) { oprot.WriteString(key_iter104); this.arenaEnemyEventPointsDM[key_iter104].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (eventPointsBoostDM != null && __isset.eventPointsBoostDM) {
  field.Name = "eventPointsBoostDM"; field.Type = TType.Map; field.ID = 243; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.eventPointsBoostDM.Count));
  foreach (string key_iter105 in this.eventPointsBoostDM.Keys) { oprot.WriteString(key_iter105); this.eventPointsBoostDM[key_iter105].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaTop100RewardsDM != null && __isset.arenaTop100RewardsDM) {
  field.Name = "arenaTop100RewardsDM"; field.Type = TType.Map; field.ID = 244; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaTop100RewardsDM.Count));
  foreach (string key_iter106 in this.arenaTop100RewardsDM.Keys) { oprot.WriteString(key_iter106); this.arenaTop100RewardsDM[key_iter106].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaWaveConfigsDM != null && __isset.arenaWaveConfigsDM) {
  field.Name = "arenaWaveConfigsDM"; field.Type = TType.Map; field.ID = 245; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaWaveConfigsDM.Count));
  foreach (string key_iter107 in this.arenaWaveConfigsDM.Keys) { oprot.WriteString(key_iter107); this.arenaWaveConfigsDM[key_iter107].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaEnemyGroupsDM != null && __isset.arenaEnemyGroupsDM) {
  field.Name = "arenaEnemyGroupsDM"; field.Type = TType.Map; field.ID = 246; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaEnemyGroupsDM.Count));
  foreach (string key_iter108 in this.arenaEnemyGroupsDM.Keys) { oprot.WriteString(key_iter108); this.arenaEnemyGroupsDM[key_iter108].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaEnemyGroupModifiersDM != null && __isset.arenaEnemyGroupModifiersDM) {
  field.Name = "arenaEnemyGroupModifiersDM"; field.Type = TType.Map; field.ID = 247; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaEnemyGroupModifiersDM.Count));
  foreach (string key_iter109 in this.arenaEnemyGroupModifiersDM.Keys) { oprot.WriteString(key_iter109); this.arenaEnemyGroupModifiersDM[key_iter109].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaEnemyFrenzyPointsDM != null && __isset.arenaEnemyFrenzyPointsDM) {
  field.Name = "arenaEnemyFrenzyPointsDM"; field.Type = TType.Map; field.ID = 248; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaEnemyFrenzyPointsDM.Count));
  foreach (string key_iter110 in this.arenaEnemyFrenzyPointsDM.Keys) { oprot.WriteString(key_iter110); this.arenaEnemyFrenzyPointsDM[key_iter110].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaPowerUpsDM != null && __isset.arenaPowerUpsDM) {
  field.Name = "arenaPowerUpsDM"; field.Type = TType.Map; field.ID = 249; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaPowerUpsDM.Count));
  foreach (string key_iter111 in this.arenaPowerUpsDM.Keys) { oprot.WriteString(key_iter111); this.arenaPowerUpsDM[key_iter111].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaLocalizationsDM != null && __isset.arenaLocalizationsDM) {
  field.Name = "arenaLocalizationsDM"; field.Type = TType.Map; field.ID = 250; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaLocalizationsDM.Count));
  foreach (string key_iter112 in this.arenaLocalizationsDM.Keys) { oprot.WriteString(key_iter112); this.arenaLocalizationsDM[key_iter112].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (scenarioFeaturesConfigsDM != null && __isset.scenarioFeaturesConfigsDM) {
  field.Name = "scenarioFeaturesConfigsDM"; field.Type = TType.Map; field.ID = 251; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.scenarioFeaturesConfigsDM.Count));
  foreach (string key_iter113 in this.scenarioFeaturesConfigsDM.Keys) { oprot.WriteString(key_iter113); this.scenarioFeaturesConfigsDM[key_iter113].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Field 252, the last of the guarded run, is an optional nested struct. When it is skipped, the
  // next bytes on the wire belong to field 254.
  if (eventArenaSpecialWavesDM != null && __isset.eventArenaSpecialWavesDM) {
  field.Name = "eventArenaSpecialWavesDM"; field.Type = TType.Struct; field.ID = 252; oprot.WriteFieldBegin(field);
  this.eventArenaSpecialWavesDM.Write(oprot); oprot.WriteFieldEnd();
  }
  // Fields 254 and 255 are unconditional again and come straight after 252 in the sequence. Both
  // maps must be non-null, or the write stops here with everything before it already sent.
  field.Name = "arenaHowToPlayEventPagesDM"; field.Type = TType.Map; field.ID = 254; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaHowToPlayEventPagesDM.Count));
  foreach (string key_iter114 in this.arenaHowToPlayEventPagesDM.Keys) { oprot.WriteString(key_iter114); this.arenaHowToPlayEventPagesDM[key_iter114].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "arenaHowToPlayFirstTimeHelpPagesDM"; field.Type = TType.Map; field.ID = 255; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaHowToPlayFirstTimeHelpPagesDM.Count));
  foreach (string key_iter115 in this.arenaHowToPlayFirstTimeHelpPagesDM.Keys) { oprot.WriteString(key_iter115); this.arenaHowToPlayFirstTimeHelpPagesDM[key_iter115].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // IDs 256 through 261 form another run in which every field is guarded. Each one still checks
  // both its reference and its __isset flag, exactly like the earlier optional fields.
  if (arenaEventScreensDM != null && __isset.arenaEventScreensDM) {
  field.Name = "arenaEventScreensDM"; field.Type = TType.Map; field.ID = 256; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaEventScreensDM.Count));
  foreach (string key_iter116 in this.arenaEventScreensDM.Keys) { oprot.WriteString(key_iter116); this.arenaEventScreensDM[key_iter116].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (entitiesMovementSpeedModsDM != null && __isset.entitiesMovementSpeedModsDM) {
  field.Name = "entitiesMovementSpeedModsDM"; field.Type = TType.Map; field.ID = 257; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.entitiesMovementSpeedModsDM.Count));
  foreach (string key_iter117 in this.entitiesMovementSpeedModsDM.Keys) { oprot.WriteString(key_iter117); this.entitiesMovementSpeedModsDM[key_iter117].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaRewardSetDM != null && __isset.arenaRewardSetDM) {
  field.Name = "arenaRewardSetDM"; field.Type = TType.Map; field.ID = 258; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaRewardSetDM.Count));
  foreach (string key_iter118 in this.arenaRewardSetDM.Keys) { oprot.WriteString(key_iter118); this.arenaRewardSetDM[key_iter118].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaPointsRewardDM != null && __isset.arenaPointsRewardDM) {
  field.Name = "arenaPointsRewardDM"; field.Type = TType.Map; field.ID = 259; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaPointsRewardDM.Count));
  foreach (string key_iter119 in this.arenaPointsRewardDM.Keys) { oprot.WriteString(key_iter119); this.arenaPointsRewardDM[key_iter119].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  if (arenaDayBracketRewardsDM != null && __isset.arenaDayBracketRewardsDM) {
  field.Name = "arenaDayBracketRewardsDM"; field.Type = TType.Map; field.ID = 260; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaDayBracketRewardsDM.Count));
  foreach (string key_iter120 in this.arenaDayBracketRewardsDM.Keys) { oprot.WriteString(key_iter120); this.arenaDayBracketRewardsDM[key_iter120].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // Field 261 is the last optional field in the method. After it, every field is written
  // unconditionally until the stop marker.
  if (arenaRouletteRewardSetsDM != null && __isset.arenaRouletteRewardSetsDM) {
  field.Name = "arenaRouletteRewardSetsDM"; field.Type = TType.Map; field.ID = 261; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.arenaRouletteRewardSetsDM.Count));
  foreach (string key_iter121 in this.arenaRouletteRewardSetsDM.Keys) { oprot.WriteString(key_iter121); this.arenaRouletteRewardSetsDM[key_iter121].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  }
  // IDs jump from 261 to 1000. Every field from 1000 through 1037 is written unconditionally, and
  // each ID in that range is used exactly once, so all of these members must be non-null. Thrift
  // field IDs are 16-bit in the header, so 1037 is well within range.
  field.Name = "championXPItemsDM"; field.Type = TType.Map; field.ID = 1000; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.championXPItemsDM.Count));
  foreach (string key_iter122 in this.championXPItemsDM.Keys) { oprot.WriteString(key_iter122); this.championXPItemsDM[key_iter122].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "acceleratorsDM"; field.Type = TType.Map; field.ID = 1001; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.acceleratorsDM.Count));
  foreach (string key_iter123 in this.acceleratorsDM.Keys) { oprot.WriteString(key_iter123); this.acceleratorsDM[key_iter123].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "championsDM"; field.Type = TType.Map; field.ID = 1002; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.championsDM.Count));
  foreach (string key_iter124 in this.championsDM.Keys) { oprot.WriteString(key_iter124); this.championsDM[key_iter124].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "championRaritiesDM"; field.Type = TType.Map; field.ID = 1003; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.championRaritiesDM.Count));
  foreach (string key_iter125 in this.championRaritiesDM.Keys) { oprot.WriteString(key_iter125); this.championRaritiesDM[key_iter125].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "perksDM"; field.Type = TType.Map; field.ID = 1004; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.perksDM.Count));
  foreach (string key_iter126 in this.perksDM.Keys) { oprot.WriteString(key_iter126); this.perksDM[key_iter126].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "gachaDM"; field.Type = TType.Map; field.ID = 1005; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.gachaDM.Count));
  foreach (string key_iter127 in this.gachaDM.Keys) { oprot.WriteString(key_iter127); this.gachaDM[key_iter127].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "gachaLotDM"; field.Type = TType.Map; field.ID = 1006; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.gachaLotDM.Count));
  foreach (string key_iter128 in this.gachaLotDM.Keys) { oprot.WriteString(key_iter128); this.gachaLotDM[key_iter128].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "championsXPRequirementsDM"; field.Type = TType.Map; field.ID = 1007; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.championsXPRequirementsDM.Count));
  foreach (string key_iter129 in this.championsXPRequirementsDM.Keys) { oprot.WriteString(key_iter129); this.championsXPRequirementsDM[key_iter129].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "championsLuckIncreaseDM"; field.Type = TType.Map; field.ID = 1008; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.championsLuckIncreaseDM.Count));
  foreach (string key_iter130 in this.championsLuckIncreaseDM.Keys) { oprot.WriteString(key_iter130); this.championsLuckIncreaseDM[key_iter130].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "activePerksAchievementsDM"; field.Type = TType.Map; field.ID = 1009; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.activePerksAchievementsDM.Count));
  foreach (string key_iter131 in this.activePerksAchievementsDM.Keys) { oprot.WriteString(key_iter131); this.activePerksAchievementsDM[key_iter131].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "championPromotesAchievementsDM"; field.Type = TType.Map; field.ID = 1010; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.championPromotesAchievementsDM.Count));
  foreach (string key_iter132 in this.championPromotesAchievementsDM.Keys) { oprot.WriteString(key_iter132); this.championPromotesAchievementsDM[key_iter132].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "promoBannersDM"; field.Type = TType.Map; field.ID = 1011; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.promoBannersDM.Count));
  foreach (string key_iter133 in this.promoBannersDM.Keys) { oprot.WriteString(key_iter133); this.promoBannersDM[key_iter133].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 1012 is int-keyed, declared as I32 and written without a cast. It is the first
  // non-string key type in the 1000-range block.
  field.Name = "missionRevivesDM"; field.Type = TType.Map; field.ID = 1012; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.missionRevivesDM.Count));
  foreach (int key_iter134 in this.missionRevivesDM.Keys) { oprot.WriteI32(key_iter134); this.missionRevivesDM[key_iter134].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "tasksDM"; field.Type = TType.Map; field.ID = 1013; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.tasksDM.Count));
  foreach (string key_iter135 in this.tasksDM.Keys) { oprot.WriteString(key_iter135); this.tasksDM[key_iter135].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "storeDM"; field.Type = TType.Map; field.ID = 1014; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.storeDM.Count));
  foreach (string key_iter136 in this.storeDM.Keys) { oprot.WriteString(key_iter136); this.storeDM[key_iter136].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "dailyStoreDM"; field.Type = TType.Map; field.ID = 1015; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.dailyStoreDM.Count));
  foreach (string key_iter137 in this.dailyStoreDM.Keys) { oprot.WriteString(key_iter137); this.dailyStoreDM[key_iter137].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "taskRewardSetsDM"; field.Type = TType.Map; field.ID = 1016; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.taskRewardSetsDM.Count));
  foreach (string key_iter138 in this.taskRewardSetsDM.Keys) { oprot.WriteString(key_iter138); this.taskRewardSetsDM[key_iter138].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "playerRankRequirementsDM"; field.Type = TType.Map; field.ID = 1017; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.playerRankRequirementsDM.Count));
  foreach (string key_iter139 in this.playerRankRequirementsDM.Keys) { oprot.WriteString(key_iter139); this.playerRankRequirementsDM[key_iter139].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "missionRewardSetsDM"; field.Type = TType.Map; field.ID = 1018; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.missionRewardSetsDM.Count));
  foreach (string key_iter140 in this.missionRewardSetsDM.Keys) { oprot.WriteString(key_iter140); this.missionRewardSetsDM[key_iter140].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "missionsInfoDM"; field.Type = TType.Map; field.ID = 1019; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.missionsInfoDM.Count));
  foreach (string key_iter141 in this.missionsInfoDM.Keys) { oprot.WriteString(key_iter141); this.missionsInfoDM[key_iter141].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "rouletteRewardSetsDM"; field.Type = TType.Map; field.ID = 1020; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.rouletteRewardSetsDM.Count));
  foreach (string key_iter142 in this.rouletteRewardSetsDM.Keys) { oprot.WriteString(key_iter142); this.rouletteRewardSetsDM[key_iter142].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "rouletteLotDM"; field.Type = TType.Map; field.ID = 1021; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.rouletteLotDM.Count));
  foreach (string key_iter143 in this.rouletteLotDM.Keys) { oprot.WriteString(key_iter143); this.rouletteLotDM[key_iter143].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "specificPerkListDM"; field.Type = TType.Map; field.ID = 1022; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.specificPerkListDM.Count));
  foreach (string key_iter144 in this.specificPerkListDM.Keys) { oprot.WriteString(key_iter144); this.specificPerkListDM[key_iter144].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "rankXPItemsDM"; field.Type = TType.Map; field.ID = 1023; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.rankXPItemsDM.Count));
  foreach (string key_iter145 in this.rankXPItemsDM.Keys) { oprot.WriteString(key_iter145); this.rankXPItemsDM[key_iter145].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "missionsXPDM"; field.Type = TType.Map; field.ID = 1024; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.missionsXPDM.Count));
  foreach (string key_iter146 in this.missionsXPDM.Keys) { oprot.WriteString(key_iter146); this.missionsXPDM[key_iter146].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Field 1025 is keyed by the TowerClass enum. Each key is cast to int and written as I32, so a
  // reader has to cast the integer back to TowerClass. An enum key with numeric value 3 goes out
  // as the integer 3.
  field.Name = "towerRankingsDM"; field.Type = TType.Map; field.ID = 1025; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.towerRankingsDM.Count));
  foreach (TowerClass key_iter147 in this.towerRankingsDM.Keys) { oprot.WriteI32((int)key_iter147); this.towerRankingsDM[key_iter147].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "championLevelAchievementsDM"; field.Type = TType.Map; field.ID = 1026; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.championLevelAchievementsDM.Count));
  foreach (string key_iter148 in this.championLevelAchievementsDM.Keys) { oprot.WriteString(key_iter148); this.championLevelAchievementsDM[key_iter148].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "tipLocalizationsDM"; field.Type = TType.Map; field.ID = 1027; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.tipLocalizationsDM.Count));
  foreach (string key_iter149 in this.tipLocalizationsDM.Keys) { oprot.WriteString(key_iter149); this.tipLocalizationsDM[key_iter149].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Fields 1028 and 1029 are both int-keyed maps. They are separate fields with separate counts,
  // so the same key value may appear in both without any conflict on the wire.
  field.Name = "championDamageStatMultipliersDM"; field.Type = TType.Map; field.ID = 1028; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.championDamageStatMultipliersDM.Count));
  foreach (int key_iter150 in this.championDamageStatMultipliersDM.Keys) { oprot.WriteI32(key_iter150); this.championDamageStatMultipliersDM[key_iter150].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "championHPStatMultipliersDM"; field.Type = TType.Map; field.ID = 1029; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.championHPStatMultipliersDM.Count));
  foreach (int key_iter151 in this.championHPStatMultipliersDM.Keys) { oprot.WriteI32(key_iter151); this.championHPStatMultipliersDM[key_iter151].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "gachaBoxDM"; field.Type = TType.Map; field.ID = 1030; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.gachaBoxDM.Count));
  foreach (string key_iter152 in this.gachaBoxDM.Keys) { oprot.WriteString(key_iter152); this.gachaBoxDM[key_iter152].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "boxGachaRewardsDM"; field.Type = TType.Map; field.ID = 1031; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.boxGachaRewardsDM.Count));
  foreach (string key_iter153 in this.boxGachaRewardsDM.Keys) { oprot.WriteString(key_iter153); this.boxGachaRewardsDM[key_iter153].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "raidAchievementsDM"; field.Type = TType.Map; field.ID = 1032; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.raidAchievementsDM.Count));
  foreach (string key_iter154 in this.raidAchievementsDM.Keys) { oprot.WriteString(key_iter154); this.raidAchievementsDM[key_iter154].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "taskLocalizationsDM"; field.Type = TType.Map; field.ID = 1033; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.taskLocalizationsDM.Count));
  foreach (string key_iter155 in this.taskLocalizationsDM.Keys) { oprot.WriteString(key_iter155); this.taskLocalizationsDM[key_iter155].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "stepUpStoreOffersDM"; field.Type = TType.Map; field.ID = 1034; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.stepUpStoreOffersDM.Count));
  foreach (string key_iter156 in this.stepUpStoreOffersDM.Keys) { oprot.WriteString(key_iter156); this.stepUpStoreOffersDM[key_iter156].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "taskAchievementsDM"; field.Type = TType.Map; field.ID = 1035; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.taskAchievementsDM.Count));
  foreach (string key_iter157 in this.taskAchievementsDM.Keys) { oprot.WriteString(key_iter157); this.taskAchievementsDM[key_iter157].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // Fields 1036 and 1037 are the last two maps written, both with int keys. After them, only the
  // closing markers remain.
  field.Name = "creditsFirstContentsDM"; field.Type = TType.Map; field.ID = 1036; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.creditsFirstContentsDM.Count));
  foreach (int key_iter158 in this.creditsFirstContentsDM.Keys) { oprot.WriteI32(key_iter158); this.creditsFirstContentsDM[key_iter158].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  field.Name = "creditsScrollObjectsDM"; field.Type = TType.Map; field.ID = 1037; oprot.WriteFieldBegin(field);
  oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.creditsScrollObjectsDM.Count));
  foreach (int key_iter159 in this.creditsScrollObjectsDM.Keys) { oprot.WriteI32(key_iter159); this.creditsScrollObjectsDM[key_iter159].Write(oprot); }
  oprot.WriteMapEnd();
  oprot.WriteFieldEnd();
  // The stop marker tells a reader that the field list is over. Without it, a reader would keep
  // going and treat the next bytes as another field header. It is written once, after the last
  // field, whether or not any optional fields were emitted, so a model with every optional field
  // unset still ends cleanly.
  oprot.WriteFieldStop();
  // Closes the level opened by WriteStructBegin at the top. When this struct is nested inside an
  // outer message, the outer writer continues right after this call, so nothing may be written
  // between the stop marker and here.
  oprot.WriteStructEnd();
}
#endregion

}

/*
 * Fills a ClientDataModel instance from a Thrift protocol stream, one field at a time, until the
 * stream's stop marker. Read opens the struct and then loops. For each field header, the numeric
 * ID selects a case and the wire type is checked against the type that case expects. A matching
 * value is decoded into its member; anything else goes to TProtocolUtil.Skip. Map fields are
 * rebuilt as new dictionaries whose values decode themselves through their own Read on the same
 * protocol, while single-struct fields get one new nested object, and members the stream never
 * mentions keep whatever they held before the call.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

	public partial class ClientDataModel : TAbstractBase, TBase {
  /// <summary>
  /// Reads one whole struct from iprot and returns only after consuming its stop marker and struct
  /// end, so the caller's next read starts just past this object. Nothing is reset first. A member
  /// gets a new value only when its ID appears with the expected wire type, so reading twice into
  /// one instance can leave members from both streams side by side. Any exception from the protocol
  /// or from a nested Read leaves the method at once. Members assigned before that point keep their
  /// new values, and later fields stay as they were.
  /// </summary>
  public void Read (TProtocol iprot)
  {
    // Opens the struct scope before any field header is read, and must be paired with the
    // ReadStructEnd after the loop. With the compact protocol, this call saves and zeroes the
    // last-seen field ID, because field IDs there are sent as deltas from the previous one.
    // Without this call, the first header of this struct would be decoded against the wrong base.
    iprot.ReadStructBegin();
    // Runs once per field on the wire, in the order the writer sent them rather than in case
    // order. A stream that sends ID 1000 before ID 2 is therefore handled the same way as one in
    // ascending order. The only normal exit is the Stop header. No limit is placed on how many
    // fields are read, and an ID that appears twice is simply decoded twice, the second time
    // replacing the first.
    while (true)
    {
      // Each header carries the field's wire type and numeric ID, and the switch below uses only
      // those two. Member names play no part in decoding, so renaming a member here changes
      // nothing on the wire, while changing a case number does.
      TField field = iprot.ReadFieldBegin();
      // Stop marks the end of this struct's field list. The break comes before ReadFieldEnd
      // because a Stop header opens no field and there is nothing to close. Control goes straight
      // to ReadStructEnd.
      if (field.Type == TType.Stop) { 
        break;
      }
      // Dispatches on the numeric ID alone. The IDs are sparse; for instance, 4, 13 and 15 have no
      // case. Any unlisted ID falls to default and is skipped, so a stream carrying fields unknown
      // to this model still decodes.
      switch (field.ID)
      {
        // Field 1 holds a single nested struct rather than a map. The other single-struct IDs are
        // 97, 98, 100, 213, 214, 217, 240 and 252, and they share this check-then-replace shape.
        case 1:
          // The wire type must be Struct for the nested decode to line up. A field 1 sent with any
          // other type is consumed by Skip, so the stream stays aligned and infoDM keeps whatever
          // it held before.
          if (field.Type == TType.Struct) {
            // A new DataModelInfo replaces the old reference before any of its content is read. If
            // its Read throws, infoDM already points at the partly filled object and the earlier
            // one is no longer referenced from here.
            infoDM = new DataModelInfo();
            // The loop relies on this nested Read consuming exactly one whole struct on the same
            // iprot, from its begin through its own stop marker and end. If it read less or more,
            // the next ReadFieldBegin here would decode from the wrong position, so no extra call
            // follows it.
            infoDM.Read(iprot);
          } else { 
            // Skip reads and discards one value of the given wire type, walking into nested
            // structs and containers. An unexpected type therefore costs only this field: the
            // member is left untouched rather than cleared, and the loop continues with the next
            // header.
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 2 shows the map shape used by most cases below. The steps are: check for Map, read
        // the map header, build a new dictionary, read Count key/value pairs, then close the map.
        // Only the outer wire type is tested here. The key and value are then read as a string and
        // an EnemyDM, so the writer must send them in that form.
        case 2:
          if (field.Type == TType.Map) {
            {
              // The map header gives the key type, value type and entry count, and only Count is
              // used below. For a map of three enemies, Count is 3 and exactly three key/value
              // pairs follow before the map end.
              TMap _map15 = iprot.ReadMapBegin();
              // enemiesDM is replaced by an empty dictionary before any entry is read. Entries
              // from an earlier Read, or from an earlier field 2 in the same stream, are
              // discarded, not merged. If reading fails partway, the member keeps the entries
              // already stored: with Count 5 and a failure while reading the third value, two
              // entries remain.
              enemiesDM = new Dictionary<string, EnemyDM>();
              // A Count of 0 skips the body and leaves an empty, non-null dictionary. A field 2
              // present with zero entries can therefore be told apart from an absent field 2,
              // which leaves the old value in place.
              for( int _i16 = 0; _i16 < _map15.Count; ++_i16)
              {
                // The key and value locals are declared fresh on each pass. Nothing from one entry
                // carries over to the next except the dictionary itself.
                string _key17;
                EnemyDM _val18;
                // Within each entry the key comes first on the wire, then the value. Swapping
                // these two reads would decode the string's bytes as the start of an EnemyDM
                // struct.
                _key17 = iprot.ReadString();
                // Each entry gets its own EnemyDM object. No two keys in this map share a value
                // instance, even if their wire contents are identical.
                _val18 = new EnemyDM();
                _val18.Read(iprot);
                // The indexer overwrites a repeated key instead of throwing. If the stream holds
                // key "x" twice, the later EnemyDM wins and the dictionary ends with one entry
                // fewer than Count. Keys compare with the default ordinal string equality, so "x"
                // and "X" are separate entries.
                enemiesDM[_key17] = _val18;
              }
              // Closes the map scope opened by ReadMapBegin. It must follow the loop and come
              // before ReadFieldEnd, keeping begin and end calls nested in the order the protocol
              // expects.
              iprot.ReadMapEnd();
            }
          } else { 
            // The same mismatch rule as for field 1 applies. A field 2 that arrives as, say, a
            // list is skipped whole, and enemiesDM keeps its previous dictionary.
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 3 decodes exactly like field 2 but into TowerDM values. Only the value type and
        // target member differ, so a change to the map-reading steps has to be repeated in every
        // case for them to stay consistent.
        case 3:
          if (field.Type == TType.Map) {
            {
              TMap _map19 = iprot.ReadMapBegin();
              // A new dictionary is built even if towersDM already holds one. Code that kept a
              // reference to the old towersDM will not see the entries from this read.
              towersDM = new Dictionary<string, TowerDM>();
              for( int _i20 = 0; _i20 < _map19.Count; ++_i20)
              {
                string _key21;
                TowerDM _val22;
                _key21 = iprot.ReadString();
                _val22 = new TowerDM();
                _val22.Read(iprot);
                towersDM[_key21] = _val22;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 4 has no case, so a field 4 on the wire reaches default and is skipped. Field 5 fills
        // skillsDM with SkillDM values keyed by string.
        case 5:
          if (field.Type == TType.Map) {
            {
              TMap _map23 = iprot.ReadMapBegin();
              skillsDM = new Dictionary<string, SkillDM>();
              for( int _i24 = 0; _i24 < _map23.Count; ++_i24)
              {
                string _key25;
                SkillDM _val26;
                _key25 = iprot.ReadString();
                _val26 = new SkillDM();
                _val26.Read(iprot);
                skillsDM[_key25] = _val26;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 6 fills effectsDM. Each EffectDM's Read finishes before the next key is read, so
        // entries are inserted in stream order. Dictionary enumeration order afterwards is not
        // guaranteed to match that order.
        case 6:
          if (field.Type == TType.Map) {
            {
              TMap _map27 = iprot.ReadMapBegin();
              effectsDM = new Dictionary<string, EffectDM>();
              for( int _i28 = 0; _i28 < _map27.Count; ++_i28)
              {
                string _key29;
                EffectDM _val30;
                _key29 = iprot.ReadString();
                _val30 = new EffectDM();
                _val30.Read(iprot);
                effectsDM[_key29] = _val30;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 7 decodes SkillTriggerDM values. A failure in one value's Read aborts the whole
        // Read call, with no per-entry recovery: one malformed trigger stops every later field in
        // the stream from being decoded.
        case 7:
          if (field.Type == TType.Map) {
            {
              TMap _map31 = iprot.ReadMapBegin();
              skillTriggersDM = new Dictionary<string, SkillTriggerDM>();
              for( int _i32 = 0; _i32 < _map31.Count; ++_i32)
              {
                string _key33;
                SkillTriggerDM _val34;
                _key33 = iprot.ReadString();
                _val34 = new SkillTriggerDM();
                _val34.Read(iprot);
                skillTriggersDM[_key33] = _val34;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 8 repeats the steps of field 2. Trace for a two-entry map: ReadMapBegin gives
        // Count 2, the loop runs with _i36 at 0 and then 1, each pass stores one SkillScopeDM,
        // ReadMapEnd closes the map, and ReadFieldEnd then runs at the bottom of the while loop.
        case 8:
          if (field.Type == TType.Map) {
            {
              TMap _map35 = iprot.ReadMapBegin();
              skillScopesDM = new Dictionary<string, SkillScopeDM>();
              for( int _i36 = 0; _i36 < _map35.Count; ++_i36)
              {
                string _key37;
                SkillScopeDM _val38;
                _key37 = iprot.ReadString();
                _val38 = new SkillScopeDM();
                _val38.Read(iprot);
                skillScopesDM[_key37] = _val38;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 9 is stored in ammountsDM, spelled as it stands. The wire knows only ID 9, so the
        // spelling has no effect on decoding, but a rename must keep this case number.
        case 9:
          if (field.Type == TType.Map) {
            {
              TMap _map39 = iprot.ReadMapBegin();
              ammountsDM = new Dictionary<string, AmountDM>();
              for( int _i40 = 0; _i40 < _map39.Count; ++_i40)
              {
                string _key41;
                AmountDM _val42;
                _key41 = iprot.ReadString();
                _val42 = new AmountDM();
                _val42.Read(iprot);
                ammountsDM[_key41] = _val42;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 10 decodes AssetDefDM values. The locals _map43, _i44, _key45 and _val46 are
        // scoped to this block, so they cannot clash with the same pattern in other cases.
        case 10:
          if (field.Type == TType.Map) {
            {
              TMap _map43 = iprot.ReadMapBegin();
              assetDefsDM = new Dictionary<string, AssetDefDM>();
              for( int _i44 = 0; _i44 < _map43.Count; ++_i44)
              {
                string _key45;
                AssetDefDM _val46;
                _key45 = iprot.ReadString();
                _val46 = new AssetDefDM();
                _val46.Read(iprot);
                assetDefsDM[_key45] = _val46;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 11 fills statusesDM with StatusDM values. As in every map case, a repeated field
        // 11 in one stream leaves only the dictionary built from its last occurrence.
        case 11:
          if (field.Type == TType.Map) {
            {
              TMap _map47 = iprot.ReadMapBegin();
              statusesDM = new Dictionary<string, StatusDM>();
              for( int _i48 = 0; _i48 < _map47.Count; ++_i48)
              {
                string _key49;
                StatusDM _val50;
                _key49 = iprot.ReadString();
                _val50 = new StatusDM();
                _val50.Read(iprot);
                statusesDM[_key49] = _val50;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 12 fills collectionsAchievementDM with CollectionsAchievementDM values keyed by
        // string.
        case 12:
          if (field.Type == TType.Map) {
            {
              TMap _map51 = iprot.ReadMapBegin();
              collectionsAchievementDM = new Dictionary<string, CollectionsAchievementDM>();
              for( int _i52 = 0; _i52 < _map51.Count; ++_i52)
              {
                string _key53;
                CollectionsAchievementDM _val54;
                _key53 = iprot.ReadString();
                _val54 = new CollectionsAchievementDM();
                _val54.Read(iprot);
                collectionsAchievementDM[_key53] = _val54;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 13 has no case and is skipped by default. Field 14 fills currenciesDM with CurrencyDM
        // values.
        case 14:
          if (field.Type == TType.Map) {
            {
              TMap _map55 = iprot.ReadMapBegin();
              currenciesDM = new Dictionary<string, CurrencyDM>();
              for( int _i56 = 0; _i56 < _map55.Count; ++_i56)
              {
                string _key57;
                CurrencyDM _val58;
                _key57 = iprot.ReadString();
                _val58 = new CurrencyDM();
                _val58.Read(iprot);
                currenciesDM[_key57] = _val58;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 16 is the first map whose key is not a string. Keys arrive as 32-bit integers and
        // are cast to RelicRarity. ID 15 has no case and is skipped.
        case 16:
          if (field.Type == TType.Map) {
            {
              TMap _map59 = iprot.ReadMapBegin();
              // A Dictionary keyed by the enum uses the enum's integer value for equality. Two
              // wire keys with the same integer collide, and the later value wins.
              relicRaritiesDM = new Dictionary<RelicRarity, RelicRarityDM>();
              for( int _i60 = 0; _i60 < _map59.Count; ++_i60)
              {
                RelicRarity _key61;
                RelicRarityDM _val62;
                // The cast performs no range check. An integer that matches no named RelicRarity
                // member is stored as is, without error, and lookups by a named member will simply
                // not find it.
                _key61 = (RelicRarity)iprot.ReadI32();
                _val62 = new RelicRarityDM();
                _val62.Read(iprot);
                relicRaritiesDM[_key61] = _val62;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 17 fills binaryVersionsDM with BinaryVersionDM values keyed by string.
        case 17:
          if (field.Type == TType.Map) {
            {
              TMap _map63 = iprot.ReadMapBegin();
              binaryVersionsDM = new Dictionary<string, BinaryVersionDM>();
              for( int _i64 = 0; _i64 < _map63.Count; ++_i64)
              {
                string _key65;
                BinaryVersionDM _val66;
                _key65 = iprot.ReadString();
                _val66 = new BinaryVersionDM();
                _val66.Read(iprot);
                binaryVersionsDM[_key65] = _val66;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 18 fills timersDM. Like every map field, it is replaced only when field 18 appears
        // with the Map type; otherwise the previous dictionary stays.
        case 18:
          if (field.Type == TType.Map) {
            {
              TMap _map67 = iprot.ReadMapBegin();
              timersDM = new Dictionary<string, TimerDM>();
              for( int _i68 = 0; _i68 < _map67.Count; ++_i68)
              {
                string _key69;
                TimerDM _val70;
                _key69 = iprot.ReadString();
                _val70 = new TimerDM();
                _val70.Read(iprot);
                timersDM[_key69] = _val70;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 19 fills featuresDM with FeatureDM values keyed by string.
        case 19:
          if (field.Type == TType.Map) {
            {
              TMap _map71 = iprot.ReadMapBegin();
              featuresDM = new Dictionary<string, FeatureDM>();
              for( int _i72 = 0; _i72 < _map71.Count; ++_i72)
              {
                string _key73;
                FeatureDM _val74;
                _key73 = iprot.ReadString();
                _val74 = new FeatureDM();
                _val74.Read(iprot);
                featuresDM[_key73] = _val74;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 20 fills missionsDM. A stream that sends no field 20 leaves missionsDM exactly as
        // it was before Read.
        case 20:
          if (field.Type == TType.Map) {
            {
              TMap _map75 = iprot.ReadMapBegin();
              missionsDM = new Dictionary<string, MissionDM>();
              for( int _i76 = 0; _i76 < _map75.Count; ++_i76)
              {
                string _key77;
                MissionDM _val78;
                _key77 = iprot.ReadString();
                _val78 = new MissionDM();
                _val78.Read(iprot);
                missionsDM[_key77] = _val78;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 21 fills wavesDM with WaveDM values keyed by string.
        case 21:
          if (field.Type == TType.Map) {
            {
              TMap _map79 = iprot.ReadMapBegin();
              wavesDM = new Dictionary<string, WaveDM>();
              for( int _i80 = 0; _i80 < _map79.Count; ++_i80)
              {
                string _key81;
                WaveDM _val82;
                _key81 = iprot.ReadString();
                _val82 = new WaveDM();
                _val82.Read(iprot);
                wavesDM[_key81] = _val82;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 22 fills subWavesDM with SubwaveDM values. Its member name and type name differ in
        // capitalisation, which has no effect on decoding.
        case 22:
          if (field.Type == TType.Map) {
            {
              TMap _map83 = iprot.ReadMapBegin();
              subWavesDM = new Dictionary<string, SubwaveDM>();
              for( int _i84 = 0; _i84 < _map83.Count; ++_i84)
              {
                string _key85;
                SubwaveDM _val86;
                _key85 = iprot.ReadString();
                _val86 = new SubwaveDM();
                _val86.Read(iprot);
                subWavesDM[_key85] = _val86;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 23 fills enemyGroupsDM with EnemyGroupDM values keyed by string.
        case 23:
          if (field.Type == TType.Map) {
            {
              TMap _map87 = iprot.ReadMapBegin();
              enemyGroupsDM = new Dictionary<string, EnemyGroupDM>();
              for( int _i88 = 0; _i88 < _map87.Count; ++_i88)
              {
                string _key89;
                EnemyGroupDM _val90;
                _key89 = iprot.ReadString();
                _val90 = new EnemyGroupDM();
                _val90.Read(iprot);
                enemyGroupsDM[_key89] = _val90;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 24 fills spawnsDM with SpawnEntityDM values keyed by string.
        case 24:
          if (field.Type == TType.Map) {
            {
              TMap _map91 = iprot.ReadMapBegin();
              spawnsDM = new Dictionary<string, SpawnEntityDM>();
              for( int _i92 = 0; _i92 < _map91.Count; ++_i92)
              {
                string _key93;
                SpawnEntityDM _val94;
                _key93 = iprot.ReadString();
                _val94 = new SpawnEntityDM();
                _val94.Read(iprot);
                spawnsDM[_key93] = _val94;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 25 and 26 have no case and are skipped. Field 27 fills worldsDM with WorldDM values.
        case 27:
          if (field.Type == TType.Map) {
            {
              TMap _map95 = iprot.ReadMapBegin();
              worldsDM = new Dictionary<string, WorldDM>();
              for( int _i96 = 0; _i96 < _map95.Count; ++_i96)
              {
                string _key97;
                WorldDM _val98;
                _key97 = iprot.ReadString();
                _val98 = new WorldDM();
                _val98.Read(iprot);
                worldsDM[_key97] = _val98;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 28 is skipped by default. Field 29 decodes WaveDialogDM values into waveDialogsDM.
        case 29:
          if (field.Type == TType.Map) {
            {
              TMap _map99 = iprot.ReadMapBegin();
              waveDialogsDM = new Dictionary<string, WaveDialogDM>();
              for( int _i100 = 0; _i100 < _map99.Count; ++_i100)
              {
                string _key101;
                WaveDialogDM _val102;
                _key101 = iprot.ReadString();
                _val102 = new WaveDialogDM();
                _val102.Read(iprot);
                waveDialogsDM[_key101] = _val102;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 30 through 36 have no case and are skipped. Fields 37, 38 and 39 all decode RelicDM
        // values, but into three separate dictionaries. A key present in two of them yields two
        // distinct RelicDM objects.
        case 37:
          if (field.Type == TType.Map) {
            {
              TMap _map103 = iprot.ReadMapBegin();
              tDamageRelicDM = new Dictionary<string, RelicDM>();
              for( int _i104 = 0; _i104 < _map103.Count; ++_i104)
              {
                string _key105;
                RelicDM _val106;
                _key105 = iprot.ReadString();
                _val106 = new RelicDM();
                _val106.Read(iprot);
                tDamageRelicDM[_key105] = _val106;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 38 fills tASpeedRelicDM. Its decoding is identical to field 37's, so the only
        // safeguard against mixing the two members is the case number.
        case 38:
          if (field.Type == TType.Map) {
            {
              TMap _map107 = iprot.ReadMapBegin();
              tASpeedRelicDM = new Dictionary<string, RelicDM>();
              for( int _i108 = 0; _i108 < _map107.Count; ++_i108)
              {
                string _key109;
                RelicDM _val110;
                _key109 = iprot.ReadString();
                _val110 = new RelicDM();
                _val110.Read(iprot);
                tASpeedRelicDM[_key109] = _val110;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 39 fills tCChanceRelicDM with RelicDM values keyed by string.
        case 39:
          if (field.Type == TType.Map) {
            {
              TMap _map111 = iprot.ReadMapBegin();
              tCChanceRelicDM = new Dictionary<string, RelicDM>();
              for( int _i112 = 0; _i112 < _map111.Count; ++_i112)
              {
                string _key113;
                RelicDM _val114;
                _key113 = iprot.ReadString();
                _val114 = new RelicDM();
                _val114.Read(iprot);
                tCChanceRelicDM[_key113] = _val114;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 40 to 44 have no case. Field 45 is the first of several maps of RewardSetDM; the
        // same value type also fills fields such as 47, 120, 150, 172, 216 and 1016. Each field
        // gets its own dictionary and its own value objects.
        case 45:
          if (field.Type == TType.Map) {
            {
              TMap _map115 = iprot.ReadMapBegin();
              specialRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i116 = 0; _i116 < _map115.Count; ++_i116)
              {
                string _key117;
                RewardSetDM _val118;
                _key117 = iprot.ReadString();
                _val118 = new RewardSetDM();
                _val118.Read(iprot);
                specialRewardsDM[_key117] = _val118;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 46 is skipped. Field 47 fills storeRewardsDM with RewardSetDM values.
        case 47:
          if (field.Type == TType.Map) {
            {
              TMap _map119 = iprot.ReadMapBegin();
              storeRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i120 = 0; _i120 < _map119.Count; ++_i120)
              {
                string _key121;
                RewardSetDM _val122;
                _key121 = iprot.ReadString();
                _val122 = new RewardSetDM();
                _val122.Read(iprot);
                storeRewardsDM[_key121] = _val122;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 48 and 49 are skipped. Field 50 fills interactiveElementsDM with
        // InteractiveElementDM values.
        case 50:
          if (field.Type == TType.Map) {
            {
              TMap _map123 = iprot.ReadMapBegin();
              interactiveElementsDM = new Dictionary<string, InteractiveElementDM>();
              for( int _i124 = 0; _i124 < _map123.Count; ++_i124)
              {
                string _key125;
                InteractiveElementDM _val126;
                _key125 = iprot.ReadString();
                _val126 = new InteractiveElementDM();
                _val126.Read(iprot);
                interactiveElementsDM[_key125] = _val126;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 51 to 54 have no case. Field 55 fills hardCurrencyStoreDM with HardCurrencyOfferDM
        // values keyed by string.
        case 55:
          if (field.Type == TType.Map) {
            {
              TMap _map127 = iprot.ReadMapBegin();
              hardCurrencyStoreDM = new Dictionary<string, HardCurrencyOfferDM>();
              for( int _i128 = 0; _i128 < _map127.Count; ++_i128)
              {
                string _key129;
                HardCurrencyOfferDM _val130;
                _key129 = iprot.ReadString();
                _val130 = new HardCurrencyOfferDM();
                _val130.Read(iprot);
                hardCurrencyStoreDM[_key129] = _val130;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 56 to 78 have no case and are skipped. Field 79 begins a run of LocalizationDM maps:
        // 80 to 92, 94, and later IDs such as 160, 223, 227, 250, 1027 and 1033. They share one
        // value type but not one dictionary, so the same key in two of them is held separately.
        case 79:
          if (field.Type == TType.Map) {
            {
              TMap _map131 = iprot.ReadMapBegin();
              perkItemsLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i132 = 0; _i132 < _map131.Count; ++_i132)
              {
                string _key133;
                LocalizationDM _val134;
                _key133 = iprot.ReadString();
                _val134 = new LocalizationDM();
                _val134.Read(iprot);
                perkItemsLocalizationsDM[_key133] = _val134;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 80 fills localizationsDM. It is a separate member from perkItemsLocalizationsDM,
        // even though both are read the same way.
        case 80:
          if (field.Type == TType.Map) {
            {
              TMap _map135 = iprot.ReadMapBegin();
              localizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i136 = 0; _i136 < _map135.Count; ++_i136)
              {
                string _key137;
                LocalizationDM _val138;
                _key137 = iprot.ReadString();
                _val138 = new LocalizationDM();
                _val138.Read(iprot);
                localizationsDM[_key137] = _val138;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 81 fills heroLocalizationsDM with LocalizationDM values keyed by string.
        case 81:
          if (field.Type == TType.Map) {
            {
              TMap _map139 = iprot.ReadMapBegin();
              heroLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i140 = 0; _i140 < _map139.Count; ++_i140)
              {
                string _key141;
                LocalizationDM _val142;
                _key141 = iprot.ReadString();
                _val142 = new LocalizationDM();
                _val142.Read(iprot);
                heroLocalizationsDM[_key141] = _val142;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 82 fills explorationLocalizationDM. The lack of a plural in the member name has no
        // effect on decoding.
        case 82:
          if (field.Type == TType.Map) {
            {
              TMap _map143 = iprot.ReadMapBegin();
              explorationLocalizationDM = new Dictionary<string, LocalizationDM>();
              for( int _i144 = 0; _i144 < _map143.Count; ++_i144)
              {
                string _key145;
                LocalizationDM _val146;
                _key145 = iprot.ReadString();
                _val146 = new LocalizationDM();
                _val146.Read(iprot);
                explorationLocalizationDM[_key145] = _val146;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 83 fills towerLocalizationDM with LocalizationDM values keyed by string.
        case 83:
          if (field.Type == TType.Map) {
            {
              TMap _map147 = iprot.ReadMapBegin();
              towerLocalizationDM = new Dictionary<string, LocalizationDM>();
              for( int _i148 = 0; _i148 < _map147.Count; ++_i148)
              {
                string _key149;
                LocalizationDM _val150;
                _key149 = iprot.ReadString();
                _val150 = new LocalizationDM();
                _val150.Read(iprot);
                towerLocalizationDM[_key149] = _val150;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 84 fills enemyLocalizationDM with LocalizationDM values keyed by string.
        case 84:
          if (field.Type == TType.Map) {
            {
              TMap _map151 = iprot.ReadMapBegin();
              enemyLocalizationDM = new Dictionary<string, LocalizationDM>();
              for( int _i152 = 0; _i152 < _map151.Count; ++_i152)
              {
                string _key153;
                LocalizationDM _val154;
                _key153 = iprot.ReadString();
                _val154 = new LocalizationDM();
                _val154.Read(iprot);
                enemyLocalizationDM[_key153] = _val154;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 85 fills heroActiveSkillsLocalizationDM, and field 86 just below fills the
        // passive-skills counterpart.
        case 85:
          if (field.Type == TType.Map) {
            {
              TMap _map155 = iprot.ReadMapBegin();
              heroActiveSkillsLocalizationDM = new Dictionary<string, LocalizationDM>();
              for( int _i156 = 0; _i156 < _map155.Count; ++_i156)
              {
                string _key157;
                LocalizationDM _val158;
                _key157 = iprot.ReadString();
                _val158 = new LocalizationDM();
                _val158.Read(iprot);
                heroActiveSkillsLocalizationDM[_key157] = _val158;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 86:
          if (field.Type == TType.Map) {
            {
              TMap _map159 = iprot.ReadMapBegin();
              heroPassiveSkillsLocalizationDM = new Dictionary<string, LocalizationDM>();
              for( int _i160 = 0; _i160 < _map159.Count; ++_i160)
              {
                string _key161;
                LocalizationDM _val162;
                _key161 = iprot.ReadString();
                _val162 = new LocalizationDM();
                _val162.Read(iprot);
                heroPassiveSkillsLocalizationDM[_key161] = _val162;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 87 fills tutorialLocalizationsDM, and field 88 fills postTutorialLocalizationsDM.
        // A key present in both is resolved separately in each.
        case 87:
          if (field.Type == TType.Map) {
            {
              TMap _map163 = iprot.ReadMapBegin();
              tutorialLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i164 = 0; _i164 < _map163.Count; ++_i164)
              {
                string _key165;
                LocalizationDM _val166;
                _key165 = iprot.ReadString();
                _val166 = new LocalizationDM();
                _val166.Read(iprot);
                tutorialLocalizationsDM[_key165] = _val166;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 88:
          if (field.Type == TType.Map) {
            {
              TMap _map167 = iprot.ReadMapBegin();
              postTutorialLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i168 = 0; _i168 < _map167.Count; ++_i168)
              {
                string _key169;
                LocalizationDM _val170;
                _key169 = iprot.ReadString();
                _val170 = new LocalizationDM();
                _val170.Read(iprot);
                postTutorialLocalizationsDM[_key169] = _val170;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 89 fills achievementLocalizationsDM with LocalizationDM values keyed by string.
        case 89:
          if (field.Type == TType.Map) {
            {
              TMap _map171 = iprot.ReadMapBegin();
              achievementLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i172 = 0; _i172 < _map171.Count; ++_i172)
              {
                string _key173;
                LocalizationDM _val174;
                _key173 = iprot.ReadString();
                _val174 = new LocalizationDM();
                _val174.Read(iprot);
                achievementLocalizationsDM[_key173] = _val174;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 90 fills retentionLocalizationsDM with LocalizationDM values keyed by string.
        case 90:
          if (field.Type == TType.Map) {
            {
              TMap _map175 = iprot.ReadMapBegin();
              retentionLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i176 = 0; _i176 < _map175.Count; ++_i176)
              {
                string _key177;
                LocalizationDM _val178;
                _key177 = iprot.ReadString();
                _val178 = new LocalizationDM();
                _val178.Read(iprot);
                retentionLocalizationsDM[_key177] = _val178;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 91 fills storeLocalizationDM with LocalizationDM values keyed by string.
        case 91:
          if (field.Type == TType.Map) {
            {
              TMap _map179 = iprot.ReadMapBegin();
              storeLocalizationDM = new Dictionary<string, LocalizationDM>();
              for( int _i180 = 0; _i180 < _map179.Count; ++_i180)
              {
                string _key181;
                LocalizationDM _val182;
                _key181 = iprot.ReadString();
                _val182 = new LocalizationDM();
                _val182.Read(iprot);
                storeLocalizationDM[_key181] = _val182;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 92 fills relicLocalizationsDM. ID 93, next, has no case and is skipped.
        case 92:
          if (field.Type == TType.Map) {
            {
              TMap _map183 = iprot.ReadMapBegin();
              relicLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i184 = 0; _i184 < _map183.Count; ++_i184)
              {
                string _key185;
                LocalizationDM _val186;
                _key185 = iprot.ReadString();
                _val186 = new LocalizationDM();
                _val186.Read(iprot);
                relicLocalizationsDM[_key185] = _val186;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 94 fills perkLocalizationsDM. It is distinct from field 79's
        // perkItemsLocalizationsDM.
        case 94:
          if (field.Type == TType.Map) {
            {
              TMap _map187 = iprot.ReadMapBegin();
              perkLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i188 = 0; _i188 < _map187.Count; ++_i188)
              {
                string _key189;
                LocalizationDM _val190;
                _key189 = iprot.ReadString();
                _val190 = new LocalizationDM();
                _val190.Read(iprot);
                perkLocalizationsDM[_key189] = _val190;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 95 fills damageTypeSkillsDM with DamageTypeSkillDM values keyed by string.
        case 95:
          if (field.Type == TType.Map) {
            {
              TMap _map191 = iprot.ReadMapBegin();
              damageTypeSkillsDM = new Dictionary<string, DamageTypeSkillDM>();
              for( int _i192 = 0; _i192 < _map191.Count; ++_i192)
              {
                string _key193;
                DamageTypeSkillDM _val194;
                _key193 = iprot.ReadString();
                _val194 = new DamageTypeSkillDM();
                _val194.Read(iprot);
                damageTypeSkillsDM[_key193] = _val194;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 96 fills missionDifficultiesDM with MissionDifficultyDM values keyed by string.
        case 96:
          if (field.Type == TType.Map) {
            {
              TMap _map195 = iprot.ReadMapBegin();
              missionDifficultiesDM = new Dictionary<string, MissionDifficultyDM>();
              for( int _i196 = 0; _i196 < _map195.Count; ++_i196)
              {
                string _key197;
                MissionDifficultyDM _val198;
                _key197 = iprot.ReadString();
                _val198 = new MissionDifficultyDM();
                _val198.Read(iprot);
                missionDifficultiesDM[_key197] = _val198;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 97 is a single struct, not a map. A new EntitiesControlVarsDM replaces the member
        // and decodes itself in place; if the wire type is wrong, the old object stays.
        case 97:
          if (field.Type == TType.Struct) {
            entitiesControlVarsDM = new EntitiesControlVarsDM();
            entitiesControlVarsDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 98 follows the same single-struct rule, replacing generalConfigDM with a freshly
        // read GeneralConfigDM.
        case 98:
          if (field.Type == TType.Struct) {
            generalConfigDM = new GeneralConfigDM();
            generalConfigDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 99 keys by a 32-bit integer read with ReadI32 and stored without any cast. Zero
        // and negative numbers are valid keys, and a repeated number keeps the later
        // AssetBundleDM.
        case 99:
          if (field.Type == TType.Map) {
            {
              TMap _map199 = iprot.ReadMapBegin();
              assetBundlesDM = new Dictionary<int, AssetBundleDM>();
              for( int _i200 = 0; _i200 < _map199.Count; ++_i200)
              {
                int _key201;
                AssetBundleDM _val202;
                _key201 = iprot.ReadI32();
                _val202 = new AssetBundleDM();
                _val202.Read(iprot);
                assetBundlesDM[_key201] = _val202;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 100 replaces missionsControlVarsDM with a newly read MissionsControlVarsDM when
        // the wire type is Struct.
        case 100:
          if (field.Type == TType.Struct) {
            missionsControlVarsDM = new MissionsControlVarsDM();
            missionsControlVarsDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 101 fills debrisCostsDM, and field 102 fills debrisEntitiesDM. Both are
        // string-keyed maps.
        case 101:
          if (field.Type == TType.Map) {
            {
              TMap _map203 = iprot.ReadMapBegin();
              debrisCostsDM = new Dictionary<string, DebrisCostsDM>();
              for( int _i204 = 0; _i204 < _map203.Count; ++_i204)
              {
                string _key205;
                DebrisCostsDM _val206;
                _key205 = iprot.ReadString();
                _val206 = new DebrisCostsDM();
                _val206.Read(iprot);
                debrisCostsDM[_key205] = _val206;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 102:
          if (field.Type == TType.Map) {
            {
              TMap _map207 = iprot.ReadMapBegin();
              debrisEntitiesDM = new Dictionary<string, DebrisEntityDM>();
              for( int _i208 = 0; _i208 < _map207.Count; ++_i208)
              {
                string _key209;
                DebrisEntityDM _val210;
                _key209 = iprot.ReadString();
                _val210 = new DebrisEntityDM();
                _val210.Read(iprot);
                debrisEntitiesDM[_key209] = _val210;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 103 fills promotionsDM with PromotionDM values keyed by string.
        case 103:
          if (field.Type == TType.Map) {
            {
              TMap _map211 = iprot.ReadMapBegin();
              promotionsDM = new Dictionary<string, PromotionDM>();
              for( int _i212 = 0; _i212 < _map211.Count; ++_i212)
              {
                string _key213;
                PromotionDM _val214;
                _key213 = iprot.ReadString();
                _val214 = new PromotionDM();
                _val214.Read(iprot);
                promotionsDM[_key213] = _val214;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 104 and 105 have no case. Field 106 keys by a number sent as a double and narrowed
        // to float before it is used as the key.
        case 106:
          if (field.Type == TType.Map) {
            {
              TMap _map215 = iprot.ReadMapBegin();
              missionLivesPointsMultipliersDM = new Dictionary<float, MissionLivesPointsMultipliersDM>();
              for( int _i216 = 0; _i216 < _map215.Count; ++_i216)
              {
                float _key217;
                MissionLivesPointsMultipliersDM _val218;
                // Narrowing loses precision, so distinct doubles can collide. For example, 0.5 and
                // 0.5000000001 both become 0.5f, and the second entry overwrites the first. A
                // double beyond the float range, such as 1e39, becomes positive infinity. A NaN
                // key is accepted, because float equality treats NaN as equal to itself.
                _key217 = (float)iprot.ReadDouble();
                _val218 = new MissionLivesPointsMultipliersDM();
                _val218.Read(iprot);
                missionLivesPointsMultipliersDM[_key217] = _val218;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 107 fills pointsMultipliersDM with PointsMultiplierDM values keyed by string.
        case 107:
          if (field.Type == TType.Map) {
            {
              TMap _map219 = iprot.ReadMapBegin();
              pointsMultipliersDM = new Dictionary<string, PointsMultiplierDM>();
              for( int _i220 = 0; _i220 < _map219.Count; ++_i220)
              {
                string _key221;
                PointsMultiplierDM _val222;
                _key221 = iprot.ReadString();
                _val222 = new PointsMultiplierDM();
                _val222.Read(iprot);
                pointsMultipliersDM[_key221] = _val222;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 108 to 117 are skipped. Field 118 decodes AchievementCategory values; although the
        // name lacks the DM suffix, each entry is still created and then filled by its own Read.
        case 118:
          if (field.Type == TType.Map) {
            {
              TMap _map223 = iprot.ReadMapBegin();
              achievementCategoryDM = new Dictionary<string, AchievementCategory>();
              for( int _i224 = 0; _i224 < _map223.Count; ++_i224)
              {
                string _key225;
                AchievementCategory _val226;
                _key225 = iprot.ReadString();
                _val226 = new AchievementCategory();
                _val226.Read(iprot);
                achievementCategoryDM[_key225] = _val226;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 119 is skipped. Field 120 fills achievementsRewardsDM with RewardSetDM values.
        case 120:
          if (field.Type == TType.Map) {
            {
              TMap _map227 = iprot.ReadMapBegin();
              achievementsRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i228 = 0; _i228 < _map227.Count; ++_i228)
              {
                string _key229;
                RewardSetDM _val230;
                _key229 = iprot.ReadString();
                _val230 = new RewardSetDM();
                _val230.Read(iprot);
                achievementsRewardsDM[_key229] = _val230;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 121 fills killAchievementsDM. IDs 122 to 124 after it have no case.
        case 121:
          if (field.Type == TType.Map) {
            {
              TMap _map231 = iprot.ReadMapBegin();
              killAchievementsDM = new Dictionary<string, KillAchievementDM>();
              for( int _i232 = 0; _i232 < _map231.Count; ++_i232)
              {
                string _key233;
                KillAchievementDM _val234;
                _key233 = iprot.ReadString();
                _val234 = new KillAchievementDM();
                _val234.Read(iprot);
                killAchievementsDM[_key233] = _val234;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 125 fills missionProgressAchievementsDM with MissionProgressAchievementDM values
        // keyed by string.
        case 125:
          if (field.Type == TType.Map) {
            {
              TMap _map235 = iprot.ReadMapBegin();
              missionProgressAchievementsDM = new Dictionary<string, MissionProgressAchievementDM>();
              for( int _i236 = 0; _i236 < _map235.Count; ++_i236)
              {
                string _key237;
                MissionProgressAchievementDM _val238;
                _key237 = iprot.ReadString();
                _val238 = new MissionProgressAchievementDM();
                _val238.Read(iprot);
                missionProgressAchievementsDM[_key237] = _val238;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 126 fills differentMissionsAchievementsDM with DifferentMissionsAchievementDM
        // values.
        case 126:
          if (field.Type == TType.Map) {
            {
              TMap _map239 = iprot.ReadMapBegin();
              differentMissionsAchievementsDM = new Dictionary<string, DifferentMissionsAchievementDM>();
              for( int _i240 = 0; _i240 < _map239.Count; ++_i240)
              {
                string _key241;
                DifferentMissionsAchievementDM _val242;
                _key241 = iprot.ReadString();
                _val242 = new DifferentMissionsAchievementDM();
                _val242.Read(iprot);
                differentMissionsAchievementsDM[_key241] = _val242;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 127 fills energyAchievementsDM, and field 128 fills loginAchievementsDM. Both are
        // string-keyed maps.
        case 127:
          if (field.Type == TType.Map) {
            {
              TMap _map243 = iprot.ReadMapBegin();
              energyAchievementsDM = new Dictionary<string, EnergyAchievementDM>();
              for( int _i244 = 0; _i244 < _map243.Count; ++_i244)
              {
                string _key245;
                EnergyAchievementDM _val246;
                _key245 = iprot.ReadString();
                _val246 = new EnergyAchievementDM();
                _val246.Read(iprot);
                energyAchievementsDM[_key245] = _val246;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 128:
          if (field.Type == TType.Map) {
            {
              TMap _map247 = iprot.ReadMapBegin();
              loginAchievementsDM = new Dictionary<string, LoginAchievementDM>();
              for( int _i248 = 0; _i248 < _map247.Count; ++_i248)
              {
                string _key249;
                LoginAchievementDM _val250;
                _key249 = iprot.ReadString();
                _val250 = new LoginAchievementDM();
                _val250.Read(iprot);
                loginAchievementsDM[_key249] = _val250;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 129 fills softCurrencyAchievementsDM, and field 130 fills actionsAchievementsDM.
        case 129:
          if (field.Type == TType.Map) {
            {
              TMap _map251 = iprot.ReadMapBegin();
              softCurrencyAchievementsDM = new Dictionary<string, SoftCurrencyAchievementDM>();
              for( int _i252 = 0; _i252 < _map251.Count; ++_i252)
              {
                string _key253;
                SoftCurrencyAchievementDM _val254;
                _key253 = iprot.ReadString();
                _val254 = new SoftCurrencyAchievementDM();
                _val254.Read(iprot);
                softCurrencyAchievementsDM[_key253] = _val254;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 130:
          if (field.Type == TType.Map) {
            {
              TMap _map255 = iprot.ReadMapBegin();
              actionsAchievementsDM = new Dictionary<string, ActionsAchievementDM>();
              for( int _i256 = 0; _i256 < _map255.Count; ++_i256)
              {
                string _key257;
                ActionsAchievementDM _val258;
                _key257 = iprot.ReadString();
                _val258 = new ActionsAchievementDM();
                _val258.Read(iprot);
                actionsAchievementsDM[_key257] = _val258;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 131 is skipped. Field 132 fills towerUpgradeAchievementDM, and field 133 fills
        // towerPlacementAchievementDM.
        case 132:
          if (field.Type == TType.Map) {
            {
              TMap _map259 = iprot.ReadMapBegin();
              towerUpgradeAchievementDM = new Dictionary<string, TowerUpgradeAchievementDM>();
              for( int _i260 = 0; _i260 < _map259.Count; ++_i260)
              {
                string _key261;
                TowerUpgradeAchievementDM _val262;
                _key261 = iprot.ReadString();
                _val262 = new TowerUpgradeAchievementDM();
                _val262.Read(iprot);
                towerUpgradeAchievementDM[_key261] = _val262;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 133:
          if (field.Type == TType.Map) {
            {
              TMap _map263 = iprot.ReadMapBegin();
              towerPlacementAchievementDM = new Dictionary<string, TowerPlacementAchievementDM>();
              for( int _i264 = 0; _i264 < _map263.Count; ++_i264)
              {
                string _key265;
                TowerPlacementAchievementDM _val266;
                _key265 = iprot.ReadString();
                _val266 = new TowerPlacementAchievementDM();
                _val266.Read(iprot);
                towerPlacementAchievementDM[_key265] = _val266;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 134 is skipped. Field 135 fills compositeAchievementsDM with CompositeAchievementDM
        // values keyed by string.
        case 135:
          if (field.Type == TType.Map) {
            {
              TMap _map267 = iprot.ReadMapBegin();
              compositeAchievementsDM = new Dictionary<string, CompositeAchievementDM>();
              for( int _i268 = 0; _i268 < _map267.Count; ++_i268)
              {
                string _key269;
                CompositeAchievementDM _val270;
                _key269 = iprot.ReadString();
                _val270 = new CompositeAchievementDM();
                _val270.Read(iprot);
                compositeAchievementsDM[_key269] = _val270;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 136 fills playerRankAchievementDM. IDs 137 to 146 after it have no case.
        case 136:
          if (field.Type == TType.Map) {
            {
              TMap _map271 = iprot.ReadMapBegin();
              playerRankAchievementDM = new Dictionary<string, PlayerRankAchievementDM>();
              for( int _i272 = 0; _i272 < _map271.Count; ++_i272)
              {
                string _key273;
                PlayerRankAchievementDM _val274;
                _key273 = iprot.ReadString();
                _val274 = new PlayerRankAchievementDM();
                _val274.Read(iprot);
                playerRankAchievementDM[_key273] = _val274;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 147 fills towersUnlockedByMissionDM with TowersUnlockedByMissionDM values keyed by
        // string.
        case 147:
          if (field.Type == TType.Map) {
            {
              TMap _map275 = iprot.ReadMapBegin();
              towersUnlockedByMissionDM = new Dictionary<string, TowersUnlockedByMissionDM>();
              for( int _i276 = 0; _i276 < _map275.Count; ++_i276)
              {
                string _key277;
                TowersUnlockedByMissionDM _val278;
                _key277 = iprot.ReadString();
                _val278 = new TowersUnlockedByMissionDM();
                _val278.Read(iprot);
                towersUnlockedByMissionDM[_key277] = _val278;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 148 is skipped. Field 149 is keyed by integer, read with ReadI32 as in field 99.
        case 149:
          if (field.Type == TType.Map) {
            {
              TMap _map279 = iprot.ReadMapBegin();
              retentionMessageDM = new Dictionary<int, RetentionMessageDM>();
              for( int _i280 = 0; _i280 < _map279.Count; ++_i280)
              {
                int _key281;
                RetentionMessageDM _val282;
                // The integer key is used as is. Keys 3 and 30 are unrelated entries, and the
                // dictionary does not keep them sorted.
                _key281 = iprot.ReadI32();
                _val282 = new RetentionMessageDM();
                _val282.Read(iprot);
                retentionMessageDM[_key281] = _val282;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 150 fills retentionRewardsDM with RewardSetDM values. It is a member separate from
        // field 90's localizations, even though the names are alike.
        case 150:
          if (field.Type == TType.Map) {
            {
              TMap _map283 = iprot.ReadMapBegin();
              retentionRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i284 = 0; _i284 < _map283.Count; ++_i284)
              {
                string _key285;
                RewardSetDM _val286;
                _key285 = iprot.ReadString();
                _val286 = new RewardSetDM();
                _val286.Read(iprot);
                retentionRewardsDM[_key285] = _val286;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 151 to 159 are skipped. Field 160 fills dynamicTutorialLocalizationsDM, and field
        // 161 fills dynamicTutorialsDM.
        case 160:
          if (field.Type == TType.Map) {
            {
              TMap _map287 = iprot.ReadMapBegin();
              dynamicTutorialLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i288 = 0; _i288 < _map287.Count; ++_i288)
              {
                string _key289;
                LocalizationDM _val290;
                _key289 = iprot.ReadString();
                _val290 = new LocalizationDM();
                _val290.Read(iprot);
                dynamicTutorialLocalizationsDM[_key289] = _val290;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 161:
          if (field.Type == TType.Map) {
            {
              TMap _map291 = iprot.ReadMapBegin();
              dynamicTutorialsDM = new Dictionary<string, DynamicTutorialsDM>();
              for( int _i292 = 0; _i292 < _map291.Count; ++_i292)
              {
                string _key293;
                DynamicTutorialsDM _val294;
                _key293 = iprot.ReadString();
                _val294 = new DynamicTutorialsDM();
                _val294.Read(iprot);
                dynamicTutorialsDM[_key293] = _val294;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 162 fills soundAssetsDM, and field 163 fills attackSoundsDM. ID 164 between 163
        // and 165 has no case.
        case 162:
          if (field.Type == TType.Map) {
            {
              TMap _map295 = iprot.ReadMapBegin();
              soundAssetsDM = new Dictionary<string, SoundAssetDM>();
              for( int _i296 = 0; _i296 < _map295.Count; ++_i296)
              {
                string _key297;
                SoundAssetDM _val298;
                _key297 = iprot.ReadString();
                _val298 = new SoundAssetDM();
                _val298.Read(iprot);
                soundAssetsDM[_key297] = _val298;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 163:
          if (field.Type == TType.Map) {
            {
              TMap _map299 = iprot.ReadMapBegin();
              attackSoundsDM = new Dictionary<string, AttackSoundDM>();
              for( int _i300 = 0; _i300 < _map299.Count; ++_i300)
              {
                string _key301;
                AttackSoundDM _val302;
                _key301 = iprot.ReadString();
                _val302 = new AttackSoundDM();
                _val302.Read(iprot);
                attackSoundsDM[_key301] = _val302;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 165 fills generalSoundsDM with GeneralSoundDM values keyed by string.
        case 165:
          if (field.Type == TType.Map) {
            {
              TMap _map303 = iprot.ReadMapBegin();
              generalSoundsDM = new Dictionary<string, GeneralSoundDM>();
              for( int _i304 = 0; _i304 < _map303.Count; ++_i304)
              {
                string _key305;
                GeneralSoundDM _val306;
                _key305 = iprot.ReadString();
                _val306 = new GeneralSoundDM();
                _val306.Read(iprot);
                generalSoundsDM[_key305] = _val306;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 166 to 171 are skipped. Field 172 fills gachaRewardsDM with RewardSetDM values.
        case 172:
          if (field.Type == TType.Map) {
            {
              TMap _map307 = iprot.ReadMapBegin();
              gachaRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i308 = 0; _i308 < _map307.Count; ++_i308)
              {
                string _key309;
                RewardSetDM _val310;
                _key309 = iprot.ReadString();
                _val310 = new RewardSetDM();
                _val310.Read(iprot);
                gachaRewardsDM[_key309] = _val310;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 173 to 199 have no case. Field 200 decodes SWTDEventDM values into eventsDM; field
        // 238 uses the same type for arenaEventsDM, but the two dictionaries are filled
        // independently.
        case 200:
          if (field.Type == TType.Map) {
            {
              TMap _map311 = iprot.ReadMapBegin();
              eventsDM = new Dictionary<string, SWTDEventDM>();
              for( int _i312 = 0; _i312 < _map311.Count; ++_i312)
              {
                string _key313;
                SWTDEventDM _val314;
                _key313 = iprot.ReadString();
                _val314 = new SWTDEventDM();
                _val314.Read(iprot);
                eventsDM[_key313] = _val314;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 201 fills boardsDM, and field 202 fills challengesDM. Both are string-keyed maps.
        case 201:
          if (field.Type == TType.Map) {
            {
              TMap _map315 = iprot.ReadMapBegin();
              boardsDM = new Dictionary<string, BoardDM>();
              for( int _i316 = 0; _i316 < _map315.Count; ++_i316)
              {
                string _key317;
                BoardDM _val318;
                _key317 = iprot.ReadString();
                _val318 = new BoardDM();
                _val318.Read(iprot);
                boardsDM[_key317] = _val318;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 202:
          if (field.Type == TType.Map) {
            {
              TMap _map319 = iprot.ReadMapBegin();
              challengesDM = new Dictionary<string, ChallengeDM>();
              for( int _i320 = 0; _i320 < _map319.Count; ++_i320)
              {
                string _key321;
                ChallengeDM _val322;
                _key321 = iprot.ReadString();
                _val322 = new ChallengeDM();
                _val322.Read(iprot);
                challengesDM[_key321] = _val322;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 203 fills eventScreensDM with AssetScreenDM values. Field 218 uses the same value
        // type for generalAssetsDM.
        case 203:
          if (field.Type == TType.Map) {
            {
              TMap _map323 = iprot.ReadMapBegin();
              eventScreensDM = new Dictionary<string, AssetScreenDM>();
              for( int _i324 = 0; _i324 < _map323.Count; ++_i324)
              {
                string _key325;
                AssetScreenDM _val326;
                _key325 = iprot.ReadString();
                _val326 = new AssetScreenDM();
                _val326.Read(iprot);
                eventScreensDM[_key325] = _val326;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 204 and 205 are skipped. Fields 206 to 211 each fill one map of challenge-type
        // values, every one keyed by string.
        case 206:
          if (field.Type == TType.Map) {
            {
              TMap _map327 = iprot.ReadMapBegin();
              lockedTowerSpotsChallengeTypesDM = new Dictionary<string, LockedTowerSpotsChallengeTypeDM>();
              for( int _i328 = 0; _i328 < _map327.Count; ++_i328)
              {
                string _key329;
                LockedTowerSpotsChallengeTypeDM _val330;
                _key329 = iprot.ReadString();
                _val330 = new LockedTowerSpotsChallengeTypeDM();
                _val330.Read(iprot);
                lockedTowerSpotsChallengeTypesDM[_key329] = _val330;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 207:
          if (field.Type == TType.Map) {
            {
              TMap _map331 = iprot.ReadMapBegin();
              initialScrapsChallengeTypesDM = new Dictionary<string, InitialScrapsChallengeTypeDM>();
              for( int _i332 = 0; _i332 < _map331.Count; ++_i332)
              {
                string _key333;
                InitialScrapsChallengeTypeDM _val334;
                _key333 = iprot.ReadString();
                _val334 = new InitialScrapsChallengeTypeDM();
                _val334.Read(iprot);
                initialScrapsChallengeTypesDM[_key333] = _val334;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 208:
          if (field.Type == TType.Map) {
            {
              TMap _map335 = iprot.ReadMapBegin();
              allowedTowersChallengeTypesDM = new Dictionary<string, AllowedTowersChallengeTypeDM>();
              for( int _i336 = 0; _i336 < _map335.Count; ++_i336)
              {
                string _key337;
                AllowedTowersChallengeTypeDM _val338;
                _key337 = iprot.ReadString();
                _val338 = new AllowedTowersChallengeTypeDM();
                _val338.Read(iprot);
                allowedTowersChallengeTypesDM[_key337] = _val338;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 209:
          if (field.Type == TType.Map) {
            {
              TMap _map339 = iprot.ReadMapBegin();
              defensePointsChallengeTypesDM = new Dictionary<string, DefensePointsChallengeTypeDM>();
              for( int _i340 = 0; _i340 < _map339.Count; ++_i340)
              {
                string _key341;
                DefensePointsChallengeTypeDM _val342;
                _key341 = iprot.ReadString();
                _val342 = new DefensePointsChallengeTypeDM();
                _val342.Read(iprot);
                defensePointsChallengeTypesDM[_key341] = _val342;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 210:
          if (field.Type == TType.Map) {
            {
              TMap _map343 = iprot.ReadMapBegin();
              noHeroesChallengeTypesDM = new Dictionary<string, NoHeroesChallengeTypeDM>();
              for( int _i344 = 0; _i344 < _map343.Count; ++_i344)
              {
                string _key345;
                NoHeroesChallengeTypeDM _val346;
                _key345 = iprot.ReadString();
                _val346 = new NoHeroesChallengeTypeDM();
                _val346.Read(iprot);
                noHeroesChallengeTypesDM[_key345] = _val346;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 211:
          if (field.Type == TType.Map) {
            {
              TMap _map347 = iprot.ReadMapBegin();
              noConsumablesChallengeTypesDM = new Dictionary<string, NoConsumablesChallengeTypeDM>();
              for( int _i348 = 0; _i348 < _map347.Count; ++_i348)
              {
                string _key349;
                NoConsumablesChallengeTypeDM _val350;
                _key349 = iprot.ReadString();
                _val350 = new NoConsumablesChallengeTypeDM();
                _val350.Read(iprot);
                noConsumablesChallengeTypesDM[_key349] = _val350;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 212 fills eventDaysDM with EventDayDM values. Field 239 reads the same type into
        // arenaEventDaysDM.
        case 212:
          if (field.Type == TType.Map) {
            {
              TMap _map351 = iprot.ReadMapBegin();
              eventDaysDM = new Dictionary<string, EventDayDM>();
              for( int _i352 = 0; _i352 < _map351.Count; ++_i352)
              {
                string _key353;
                EventDayDM _val354;
                _key353 = iprot.ReadString();
                _val354 = new EventDayDM();
                _val354.Read(iprot);
                eventDaysDM[_key353] = _val354;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 213 is a single struct: eventSpecialWavesDM is replaced by a new
        // EventSpecialWaveDM, despite the plural name.
        case 213:
          if (field.Type == TType.Struct) {
            eventSpecialWavesDM = new EventSpecialWaveDM();
            eventSpecialWavesDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 214 replaces eventControlVarsDM with a newly read EventControlVarsDM when the type
        // matches.
        case 214:
          if (field.Type == TType.Struct) {
            eventControlVarsDM = new EventControlVarsDM();
            eventControlVarsDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 215 is skipped. Field 216 fills eventRewardSetDM with RewardSetDM values keyed by
        // string.
        case 216:
          if (field.Type == TType.Map) {
            {
              TMap _map355 = iprot.ReadMapBegin();
              eventRewardSetDM = new Dictionary<string, RewardSetDM>();
              for( int _i356 = 0; _i356 < _map355.Count; ++_i356)
              {
                string _key357;
                RewardSetDM _val358;
                _key357 = iprot.ReadString();
                _val358 = new RewardSetDM();
                _val358.Read(iprot);
                eventRewardSetDM[_key357] = _val358;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 217 is a single struct, replacing rewardsGeneralConfigDM.
        case 217:
          if (field.Type == TType.Struct) {
            rewardsGeneralConfigDM = new RewardsGeneralConfigDM();
            rewardsGeneralConfigDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 218 fills generalAssetsDM, and field 219 fills preBuiltEntitiesDM.
        case 218:
          if (field.Type == TType.Map) {
            {
              TMap _map359 = iprot.ReadMapBegin();
              generalAssetsDM = new Dictionary<string, AssetScreenDM>();
              for( int _i360 = 0; _i360 < _map359.Count; ++_i360)
              {
                string _key361;
                AssetScreenDM _val362;
                _key361 = iprot.ReadString();
                _val362 = new AssetScreenDM();
                _val362.Read(iprot);
                generalAssetsDM[_key361] = _val362;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 219:
          if (field.Type == TType.Map) {
            {
              TMap _map363 = iprot.ReadMapBegin();
              preBuiltEntitiesDM = new Dictionary<string, PreBuiltEntityDM>();
              for( int _i364 = 0; _i364 < _map363.Count; ++_i364)
              {
                string _key365;
                PreBuiltEntityDM _val366;
                _key365 = iprot.ReadString();
                _val366 = new PreBuiltEntityDM();
                _val366.Read(iprot);
                preBuiltEntitiesDM[_key365] = _val366;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 220 is skipped. Field 221 fills planetaryStarsAchievementDM with
        // PlanetaryStarsAchievementDM values.
        case 221:
          if (field.Type == TType.Map) {
            {
              TMap _map367 = iprot.ReadMapBegin();
              planetaryStarsAchievementDM = new Dictionary<string, PlanetaryStarsAchievementDM>();
              for( int _i368 = 0; _i368 < _map367.Count; ++_i368)
              {
                string _key369;
                PlanetaryStarsAchievementDM _val370;
                _key369 = iprot.ReadString();
                _val370 = new PlanetaryStarsAchievementDM();
                _val370.Read(iprot);
                planetaryStarsAchievementDM[_key369] = _val370;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 222 fills howToPlayEventPagesDM. Field 254 reads the same HowToPlayEventPageDM
        // type into arenaHowToPlayEventPagesDM.
        case 222:
          if (field.Type == TType.Map) {
            {
              TMap _map371 = iprot.ReadMapBegin();
              howToPlayEventPagesDM = new Dictionary<string, HowToPlayEventPageDM>();
              for( int _i372 = 0; _i372 < _map371.Count; ++_i372)
              {
                string _key373;
                HowToPlayEventPageDM _val374;
                _key373 = iprot.ReadString();
                _val374 = new HowToPlayEventPageDM();
                _val374.Read(iprot);
                howToPlayEventPagesDM[_key373] = _val374;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 223 fills howToPlayLocalizationsDM with LocalizationDM values keyed by string.
        case 223:
          if (field.Type == TType.Map) {
            {
              TMap _map375 = iprot.ReadMapBegin();
              howToPlayLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i376 = 0; _i376 < _map375.Count; ++_i376)
              {
                string _key377;
                LocalizationDM _val378;
                _key377 = iprot.ReadString();
                _val378 = new LocalizationDM();
                _val378.Read(iprot);
                howToPlayLocalizationsDM[_key377] = _val378;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 224 fills eventPointsRewardDM. Field 259 reads the same EventPointsRewardDM type
        // into arenaPointsRewardDM.
        case 224:
          if (field.Type == TType.Map) {
            {
              TMap _map379 = iprot.ReadMapBegin();
              eventPointsRewardDM = new Dictionary<string, EventPointsRewardDM>();
              for( int _i380 = 0; _i380 < _map379.Count; ++_i380)
              {
                string _key381;
                EventPointsRewardDM _val382;
                _key381 = iprot.ReadString();
                _val382 = new EventPointsRewardDM();
                _val382.Read(iprot);
                eventPointsRewardDM[_key381] = _val382;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 225 fills eventDayBracketRewardsDM. Field 260 reads the same type into
        // arenaDayBracketRewardsDM.
        case 225:
          if (field.Type == TType.Map) {
            {
              TMap _map383 = iprot.ReadMapBegin();
              eventDayBracketRewardsDM = new Dictionary<string, EventDayBracketRewardsDM>();
              for( int _i384 = 0; _i384 < _map383.Count; ++_i384)
              {
                string _key385;
                EventDayBracketRewardsDM _val386;
                _key385 = iprot.ReadString();
                _val386 = new EventDayBracketRewardsDM();
                _val386.Read(iprot);
                eventDayBracketRewardsDM[_key385] = _val386;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 226 fills howToPlayFirstTimeHelpPagesDM. Field 255 reads the same type for the
        // arena counterpart.
        case 226:
          if (field.Type == TType.Map) {
            {
              TMap _map387 = iprot.ReadMapBegin();
              howToPlayFirstTimeHelpPagesDM = new Dictionary<string, HowToPlayFirstTimeHelpPageDM>();
              for( int _i388 = 0; _i388 < _map387.Count; ++_i388)
              {
                string _key389;
                HowToPlayFirstTimeHelpPageDM _val390;
                _key389 = iprot.ReadString();
                _val390 = new HowToPlayFirstTimeHelpPageDM();
                _val390.Read(iprot);
                howToPlayFirstTimeHelpPagesDM[_key389] = _val390;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 227 fills eventUILocalizationsDM, and field 228 fills eventRouletteRewardSetsDM.
        case 227:
          if (field.Type == TType.Map) {
            {
              TMap _map391 = iprot.ReadMapBegin();
              eventUILocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i392 = 0; _i392 < _map391.Count; ++_i392)
              {
                string _key393;
                LocalizationDM _val394;
                _key393 = iprot.ReadString();
                _val394 = new LocalizationDM();
                _val394.Read(iprot);
                eventUILocalizationsDM[_key393] = _val394;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 228:
          if (field.Type == TType.Map) {
            {
              TMap _map395 = iprot.ReadMapBegin();
              eventRouletteRewardSetsDM = new Dictionary<string, RewardSetDM>();
              for( int _i396 = 0; _i396 < _map395.Count; ++_i396)
              {
                string _key397;
                RewardSetDM _val398;
                _key397 = iprot.ReadString();
                _val398 = new RewardSetDM();
                _val398.Read(iprot);
                eventRouletteRewardSetsDM[_key397] = _val398;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 229 keys by a 32-bit integer, read with ReadI32 and stored directly as an int key.
        case 229:
          if (field.Type == TType.Map) {
            {
              TMap _map399 = iprot.ReadMapBegin();
              eventPointsDifficultyMultipliersDM = new Dictionary<int, EventPointsDifficultyMultiplierDM>();
              for( int _i400 = 0; _i400 < _map399.Count; ++_i400)
              {
                int _key401;
                EventPointsDifficultyMultiplierDM _val402;
                _key401 = iprot.ReadI32();
                _val402 = new EventPointsDifficultyMultiplierDM();
                _val402.Read(iprot);
                eventPointsDifficultyMultipliersDM[_key401] = _val402;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 230 keys by the Bracket enum, cast from a 32-bit integer.
        case 230:
          if (field.Type == TType.Map) {
            {
              TMap _map403 = iprot.ReadMapBegin();
              bracketPromotionsDM = new Dictionary<Bracket, BracketPromotionDM>();
              for( int _i404 = 0; _i404 < _map403.Count; ++_i404)
              {
                Bracket _key405;
                BracketPromotionDM _val406;
                // As with RelicRarity, the cast does no range check. An integer that matches no
                // named Bracket member becomes a key that no named member will ever look up.
                _key405 = (Bracket)iprot.ReadI32();
                _val406 = new BracketPromotionDM();
                _val406.Read(iprot);
                bracketPromotionsDM[_key405] = _val406;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 231 also keys by Bracket, into eventGroupMakingDM. The two Bracket-keyed maps are
        // independent, so a bracket present in one need not be present in the other.
        case 231:
          if (field.Type == TType.Map) {
            {
              TMap _map407 = iprot.ReadMapBegin();
              eventGroupMakingDM = new Dictionary<Bracket, EventGroupMakingDM>();
              for( int _i408 = 0; _i408 < _map407.Count; ++_i408)
              {
                Bracket _key409;
                EventGroupMakingDM _val410;
                _key409 = (Bracket)iprot.ReadI32();
                _val410 = new EventGroupMakingDM();
                _val410.Read(iprot);
                eventGroupMakingDM[_key409] = _val410;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 232 fills arenasDM with ArenaDM values keyed by string.
        case 232:
          if (field.Type == TType.Map) {
            {
              TMap _map411 = iprot.ReadMapBegin();
              arenasDM = new Dictionary<string, ArenaDM>();
              for( int _i412 = 0; _i412 < _map411.Count; ++_i412)
              {
                string _key413;
                ArenaDM _val414;
                _key413 = iprot.ReadString();
                _val414 = new ArenaDM();
                _val414.Read(iprot);
                arenasDM[_key413] = _val414;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 233 keys eliteEPMultiplierDM by a 32-bit integer from ReadI32.
        case 233:
          if (field.Type == TType.Map) {
            {
              TMap _map415 = iprot.ReadMapBegin();
              eliteEPMultiplierDM = new Dictionary<int, EliteEPMultiplierDM>();
              for( int _i416 = 0; _i416 < _map415.Count; ++_i416)
              {
                int _key417;
                EliteEPMultiplierDM _val418;
                _key417 = iprot.ReadI32();
                _val418 = new EliteEPMultiplierDM();
                _val418.Read(iprot);
                eliteEPMultiplierDM[_key417] = _val418;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 234 to 237 have no case. Field 238 fills arenaEventsDM with the same SWTDEventDM
        // type used by field 200.
        case 238:
          if (field.Type == TType.Map) {
            {
              TMap _map419 = iprot.ReadMapBegin();
              arenaEventsDM = new Dictionary<string, SWTDEventDM>();
              for( int _i420 = 0; _i420 < _map419.Count; ++_i420)
              {
                string _key421;
                SWTDEventDM _val422;
                _key421 = iprot.ReadString();
                _val422 = new SWTDEventDM();
                _val422.Read(iprot);
                arenaEventsDM[_key421] = _val422;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 239 fills arenaEventDaysDM with EventDayDM values keyed by string.
        case 239:
          if (field.Type == TType.Map) {
            {
              TMap _map423 = iprot.ReadMapBegin();
              arenaEventDaysDM = new Dictionary<string, EventDayDM>();
              for( int _i424 = 0; _i424 < _map423.Count; ++_i424)
              {
                string _key425;
                EventDayDM _val426;
                _key425 = iprot.ReadString();
                _val426 = new EventDayDM();
                _val426.Read(iprot);
                arenaEventDaysDM[_key425] = _val426;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 240 is a single struct, replacing arenaControlVarsDM with a newly read
        // ArenaControlVarsDM.
        case 240:
          if (field.Type == TType.Struct) {
            arenaControlVarsDM = new ArenaControlVarsDM();
            arenaControlVarsDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 241 fills towerSetupsDM. Fields 242 to 251 that follow are all string-keyed maps
        // of arena-related value types.
        case 241:
          if (field.Type == TType.Map) {
            {
              TMap _map427 = iprot.ReadMapBegin();
              towerSetupsDM = new Dictionary<string, TowerSetupDM>();
              for( int _i428 = 0; _i428 < _map427.Count; ++_i428)
              {
                string _key429;
                TowerSetupDM _val430;
                _key429 = iprot.ReadString();
                _val430 = new TowerSetupDM();
                _val430.Read(iprot);
                towerSetupsDM[_key429] = _val430;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 242:
          if (field.Type == TType.Map) {
            {
              TMap _map431 = iprot.ReadMapBegin();
              arenaEnemyEventPointsDM = new Dictionary<string, ArenaEnemyEventPointsDM>();
              for( int _i432 = 0; _i432 < _map431.Count; ++_i432)
              {
                string _key433;
                ArenaEnemyEventPointsDM _val434;
                _key433 = iprot.ReadString();
                _val434 = new ArenaEnemyEventPointsDM();
                _val434.Read(iprot);
                arenaEnemyEventPointsDM[_key433] = _val434;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 243:
          if (field.Type == TType.Map) {
            {
              TMap _map435 = iprot.ReadMapBegin();
              eventPointsBoostDM = new Dictionary<string, EventPointsBoostDM>();
              for( int _i436 = 0; _i436 < _map435.Count; ++_i436)
              {
                string _key437;
                EventPointsBoostDM _val438;
                _key437 = iprot.ReadString();
                _val438 = new EventPointsBoostDM();
                _val438.Read(iprot);
                eventPointsBoostDM[_key437] = _val438;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 244:
          if (field.Type == TType.Map) {
            {
              TMap _map439 = iprot.ReadMapBegin();
              arenaTop100RewardsDM = new Dictionary<string, ArenaTop100RewardDM>();
              for( int _i440 = 0; _i440 < _map439.Count; ++_i440)
              {
                string _key441;
                ArenaTop100RewardDM _val442;
                _key441 = iprot.ReadString();
                _val442 = new ArenaTop100RewardDM();
                _val442.Read(iprot);
                arenaTop100RewardsDM[_key441] = _val442;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 245:
          if (field.Type == TType.Map) {
            {
              TMap _map443 = iprot.ReadMapBegin();
              arenaWaveConfigsDM = new Dictionary<string, ArenaWaveDM>();
              for( int _i444 = 0; _i444 < _map443.Count; ++_i444)
              {
                string _key445;
                ArenaWaveDM _val446;
                _key445 = iprot.ReadString();
                _val446 = new ArenaWaveDM();
                _val446.Read(iprot);
                arenaWaveConfigsDM[_key445] = _val446;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 246 fills arenaEnemyGroupsDM, and field 247 fills arenaEnemyGroupModifiersDM.
        // These are separate dictionaries with separate value types.
        case 246:
          if (field.Type == TType.Map) {
            {
              TMap _map447 = iprot.ReadMapBegin();
              arenaEnemyGroupsDM = new Dictionary<string, ArenaEnemyGroupDM>();
              for( int _i448 = 0; _i448 < _map447.Count; ++_i448)
              {
                string _key449;
                ArenaEnemyGroupDM _val450;
                _key449 = iprot.ReadString();
                _val450 = new ArenaEnemyGroupDM();
                _val450.Read(iprot);
                arenaEnemyGroupsDM[_key449] = _val450;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 247:
          if (field.Type == TType.Map) {
            {
              TMap _map451 = iprot.ReadMapBegin();
              arenaEnemyGroupModifiersDM = new Dictionary<string, ArenaEnemyGroupModifierDM>();
              for( int _i452 = 0; _i452 < _map451.Count; ++_i452)
              {
                string _key453;
                ArenaEnemyGroupModifierDM _val454;
                _key453 = iprot.ReadString();
                _val454 = new ArenaEnemyGroupModifierDM();
                _val454.Read(iprot);
                arenaEnemyGroupModifiersDM[_key453] = _val454;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 248:
          if (field.Type == TType.Map) {
            {
              TMap _map455 = iprot.ReadMapBegin();
              arenaEnemyFrenzyPointsDM = new Dictionary<string, ArenaEnemyFrenzyPointsDM>();
              for( int _i456 = 0; _i456 < _map455.Count; ++_i456)
              {
                string _key457;
                ArenaEnemyFrenzyPointsDM _val458;
                _key457 = iprot.ReadString();
                _val458 = new ArenaEnemyFrenzyPointsDM();
                _val458.Read(iprot);
                arenaEnemyFrenzyPointsDM[_key457] = _val458;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 249:
          if (field.Type == TType.Map) {
            {
              TMap _map459 = iprot.ReadMapBegin();
              arenaPowerUpsDM = new Dictionary<string, ArenaPowerUpDM>();
              for( int _i460 = 0; _i460 < _map459.Count; ++_i460)
              {
                string _key461;
                ArenaPowerUpDM _val462;
                _key461 = iprot.ReadString();
                _val462 = new ArenaPowerUpDM();
                _val462.Read(iprot);
                arenaPowerUpsDM[_key461] = _val462;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 250 fills arenaLocalizationsDM with LocalizationDM values keyed by string.
        case 250:
          if (field.Type == TType.Map) {
            {
              TMap _map463 = iprot.ReadMapBegin();
              arenaLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i464 = 0; _i464 < _map463.Count; ++_i464)
              {
                string _key465;
                LocalizationDM _val466;
                _key465 = iprot.ReadString();
                _val466 = new LocalizationDM();
                _val466.Read(iprot);
                arenaLocalizationsDM[_key465] = _val466;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 251 fills scenarioFeaturesConfigsDM with ScenarioFeaturesConfigDM values keyed by
        // string.
        case 251:
          if (field.Type == TType.Map) {
            {
              TMap _map467 = iprot.ReadMapBegin();
              scenarioFeaturesConfigsDM = new Dictionary<string, ScenarioFeaturesConfigDM>();
              for( int _i468 = 0; _i468 < _map467.Count; ++_i468)
              {
                string _key469;
                ScenarioFeaturesConfigDM _val470;
                _key469 = iprot.ReadString();
                _val470 = new ScenarioFeaturesConfigDM();
                _val470.Read(iprot);
                scenarioFeaturesConfigsDM[_key469] = _val470;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 252 is a single struct: eventArenaSpecialWavesDM is replaced by a new
        // ArenaEventSpecialWaveDM.
        case 252:
          if (field.Type == TType.Struct) {
            eventArenaSpecialWavesDM = new ArenaEventSpecialWaveDM();
            eventArenaSpecialWavesDM.Read(iprot);
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // ID 253 is skipped. Field 254 fills arenaHowToPlayEventPagesDM with HowToPlayEventPageDM
        // values.
        case 254:
          if (field.Type == TType.Map) {
            {
              TMap _map471 = iprot.ReadMapBegin();
              arenaHowToPlayEventPagesDM = new Dictionary<string, HowToPlayEventPageDM>();
              for( int _i472 = 0; _i472 < _map471.Count; ++_i472)
              {
                string _key473;
                HowToPlayEventPageDM _val474;
                _key473 = iprot.ReadString();
                _val474 = new HowToPlayEventPageDM();
                _val474.Read(iprot);
                arenaHowToPlayEventPagesDM[_key473] = _val474;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 255:
          if (field.Type == TType.Map) {
            {
              TMap _map475 = iprot.ReadMapBegin();
              arenaHowToPlayFirstTimeHelpPagesDM = new Dictionary<string, HowToPlayFirstTimeHelpPageDM>();
              for( int _i476 = 0; _i476 < _map475.Count; ++_i476)
              {
                string _key477;
                HowToPlayFirstTimeHelpPageDM _val478;
                _key477 = iprot.ReadString();
                _val478 = new HowToPlayFirstTimeHelpPageDM();
                _val478.Read(iprot);
                arenaHowToPlayFirstTimeHelpPagesDM[_key477] = _val478;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 256 decodes AssetScreen2DM values, a different type from the AssetScreenDM read by
        // fields 203 and 218.
        case 256:
          if (field.Type == TType.Map) {
            {
              TMap _map479 = iprot.ReadMapBegin();
              arenaEventScreensDM = new Dictionary<string, AssetScreen2DM>();
              for( int _i480 = 0; _i480 < _map479.Count; ++_i480)
              {
                string _key481;
                AssetScreen2DM _val482;
                _key481 = iprot.ReadString();
                _val482 = new AssetScreen2DM();
                _val482.Read(iprot);
                arenaEventScreensDM[_key481] = _val482;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 257 fills entitiesMovementSpeedModsDM with ArenaEntitiesMovementSpeedModDM values
        // keyed by string.
        case 257:
          if (field.Type == TType.Map) {
            {
              TMap _map483 = iprot.ReadMapBegin();
              entitiesMovementSpeedModsDM = new Dictionary<string, ArenaEntitiesMovementSpeedModDM>();
              for( int _i484 = 0; _i484 < _map483.Count; ++_i484)
              {
                string _key485;
                ArenaEntitiesMovementSpeedModDM _val486;
                _key485 = iprot.ReadString();
                _val486 = new ArenaEntitiesMovementSpeedModDM();
                _val486.Read(iprot);
                entitiesMovementSpeedModsDM[_key485] = _val486;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Fields 258 to 261 fill the arena reward, points, day-bracket and roulette maps, reusing
        // value types from the event fields 216, 224, 225 and 228.
        case 258:
          if (field.Type == TType.Map) {
            {
              TMap _map487 = iprot.ReadMapBegin();
              arenaRewardSetDM = new Dictionary<string, RewardSetDM>();
              for( int _i488 = 0; _i488 < _map487.Count; ++_i488)
              {
                string _key489;
                RewardSetDM _val490;
                _key489 = iprot.ReadString();
                _val490 = new RewardSetDM();
                _val490.Read(iprot);
                arenaRewardSetDM[_key489] = _val490;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 259:
          if (field.Type == TType.Map) {
            {
              TMap _map491 = iprot.ReadMapBegin();
              arenaPointsRewardDM = new Dictionary<string, EventPointsRewardDM>();
              for( int _i492 = 0; _i492 < _map491.Count; ++_i492)
              {
                string _key493;
                EventPointsRewardDM _val494;
                _key493 = iprot.ReadString();
                _val494 = new EventPointsRewardDM();
                _val494.Read(iprot);
                arenaPointsRewardDM[_key493] = _val494;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 260:
          if (field.Type == TType.Map) {
            {
              TMap _map495 = iprot.ReadMapBegin();
              arenaDayBracketRewardsDM = new Dictionary<string, EventDayBracketRewardsDM>();
              for( int _i496 = 0; _i496 < _map495.Count; ++_i496)
              {
                string _key497;
                EventDayBracketRewardsDM _val498;
                _key497 = iprot.ReadString();
                _val498 = new EventDayBracketRewardsDM();
                _val498.Read(iprot);
                arenaDayBracketRewardsDM[_key497] = _val498;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 261:
          if (field.Type == TType.Map) {
            {
              TMap _map499 = iprot.ReadMapBegin();
              arenaRouletteRewardSetsDM = new Dictionary<string, RewardSetDM>();
              for( int _i500 = 0; _i500 < _map499.Count; ++_i500)
              {
                string _key501;
                RewardSetDM _val502;
                _key501 = iprot.ReadString();
                _val502 = new RewardSetDM();
                _val502.Read(iprot);
                arenaRouletteRewardSetsDM[_key501] = _val502;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // IDs 262 to 999 have no case. Numbering resumes at 1000 with championXPItemsDM, and cases
        // 1000 through 1037 follow without gaps.
        case 1000:
          if (field.Type == TType.Map) {
            {
              TMap _map503 = iprot.ReadMapBegin();
              championXPItemsDM = new Dictionary<string, ChampionXPItemDM>();
              for( int _i504 = 0; _i504 < _map503.Count; ++_i504)
              {
                string _key505;
                ChampionXPItemDM _val506;
                _key505 = iprot.ReadString();
                _val506 = new ChampionXPItemDM();
                _val506.Read(iprot);
                championXPItemsDM[_key505] = _val506;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1001 fills acceleratorsDM, and field 1002 fills championsDM. Both are string-keyed
        // maps.
        case 1001:
          if (field.Type == TType.Map) {
            {
              TMap _map507 = iprot.ReadMapBegin();
              acceleratorsDM = new Dictionary<string, AcceleratorDM>();
              for( int _i508 = 0; _i508 < _map507.Count; ++_i508)
              {
                string _key509;
                AcceleratorDM _val510;
                _key509 = iprot.ReadString();
                _val510 = new AcceleratorDM();
                _val510.Read(iprot);
                acceleratorsDM[_key509] = _val510;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1002:
          if (field.Type == TType.Map) {
            {
              TMap _map511 = iprot.ReadMapBegin();
              championsDM = new Dictionary<string, ChampionDM>();
              for( int _i512 = 0; _i512 < _map511.Count; ++_i512)
              {
                string _key513;
                ChampionDM _val514;
                _key513 = iprot.ReadString();
                _val514 = new ChampionDM();
                _val514.Read(iprot);
                championsDM[_key513] = _val514;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1003 keys championRaritiesDM by string, unlike field 16, which keys its rarity map
        // by the RelicRarity enum.
        case 1003:
          if (field.Type == TType.Map) {
            {
              TMap _map515 = iprot.ReadMapBegin();
              championRaritiesDM = new Dictionary<string, ChampionRarityDM>();
              for( int _i516 = 0; _i516 < _map515.Count; ++_i516)
              {
                string _key517;
                ChampionRarityDM _val518;
                _key517 = iprot.ReadString();
                _val518 = new ChampionRarityDM();
                _val518.Read(iprot);
                championRaritiesDM[_key517] = _val518;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1004 fills perksDM, and field 1005 fills gachaDM.
        case 1004:
          if (field.Type == TType.Map) {
            {
              TMap _map519 = iprot.ReadMapBegin();
              perksDM = new Dictionary<string, PerkDM>();
              for( int _i520 = 0; _i520 < _map519.Count; ++_i520)
              {
                string _key521;
                PerkDM _val522;
                _key521 = iprot.ReadString();
                _val522 = new PerkDM();
                _val522.Read(iprot);
                perksDM[_key521] = _val522;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1005:
          if (field.Type == TType.Map) {
            {
              TMap _map523 = iprot.ReadMapBegin();
              gachaDM = new Dictionary<string, GachaDM>();
              for( int _i524 = 0; _i524 < _map523.Count; ++_i524)
              {
                string _key525;
                GachaDM _val526;
                _key525 = iprot.ReadString();
                _val526 = new GachaDM();
                _val526.Read(iprot);
                gachaDM[_key525] = _val526;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1006 fills gachaLotDM with ClientGachaLotDM values. Field 1021 reads the same type
        // into rouletteLotDM.
        case 1006:
          if (field.Type == TType.Map) {
            {
              TMap _map527 = iprot.ReadMapBegin();
              gachaLotDM = new Dictionary<string, ClientGachaLotDM>();
              for( int _i528 = 0; _i528 < _map527.Count; ++_i528)
              {
                string _key529;
                ClientGachaLotDM _val530;
                _key529 = iprot.ReadString();
                _val530 = new ClientGachaLotDM();
                _val530.Read(iprot);
                gachaLotDM[_key529] = _val530;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1007 fills championsXPRequirementsDM, and field 1008 fills
        // championsLuckIncreaseDM.
        case 1007:
          if (field.Type == TType.Map) {
            {
              TMap _map531 = iprot.ReadMapBegin();
              championsXPRequirementsDM = new Dictionary<string, ChampionXPRequirementDM>();
              for( int _i532 = 0; _i532 < _map531.Count; ++_i532)
              {
                string _key533;
                ChampionXPRequirementDM _val534;
                _key533 = iprot.ReadString();
                _val534 = new ChampionXPRequirementDM();
                _val534.Read(iprot);
                championsXPRequirementsDM[_key533] = _val534;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1008:
          if (field.Type == TType.Map) {
            {
              TMap _map535 = iprot.ReadMapBegin();
              championsLuckIncreaseDM = new Dictionary<string, ChampionLuckIncreaseDM>();
              for( int _i536 = 0; _i536 < _map535.Count; ++_i536)
              {
                string _key537;
                ChampionLuckIncreaseDM _val538;
                _key537 = iprot.ReadString();
                _val538 = new ChampionLuckIncreaseDM();
                _val538.Read(iprot);
                championsLuckIncreaseDM[_key537] = _val538;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1009 fills activePerksAchievementsDM, and field 1010 fills
        // championPromotesAchievementsDM.
        case 1009:
          if (field.Type == TType.Map) {
            {
              TMap _map539 = iprot.ReadMapBegin();
              activePerksAchievementsDM = new Dictionary<string, ActivePerksAchievementDM>();
              for( int _i540 = 0; _i540 < _map539.Count; ++_i540)
              {
                string _key541;
                ActivePerksAchievementDM _val542;
                _key541 = iprot.ReadString();
                _val542 = new ActivePerksAchievementDM();
                _val542.Read(iprot);
                activePerksAchievementsDM[_key541] = _val542;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1010:
          if (field.Type == TType.Map) {
            {
              TMap _map543 = iprot.ReadMapBegin();
              championPromotesAchievementsDM = new Dictionary<string, ChampionPromotesAchievementDM>();
              for( int _i544 = 0; _i544 < _map543.Count; ++_i544)
              {
                string _key545;
                ChampionPromotesAchievementDM _val546;
                _key545 = iprot.ReadString();
                _val546 = new ChampionPromotesAchievementDM();
                _val546.Read(iprot);
                championPromotesAchievementsDM[_key545] = _val546;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1011 fills promoBannersDM with PromoBannerDM values keyed by string.
        case 1011:
          if (field.Type == TType.Map) {
            {
              TMap _map547 = iprot.ReadMapBegin();
              promoBannersDM = new Dictionary<string, PromoBannerDM>();
              for( int _i548 = 0; _i548 < _map547.Count; ++_i548)
              {
                string _key549;
                PromoBannerDM _val550;
                _key549 = iprot.ReadString();
                _val550 = new PromoBannerDM();
                _val550.Read(iprot);
                promoBannersDM[_key549] = _val550;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1012 keys missionRevivesDM by a 32-bit integer read with ReadI32.
        case 1012:
          if (field.Type == TType.Map) {
            {
              TMap _map551 = iprot.ReadMapBegin();
              missionRevivesDM = new Dictionary<int, MissionReviveDM>();
              for( int _i552 = 0; _i552 < _map551.Count; ++_i552)
              {
                int _key553;
                MissionReviveDM _val554;
                _key553 = iprot.ReadI32();
                _val554 = new MissionReviveDM();
                _val554.Read(iprot);
                missionRevivesDM[_key553] = _val554;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1013 fills tasksDM. Fields 1014 and 1015 fill storeDM and dailyStoreDM with
        // different offer types.
        case 1013:
          if (field.Type == TType.Map) {
            {
              TMap _map555 = iprot.ReadMapBegin();
              tasksDM = new Dictionary<string, TaskDM>();
              for( int _i556 = 0; _i556 < _map555.Count; ++_i556)
              {
                string _key557;
                TaskDM _val558;
                _key557 = iprot.ReadString();
                _val558 = new TaskDM();
                _val558.Read(iprot);
                tasksDM[_key557] = _val558;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1014:
          if (field.Type == TType.Map) {
            {
              TMap _map559 = iprot.ReadMapBegin();
              storeDM = new Dictionary<string, StoreOfferDM>();
              for( int _i560 = 0; _i560 < _map559.Count; ++_i560)
              {
                string _key561;
                StoreOfferDM _val562;
                _key561 = iprot.ReadString();
                _val562 = new StoreOfferDM();
                _val562.Read(iprot);
                storeDM[_key561] = _val562;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1015:
          if (field.Type == TType.Map) {
            {
              TMap _map563 = iprot.ReadMapBegin();
              dailyStoreDM = new Dictionary<string, DailyStoreOfferDM>();
              for( int _i564 = 0; _i564 < _map563.Count; ++_i564)
              {
                string _key565;
                DailyStoreOfferDM _val566;
                _key565 = iprot.ReadString();
                _val566 = new DailyStoreOfferDM();
                _val566.Read(iprot);
                dailyStoreDM[_key565] = _val566;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1016 fills taskRewardSetsDM with RewardSetDM values keyed by string.
        case 1016:
          if (field.Type == TType.Map) {
            {
              TMap _map567 = iprot.ReadMapBegin();
              taskRewardSetsDM = new Dictionary<string, RewardSetDM>();
              for( int _i568 = 0; _i568 < _map567.Count; ++_i568)
              {
                string _key569;
                RewardSetDM _val570;
                _key569 = iprot.ReadString();
                _val570 = new RewardSetDM();
                _val570.Read(iprot);
                taskRewardSetsDM[_key569] = _val570;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1017 fills playerRankRequirementsDM, and field 1018 fills missionRewardSetsDM.
        case 1017:
          if (field.Type == TType.Map) {
            {
              TMap _map571 = iprot.ReadMapBegin();
              playerRankRequirementsDM = new Dictionary<string, PlayerRankRequirementDM>();
              for( int _i572 = 0; _i572 < _map571.Count; ++_i572)
              {
                string _key573;
                PlayerRankRequirementDM _val574;
                _key573 = iprot.ReadString();
                _val574 = new PlayerRankRequirementDM();
                _val574.Read(iprot);
                playerRankRequirementsDM[_key573] = _val574;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1018:
          if (field.Type == TType.Map) {
            {
              TMap _map575 = iprot.ReadMapBegin();
              missionRewardSetsDM = new Dictionary<string, RewardSetDM>();
              for( int _i576 = 0; _i576 < _map575.Count; ++_i576)
              {
                string _key577;
                RewardSetDM _val578;
                _key577 = iprot.ReadString();
                _val578 = new RewardSetDM();
                _val578.Read(iprot);
                missionRewardSetsDM[_key577] = _val578;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1019 fills missionsInfoDM with MissionInfoDM values keyed by string, separate from
        // field 20's missionsDM.
        case 1019:
          if (field.Type == TType.Map) {
            {
              TMap _map579 = iprot.ReadMapBegin();
              missionsInfoDM = new Dictionary<string, MissionInfoDM>();
              for( int _i580 = 0; _i580 < _map579.Count; ++_i580)
              {
                string _key581;
                MissionInfoDM _val582;
                _key581 = iprot.ReadString();
                _val582 = new MissionInfoDM();
                _val582.Read(iprot);
                missionsInfoDM[_key581] = _val582;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1020 fills rouletteRewardSetsDM, and field 1021 fills rouletteLotDM.
        case 1020:
          if (field.Type == TType.Map) {
            {
              TMap _map583 = iprot.ReadMapBegin();
              rouletteRewardSetsDM = new Dictionary<string, RewardSetDM>();
              for( int _i584 = 0; _i584 < _map583.Count; ++_i584)
              {
                string _key585;
                RewardSetDM _val586;
                _key585 = iprot.ReadString();
                _val586 = new RewardSetDM();
                _val586.Read(iprot);
                rouletteRewardSetsDM[_key585] = _val586;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1021:
          if (field.Type == TType.Map) {
            {
              TMap _map587 = iprot.ReadMapBegin();
              rouletteLotDM = new Dictionary<string, ClientGachaLotDM>();
              for( int _i588 = 0; _i588 < _map587.Count; ++_i588)
              {
                string _key589;
                ClientGachaLotDM _val590;
                _key589 = iprot.ReadString();
                _val590 = new ClientGachaLotDM();
                _val590.Read(iprot);
                rouletteLotDM[_key589] = _val590;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1022 stores SpecificPerkListAchievementDM values in specificPerkListDM; the member
        // name and value type are used as they stand.
        case 1022:
          if (field.Type == TType.Map) {
            {
              TMap _map591 = iprot.ReadMapBegin();
              specificPerkListDM = new Dictionary<string, SpecificPerkListAchievementDM>();
              for( int _i592 = 0; _i592 < _map591.Count; ++_i592)
              {
                string _key593;
                SpecificPerkListAchievementDM _val594;
                _key593 = iprot.ReadString();
                _val594 = new SpecificPerkListAchievementDM();
                _val594.Read(iprot);
                specificPerkListDM[_key593] = _val594;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1023 fills rankXPItemsDM, and field 1024 fills missionsXPDM.
        case 1023:
          if (field.Type == TType.Map) {
            {
              TMap _map595 = iprot.ReadMapBegin();
              rankXPItemsDM = new Dictionary<string, RankXPItemDM>();
              for( int _i596 = 0; _i596 < _map595.Count; ++_i596)
              {
                string _key597;
                RankXPItemDM _val598;
                _key597 = iprot.ReadString();
                _val598 = new RankXPItemDM();
                _val598.Read(iprot);
                rankXPItemsDM[_key597] = _val598;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1024:
          if (field.Type == TType.Map) {
            {
              TMap _map599 = iprot.ReadMapBegin();
              missionsXPDM = new Dictionary<string, MissionXPDM>();
              for( int _i600 = 0; _i600 < _map599.Count; ++_i600)
              {
                string _key601;
                MissionXPDM _val602;
                _key601 = iprot.ReadString();
                _val602 = new MissionXPDM();
                _val602.Read(iprot);
                missionsXPDM[_key601] = _val602;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1025 keys towerRankingsDM by the TowerClass enum, cast from a 32-bit integer.
        case 1025:
          if (field.Type == TType.Map) {
            {
              TMap _map603 = iprot.ReadMapBegin();
              towerRankingsDM = new Dictionary<TowerClass, TowerRankingConfigDM>();
              for( int _i604 = 0; _i604 < _map603.Count; ++_i604)
              {
                TowerClass _key605;
                TowerRankingConfigDM _val606;
                // The unchecked cast lets any integer through. A TowerClass value with no named
                // member is stored, and a repeated integer keeps the later TowerRankingConfigDM.
                _key605 = (TowerClass)iprot.ReadI32();
                _val606 = new TowerRankingConfigDM();
                _val606.Read(iprot);
                towerRankingsDM[_key605] = _val606;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1026 fills championLevelAchievementsDM, and field 1027 fills tipLocalizationsDM.
        case 1026:
          if (field.Type == TType.Map) {
            {
              TMap _map607 = iprot.ReadMapBegin();
              championLevelAchievementsDM = new Dictionary<string, ChampionLevelAchievementDM>();
              for( int _i608 = 0; _i608 < _map607.Count; ++_i608)
              {
                string _key609;
                ChampionLevelAchievementDM _val610;
                _key609 = iprot.ReadString();
                _val610 = new ChampionLevelAchievementDM();
                _val610.Read(iprot);
                championLevelAchievementsDM[_key609] = _val610;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1027:
          if (field.Type == TType.Map) {
            {
              TMap _map611 = iprot.ReadMapBegin();
              tipLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i612 = 0; _i612 < _map611.Count; ++_i612)
              {
                string _key613;
                LocalizationDM _val614;
                _key613 = iprot.ReadString();
                _val614 = new LocalizationDM();
                _val614.Read(iprot);
                tipLocalizationsDM[_key613] = _val614;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1028 keys championDamageStatMultipliersDM by a 32-bit integer. Field 1029 does the
        // same for the HP multipliers.
        case 1028:
          if (field.Type == TType.Map) {
            {
              TMap _map615 = iprot.ReadMapBegin();
              championDamageStatMultipliersDM = new Dictionary<int, DamageStatMultiplierDM>();
              for( int _i616 = 0; _i616 < _map615.Count; ++_i616)
              {
                int _key617;
                DamageStatMultiplierDM _val618;
                _key617 = iprot.ReadI32();
                _val618 = new DamageStatMultiplierDM();
                _val618.Read(iprot);
                championDamageStatMultipliersDM[_key617] = _val618;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1029:
          if (field.Type == TType.Map) {
            {
              TMap _map619 = iprot.ReadMapBegin();
              championHPStatMultipliersDM = new Dictionary<int, HPStatMultiplierDM>();
              for( int _i620 = 0; _i620 < _map619.Count; ++_i620)
              {
                int _key621;
                HPStatMultiplierDM _val622;
                _key621 = iprot.ReadI32();
                _val622 = new HPStatMultiplierDM();
                _val622.Read(iprot);
                championHPStatMultipliersDM[_key621] = _val622;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1030 fills gachaBoxDM with ClientGachaBoxDM values. Field 1031 fills
        // boxGachaRewardsDM with RewardSetDM values.
        case 1030:
          if (field.Type == TType.Map) {
            {
              TMap _map623 = iprot.ReadMapBegin();
              gachaBoxDM = new Dictionary<string, ClientGachaBoxDM>();
              for( int _i624 = 0; _i624 < _map623.Count; ++_i624)
              {
                string _key625;
                ClientGachaBoxDM _val626;
                _key625 = iprot.ReadString();
                _val626 = new ClientGachaBoxDM();
                _val626.Read(iprot);
                gachaBoxDM[_key625] = _val626;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1031:
          if (field.Type == TType.Map) {
            {
              TMap _map627 = iprot.ReadMapBegin();
              boxGachaRewardsDM = new Dictionary<string, RewardSetDM>();
              for( int _i628 = 0; _i628 < _map627.Count; ++_i628)
              {
                string _key629;
                RewardSetDM _val630;
                _key629 = iprot.ReadString();
                _val630 = new RewardSetDM();
                _val630.Read(iprot);
                boxGachaRewardsDM[_key629] = _val630;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1032 fills raidAchievementsDM, and field 1033 fills taskLocalizationsDM.
        case 1032:
          if (field.Type == TType.Map) {
            {
              TMap _map631 = iprot.ReadMapBegin();
              raidAchievementsDM = new Dictionary<string, RaidAchievementDM>();
              for( int _i632 = 0; _i632 < _map631.Count; ++_i632)
              {
                string _key633;
                RaidAchievementDM _val634;
                _key633 = iprot.ReadString();
                _val634 = new RaidAchievementDM();
                _val634.Read(iprot);
                raidAchievementsDM[_key633] = _val634;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1033:
          if (field.Type == TType.Map) {
            {
              TMap _map635 = iprot.ReadMapBegin();
              taskLocalizationsDM = new Dictionary<string, LocalizationDM>();
              for( int _i636 = 0; _i636 < _map635.Count; ++_i636)
              {
                string _key637;
                LocalizationDM _val638;
                _key637 = iprot.ReadString();
                _val638 = new LocalizationDM();
                _val638.Read(iprot);
                taskLocalizationsDM[_key637] = _val638;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1034 fills stepUpStoreOffersDM, and field 1035 fills taskAchievementsDM.
        case 1034:
          if (field.Type == TType.Map) {
            {
              TMap _map639 = iprot.ReadMapBegin();
              stepUpStoreOffersDM = new Dictionary<string, StepUpStoreOfferDM>();
              for( int _i640 = 0; _i640 < _map639.Count; ++_i640)
              {
                string _key641;
                StepUpStoreOfferDM _val642;
                _key641 = iprot.ReadString();
                _val642 = new StepUpStoreOfferDM();
                _val642.Read(iprot);
                stepUpStoreOffersDM[_key641] = _val642;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1035:
          if (field.Type == TType.Map) {
            {
              TMap _map643 = iprot.ReadMapBegin();
              taskAchievementsDM = new Dictionary<string, TaskAchievementDM>();
              for( int _i644 = 0; _i644 < _map643.Count; ++_i644)
              {
                string _key645;
                TaskAchievementDM _val646;
                _key645 = iprot.ReadString();
                _val646 = new TaskAchievementDM();
                _val646.Read(iprot);
                taskAchievementsDM[_key645] = _val646;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Field 1036 keys creditsFirstContentsDM by integer. Field 1037 does the same for
        // creditsScrollObjectsDM, with a different value type.
        case 1036:
          if (field.Type == TType.Map) {
            {
              TMap _map647 = iprot.ReadMapBegin();
              creditsFirstContentsDM = new Dictionary<int, CreditsTitleAndTextDM>();
              for( int _i648 = 0; _i648 < _map647.Count; ++_i648)
              {
                int _key649;
                CreditsTitleAndTextDM _val650;
                // The key is a raw 32-bit integer; the dictionary does not keep its entries in key
                // order.
                _key649 = iprot.ReadI32();
                _val650 = new CreditsTitleAndTextDM();
                _val650.Read(iprot);
                creditsFirstContentsDM[_key649] = _val650;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 1037:
          if (field.Type == TType.Map) {
            {
              TMap _map651 = iprot.ReadMapBegin();
              creditsScrollObjectsDM = new Dictionary<int, CreditsTitleAndContentsDM>();
              for( int _i652 = 0; _i652 < _map651.Count; ++_i652)
              {
                int _key653;
                CreditsTitleAndContentsDM _val654;
                _key653 = iprot.ReadI32();
                _val654 = new CreditsTitleAndContentsDM();
                _val654.Read(iprot);
                creditsScrollObjectsDM[_key653] = _val654;
              }
              iprot.ReadMapEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        // Every ID without a case lands here, whatever its wire type. This lets the struct decode
        // streams that carry fields this model does not know.
        default: 
          // Skip consumes the whole unknown value, including any nested structs or containers, so
          // the next ReadFieldBegin starts at a real header. If this call were removed, the unread
          // bytes would be misread as the next field.
          TProtocolUtil.Skip(iprot, field.Type);
          break;
      }
      // Runs after every field except Stop, whether the field was decoded or skipped. This keeps
      // field begin and end calls paired for protocols that track them.
      iprot.ReadFieldEnd();
    }
    // Closes the scope opened by ReadStructBegin. With the compact protocol, this restores the
    // enclosing struct's last field ID, which a parent struct reading this one as a nested value
    // needs for decoding its own next header.
    iprot.ReadStructEnd();
  }

}

/*
 * Each TYPE key gets a slot in a static table of boxed values, which starts with typed defaults
 * when the class loads, so get never misses a key. loadAll reads each key from PlayerPrefs by the
 * type of its default, and saveAll writes each value back by the runtime type it holds now and
 * then flushes. A value stored with a type other than its key's default is saved by its own type
 * but read back by the default's type, so callers must keep to the default types: long for the two
 * times, bool for the switches, int for the counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The saved game: a table of values in memory, kept in PlayerPrefs under the key names.
/// </summary>
public class GameInfo {
    public enum TYPE {
        HEROES_MODELS,
        FOOD_POSITIONS,
        MUSIC,
        SOUND,
        IS_BASKET_SPEED_UPGRADE_PURCHASED,
        IS_BASKET_INVENTORY_UPGRADE_PURCHASED,
        LAST_GAME_TIME,
        LAST_REPAIR_ENERGY_TIME,
        ENERGY,
        STARS,
        GEMS,
        INVENTORY_MEAT_CNT,
        INVENTORY_LEAF_CNT,
        INVENTORY_SHIT_CNT,
        INVENTORY_MEAT_UPGRADE_LEVEL,
        INVENTORY_LEAF_UPGRADE_LEVEL,
        INVENTORY_SHIT_UPGRADE_LEVEL,
        HERO_BAR_MEAT_CNT,
        HERO_BAR_LEAF_CNT,
        HERO_BAR_SHIT_CNT,
        BASKET_MEAT_CNT,
        BASKET_LEAF_CNT,
        BASKET_SHIT_CNT
    }

    /// <summary>
    /// Filled during type initialisation, so get and set work before loadAll has run.
    /// </summary>
    private static Dictionary<TYPE, object> values = defaults();

    /// <summary>
    /// Strings are "", switches false, times 0L and counts 0.
    /// </summary>
    private static object defaultValue(TYPE type) {
        switch (type) {
            case TYPE.HEROES_MODELS:
            case TYPE.FOOD_POSITIONS:
                return string.Empty;
            case TYPE.MUSIC:
            case TYPE.SOUND:
            case TYPE.IS_BASKET_SPEED_UPGRADE_PURCHASED:
            case TYPE.IS_BASKET_INVENTORY_UPGRADE_PURCHASED:
                return false;
            case TYPE.LAST_GAME_TIME:
            case TYPE.LAST_REPAIR_ENERGY_TIME:
                return 0L;
            default:
                return 0;
        }
    }

    private static Dictionary<TYPE, object> defaults() {
        Dictionary<TYPE, object> table = new Dictionary<TYPE, object>();
        foreach (TYPE type in Enum.GetValues(typeof(TYPE))) {
            table[type] = defaultValue(type);
        }
        return table;
    }

    /// <summary>
    /// The boxed value must be unboxed to its exact type: (long) on LAST_GAME_TIME works, while
    /// (int) on it throws InvalidCastException.
    /// </summary>
    public static object get(TYPE type) {
        return values[type];
    }

    public static void set(TYPE type, object value) {
        values[type] = value;
    }

    public static void loadAll() {
        foreach (TYPE type in Enum.GetValues(typeof(TYPE))) {
            string key = type.ToString();
            object value = defaultValue(type);
            if (value is string) {
                values[type] = PlayerPrefs.GetString(key, string.Empty);
            } else if (value is bool) {
                // Any stored int other than 1, including a missing key, reads as false.
                values[type] = PlayerPrefs.GetInt(key, 0) == 1;
            } else if (value is long) {
                // Longs are kept as decimal strings because PlayerPrefs has no long type; a
                // missing key parses "0" to 0L, and a stored string that is not a number throws
                // FormatException.
                values[type] = long.Parse(PlayerPrefs.GetString(key, "0"));
            } else {
                values[type] = PlayerPrefs.GetInt(key, 0);
            }
        }
    }

    public static void saveAll() {
        foreach (KeyValuePair<TYPE, object> entry in values) {
            string key = entry.Key.ToString();
            if (entry.Value is bool) {
                PlayerPrefs.SetInt(key, (bool)entry.Value ? 1 : 0);
            } else if (entry.Value is int) {
                PlayerPrefs.SetInt(key, (int)entry.Value);
            } else {
                // This branch takes strings and longs: a long 90000 is written as "90000" and
                // parsed back by loadAll.
                PlayerPrefs.SetString(key, entry.Value.ToString());
            }
        }
        PlayerPrefs.Save();
    }

    public static void clearAll() {
        foreach (TYPE type in Enum.GetValues(typeof(TYPE))) {
            PlayerPrefs.DeleteKey(type.ToString());
        }
        // The table is rebuilt rather than emptied, so every key is still present, holding its
        // default.
        values = defaults();
    }
}

/*
 * Stores preferences in both iCloud (via iCloudBinding) and Unity PlayerPrefs when iCloud was
 * reported available, and reads from iCloud in that case; otherwise it uses PlayerPrefs alone.
 * Availability is checked once in the static constructor and cached, so it stays fixed for the
 * life of the process. Dictionaries are kept as MiniJSON text in PlayerPrefs, and getMaxStoredInt
 * reconciles the two stores by taking the larger int.
 */
using System;
using System.Collections;
using UnityEngine;

public class P31Prefs {
    private static bool _iCloudAvailable;

    /// <summary>
    /// Queried once at class initialization, so iCloud becoming available or unavailable later is
    /// not seen by any method here.
    /// </summary>
    static P31Prefs() {
        _iCloudAvailable = iCloudBinding.isiCloudAvailable();
    }

    public static bool iCloudAvailable {
        get {
            return _iCloudAvailable;
        }
    }

    public static bool synchronize() {
        // On the iCloud path PlayerPrefs.Save is skipped and the iCloud result is returned
        // instead.
        if( _iCloudAvailable )
            return iCloudBinding.synchronize();

        PlayerPrefs.Save();

        return true;
    }

    public static bool HasKey( string key ) {
        if( _iCloudAvailable )
            return iCloudBinding.hasKey( key );
        return PlayerPrefs.HasKey( key );
    }

    public static void removeObjectForKey( string key ) {
        if( _iCloudAvailable )
            iCloudBinding.removeObjectForKey( key );
        PlayerPrefs.DeleteKey( key );
    }


    public static void setInt( string key, int val ) {
        if( _iCloudAvailable )
            iCloudBinding.setInt( val, key );
        PlayerPrefs.SetInt( key, val );
    }

    public static int getInt( string key ) {
        if( _iCloudAvailable )
            return iCloudBinding.intForKey( key );
        return PlayerPrefs.GetInt( key );
    }

    /// <summary>
    /// With iCloud holding 7 and PlayerPrefs 5 this returns 7, but the larger value is not written
    /// back to either store.
    /// </summary>
    public static int getMaxStoredInt( string key, int defaultVal ) {
        if( _iCloudAvailable ) {
            var hasKey = iCloudBinding.hasKey( key );

            if( hasKey ) {
                var iCloudVal = iCloudBinding.intForKey( key );
                var playerPrefsVal = PlayerPrefs.GetInt( key, defaultVal );

                if( iCloudVal > playerPrefsVal )
                    return iCloudVal;

                return playerPrefsVal;
            } else {
                // When iCloud lacks the key, the PlayerPrefs value (or defaultVal) is written to
                // both stores so later calls find it; e.g. no entry and default 3 stores 3 in
                // each.
                var playerPrefsVal = PlayerPrefs.GetInt( key, defaultVal );
                PlayerPrefs.SetInt( key, playerPrefsVal );
                iCloudBinding.setInt( playerPrefsVal, key );

                return playerPrefsVal;
            }
        } else {
            var playerPrefsVal = PlayerPrefs.GetInt( key, defaultVal );
            PlayerPrefs.SetInt( key, playerPrefsVal );

            return playerPrefsVal;
        }
    }

    public static void setFloat( string key, float val ) {
        if( _iCloudAvailable )
            iCloudBinding.setDouble( val, key );
        PlayerPrefs.SetFloat( key, val );
    }

    public static float getFloat( string key ) {
        // iCloud keeps a double, so the value is narrowed to float here.
        if( _iCloudAvailable )
            return (float)iCloudBinding.doubleForKey( key );
        return PlayerPrefs.GetFloat( key );
    }

    public static void setString( string key, string val ) {
        if( _iCloudAvailable )
            iCloudBinding.setString( val, key );
        PlayerPrefs.SetString( key, val );
    }

    public static string getString( string key ) {
        if( _iCloudAvailable )
            return iCloudBinding.stringForKey( key );
        return PlayerPrefs.GetString( key );
    }

    public static void setBool( string key, bool val ) {
        if( _iCloudAvailable )
            iCloudBinding.setBool( val, key );

        // PlayerPrefs has no bool type, so true is stored as 1 and false as 0; getBool treats only
        // 1 as true.
        PlayerPrefs.SetInt( key, val ? 1 : 0 );
    }

    public static bool getBool( string key ) {
        if( _iCloudAvailable )
            return iCloudBinding.boolForKey( key );
        return PlayerPrefs.GetInt( key ) == 1;
    }

    public static void setDictionary( string key, Hashtable val ) {
        var jsonStr = MiniJSON.jsonEncode( val );

        if( _iCloudAvailable )
            iCloudBinding.setDictionary( jsonStr, key );
        PlayerPrefs.SetString( key, jsonStr );
    }

    /// <summary>
    /// The iCloud path returns the binding's dictionary directly, while the PlayerPrefs path
    /// decodes stored JSON and yields null if it is not a JSON object.
    /// </summary>
    public static Hashtable getDictionary( string key ) {
        if( _iCloudAvailable )
            return iCloudBinding.dictionaryForKey( key );

        String jsonT = PlayerPrefs.GetString( key );
        return jsonT.hashtableFromJson();
    }
}

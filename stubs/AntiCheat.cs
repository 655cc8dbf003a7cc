// Replacement for CodeStage Anti-Cheat Toolkit: obscured values kept encrypted in memory, and
// obscured prefs stored encrypted with a check in PlayerPrefs, so a value edited in the saved prefs
// raises onAlterationDetected. The detectors only keep their callback: nothing here can edit memory
// or speed up the clock.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes {
    public struct ObscuredInt {
        private static int cryptoKey = 444444;

        public static void SetNewCryptoKey(int newKey) => cryptoKey = newKey;
    }

    public struct ObscuredFloat {
        private static int cryptoKey = 230887;

        public static void SetNewCryptoKey(int newKey) => cryptoKey = newKey;
    }

    public sealed class ObscuredString {
        private static string cryptoKey = "4441";

        public static void SetNewCryptoKey(string newKey) => cryptoKey = newKey;
    }

    /// <summary>
    /// A long held XOR-ed with the crypto key in force when it was set.
    /// </summary>
    public struct ObscuredLong {
        private static long cryptoKey = 444442L;

        private long currentCryptoKey;
        private long hiddenValue;

        private ObscuredLong(long value) {
            currentCryptoKey = cryptoKey;
            hiddenValue = value ^ cryptoKey;
        }

        public static void SetNewCryptoKey(long newKey) => cryptoKey = newKey;

        public static implicit operator ObscuredLong(long value) => new ObscuredLong(value);
        public static implicit operator long(ObscuredLong value) => value.hiddenValue ^ value.currentCryptoKey;

        public override string ToString() => ((long)this).ToString();
    }

    public static class ObscuredPrefs {
        private const string KeyPrefix = "obscured.";
        private const long CryptoKey = 0x3A5F19C7D2E46B81L;

        public static Action onAlterationDetected;

        // Stored as "encrypted:check".
        public static void SetLong(string key, long value) {
            long encrypted = value ^ CryptoKey;
            PlayerPrefs.SetString(KeyPrefix + key, encrypted.ToString(CultureInfo.InvariantCulture) + ":" + Check(key, encrypted));
        }

        /// <summary>
        /// A stored value whose check fails was edited outside the game: onAlterationDetected is
        /// raised and the default comes back.
        /// </summary>
        public static long GetLong(string key, long defaultValue) {
            string stored = PlayerPrefs.GetString(KeyPrefix + key, null);
            if (stored == null) return defaultValue;
            string[] parts = stored.Split(':');
            if (parts.Length == 2 && long.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out long encrypted) && parts[1] == Check(key, encrypted)) {
                return encrypted ^ CryptoKey;
            }
            onAlterationDetected?.Invoke();
            return defaultValue;
        }

        public static void Save() => PlayerPrefs.Save();

        // Removes the obscured prefs only; plain PlayerPrefs stay.
        public static void DeleteAll() {
            foreach (string key in PlayerPrefs.Keys.Where(k => k.StartsWith(KeyPrefix))) {
                PlayerPrefs.DeleteKey(key);
            }
        }

        // FNV-1a over the key and the encrypted value.
        private static string Check(string key, long encrypted) {
            ulong hash = 14695981039346656037UL;
            foreach (char c in key + "|" + encrypted.ToString(CultureInfo.InvariantCulture) + "|" + CryptoKey) {
                hash = (hash ^ c) * 1099511628211UL;
            }
            return hash.ToString("x16");
        }
    }
}

namespace CodeStage.AntiCheat.Detectors {
    public static class ObscuredCheatingDetector {
        private static Action onDetection;

        public static void StartDetection(Action callback) => onDetection = callback;
    }

    public static class SpeedHackDetector {
        private static Action onDetection;

        public static void StartDetection(Action callback) => onDetection = callback;
    }
}
